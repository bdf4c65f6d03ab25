using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.Frm
{
	/// <summary>
	/// 录入窗体基类：按控件组外观编码生成录入控件与网格列，提供打印与 F1 帮助
	/// </summary>
	public class FrmBaseInput : Form
	{
		/// <summary>
		/// 录入下拉框选择改变，sender 为该下拉框
		/// </summary>
		public event EventHandler InputComboBoxSelectedIndexChanged;

		/// <summary>
		/// 录入网格光标移动之后，sender 为该网格
		/// </summary>
		public event RangeEventHandler InputGridAfterRowColChange;

		private string _HelpText=string.Empty;

		/// <summary>
		/// 各控件组外观编码的打印设置
		/// </summary>
		private Hashtable _PageSettings=new Hashtable();

		public FrmBaseInput()
		{
			this.KeyPreview=true;
		}

		public bool StateExplain{get;set;}

		/// <summary>
		/// 读取外观定义 stylesCode.xml（程序目录）：生成录入下拉框，设置网格列，读取帮助
		/// </summary>
		public void CommonlyInputInitialize(string stylesCode,int operationState)
		{
			XmlDocument styles=new XmlDocument();
			styles.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,stylesCode+".xml"));
			_HelpText=styles.SelectSingleNode("//Help").InnerText.Trim();

			ArrayList comboBoxes=new ArrayList();
			foreach(XmlElement node in styles.SelectNodes("//ComboBox"))
			{
				Point location=new Point(int.Parse(node.GetAttribute("X")),int.Parse(node.GetAttribute("Y")));
				Label label=new Label();
				label.Text=node.GetAttribute("Label");
				label.AutoSize=true;
				label.Location=location+new Size(0,4);
				InputComboBox comboBox=new InputComboBox();
				comboBox.Name=node.GetAttribute("Name");
				comboBox.DropDownStyle=ComboBoxStyle.DropDownList;
				comboBox.Location=location+new Size(60,0);
				comboBox.Width=int.Parse(node.GetAttribute("Width"));
				this.Controls.Add(label);
				this.Controls.Add(comboBox);

				DataTable items=new DataTable();
				items.Columns.Add("Code");
				items.Columns.Add("Name");
				foreach(XmlElement item in node.SelectNodes("Item"))
					items.Rows.Add(item.GetAttribute("Code"),item.GetAttribute("Name"));
				comboBox.DisplayMember="Name";
				comboBox.ValueMember="Code";
				comboBox.DataSource=items;
				comboBoxes.Add(comboBox);
			}

			foreach(Control control in this.Controls)
			{
				GridInput grid=control as GridInput;
				if(grid==null)
					continue;
				grid.Cols.Clear();
				foreach(XmlElement node in styles.SelectNodes("//Column"))
				{
					Column column=new Column();
					column.Name=node.GetAttribute("Name");
					column.Caption=node.GetAttribute("Caption");
					column.Index=grid.Cols.Count;
					column.Visible=node.GetAttribute("Visible")!="false";
					grid.Cols.Add(column);
				}
				grid.Invalidate();
				grid.AfterRowColChange+=new RangeEventHandler(InputGrid_AfterRowColChange);
			}

			// 下拉框有了项目之后才转发其选择改变
			foreach(InputComboBox comboBox in comboBoxes)
				comboBox.SelectedIndexChanged+=new EventHandler(InputComboBox_SelectedIndexChanged);
		}

		private void InputComboBox_SelectedIndexChanged(object sender,EventArgs e)
		{
			if(InputComboBoxSelectedIndexChanged!=null)
				InputComboBoxSelectedIndexChanged(sender,e);
		}

		private void InputGrid_AfterRowColChange(object sender,RangeEventArgs e)
		{
			if(InputGridAfterRowColChange!=null)
				InputGridAfterRowColChange(sender,e);
		}

		/// <summary>
		/// F1 显示本窗体的帮助
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode==Keys.F1)
				MessageWindow.Show(_HelpText,StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Information);
			base.OnKeyDown(e);
		}

		#region 打印
		private PageSettings Settings(string stylesCode)
		{
			if(_PageSettings[stylesCode]==null)
				_PageSettings[stylesCode]=new PageSettings();
			return (PageSettings)_PageSettings[stylesCode];
		}

		/// <summary>
		/// 打印内容为控件的画面
		/// </summary>
		private PrintDocument Document(string stylesCode,Control control)
		{
			Bitmap picture=new Bitmap(control.Width,control.Height);
			control.DrawToBitmap(picture,new Rectangle(Point.Empty,control.Size));
			PrintDocument document=new PrintDocument();
			document.DefaultPageSettings=Settings(stylesCode);
			document.PrintPage+=delegate(object sender,PrintPageEventArgs e)
			{
				e.Graphics.DrawImage(picture,e.MarginBounds.Location);
			};
			return document;
		}

		public void PrintSetupOperation(string stylesCode)
		{
			PageSetupDialog dialog=new PageSetupDialog();
			dialog.PageSettings=Settings(stylesCode);
			dialog.ShowDialog(this);
		}

		public void PrintViewOperation(string stylesCode,Control control)
		{
			PrintPreviewDialog dialog=new PrintPreviewDialog();
			dialog.Document=Document(stylesCode,control);
			dialog.ShowDialog(this);
		}

		public void PrintOperation(string stylesCode,Control control)
		{
			PrintDialog dialog=new PrintDialog();
			dialog.Document=Document(stylesCode,control);
			if(dialog.ShowDialog(this)==DialogResult.OK)
				dialog.Document.Print();
		}
		#endregion
	}
}
