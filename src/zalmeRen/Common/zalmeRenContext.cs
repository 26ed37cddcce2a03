using System;
namespace zalmeRen.Common
{
	/// <summary>
	/// 当前登录上下文，调用者登录后设置LoginID
	/// </summary>
	public class zalmeRenContext
	{
		private static zalmeRenContext current = new zalmeRenContext();

		/// <summary>
		/// 当前上下文（不为null）
		/// </summary>
		public static zalmeRenContext Current
		{
			get { return current; }
		}

		/// <summary>
		/// 登录用户编号
		/// </summary>
		public string LoginID;
	}
}
