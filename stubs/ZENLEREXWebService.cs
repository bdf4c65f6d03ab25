// Stand-in for the accounting server that the client reaches through StaticVariable.sZENLEREXWebService.
// The server can't be had; this runs its preset ageing operations in process on rows kept in an XML file.
using System;
using System.Data;
using System.IO;

namespace ZENLEREX.WebService
{
	/// <summary>
	/// 服务端替身：按请求的对象编码（DataSetName）执行操作，数据存于 XML 文件
	/// </summary>
	public class ZENLEREXWebService
	{
		private string _DataFile;

		public ZENLEREXWebService(string dataFile)
		{
			_DataFile=dataFile;
		}

		/// <summary>
		/// 执行请求；失败时 result 的 Exception 表第一行 Message 为原因
		/// </summary>
		public bool Execute(DataSet request,ref DataSet result)
		{
			try
			{
				DataSet data=new DataSet("PreAgeData");
				DataTable rows=data.Tables.Add("PreAge");
				foreach(string name in "VoucherMainID,CompanyID,AgeSort,AccCode,AccName,CusCode,CusName,SupplierCode,SupplierName".Split(','))
					rows.Columns.Add(name);
				if(File.Exists(_DataFile))
					data.ReadXml(_DataFile,XmlReadMode.IgnoreSchema);

				switch(request.DataSetName)
				{
					case "Cwzz_PreAge_QueryAll":
						DataTable answer=rows.Clone();
						answer.TableName="BaseSetDataTable";
						string companyID=Condition(request,"CompanyID"),ageSort=Condition(request,"AgeSort");
						foreach(DataRow row in rows.Rows)
							if(row["CompanyID"].ToString()==companyID && row["AgeSort"].ToString()==ageSort)
								answer.ImportRow(row);
						result.Tables.Add(answer);
						return true;
					case "Cwzz_PreAge_Insert":
						DataRow added=rows.NewRow();
						Copy(request.Tables[0].Rows[0],added);
						added["CompanyID"]=request.Tables["dtTable"].Rows[0]["CompanyID"];
						added["AgeSort"]=request.Tables["dtTable"].Rows[0]["AgeSort"];
						added["VoucherMainID"]=Guid.NewGuid().ToString();
						rows.Rows.Add(added);
						DataTable id=result.Tables.Add("VoucherMainID");
						id.Columns.Add("Value");
						id.Rows.Add(added["VoucherMainID"]);
						break;
					case "Cwzz_PreAge_Update":
						Copy(request.Tables[0].Rows[0],Find(rows,request.Tables[0].Rows[0]["VoucherMainID"].ToString()));
						break;
					case "Cwzz_PreAge_Delete":
						rows.Rows.Remove(Find(rows,Condition(request,"VoucherMainID")));
						break;
					default:
						throw new InvalidOperationException("未知的对象编码："+request.DataSetName);
				}
				data.WriteXml(_DataFile);
				return true;
			}
			catch(Exception ex)
			{
				result=new DataSet();
				result.Tables.Add("Exception").Columns.Add("Message");
				result.Tables["Exception"].Rows.Add(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// QueryCondition 表中名为 name 的值
		/// </summary>
		private static string Condition(DataSet request,string name)
		{
			foreach(DataRow row in request.Tables["QueryCondition"].Rows)
				if(row["Name"].ToString()==name)
					return row["Value"].ToString();
			return string.Empty;
		}

		private static DataRow Find(DataTable rows,string voucherMainID)
		{
			foreach(DataRow row in rows.Rows)
				if(row["VoucherMainID"].ToString()==voucherMainID)
					return row;
			throw new InvalidOperationException("记录不存在或已被删除："+voucherMainID);
		}

		/// <summary>
		/// 复制网格行的数据列，公司与账龄类别保持不变
		/// </summary>
		private static void Copy(DataRow from,DataRow to)
		{
			foreach(DataColumn column in from.Table.Columns)
				if(to.Table.Columns.Contains(column.ColumnName) && column.ColumnName!="CompanyID" && column.ColumnName!="AgeSort")
					to[column.ColumnName]=from[column];
		}
	}
}
