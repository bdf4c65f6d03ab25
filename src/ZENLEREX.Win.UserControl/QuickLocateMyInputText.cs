using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 快速定位：输入时把 QuickGrid 的光标移到 QueryColIndex 列以所输内容开头的第一行
	/// </summary>
	public class QuickLocateMyInputText : System.Windows.Forms.UserControl
	{
		private TextBox textBox=new TextBox();

		public QuickLocateMyInputText()
		{
			textBox.Dock=DockStyle.Fill;
			textBox.TextChanged+=new EventHandler(textBox_TextChanged);
			this.Controls.Add(textBox);
		}

		public C1FlexGrid QuickGrid{get;set;}
		public short QueryColIndex{get;set;}
		public string QueryColName{get;set;}
		public bool IsMultiQuery{get;set;}

		public string TextBoxText
		{
			get{return textBox.Text;}
			set{textBox.Text=value;}
		}

		#region 设计器属性
		public Color BorderColor{get;set;}
		public new ButtonBorderStyle BorderStyle{get;set;}
		public string ConsultCode{get;set;}
		public object ConsultParameter{get;set;}
		public string ConsultSql{get;set;}
		public bool CopyData{get;set;}
		public DataType DataType{get;set;}
		public int DecimalLength{get;set;}
		public string DefaultValue{get;set;}
		public string ErrorMessageName{get;set;}
		public string ExpressionCode{get;set;}
		public string FieldName{get;set;}
		public bool HelpButton{get;set;}
		public bool HelpButtonEnabled{get;set;}
		public bool InputAllChar{get;set;}
		public int IntLength{get;set;}
		public bool LabelAlign{get;set;}
		public string LabelText{get;set;}
		public int MaxLength{get;set;}
		public int MaxLimit{get;set;}
		public decimal MaxValue{get;set;}
		public int MinLimit{get;set;}
		public decimal MinValue{get;set;}
		public string MoveFocus{get;set;}
		public bool Multiline{get;set;}
		public bool NotAllowEmpty{get;set;}
		public int OperationState{get;set;}
		public char PasswordChar{get;set;}
		public bool Positive{get;set;}
		public QueryConnectionType QueryConnectionType{get;set;}
		public QueryType QueryType{get;set;}
		public bool ReadOnly{get;set;}
		public Color ReadOnlyBackColor{get;set;}
		public string ReferenceFieldName{get;set;}
		public bool ReferenceMerge{get;set;}
		public bool Resume{get;set;}
		public bool ReturnData{get;set;}
		public bool ReturnNull{get;set;}
		public bool ShowDefaultValue{get;set;}
		public bool ShowKilobit{get;set;}
		public bool ShowValidityMessage{get;set;}
		public bool StateAdd{get;set;}
		public bool StateUpdate{get;set;}
		public bool TextBoxEnabled{get;set;}
		public bool TextBoxReadOnly{get;set;}
		public string ValidityCheckCode{get;set;}
		public object ValidityCheckParameter{get;set;}
		public string ValidityCheckSql{get;set;}
		public string ValidityValue{get;set;}
		public bool ZeroClear{get;set;}
		#endregion

		private void textBox_TextChanged(object sender,EventArgs e)
		{
			if(QuickGrid==null || textBox.Text=="")
				return;
			for(int row=QuickGrid.Rows.Fixed;row<QuickGrid.Rows.Count;row++)
				if(Convert.ToString(QuickGrid[row,QueryColIndex]).StartsWith(textBox.Text))
				{
					QuickGrid.Row=row;
					return;
				}
		}
	}
}
