/*
 * Wraps one SqlConnection and runs SQL text that is set beforehand. The select setter feeds
 * ExcuteDataSet, and it must be set first. The insert and delete setters share one field, so
 * ExecuteCommand runs whichever was set last. Both methods take an optional transaction, which
 * must belong to the wrapped connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace DataBase
{
	/// <summary>
	/// 数据库操作类：查询返回数据集，执行插入、删除语句
	/// </summary>
	public class DB
	{
		private SqlConnection conn;
		private string selectSql;
		private string commandSql;

		public DB(SqlConnection conn)
		{
			this.conn = conn;
		}

		/// <summary>
		/// 查询语句
		/// </summary>
		public string SelectDataSetCommandSql
		{
			set { selectSql = value; }
		}

		/// <summary>
		/// 插入语句（执行最后设置的语句）
		/// </summary>
		public string InsertCommandSql
		{
			set { commandSql = value; }
		}

		/// <summary>
		/// 删除语句（执行最后设置的语句）
		/// </summary>
		public string DeleteCommandSql
		{
			set { commandSql = value; }
		}

		/// <summary>
		/// 执行查询语句
		/// </summary>
		/// <returns>返回数据集DataSet</returns>
		public DataSet ExcuteDataSet()
		{
			return ExcuteDataSet(null);
		}

		/// <summary>
		/// 在事务中执行查询语句，连接关闭时由SqlDataAdapter打开并关闭
		/// </summary>
		/// <param name="trans">事务，可为null</param>
		/// <returns>返回数据集DataSet</returns>
		public DataSet ExcuteDataSet(SqlTransaction trans)
		{
			// Fill opens a closed connection itself and closes it again, and leaves an already
			// open one open.
			SqlDataAdapter da = new SqlDataAdapter(new SqlCommand(selectSql, conn, trans));
			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds;
		}

		/// <summary>
		/// 执行最后设置的插入或删除语句
		/// </summary>
		public void ExecuteCommand()
		{
			ExecuteCommand(null);
		}

		/// <summary>
		/// 在事务中执行最后设置的插入或删除语句，连接关闭时先打开，执行后关闭
		/// </summary>
		/// <param name="trans">事务，可为null</param>
		public void ExecuteCommand(SqlTransaction trans)
		{
			// Only a connection opened here is closed here, so a caller's open connection and its
			// transaction outlive the call.
			bool close = conn.State == ConnectionState.Closed;
			if (close)
			{
				conn.Open();
			}
			try
			{
				new SqlCommand(commandSql, conn, trans).ExecuteNonQuery();
			}
			finally
			{
				if (close)
				{
					conn.Close();
				}
			}
		}
	}
}
