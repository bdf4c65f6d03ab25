using ZENLEREX.WebService;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 会话变量，由程序入口设置
	/// </summary>
	public class StaticVariable
	{
		/// <summary>
		/// 会话所在公司编码
		/// </summary>
		public static string OperationCompanyID=string.Empty;

		/// <summary>
		/// 消息窗口标题
		/// </summary>
		public static string MessageBoxTitle="系统提示";

		/// <summary>
		/// 服务端对象
		/// </summary>
		public static ZENLEREXWebService sZENLEREXWebService;
	}
}
