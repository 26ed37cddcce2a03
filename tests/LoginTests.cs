/*
 * Checks Login's IP bookkeeping on one connection, and how SetConn and SetCustConn build their
 * strings from Server.cfg.
 */
using System.Data;
using System.IO;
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
				// The first row is taken to be this IP, so no other IP may be recorded under
				// user_WHCode A.
				Assert.Equal(ip, ds.Tables[0].Rows[0]["IPString"]);
				// IP rows are scoped by user_WHCode: under B the same IP is neither found nor
				// listed, so A is restored before deleting.
				Authority.Authority.user_WHCode = "B";
				Assert.False(login.IsExistIP(conn, ip));
				Assert.Equal(0, login.dsIP(conn).Tables[0].Rows.Count);
				Authority.Authority.user_WHCode = "A";
				login.DelIP(conn, ip);
				Assert.False(login.IsExistIP(conn, ip));
				Assert.Equal(ConnectionState.Closed, conn.State);
			}
		}

		[Fact]
		public void SetConnAndSetCustConnBuildTheirStrings()
		{
			Assert.Equal("packet size=4096;integrated security=SSPI;persist security info=False;data source=(local);initial catalog=wms",
				Login.SetCustConn());
			string cfg = File.ReadAllText(LoginFixture.ServerCfg);
			try
			{
				Assert.Equal("data source=(local);initial catalog=wms;persist security info=False;user id=wms;password=wms123;"
					+ "workstation id=(local);packet size=4096;timeout=10", Login.SetConn());
				// Switching SetName from SQL to NT gives integrated security instead of a user and
				// password.
				File.WriteAllText(LoginFixture.ServerCfg, cfg.Replace("<SetName>SQL</SetName>", "<SetName>NT</SetName>"));
				Assert.Equal("workstation id=(local);packet size=4096;timeout=10;integrated security=SSPI;data source=(local)"
					+ " ;persist security info=False;initial catalog=wms", Login.SetConn());
				File.Delete(LoginFixture.ServerCfg);
				// Without Server.cfg, SetConn returns a fixed string instead of throwing.
				Assert.Equal("wrong", Login.SetConn());
			}
			finally
			{
				// Restores the file so later tests in the collection still connect.
				File.WriteAllText(LoginFixture.ServerCfg, cfg);
			}
		}
	}
}
