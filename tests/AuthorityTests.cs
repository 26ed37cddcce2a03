/*
 * Checks the static Authority members against the login set by LoginFixture and the Authority
 * table it connects to.
 */
using System.Data;
using Xunit;
namespace Sys.Tests
{
	[Collection("登录")]
	public class AuthorityTests
	{
		[Fact]
		public void GetAuthorityReadsThePlace()
		{
			// Index 0 holds '1' and index 1 holds '0'; index 2 lies past the two places and still
			// reads false.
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

		[Fact]
		public void dsAuthorityListsEveryRow()
		{
			LoginFixture.Execute("insert into Authority (AuthorityIndex, AuthorityName) values (90, '测试权限')");
			DataTable dt = new Authority.Authority().dsAuthority(LoginFixture.Connection()).Tables[0];
			// Both sides are compared as strings, since ExecuteScalar returns the count as an
			// object.
			Assert.Equal(LoginFixture.Execute("select count(*) from Authority").ToString(), dt.Rows.Count.ToString());
			Assert.Equal("测试权限", dt.Select("AuthorityIndex = '90'")[0]["AuthorityName"]);
		}
	}
}
