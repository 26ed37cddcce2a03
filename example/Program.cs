/*
 * Drives the Sys library the way its forms would and prints each result. It sets the login user
 * and opens the configured connection. It registers this machine's IP, reads authority flags and
 * binds a ComboBox on a form. It then backs up the inbound orders in the given date range and
 * finally removes the IP again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Sys;
using Sys.User;
namespace Example
{
	/// <summary>
	/// 示例程序：如同系统的窗体一样使用类库Sys，打印每一步的结果
	/// 用法：Example.exe 开始日期 结束日期（备份这段时间的入仓单）
	/// </summary>
	public class Program
	{
		/// <summary>
		/// Windows Forms and its modal boxes need a single-threaded apartment.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			//登录后先设置当前用户，再使用Authority
			zalmeRen.Common.zalmeRenContext.Current.LoginID = "admin";
			// Two arguments, begin and end dates, are required; with fewer, args indexing throws
			// IndexOutOfRangeException.
			Run(args[0], args[1]);
		}

		private static void Run(string beginTime, string endTime)
		{
			Console.WriteLine("user_id: " + Sys.Authority.Authority.user_id);
			SqlConnection conn = new SqlConnection(Login.SetConn());
			Console.WriteLine("SetConn: " + conn.ConnectionString);

			Login login = new Login();
			string ip = login.ipString();
			Console.WriteLine("ipString: " + ip);
			if (!login.IsExistIP(conn, ip))
			{
				login.InsertIP(conn, ip);
			}
			Console.WriteLine("IsExistIP: " + login.IsExistIP(conn, ip));
			foreach (DataRow row in login.dsIP(conn).Tables[0].Rows)
			{
				Console.WriteLine("dsIP: " + row["IPString"]);
			}

			// Each place is a flag, read as AuthorityTests expects: '1' true, '0' false, past the
			// end false; so indexes 0 to 4 print true, false, true, true, false.
			Sys.Authority.Authority.user_AuthorityString = "1011";
			for (int i = 0; i < 5; i++)
			{
				Console.WriteLine("GetAuthority(" + i + "): " + Sys.Authority.Authority.GetAuthority(i));
			}

			Form form = new Form();
			form.Text = "权限";
			ComboBox cmb = new ComboBox();
			form.Controls.Add(cmb);
			Function.SetComboData(cmb, new Sys.Authority.Authority().dsAuthority(conn).Tables[0], "AuthorityName", "AuthorityIndex", true, "全部", "");
			// SetMessageBox shows its box modally and blocks; this UI-thread timer still ticks in
			// that modal loop and closes the last opened form, the box.
			form.Shown += delegate
			{
				Function.SetComBoxSelectValue(cmb, "AuthorityIndex", "1");
				Console.WriteLine("SetComBoxSelectValue: " + cmb.Text);
				//无人点击时，提示框3秒后自动关闭
				Timer timer = new Timer();
				timer.Interval = 3000;
				timer.Tick += delegate
				{
					timer.Stop();
					Application.OpenForms[Application.OpenForms.Count - 1].Close();
				};
				timer.Start();
				Function.SetMessageBox(cmb, "已选择权限：" + cmb.Text);
				timer.Stop();
				Console.WriteLine("SetMessageBox: " + cmb.Focused);
				form.Close();
			};
			Application.Run(form);

			Console.WriteLine("BackUpData: " + new Function().BackUpData(conn, beginTime, endTime));
			Console.WriteLine("Location: " + Public.Location);
			Console.WriteLine("LogisticCode: " + Public.LogisticCode);
			Console.WriteLine("OrignCountry: " + Public.OrignCountry);
			Console.WriteLine("SetCustConn: " + Login.SetCustConn());

			login.DelIP(conn, ip);
			Console.WriteLine("DelIP, IsExistIP: " + login.IsExistIP(conn, ip));
		}
	}
}
