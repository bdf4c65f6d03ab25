using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

using ZENLEREX.Win.Common;
using ZENLEREX.WebService;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// 程序入口：按 App.config 设置会话，打开账龄预置窗体
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			StaticVariable.OperationCompanyID=ConfigurationManager.AppSettings["OperationCompanyID"];
			StaticVariable.sZENLEREXWebService=new ZENLEREXWebService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,ConfigurationManager.AppSettings["DataFile"]));
			Application.Run(new Cwzz_PreAge());
		}
	}
}
