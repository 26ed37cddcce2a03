/*
 * Keeps the logged-in user's identity, warehouse code and authority string in static fields shared
 * by the whole process, and answers permission checks by reading one character of that string; it
 * also loads the Authority table through a given connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataBase;
namespace Sys.Authority
{
	public class Authority
	{
        public static string user_id = zalmeRen.Common.zalmeRenContext.Current.LoginID;
        public static string user_WHCode = "A";
        public static string user_AuthorityString;
        public static string user_RoleCode;
        public static string ipAddress;
		public Authority()
		{

		}

		/// <summary>
		/// 根据权限参数返回用户是否有些权限
		/// </summary>
		/// <param name="AuthorityIndex">权限参数</param>
		/// <returns>权限为true，否则false</returns>
		public static bool GetAuthority(int AuthorityIndex)
		{
			bool flag = false;
			string currAuthorityString = user_AuthorityString;
			// user_AuthorityString must be set first; an index past its end gives false, e.g. for
			// "101" index 2 gives true and index 3 false.
			if (currAuthorityString.Length > AuthorityIndex)
			{
				flag = Convert.ToBoolean(Convert.ToInt32(currAuthorityString.Substring(AuthorityIndex,1)));
			}
			return flag;
		}

		/// <summary>
		/// 获取权限表的权限命名列表
		/// </summary>
		/// <param name="conn">数据库连接对象</param>
		/// <returns>返回数据集DataSet</returns>
		public DataSet dsAuthority(SqlConnection conn)
		{
			DB db = new DataBase.DB(conn);
			db.SelectDataSetCommandSql = "select * from Authority";
			DataSet ds = db.ExcuteDataSet();
			return ds;
		}

    }
}
