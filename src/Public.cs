/*
 * Holds application-wide shared values. These include enums for order, operation, table, check,
 * in-order and lock kinds, string tags for edit operations, a numeric format string and a mail
 * recipient list. It also has three settings read from the application configuration and the
 * Chinese display names of forms. The only work done here is reading configuration when the
 * class's static fields are first initialized.
 */
using System.Data.SqlClient;
using DataBase;
namespace Sys
{
	public class Public
	{
        public enum OrderType { In, Out }
        //接收人
        public const string Receiver ="5306";
        //复制
        public const string copyType="Copy";
        //添加
        public const string addType="Add";
        //编辑
        public const string editType="Edit";
        //删除
        public const string delType="Delete";
        /// <summary>
        /// The Add, Edit, Delete and Send values match the addType, editType, delType and sendType
        /// strings; copyType has no enum counterpart.
        /// </summary>
        public enum OperationType { Add, Edit, Delete, Send }
        public const string sendType="Send";
        /// <summary>
        /// A custom .NET numeric format that always gives three decimals, e.g. 1.5 becomes "1.500"
        /// and 2.34567 rounds to "2.346".
        /// </summary>
        public const string stringFormat="0.000";
        /// <summary>
        /// Holds two recipient addresses in one string, separated by a semicolon, rather than a
        /// single address.
        /// </summary>
        public const string email="devept@company.example;sa@company.example";
        public enum TableType { Head, Detail }
        public enum CheckType { ReceiveOrder, InOrder }
        public enum InOrderType { LocalInOrder, XHInOrder }
        public enum LockType { Lock, UnLock }
        public const string seeFrm="frmSee";
        /// <summary>
        /// Each of these three is read from appSettings once, during static initialization; a
        /// missing key leaves the field null.
        /// </summary>
        public static string Location = System.Configuration.ConfigurationSettings.AppSettings["Location"];
        public static string LogisticCode = System.Configuration.ConfigurationSettings.AppSettings["LogisticCode"];
        public static string OrignCountry = System.Configuration.ConfigurationSettings.AppSettings["OrignCountry"];
        //满足角色名对应设置
        public static string frmInOutFind="入仓信息查询";
        /// <summary>
        /// Unlike the const fields above, these form names are mutable static strings, so any code
        /// can reassign them at runtime.
        /// </summary>
        public static string frmCustSingle="查询单票仓单反馈信息";
        public static string frmCustTotal="入/出仓库反馈信息汇总";
        public static string frmCustTotalFind="入/出仓库反馈信息汇总查询";
        public static string frmCancel="仓单做废信息";
        public static string frmCancelFind="仓单做废信息查询";
        //用户信息管理
        public static string frmUserAdd="新增用户";
        public static string frmUserEdit="修改用户";
        public static string frmUserManager="用户管理";
        //超期货
        public static string frmDueList="超期货物";
        public static string frmDueQuery="超期货查询";
        //权限管理
        public static string frmRoleList="权限管理";
        public static string frmRoleAdd="新增角色";
        public static string frmRoleEdit="编辑角色";
        //货物出仓
        public static string frmCargoOut="出仓管理";
        //入仓详细列表
        public static string frmSearchInNo="入仓详细列表";
        //查询收货详细列表
        public static string frmSearchSONo="收货详细列表";
        //重新在declaration和cost_sys数据库操作
        public static string frmReSend="重发送";
        //出仓单查询
        public static string frmOutOrderFind="出仓单查询";
        //出仓单
        public static string frmOutOrder="出仓清单";
        //出仓申请书
        public static string frmOutRequest="出仓申请书";
        //报关单
        public static string frmDelaration="出仓报关单";
        //船舶代理提单
        public static string frmshipper="船舶代理提单";
        //提单份数统计
        public static string frmCustCountNum="出仓报关单份数统计表";
        //SO信息查找
        public static string frmSOSearch="SO关联信息";
        //发送Cust
        public static string frmSendCust="发送海关数据";
        //系统日志表
        public static string frmSysLog="系统日志";
        //提运单号列表
		public static string frmBLNoList ="提运单号列表";
        //提运单号增加
        public static string frmBLNoAdd="增加提运单";
        public static string frmBLNoEdit="修改提运单";
        public static string frmBLNoFind="查找提运单号";
        //处理监控中心发送过来的出仓单
        public static string frmOtherCLP="接收出仓单";
    }
}
