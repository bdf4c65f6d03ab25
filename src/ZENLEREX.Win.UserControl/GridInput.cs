using System;
using System.Data;
using System.Drawing;
using C1.Win.C1FlexGrid;

namespace ZENLEREX.Win.UserControl
{
	/// <summary>
	/// 录入网格：按列名填入数据并留一空行新增，离开已编辑行前触发 RowEditChange
	/// </summary>
	public class GridInput : C1FlexGrid
	{
		public delegate void RowChangeEventHandler(object sender,RowChangeEventArgs e);

		public class RowChangeEventArgs : EventArgs
		{
			public int Row;
			public bool Cancel;
		}

		/// <summary>
		/// 光标离开用户编辑过的行之前触发，Cancel 则留在该行
		/// </summary>
		public event RowChangeEventHandler RowEditChange;

		private DataTable _GridDataSource;
		private int _EditRow=-1;

		public GridInput()
		{
			this.AfterEdit+=new RowColEventHandler(GridInput_AfterEdit);
			this.BeforeRowColChange+=new RangeEventHandler(GridInput_BeforeRowColChange);
		}

		#region 设计器属性
		public Image CellButtonImage{get;set;}
		public object Colmns{get;set;}
		public bool CopyOperation{get;set;}
		public int DataRows{get;set;}
		public string DataTableName{get;set;}
		public int FixedRowHeigth{get;set;}
		public string GridStylesCode{get;set;}
		public int OperationState{get;set;}
		public bool Print{get;set;}
		public bool ReferenceDataOperation{get;set;}
		public bool Resume{get;set;}
		public bool ReturnData{get;set;}
		public int RowHeigth{get;set;}
		public string SelectColumnName{get;set;}
		public bool ShowDelete{get;set;}
		public bool ShowErrMessage{get;set;}
		public bool ShowFixedRowInput{get;set;}
		public bool ShowInsert{get;set;}
		public bool ShowSelectColumn{get;set;}
		public bool ShowSumGrid{get;set;}
		public object StylesData{get;set;}
		public object StylesDataColmns{get;set;}
		public object StylesDatas{get;set;}
		public Color SumGridBackColor{get;set;}
		public string SumLabel{get;set;}
		#endregion

		/// <summary>
		/// 网格数据：按列名填入各行，末尾留一空行供新增
		/// </summary>
		public DataTable GridDataSource
		{
			get{return _GridDataSource;}
			set
			{
				_GridDataSource=value;
				if(value==null)
					return;
				_EditRow=-1;
				this.Rows.Count=this.Rows.Fixed;
				this.Rows.Count=this.Rows.Fixed+value.Rows.Count+1;
				for(int i=0;i<value.Rows.Count;i++)
					foreach(Column column in this.Cols)
						if(value.Columns.Contains(column.Name) && value.Rows[i][column.Name]!=DBNull.Value)
							this[this.Rows.Fixed+i,column.Index]=value.Rows[i][column.Name];
			}
		}

		/// <summary>
		/// 某行数据：每个网格列一列，一行
		/// </summary>
		public DataTable GetGridRowData(int row)
		{
			DataTable table=new DataTable(this.DataTableName);
			foreach(Column column in this.Cols)
				table.Columns.Add(column.Name);
			DataRow data=table.NewRow();
			foreach(Column column in this.Cols)
				if(this[row,column.Index]!=null)
					data[column.Name]=this[row,column.Index];
			table.Rows.Add(data);
			return table;
		}

		/// <summary>
		/// 删除某行；删去末尾的新增空行时补回一行
		/// </summary>
		public void DelRow(int row)
		{
			_EditRow=-1;
			this.Rows.Remove(row);
			if(row==this.Rows.Count)
				this.Rows.Count++;
		}

		private void GridInput_AfterEdit(object sender,RowColEventArgs e)
		{
			_EditRow=e.Row;
			if(e.Row==this.Rows.Count-1)
				this.Rows.Count++;
		}

		private void GridInput_BeforeRowColChange(object sender,RangeEventArgs e)
		{
			if(e.OldRow!=_EditRow || e.NewRow==e.OldRow || RowEditChange==null)
				return;
			RowChangeEventArgs args=new RowChangeEventArgs();
			args.Row=e.OldRow;
			RowEditChange(this,args);
			if(args.Cancel)
				e.Cancel=true;
			else
				_EditRow=-1;
		}
	}
}
