using Xunit;
namespace Sys.Tests
{
	[Collection("登录")]
	public class AuthorityTests
	{
		[Fact]
		public void GetAuthorityReadsThePlace()
		{
			Authority.Authority.user_AuthorityString = "10";
			Assert.True(Authority.Authority.GetAuthority(0));
			Assert.False(Authority.Authority.GetAuthority(1));
			Assert.False(Authority.Authority.GetAuthority(2));
		}

		[Fact]
		public void UserIdIsTheLoginID()
		{
			Assert.Equal("admin", Authority.Authority.user_id);
		}
	}
}
