using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sys.Tests
{
	/// <summary>
	/// 如同程序登录后：先设置登录用户，再使用Authority
	/// </summary>
	public class LoginFixture
	{
		public LoginFixture()
		{
			zalmeRen.Common.zalmeRenContext.Current.LoginID = "admin";
		}
	}

	[CollectionDefinition("登录")]
	public class LoginCollection : ICollectionFixture<LoginFixture>
	{
	}
}
