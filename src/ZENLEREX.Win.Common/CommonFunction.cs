/*
 * Finds controls by name through the whole control tree and checks operation codes against the
 * comma-separated Rights app setting, warning on denial when asked.
 */
using System.Configuration;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 公共函数
	/// </summary>
	public class CommonFunction
	{
		/// <summary>
		/// 在 parent 之下按名称查找控件，找不到返回 null
		/// </summary>
		public static Control FindControl(Control parent,string name)
		{
			Control[] found=parent.Controls.Find(name,true);
			return found.Length>0?found[0]:null;
		}

		/// <summary>
		/// 会话是否可用该操作对象（App.config 的 Rights）；ShowMessage 为真且不可用时提示
		/// </summary>
		public static bool Security(string ObjectCode,bool ShowMessage)
		{
			// Wrapping both sides in commas matches whole entries only: with Rights "A1,A12", code
			// "A1" is found but "A" is not.
			string rights=","+ConfigurationManager.AppSettings["Rights"]+",";
			if(rights.IndexOf(","+ObjectCode+",")>=0)
				return true;
			if(ShowMessage)
				MessageWindow.Show("没有使用该功能的权限！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
			return false;
		}
	}
}
