/*
 * Edits a grid of records for one company, in one of two modes: customers when the AgeSort combo
 * box holds "01", suppliers otherwise. Load sets the server object codes and the style code, then
 * runs the base input initialization and looks up the CompanyID and AgeSort combo boxes by name. A
 * combo box change switches the visible columns and reloads the grid through the web service.
 * Leaving an edited row validates it and then inserts or updates it: a null OperationColumnID cell
 * means insert, and the returned ID is written back into that cell. Deleting removes unsaved rows
 * locally and calls the server for saved ones.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using ZENLEREX.Win.Common;
using ZENLEREX.Win.Frm;
using ZENLEREX.Win.UserControl;

namespace ZENLEREX.Client.Cwzz
{
	/// <summary>
	/// Cwzz_PreAge 的摘要说明。
	/// </summary>
	public class Cwzz_PreAge : FrmBaseInput
	{
		#region 声明变量
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.ToolBar toolBarBase;
		private System.Windows.Forms.ToolBarButton PrintSetButton;
		private System.Windows.Forms.ToolBarButton PrintButton;
		private System.Windows.Forms.ToolBarButton PrintViewButton;
		private System.Windows.Forms.ToolBarButton toolBarButton;
		public System.Windows.Forms.ImageList imageListBase;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private ZENLEREX.Win.UserControl.GridInput gridInputAddRow;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private ZENLEREX.Win.UserControl.QuickLocateMyInputText QuickLocate;
		/// <summary>
		/// InitializeComponent never creates this or AgeSort; Load assigns both from FindControl,
		/// so they stay null until Load has run.
		/// </summary>
		private ZENLEREX.Win.UserControl.InputComboBox CompanyID;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 控件组外观编码
		/// </summary>
		private string _InputControlsStylesCode=string.Empty;

		/// <summary>
		/// 查询条件代码
		/// </summary>
		private string _QueryConditionCode=string.Empty;

		/// <summary>
		/// 查询条件名称
		/// </summary>
		private string _QueryConditionName=string.Empty;
		private string _QueryConditionCodeText=string.Empty;
		private string _QueryConditionNameText=string.Empty;
		private string _ServerQueryOperationObjectCode=string.Empty;
		private string _ServerInsertOperationObjectCode=string.Empty;
		private string _ServerUpdateOperationObjectCode=string.Empty;
		private string _ServerDelOperationObjectCode=string.Empty;
		private ZENLEREX.Win.UserControl.InputComboBox AgeSort;
		/// <summary>
		/// Names the grid column that holds the server-side row ID; QueryOperation's callers,
		/// SaveRow and DeleteRowOperation treat a null cell in it as a row not yet saved.
		/// </summary>
		private string _OperationColumnID=string.Empty;

		#endregion
		public Cwzz_PreAge()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		#region Dispose
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion
		#region 窗体初始化

		/// <summary>
		/// The Tag strings given to the toolbar buttons here are the exact keys
		/// toolBarBase_ButtonClick switches on, so a renamed Tag leaves its button doing nothing.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Cwzz_PreAge));
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBarBase = new System.Windows.Forms.ToolBar();
			this.PrintSetButton = new System.Windows.Forms.ToolBarButton();
			this.PrintButton = new System.Windows.Forms.ToolBarButton();
			this.PrintViewButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.imageListBase = new System.Windows.Forms.ImageList(this.components);
			this.gridInputAddRow = new ZENLEREX.Win.UserControl.GridInput();
			this.QuickLocate = new ZENLEREX.Win.UserControl.QuickLocateMyInputText();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.toolBarBase);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(666, 40);
			this.panel1.TabIndex = 13;
			// 
			// toolBarBase
			// 
			this.toolBarBase.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.toolBarBase.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.PrintSetButton,
																							this.PrintButton,
																							this.PrintViewButton,
																							this.toolBarButton,
																							this.DelButton,
																							this.toolBarButton2,
																							this.SysHelpButton,
																							this.ExitButton});
			this.toolBarBase.ButtonSize = new System.Drawing.Size(37, 39);
			this.toolBarBase.Divider = false;
			this.toolBarBase.Dock = System.Windows.Forms.DockStyle.None;
			this.toolBarBase.DropDownArrows = true;
			this.toolBarBase.ImageList = this.imageListBase;
			this.toolBarBase.Location = new System.Drawing.Point(10, 1);
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.ShowToolTips = true;
			this.toolBarBase.Size = new System.Drawing.Size(667, 43);
			this.toolBarBase.TabIndex = 13;
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarBase_ButtonClick);
			// 
			// PrintSetButton
			// 
			this.PrintSetButton.ImageIndex = 1;
			this.PrintSetButton.Tag = "PrintSetButton";
			this.PrintSetButton.Text = "设置";
			this.PrintSetButton.ToolTipText = "打印设置";
			// 
			// PrintButton
			// 
			this.PrintButton.ImageIndex = 0;
			this.PrintButton.Tag = "PrintButton";
			this.PrintButton.Text = "打印";
			this.PrintButton.ToolTipText = "打印当前表格内容";
			// 
			// PrintViewButton
			// 
			this.PrintViewButton.ImageIndex = 2;
			this.PrintViewButton.Tag = "PrintViewButton";
			this.PrintViewButton.Text = "预览";
			this.PrintViewButton.ToolTipText = "打印预览";
			// 
			// toolBarButton
			// 
			this.toolBarButton.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删行";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// imageListBase
			// 
			this.imageListBase.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListBase.ImageSize = new System.Drawing.Size(20, 20);
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			this.imageListBase.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(221)), ((System.Byte)(231)));
			// 
			// gridInputAddRow
			// 
			this.gridInputAddRow.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.FixedOnly;
			this.gridInputAddRow.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridInputAddRow.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.gridInputAddRow.CellButtonImage = ((System.Drawing.Image)(resources.GetObject("gridInputAddRow.CellButtonImage")));
			this.gridInputAddRow.Colmns = null;
			this.gridInputAddRow.ColumnInfo = "5,1,0,0,0,75,Columns:";
			this.gridInputAddRow.CopyOperation = false;
			this.gridInputAddRow.DataRows = 8;
			this.gridInputAddRow.DataTableName = "";
			this.gridInputAddRow.FixedRowHeigth = 21;
			this.gridInputAddRow.GridDataSource = null;
			this.gridInputAddRow.GridStylesCode = "";
			this.gridInputAddRow.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
			this.gridInputAddRow.Location = new System.Drawing.Point(0, 72);
			this.gridInputAddRow.Name = "gridInputAddRow";
			this.gridInputAddRow.OperationState = 0;
			this.gridInputAddRow.Print = false;
			this.gridInputAddRow.ReferenceDataOperation = false;
			this.gridInputAddRow.Resume = true;
			this.gridInputAddRow.ReturnData = true;
			this.gridInputAddRow.RowHeigth = 21;
			this.gridInputAddRow.Rows.Count = 9;
			this.gridInputAddRow.Rows.DefaultSize = 18;
			this.gridInputAddRow.SelectColumnName = "";
			this.gridInputAddRow.ShowDelete = false;
			this.gridInputAddRow.ShowErrMessage = false;
			this.gridInputAddRow.ShowFixedRowInput = false;
			this.gridInputAddRow.ShowInsert = false;
			this.gridInputAddRow.ShowSelectColumn = false;
			this.gridInputAddRow.ShowSumGrid = false;
			this.gridInputAddRow.Size = new System.Drawing.Size(664, 352);
			this.gridInputAddRow.StyleInfo = "Normal{Font:宋体, 9pt;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:ControlText;W" +
				"ordWrap:True;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;Fo" +
				"reColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:" +
				"HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:AppWorks" +
				"pace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor" +
				":White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackCo" +
				"lor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;Fore" +
				"Color:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{B" +
				"ackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;" +
				"ForeColor:White;}\t";
			this.gridInputAddRow.StylesData = null;
			this.gridInputAddRow.StylesDataColmns = null;
			this.gridInputAddRow.StylesDatas = null;
			this.gridInputAddRow.SumGridBackColor = System.Drawing.Color.Empty;
			this.gridInputAddRow.SumLabel = "";
			this.gridInputAddRow.TabIndex = 18;
			this.gridInputAddRow.RowEditChange += new ZENLEREX.Win.UserControl.GridInput.RowChangeEventHandler(this.gridInputAddRow_RowEditChange);
			// 
			// QuickLocate
			// 
			this.QuickLocate.BackColor = System.Drawing.Color.Transparent;
			this.QuickLocate.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(147)), ((System.Byte)(175)));
			this.QuickLocate.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
			this.QuickLocate.ConsultCode = "";
			this.QuickLocate.ConsultParameter = null;
			this.QuickLocate.ConsultSql = "";
			this.QuickLocate.CopyData = true;
			this.QuickLocate.DataType = ZENLEREX.Win.UserControl.DataType.Char;
			this.QuickLocate.DecimalLength = 4;
			this.QuickLocate.DefaultValue = "";
			this.QuickLocate.ErrorMessageName = "";
			this.QuickLocate.ExpressionCode = "";
			this.QuickLocate.FieldName = "";
			this.QuickLocate.HelpButton = false;
			this.QuickLocate.HelpButtonEnabled = true;
			this.QuickLocate.InputAllChar = false;
			this.QuickLocate.IntLength = 7;
			this.QuickLocate.IsMultiQuery = false;
			this.QuickLocate.LabelAlign = true;
			this.QuickLocate.LabelText = "";
			this.QuickLocate.Location = new System.Drawing.Point(136, 48);
			this.QuickLocate.MaxLength = 32767;
			this.QuickLocate.MaxLimit = 0;
			this.QuickLocate.MaxValue = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.QuickLocate.MinLimit = 0;
			this.QuickLocate.MinValue = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.QuickLocate.MoveFocus = "";
			this.QuickLocate.Multiline = false;
			this.QuickLocate.Name = "QuickLocate";
			this.QuickLocate.NotAllowEmpty = false;
			this.QuickLocate.OperationState = 0;
			this.QuickLocate.PasswordChar = '\0';
			this.QuickLocate.Positive = true;
			this.QuickLocate.QueryColName = "";
			this.QuickLocate.QueryConnectionType = ZENLEREX.Win.UserControl.QueryConnectionType.AndConnection;
			this.QuickLocate.QueryType = ZENLEREX.Win.UserControl.QueryType.RealTimeDBQuery;
			this.QuickLocate.ReadOnly = false;
			this.QuickLocate.ReadOnlyBackColor = System.Drawing.Color.FromArgb(((System.Byte)(223)), ((System.Byte)(227)), ((System.Byte)(239)));
			this.QuickLocate.ReferenceFieldName = "";
			this.QuickLocate.ReferenceMerge = false;
			this.QuickLocate.Resume = true;
			this.QuickLocate.ReturnData = true;
			this.QuickLocate.ReturnNull = false;
			this.QuickLocate.ShowDefaultValue = false;
			this.QuickLocate.ShowKilobit = false;
			this.QuickLocate.ShowValidityMessage = true;
			this.QuickLocate.Size = new System.Drawing.Size(100, 24);
			this.QuickLocate.StateAdd = false;
			this.QuickLocate.StateUpdate = false;
			this.QuickLocate.TabIndex = 19;
			this.QuickLocate.TextBoxEnabled = true;
			this.QuickLocate.TextBoxReadOnly = false;
			this.QuickLocate.TextBoxText = "";
			this.QuickLocate.ValidityCheckCode = "";
			this.QuickLocate.ValidityCheckParameter = null;
			this.QuickLocate.ValidityCheckSql = "";
			this.QuickLocate.ValidityValue = "";
			this.QuickLocate.ZeroClear = true;
			// 
			// Cwzz_PreAge
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(236)), ((System.Byte)(243)));
			this.ClientSize = new System.Drawing.Size(666, 429);
			this.Controls.Add(this.QuickLocate);
			this.Controls.Add(this.gridInputAddRow);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Cwzz_PreAge";
			this.StateExplain = false;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cwzz_PreAge_KeyDown);
			this.InputComboBoxSelectedIndexChanged += new System.EventHandler(this.Cwzz_PreAge_InputComboBoxSelectedIndexChanged);
			this.Load += new System.EventHandler(this.Cwzz_PreAge_Load);
			this.InputGridAfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.Cwzz_PreAge_InputGridAfterRowColChange);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridInputAddRow)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion


		#region 属性操作
		/// <summary>
		/// 控件组外观编码
		/// </summary>
		[System.ComponentModel.Description("控件组外观编码"),
		System.ComponentModel.Category("新增")]
		public string InputControlsStylesCode{
			get{return _InputControlsStylesCode;}
			set{_InputControlsStylesCode=value;}
		}

		/// <summary>
		/// 操作表唯一ID标识,要求网格列ID与表中ID名称相同
		/// </summary>
		[System.ComponentModel.Description("操作表唯一ID标识,要求网格列ID与表中ID名称相同"),
		System.ComponentModel.Category("新增")]
		public string OperationColumnID{
			get{return _OperationColumnID;}
			set{_OperationColumnID=value;}
		}

		/// <summary>
		/// 查询条件代码
		/// </summary>
		[System.ComponentModel.Description("查询条件代码"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionCode{
			get{return _QueryConditionCode;}
			set{_QueryConditionCode=value;}
		}
		
		/// <summary>
		/// 查询条件名称
		/// </summary>
		[System.ComponentModel.Description("查询条件名称"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionName{
			get{return _QueryConditionName;}
			set{_QueryConditionName=value;}
		}

		/// <summary>
		/// 查询条件代码内容
		/// </summary>
		[System.ComponentModel.Description("查询条件代码内容"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionCodeText{
			get{return _QueryConditionCodeText;}
			set{_QueryConditionCodeText=value;}
		}

		/// <summary>
		/// 查询条件名称内容
		/// </summary>
		[System.ComponentModel.Description("查询条件名称内容"),
		System.ComponentModel.Category("新增")]
		public string QueryConditionNameText{
			get{return _QueryConditionNameText;}
			set{_QueryConditionNameText=value;}
		}
		/// <summary>
		/// Server端进行查询操作的对象代码
		/// </summary>
		[System.ComponentModel.Description("Server端进行查询操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerQueryOperationObjectCode{
			get{return _ServerQueryOperationObjectCode;}
			set{_ServerQueryOperationObjectCode=value;}
		}

		/// <summary>
		/// Server端进行插入操作的对象代码
		/// </summary>
		[System.ComponentModel.Description("Server端进行插入操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerInsertOperationObjectCode{
			get{return _ServerInsertOperationObjectCode;}
			set{_ServerInsertOperationObjectCode=value;}
		}

		/// <summary>
		/// Server端进行修改操作的对象代码
		/// </summary>
		[System.ComponentModel.Description("Server端进行修改操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerUpdateOperationObjectCode{
			get{return _ServerUpdateOperationObjectCode;}
			set{_ServerUpdateOperationObjectCode=value;}
		}

		/// <summary>
		/// Server端进行删除操作的对象代码
		/// </summary>
		[System.ComponentModel.Description("Server端进行删除操作的对象代码"),
		System.ComponentModel.Category("新增")]
		public string ServerDelOperationObjectCode{
			get{return _ServerDelOperationObjectCode;}
			set{_ServerDelOperationObjectCode=value;}
		}
		#endregion


		#region 窗体加载
		private void Cwzz_PreAge_Load(object sender, System.EventArgs e)
		{
			#region 设置属性

			// Quick locate searches column 0 of the grid under the column name AccCode, one value
			// at a time.
			QuickLocate.QuickGrid=this.gridInputAddRow;
			QuickLocate.IsMultiQuery=false;
			QuickLocate.QueryColIndex=0;
			QuickLocate.QueryColName="AccCode";
			#region 设置查询条件
			this.QueryConditionCode="CompanyID";
			this.QueryConditionName="AccName";

			// Every insert, update and delete decision below reads this column, so the grid must
			// contain a column named VoucherMainID.
			this.OperationColumnID="VoucherMainID";

			#endregion
			
			#region 对象编码
			// These codes choose the server operation each request runs: QueryOperation, the two
			// SaveRow paths and DeleteRowOperation each build their request DataSet from one of
			// them.
			this.ServerQueryOperationObjectCode="Cwzz_PreAge_QueryAll";
			this.ServerInsertOperationObjectCode="Cwzz_PreAge_Insert";
			this.ServerUpdateOperationObjectCode="Cwzz_PreAge_Update";
			this.ServerDelOperationObjectCode="Cwzz_PreAge_Delete";
			#endregion
			
			this.InputControlsStylesCode="Cwzz_PreAge";
			#endregion

			// The style code must be set before this call, and the FindControl lookups below
			// expect controls named CompanyID and AgeSort to exist once it returns.
			base.CommonlyInputInitialize(this.InputControlsStylesCode,0);
			
			// A found control that is not an InputComboBox makes the cast throw; a control that is
			// not found yields null, and the next line then throws.
			this.CompanyID=(InputComboBox)CommonFunction.FindControl(this,"CompanyID");
			this.AgeSort=(InputComboBox)CommonFunction.FindControl(this,"AgeSort");

			// Starts the form on the current operating company.
			this.CompanyID.Value=StaticVariable.OperationCompanyID;
		}



		#endregion
		/// <summary>
		/// 调用WebService实现对表数据的查询操作:返回DateSet 的表名称为BaseSetDataTable
		/// </summary>
		public void QueryOperation()
		{
			//通过访问WebService实现查询操作
			DataSet DataSetQuery=new AccessDataSet().CreatInDataSet(this.ServerQueryOperationObjectCode);

			// The request carries a QueryCondition table of Name/Value pairs, here two rows; for
			// example, company 001 in customer mode sends (CompanyID, 001) and (AgeSort, 01).
			DataTable tablequery=new DataTable("QueryCondition");
			tablequery.Columns.Add("Name");
			tablequery.Columns.Add("Value");	

			DataRow rowquery=tablequery.NewRow();
			rowquery["Name"]="CompanyID";
			rowquery["Value"]=CompanyID.Value.ToString();
			tablequery.Rows.Add(rowquery);

			rowquery=tablequery.NewRow();
			rowquery["Name"]="AgeSort";
			rowquery["Value"]=this.AgeSort.Value.ToString();
			tablequery.Rows.Add(rowquery);

			DataSetQuery.Tables.Add(tablequery);

			DataSet Data=new DataSet();
			// On success the grid is rebound to the BaseSetDataTable table of the reply; on
			// failure the message comes from the first row of the reply's Exception table.
			if(StaticVariable.sZENLEREXWebService.Execute(DataSetQuery,ref Data))
			{	
				//绑定网格数据
				this.gridInputAddRow.GridDataSource=Data.Tables["BaseSetDataTable"];
			}
			else
				MessageWindow.Show(Data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		/// <summary>
		/// 工具栏点击事件响应
		/// </summary>
		private void toolBarBase_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Separator buttons carry no Tag and are ignored here.
			if(e.Button.Tag==null)
				return;
			switch (e.Button.Tag.ToString())
			{
				case "PrintSetButton":			//打印设置
					PrintSetButtonOperation();
					break;
				case "PrintButton":				//打印
					PrintButtonOperation();
					break;
				case "PrintViewButton":			//打印预览
					PrintViewButtonOperation();	
					break;
				case "DelButton":				//删除行
					DeleteRowOperation();
					break;
				case "SysHelpButton":
					// Help is reached by simulating the F1 key rather than by a direct call.
					SendKeys.Send("{F1}");
					break;
				case "ExitButton":				//退出
					// Moving to the header row before closing raises the row-change event, so the
					// row being edited is validated and saved first; a failed check cancels the
					// move and the form stays open.
					this.gridInputAddRow.Row = 0;
					if(this.gridInputAddRow.Row == 0)
						this.Close();
					break;
				default:
					break;
			}
		}


		#region 工具栏---打印设置
		/// <summary>
		/// 打印设置按纽操作
		/// </summary>
		private void PrintSetButtonOperation()
		{
			// All three print actions pass the same style code used for the input controls;
			// preview and print also pass the grid.
			base.PrintSetupOperation(this.InputControlsStylesCode);
		}
		#endregion
		#region 工具栏---打印预览
		private void PrintViewButtonOperation()
		{
			base.PrintViewOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}
		#endregion
		#region 工具栏---打印
		private void PrintButtonOperation()
		{
			base.PrintOperation(this.InputControlsStylesCode,this.gridInputAddRow);
		}
		#endregion

		//切换行保存
		private void gridInputAddRow_RowEditChange(object sender, ZENLEREX.Win.UserControl.GridInput.RowChangeEventArgs e)
		{
			//内容有效性校验
			if(!DataValidity(e.Row))
			{
				// Cancelling the row change and reselecting the same row keeps the cursor on the
				// invalid row, and SaveRow is never reached for it.
				e.Cancel = true;
				this.gridInputAddRow.Row = e.Row;
				return;
			}
			
			//保存数据
			if(!SaveRow(e.Row))
			{
				e.Cancel = true;
				this.gridInputAddRow.Row = e.Row;
			}
		}
		#region 内容有效性校验
		//内容有效性校验
		private bool DataValidity(int CurrentRow)
		{
			// The code column that must be filled follows the mode: CusCode for "01", SupplierCode
			// otherwise. A cell counts as empty when it is null, blank after trimming, or the
			// literal text "null".
			if (this.AgeSort.Value.ToString().Trim()=="01")
			{
				if(this.gridInputAddRow[CurrentRow,"CusCode"]==null || (this.gridInputAddRow[CurrentRow,"CusCode"]!=null && (this.gridInputAddRow[CurrentRow,"CusCode"].ToString().Trim()=="" || this.gridInputAddRow[CurrentRow,"CusCode"].ToString().Trim()=="null")))
				{
					MessageWindow.Show("客户编码不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.gridInputAddRow.Focus();
					this.gridInputAddRow.Select(CurrentRow,this.gridInputAddRow.Cols["CusCode"].Index);
					// The grid was focused first, so this space keystroke goes to the grid at the
					// selected empty cell.
					SendKeys.Send(" ");
					return false;
				}			
			}
			else
			{
				if(this.gridInputAddRow[CurrentRow,"SupplierCode"]==null || (this.gridInputAddRow[CurrentRow,"SupplierCode"]!=null && (this.gridInputAddRow[CurrentRow,"SupplierCode"].ToString().Trim()=="" || this.gridInputAddRow[CurrentRow,"SupplierCode"].ToString().Trim()=="null")))
				{
					MessageWindow.Show("供应商编码不能为空！",StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					this.gridInputAddRow.Focus();
					this.gridInputAddRow.Select(CurrentRow,this.gridInputAddRow.Cols["SupplierCode"].Index);
					SendKeys.Send(" ");
					return false;
				}			
			}
            return true;
		}
		#endregion


		#region 内容写入数据库
		//内容写入数据库
		private bool SaveRow(int CurrentRow)
		{
			//判断插入或修改操作
			if(this.gridInputAddRow[CurrentRow,OperationColumnID]==null)
			{
				// Insert path: the request holds the grid row's data plus a dtTable row with the
				// trimmed CompanyID and AgeSort, because the row itself does not carry the company
				// or the mode.
				DataSet ds=new AccessDataSet().CreatInDataSet(this.ServerInsertOperationObjectCode);

				ds.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));

				DataTable TableCondition=new DataTable("dtTable");
				TableCondition.Columns.Add("CompanyID");
				TableCondition.Columns.Add("AgeSort");


				DataRow RowCondition=TableCondition.NewRow();
				RowCondition["CompanyID"]=this.CompanyID.Value.ToString().Trim();
				RowCondition["AgeSort"]=this.AgeSort.Value.ToString().Trim();
				TableCondition.Rows.Add(RowCondition);

				ds.Tables.Add(TableCondition);
				
				DataSet Data=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(ds,ref Data))
				{					
					// The new ID is read from the first row of a reply table named VoucherMainID,
					// whatever OperationColumnID is set to. Once it is stored in the row, the next
					// save of the same row takes the update path.
					this.gridInputAddRow[CurrentRow,OperationColumnID]=Data.Tables["VoucherMainID"].Rows[0]["Value"].ToString();
					return true;
				}
				else
				{
					MessageWindow.Show(Data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				// Update path: only the grid row's data is sent, without the condition table the
				// insert adds.
				DataSet ds=new AccessDataSet().CreatInDataSet(this.ServerUpdateOperationObjectCode);

				ds.Tables.Add(this.gridInputAddRow.GetGridRowData(CurrentRow));
				
				DataSet Data=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(ds,ref Data))				
					return true;
				else
				{
					MessageWindow.Show(Data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
					return false;
				}
			}			
		}

		#endregion

		#region 删除行
		/// <summary>
		/// 删除某行
		/// </summary>
		private void DeleteRowOperation()
		{	
			// Nothing to delete when the grid has no data rows or when the cursor is on the last
			// fixed (header) row.
			if(this.gridInputAddRow.Rows.Count==this.gridInputAddRow.Rows.Fixed || this.gridInputAddRow.Row==this.gridInputAddRow.Rows.Fixed-1)
				return;
			// A row with no ID was never saved, so it is removed from the grid without a server
			// call.
			if(this.gridInputAddRow[this.gridInputAddRow.Row,this.OperationColumnID]==null)
				this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);
			else
			{
				DataSet ds=new AccessDataSet().CreatInDataSet(this.ServerDelOperationObjectCode);

				#region 查询条件
				DataTable tablequery=new DataTable("QueryCondition");
				tablequery.Columns.Add("Name");
				tablequery.Columns.Add("Value");	

				DataRow rowquery=tablequery.NewRow();
				rowquery["Name"]="VoucherMainID";
				// The saved row's ID is sent under the fixed name VoucherMainID.
				rowquery["Value"]=this.gridInputAddRow[this.gridInputAddRow.Row,OperationColumnID];
				tablequery.Rows.Add(rowquery);

				ds.Tables.Add(tablequery);
				#endregion

				DataSet Data=new DataSet();
				if(StaticVariable.sZENLEREXWebService.Execute(ds,ref Data))
				{
					// After a successful server delete the row is removed from the grid only when
					// ShowDelete is false; otherwise it stays in the grid.
					if(!this.gridInputAddRow.ShowDelete)
						this.gridInputAddRow.DelRow(this.gridInputAddRow.Row);									
				}
				else
					MessageWindow.Show(Data.Tables["Exception"].Rows[0]["Message"].ToString().Trim(),StaticVariable.MessageBoxTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}



		#endregion

		#region 快捷按钮
		private void Cwzz_PreAge_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				// The Delete key deletes the current row just like the toolbar button, only while
				// that button is enabled and the grid itself, not a text box, has the focus.
				case Keys.Delete:
					if(this.DelButton.Enabled && this.gridInputAddRow.Focused)
						DeleteRowOperation();
					break;
			}		
		}
		#endregion

		#region 是否许可使用“编辑”操作
		/// <summary>
		/// 是否许可使用“编辑”操作
		/// </summary>
		private bool SecurityOperation()
		{
			string ObjectCode="Cwzz_PreAge_Edit";
			return CommonFunction.Security(ObjectCode,false);
		}
		#endregion


		#region
		/// <summary>
		/// 下拉框选择后处理，并自动进行查询操作
		/// </summary>
		private void Cwzz_PreAge_InputComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The sender is not used; whichever combo box changed, the mode comes from AgeSort.
			// Mode "01" shows the customer code and name columns and hides the supplier pair, and
			// any other value does the reverse.
			if(AgeSort.SelectedValue.ToString().Trim() == "01")
			{
				this.gridInputAddRow.Cols["CusCode"].Visible = true;
				this.gridInputAddRow.Cols["CusName"].Visible = true;
				this.gridInputAddRow.Cols["SupplierCode"].Visible = false;
				this.gridInputAddRow.Cols["SupplierName"].Visible = false;
			}
			else
			{
				this.gridInputAddRow.Cols["CusCode"].Visible = false;
				this.gridInputAddRow.Cols["CusName"].Visible = false;
				this.gridInputAddRow.Cols["SupplierCode"].Visible = true;
				this.gridInputAddRow.Cols["SupplierName"].Visible = true;
			}
			// The grid is reloaded on every combo box change, so rows in the grid reflect the
			// newly selected company and mode.
			QueryOperation();
			// Editing and the delete button are enabled only when CompanyID has a non-empty value;
			// the text is compared untrimmed.
			if(CompanyID.Value.ToString()!="")
			{
				this.gridInputAddRow.AllowEditing = true;
				this.DelButton.Enabled = true;
			}
			else
			{
				this.gridInputAddRow.AllowEditing = false;
				this.DelButton.Enabled = false;
			}
		}
		#endregion

		private void Cwzz_PreAge_InputGridAfterRowColChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			ZENLEREX.Win.UserControl.GridInput grid=(ZENLEREX.Win.UserControl.GridInput)sender;
			// A grid with only fixed rows has no data row to clear.
			if(grid.Rows.Fixed == grid.Rows.Count)
				return;

			// Entering the customer code column clears the supplier code and name of the same row,
			// and entering the supplier code column clears the customer pair, so one row never
			// keeps both kinds of code.
			if(grid.Cols[grid.Col].Name=="CusCode")
			{					
				if(grid[grid.Row,"SupplierCode"]!=null)
					grid[grid.Row,"SupplierCode"]=null;
				if(grid[grid.Row,"SupplierName"]!=null)
					grid[grid.Row,"SupplierName"]=null;
			}
			if(grid.Cols[grid.Col].Name=="SupplierCode")
			{
				if(grid[grid.Row,"CusCode"]!=null)
					grid[grid.Row,"CusCode"]=null;
				if(grid[grid.Row,"CusName"]!=null)
					grid[grid.Row,"CusName"]=null;
			}
		}



	}
}
