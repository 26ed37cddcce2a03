/*
 * Shared WinForms and data helpers: ComboBox binding overloads that may prepend an "all" or blank
 * row to the caller's DataTable, selection by value, a message box that then focuses a control,
 * and a transactional archive that moves inbound orders in a date range, with their linked
 * outbound, SO and receive records, into H_ tables. A private writer appends entries to a log file
 * beside the executable.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using DataBase;
namespace Sys
{
	public class Function
	{
		public Function()
		{
		}
		
		/// <summary>
		/// Fills Items directly instead of binding, so index 0 always holds "全部" when flag is true
		/// or a single space otherwise, and data rows start at index 1; only column 0 of each row
		/// is shown.
		/// </summary>
		public static void ComboBoxBindData(ComboBox cbxItem,DataTable dt,bool flag)
		{
			cbxItem.Items.Clear();
			if(flag)
			{
				cbxItem.Items.Add("全部");
			}
			else
			{
				cbxItem.Items.Add(" ");
			}
			for(int i=0;i<dt.Rows.Count;i++)
			{
				cbxItem.Items.Add(dt.Rows[i][0].ToString());
			}
		}

		/// <summary>
		/// 绑定下拉框值，有默认选项"全部"
		/// </summary>
		/// <param name="_cmb">下拉框对象</param>
		/// <param name="_dataSource">数据源</param>
		/// <param name="_displayMemeber">显示成员名称</param>
		/// <param name="_valueMember">对应的值</param>
		public static void SetComboData(ComboBox _cmb
			,DataTable _dataSource
			,string _displayMemeber
			,string _valueMember
			,bool _addAll
			,string _displayAll
			,string _valueAll
			)
		{
			// A null or empty table leaves the ComboBox untouched, keeping any earlier binding.
			// The extra row goes into the caller's own DataTable, so binding the same table twice
			// adds it twice.
			if(_dataSource != null && _dataSource.Rows.Count > 0)
			{
				//向数据中插入一行"全部"的数据
				if(_addAll)
				{
					// 创建一个DataRow对象
					DataRow row =_dataSource.NewRow();
					row[_valueMember] = _valueAll;
					row[_displayMemeber] = _displayAll;
					//将DataRow对象插入到DataTable的最前面
					_dataSource.Rows.InsertAt(row,0);
				}
				_cmb.DataSource = _dataSource;
				_cmb.DisplayMember = _displayMemeber;
				_cmb.ValueMember = _valueMember;
			}

		}

		/// <summary>
		/// 绑定下拉框值，有默认选项"全部"
		/// </summary>
		/// <param name="_cmb">下拉框对象</param>
		/// <param name="_dataSource">数据源</param>
		/// <param name="_displayMemeber">显示成员名称</param>
		/// <param name="_valueMember">对应的值</param>
		public static void SetComboData(ComboBox _cmb
			,DataTable _dataSource
			,string _displayMemeber
			,string _valueMember
			,bool _addAll
			,string _displayAll
			,int _valueAll
			)
		{
			// Identical to the string overload except that the "all" row's value is given as an
			// int.
			if(_dataSource != null && _dataSource.Rows.Count > 0)
			{
				//向数据中插入一行"全部"的数据
				if(_addAll)
				{
					// 创建一个DataRow对象
					DataRow row =_dataSource.NewRow();
					row[_valueMember] = _valueAll;
					row[_displayMemeber] = _displayAll;
					//将DataRow对象插入到DataTable的最前面
					_dataSource.Rows.InsertAt(row,0);
				}
				_cmb.DataSource = _dataSource;
				_cmb.DisplayMember = _displayMemeber;
				_cmb.ValueMember = _valueMember;
			}
			
		}

		/// <summary>
		/// 绑定下拉框值，_addBlank为true 添加空白行
		/// </summary>
		/// <param name="_cmb">下拉框对象</param>
		/// <param name="_dataSource">数据源</param>
		/// <param name="_displayMemeber">显示成员名称</param>
		/// <param name="_valueMember">对应的值</param>
		public static void SetComboData(ComboBox _cmb
			,DataTable _dataSourse 
			,string _displayMember
			,string _valueMember
			,bool _addBlank
			)
		{
			// The blank row gets each column's DefaultValue, DBNull unless the table sets one, and
			// is placed at index 0.
			if(_dataSourse != null && _dataSourse.Rows.Count > 0)
			{
				//向数据中插入一行空白数据
				if(_addBlank)
				{
					// 创建一个DataRow对象
					DataRow row =_dataSourse.NewRow();
					//将DataRow对象插入到DataTable的最前面
					_dataSourse.Rows.InsertAt(row,0);
				}
				_cmb.DataSource = _dataSourse;
				_cmb.DisplayMember = _displayMember;
				_cmb.ValueMember = _valueMember;
			}
		}

		/// <summary>
		/// 绑定下拉框值，_addBlank为true 添加空白行
		/// </summary>
		/// <param name="_cmb">下拉框对象</param>
		/// <param name="_dataSource">数据源</param>
		/// <param name="_displayMemeber">显示成员名称</param>
		/// <param name="_valueMember">对应的值</param>
		public static void SetComboData(ComboBox _cmb
			,DataTable _dataSourse 
			,string _displayMember
			,string _valueMember
			,bool _addBlank
			,string oldName
			)
		{
			// When oldName is not found in column 0, it is added as a new row so the ComboBox can
			// still show it.
			int flag=0;
			if(_dataSourse != null && _dataSourse.Rows.Count > 0)
			{
				//向数据中插入一行空白数据
				if(_addBlank)
				{
					// 创建一个DataRow对象
					DataRow row =_dataSourse.NewRow();
					//将DataRow对象插入到DataTable的最前面
					_dataSourse.Rows.InsertAt(row,0);
				}
				// When _addBlank is true the scan includes the blank row, whose column 0 reads as
				// "", so an empty oldName counts as found and adds nothing.
				for(int i=0;i<_dataSourse.Rows.Count;i++)
				{
					if(oldName==_dataSourse.Rows[i][0].ToString())
					{
						flag=1;
					}
				}
				if(flag!=1)
				{
					DataRow row =_dataSourse.NewRow();
					row[0]=oldName;
					// Position 1 puts the missing value just after the first row, e.g. after the
					// blank row when one was added; only column 0 is filled.
					_dataSourse.Rows.InsertAt(row,1);
				}
				_cmb.DataSource = _dataSourse;
				_cmb.DisplayMember = _displayMember;
				_cmb.ValueMember = _valueMember;
			}
		}

		/// <summary>
		/// 设置ComboBox 的选中值
		/// </summary>
		/// <param name="_cmb"></param>
		/// <param name="_valueMember"></param>
		/// <param name="_selectValue"></param>
		public static void SetComBoxSelectValue(ComboBox _cmb, string _valueMember, object _selectValue)
		{
			// An empty value leaves the selection as it is. DataSource must be a DataTable, as set
			// by SetComboData, or the cast fails; values are compared as trimmed strings and the
			// first match wins, e.g. " 7 " selects a row holding "7".
			if(_selectValue.ToString() != "")
			{
				DataTable data = (DataTable)_cmb.DataSource;
				
				for(int i=0; i < data.Rows.Count; i++)
				{
					if(data.Rows[i][_valueMember].ToString().Trim() == _selectValue.ToString().Trim())
					{
						_cmb.SelectedIndex = i;
						break;
					}
				}
			}
			
		}

		/// <summary>
		/// 控制屏幕提示函数
		/// </summary>
		/// <param name="_control">控制器</param>
		/// <param name="_message">提示信息</param>
		public static void SetMessageBox(Control _control, string _message)
		{
			// The message box is modal, so focus moves to _control only after the user closes it;
			// pass null to skip the focus step.
			System.Windows.Forms.MessageBox.Show(_message,"信息提示 ！");
			
			if(_control != null)
			{
				_control.Focus();
			}

		}


		#region 备份数据库

		/// <summary>
		/// 备份数据库到另一张表之中
		/// </summary>
		/// <param name="conn">数据库连接</param>
		/// <param name="beginTime">开始时间</param>
		/// <param name="endTime">结束时间</param>
		/// <returns>成功或者失败</returns>
		public bool BackUpData(SqlConnection conn,string beginTime,string endTime)
		{
			bool flag=false;
			// Opened here because BeginTransaction needs an open connection; after success it
			// stays open, after a failure it is closed.
			if(conn.State!=ConnectionState.Open)
				conn.Open();
			DB DBconn=new DataBase.DB(conn);
			SqlTransaction myTrans=conn.BeginTransaction();
			try
			{
				// Both strings are parsed to DateTime and written back into the SQL text in the
				// current culture's default format; both ends of the range are inclusive.
				string selectString="select InNo,WHCode from InOrder where InDate >= '"+Convert.ToDateTime(beginTime)+"' and " +
					" InDate <= '"+Convert.ToDateTime(endTime)+"' ";
				DBconn.SelectDataSetCommandSql=selectString;
				DataSet dsInNO=DBconn.ExcuteDataSet(myTrans);
				string WHCode="";
				if(dsInNO.Tables.Count>0 && dsInNO.Tables[0].Rows.Count>0)
				{
					for(int i=0;i<dsInNO.Tables[0].Rows.Count;i++)
					{
						string InNo=SqlText(dsInNO.Tables[0].Rows[i]["InNo"].ToString());
						WHCode=SqlText(dsInNO.Tables[0].Rows[i]["WHCode"].ToString());
						//得到SO号
						string getSOString="select distinct a.ReceiveNo,  a.SONo  from so_in as b left join ReceiveOrder as a " +
							" on a.SONo = b.SONo where b.InNo = '"+InNo+"' and a.WHCode ='"+WHCode+"'";

						// SO and receive numbers are read through so_in before its rows are
						// deleted further down, since the join would find nothing afterwards.
						DBconn.SelectDataSetCommandSql=getSOString;
						DataSet dsSO=DBconn.ExcuteDataSet(myTrans);

						//先删除出仓
						string getOutNo="select OutNo from CLPDetail where INNO = '"+InNo+"'";
						DBconn.SelectDataSetCommandSql=getOutNo;
						DataSet dsOut=DBconn.ExcuteDataSet(myTrans);
				
						//取到out单
						if(dsOut.Tables.Count>0 && dsOut.Tables[0].Rows.Count>0)
						{
							// For each outbound order linked to this inbound order, rows are
							// copied to the H_ tables before deletion, and CLP detail rows are
							// deleted before their OutOrder header.
							for(int j=0;j<dsOut.Tables[0].Rows.Count;j++)
							{
								string OutNo=SqlText(dsOut.Tables[0].Rows[j][0].ToString());

								DBconn.InsertCommandSql="insert into H_OutOrder select * from OutOrder where OutNo = '"+OutNo+"'";
								DBconn.ExecuteCommand(myTrans);

								DBconn.InsertCommandSql="insert into H_CLPDetail select * from CLPDetail where OutNo = '"+OutNo+"'";
								DBconn.ExecuteCommand(myTrans);

								DBconn.DeleteCommandSql="delete CLPDetail where OutNo = '"+OutNo+"'";
								DBconn.ExecuteCommand(myTrans);

								DBconn.DeleteCommandSql="delete OutOrder where OutNo = '"+OutNo+"'";
								DBconn.ExecuteCommand(myTrans);
							}
						}
				
						//取到记录条数不为0的SO
						if(dsSO.Tables.Count>0 && dsSO.Tables[0].Rows.Count>0)
						{
							for(int j=0;j<dsSO.Tables[0].Rows.Count;j++)
							{
								DBconn.InsertCommandSql="insert into H_SO_In select * from SO_In where InNo = '"+InNo+"'";
								DBconn.ExecuteCommand(myTrans);

								DBconn.DeleteCommandSql="delete so_in where InNo = '"+InNo+"'";
								DBconn.ExecuteCommand(myTrans);

								//上面已经把在SO_IN表里对应InNO的数据都删除了，
								string ReceiveNo=SqlText(dsSO.Tables[0].Rows[j]["ReceiveNo"].ToString());

								DBconn.InsertCommandSql="insert into H_ReceiveOrder select * from ReceiveOrder where ReceiveNo = '"+ReceiveNo+"' ";
								DBconn.ExecuteCommand(myTrans);

								DBconn.InsertCommandSql="insert into H_ReceiveDetail select * from ReceiveDetail where ReceiveNo = '"+ReceiveNo+"'";
								DBconn.ExecuteCommand(myTrans);

								DBconn.DeleteCommandSql="delete ReceiveDetail where ReceiveNo = '"+ReceiveNo+"'";
								DBconn.ExecuteCommand(myTrans);

								DBconn.DeleteCommandSql="delete ReceiveOrder where ReceiveNo = '"+ReceiveNo+"'";
								DBconn.ExecuteCommand(myTrans);
							}
						}
				
						//备份删除InOrder和InDetail
						DBconn.InsertCommandSql="insert into H_InOrder select * from InOrder where inNo = '"+InNo+"'";
						// The inbound order is archived last, after its outbound, SO and receive
						// records have been moved.
						DBconn.ExecuteCommand(myTrans);

						DBconn.InsertCommandSql="insert into H_InDetail select * from InDetail where inNo = '"+InNo+"'";
						DBconn.ExecuteCommand(myTrans);

						DBconn.DeleteCommandSql="delete InDetail where inNo = '"+InNo+"'";
						DBconn.ExecuteCommand(myTrans);

						DBconn.DeleteCommandSql="delete InOrder where inNo = '"+InNo+"'";
						DBconn.ExecuteCommand(myTrans);

					}
				}
				// Every copy and delete shares myTrans, so a failure at any step undoes all
				// inbound orders handled in this call, not only the current one.
				myTrans.Commit();
				flag=true;
			}
			catch
			{
				// The exception is swallowed; the caller learns of it only through the false
				// return.
				myTrans.Rollback();
				conn.Close();
			}
			return flag;
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Neil becomes
		/// O''Neil; null is returned as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion
    }

    /// <summary>
    ///作业日志类
    /// </summary>
    public class Log
    {
        public Log()
        {
        }

        /// <summary>
        /// Appends one entry to errorLog.txt in the application's startup folder, creating the file
        /// when it does not exist.
        /// </summary>
        private static void WriteLogFile(string input)
        {
            string LogFileName = Application.StartupPath + "\\errorLog.txt";
            FileInfo f = new FileInfo(LogFileName);
            if (!f.Exists)
            {
                f.Create().Close();
            }
            using (FileStream fs = f.OpenWrite())
            {
                StreamWriter wr = new StreamWriter(fs);
                // OpenWrite starts at position 0 and would overwrite older text, so the stream
                // seeks to the end to append.
                wr.BaseStream.Seek(0, SeekOrigin.End);
                wr.Write("\nLog Entry : ");
                // The header holds the current time then the date, in the current culture's long
                // formats.
                wr.Write("{0} {1} \r\n", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
                wr.Write(input + "\n");
                wr.Write("\n------------------------------------\n");
                wr.Flush();
                wr.Close();
            }
        }
    }
}
