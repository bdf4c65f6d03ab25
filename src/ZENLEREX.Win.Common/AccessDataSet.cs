using System.Data;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 服务端请求
	/// </summary>
	public class AccessDataSet
	{
		/// <summary>
		/// 新建请求，DataSetName 为服务端据以分派的对象编码
		/// </summary>
		public DataSet CreatInDataSet(string ObjectCode)
		{
			return new DataSet(ObjectCode);
		}
	}
}
