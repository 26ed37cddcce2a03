using System.Data;
using Sys.User;
using Xunit;
namespace Sys.Tests
{
	[Collection("登录")]
	public class LoginTests
	{
		[Fact]
		public void LoginedIPIsInsertedListedAndDeleted()
		{
			Login login = new Login();
			string ip = login.ipString();
			using (var conn = LoginFixture.Connection())
			{
				login.InsertIP(conn, ip);
				Assert.True(login.IsExistIP(conn, ip));
				DataSet ds = login.dsIP(conn);
				Assert.Equal(ip, ds.Tables[0].Rows[0]["IPString"]);
				Authority.Authority.user_WHCode = "B";
				Assert.False(login.IsExistIP(conn, ip));
				Assert.Equal(0, login.dsIP(conn).Tables[0].Rows.Count);
				Authority.Authority.user_WHCode = "A";
				login.DelIP(conn, ip);
				Assert.False(login.IsExistIP(conn, ip));
				Assert.Equal(ConnectionState.Closed, conn.State);
			}
		}
	}
}
