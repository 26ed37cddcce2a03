/*
 * Runs the tests one at a time, since they share static login state, the database and one
 * Server.cfg file. The collection fixture is built once for the 登录 collection: it sets LoginID,
 * copies Server.cfg beside the test host, where Login reads it, and deletes it afterwards.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Sys.User;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sys.Tests
{
	/// <summary>
	/// 如同程序登录后：先设置登录用户，再使用Authority；Server.cfg放在程序（测试宿主）旁边，连接由它而来
	/// </summary>
	public class LoginFixture : IDisposable
	{
		public static readonly string ServerCfg = Path.Combine(Application.StartupPath, "Server.cfg");

		public LoginFixture()
		{
			zalmeRen.Common.zalmeRenContext.Current.LoginID = "admin";
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Server.cfg"), ServerCfg, true);
		}

		public void Dispose()
		{
			File.Delete(ServerCfg);
		}

		public static SqlConnection Connection()
		{
			return new SqlConnection(Login.SetConn());
		}

		/// <summary>
		/// 执行测试数据的常量SQL，返回第一行第一列
		/// </summary>
		public static object Execute(string sql)
		{
			using (SqlConnection conn = Connection())
			{
				conn.Open();
				// Returns the first column of the first row; an insert returns none, so the result
				// is null.
				return new SqlCommand(sql, conn).ExecuteScalar();
			}
		}
	}

	[CollectionDefinition("登录")]
	public class LoginCollection : ICollectionFixture<LoginFixture>
	{
	}
}
