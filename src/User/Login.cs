/*
 * Tracks which client IPs are logged in per warehouse code through the Logined table, and builds
 * SQL Server connection strings either from app settings or from an encrypted Server.cfg file
 * beside the executable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataBase;
using System.Windows.Forms ;
using System.IO ;
using Microsoft.Win32;
using System.Net; 
namespace Sys.User
{
	public class Login
	{
		public Login()
		{
		}

		#region ip控制
		/// <Summary>
		/// 获取本机IP
		///</Summary>
		public string ipString()
		{	
			//获取本机名
			IPHostEntry ipEntry = Dns.GetHostByName(Dns.GetHostName());
			// Uses the first address the host name resolves to; the Address property works only
			// for IPv4 addresses.
			IPAddress ipAddr = new IPAddress(ipEntry.AddressList[0].Address);			
			return ipAddr.ToString();
		}
		
		/// <Summary>
		/// AddIP(获取登录用户的IP列表)
		///</Summary>
		public DataSet dsIP(SqlConnection conn)
		{
			// Every Logined query is scoped to the static user_WHCode, so it must be set before
			// these calls.
			string sWHCode=SqlText(Authority.Authority.user_WHCode);
			DB db = new DataBase.DB(conn);
			db.SelectDataSetCommandSql ="select IPString from Logined where WHCode = '"+sWHCode+"'";
			DataSet ds = db.ExcuteDataSet();
			return ds;
		}

		public bool IsExistIP(SqlConnection conn,string ip)
		{
			bool flag=false;
			string sWHCode=SqlText(Authority.Authority.user_WHCode);
			string executeSQL = "select * from Logined where IPString = '"+SqlText(ip)+"' and WHCode = '"+sWHCode+"'";
			DB db = new DataBase.DB(conn);
			db.SelectDataSetCommandSql=executeSQL;
			DataSet ds = db.ExcuteDataSet();
			if(ds.Tables.Count>0 && ds.Tables[0].Rows.Count>0)
			{
				// A matching row whose first column is empty still counts as absent.
				if(ds.Tables[0].Rows[0][0].ToString()!="")
					flag=true;
			}
			return flag;
		}
		
		public void InsertIP(SqlConnection conn,string ip)
		{
			string sWHCode=SqlText(Authority.Authority.user_WHCode);
			DB DB_Login=new DataBase.DB(conn);
			// Nothing here stops a second row for the same IP and code; IsExistIP can be checked
			// first.
			DB_Login.InsertCommandSql ="insert into Logined(IPString, WHCode)values('"+SqlText(ip)+"', '"+sWHCode+"')";
			DB_Login.ExecuteCommand();
		}

		/// <Summary>
		///	删除方法，删除当前连接的IP(主要在正常退出时使用)
		///</Summary>
		public void DelIP(SqlConnection conn,string ip)
		{
			string sWHCode=SqlText(Authority.Authority.user_WHCode);
			DB DB_Login=new DataBase.DB(conn);
			DB_Login.DeleteCommandSql="delete from Logined where IPString = '"+SqlText(ip)+"' and WHCode = '"+sWHCode+"'";
			DB_Login.ExecuteCommand();	
		}

		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		///	设置共享机存货系统后台连接
		///</summary>
		public static string SetCustConn()
		{
			string ExternalServer		= System.Configuration.ConfigurationSettings.AppSettings["ExternalServer"];
			string ExternalCatalog		= System.Configuration.ConfigurationSettings.AppSettings["ExternalCatalog"];
			string UserName				= System.Configuration.ConfigurationSettings.AppSettings["UserName"];
			string PWD					= System.Configuration.ConfigurationSettings.AppSettings["PWD"];
            // Builds a Windows-authentication string from the ExternalServer and ExternalCatalog
            // settings.
            string ProConnStr = "packet size=4096;integrated security=SSPI;persist security info=False;data source="+ExternalServer+";"+
                "initial catalog="+ExternalCatalog;
			return ProConnStr;
		}

		#endregion
		
		#region 服务器配置


		/// <summary>
		/// Server.cfg is read as DataSet XML holding a Setting table.
		/// </summary>
		static private string FilePath=Application.StartupPath+"\\Server.cfg";
		///<Summary>
		///设置文件连接
		///</Summary>
		public static string SetConn()
		{
			string server="",database="",usrid="",pwd="",Type="";
			DataSet dsServer=new DataSet("TableList");
			// "wrong" is returned when the file is missing, has no Setting rows, or any step
			// throws, including decryption or DNS failure; callers must check for it.
			string connstr="wrong";
			//如果配置文件存在
			if (File.Exists(FilePath)) 
			{
				try 
				{	
					dsServer.ReadXml(FilePath);
					DataView dv=new DataView(dsServer.Tables["Setting"]);
					if(dv.Count>0)
					{
						Type=dv[0]["SetName"].ToString();
						string tmpServer = EnCode.Decrypt(dv[0]["Server"].ToString().Trim());
                        // Names other than "(local)" are resolved by DNS and replaced with their
                        // first IP address, used as both data source and workstation id.
                        if (tmpServer != "(local)")
						{
                            server = System.Net.Dns.Resolve(EnCode.Decrypt(dv[0]["Server"].ToString())).AddressList[0].ToString();
						}
						else
						{
							server=tmpServer;
						}
						database=EnCode.Decrypt(dv[0]["DataBase"].ToString());
						usrid=EnCode.Decrypt(dv[0]["User"].ToString());
						pwd=EnCode.Decrypt(dv[0]["Password"].ToString());
						// SetName "SQL" selects SQL login with the decrypted user and password;
						// any other value uses integrated security and ignores them.
						if (Type=="SQL")
						{
                            connstr = "data source="+server+";initial catalog="+database+
                                ";persist security info=False;user id="+usrid+";password="+pwd+";workstation id="+server+";packet size=4096;timeout=10"; 
						}
						else
						{
                            connstr = "workstation id="+server+";packet size=4096;timeout=10;integrated security=SSPI;data source="+server+
                                " ;persist security info=False;initial catalog="+database;
						}
					}
				} 
				catch
				{}
			}
			return connstr;
		}
		#endregion
	}
}
