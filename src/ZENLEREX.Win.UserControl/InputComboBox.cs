using System.Windows.Forms;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 录入下拉框，项目为编码（ValueMember）与名称
	/// </summary>
	public class InputComboBox : ComboBox
	{
		/// <summary>
		/// 选中项的编码，未选为空串；赋值按编码选中，没有该编码则不选
		/// </summary>
		public string Value
		{
			get{return this.SelectedIndex<0?"":this.SelectedValue.ToString();}
			set
			{
				int index=-1;
				for(int i=this.Items.Count-1;i>=0;i--)
					if(this.FilterItemOnProperty(this.Items[i],this.ValueMember).ToString()==value)
						index=i;
				this.SelectedIndex=index;
			}
		}
	}
}
