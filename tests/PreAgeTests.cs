using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using ZENLEREX.Client.Cwzz;
using ZENLEREX.Win.Common;
using ZENLEREX.Win.UserControl;
using ZENLEREX.WebService;

// The form under test, shown under Xvfb, on the server stand-in with a temporary data file.
public class PreAgeTests : IDisposable
{
	string dataFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
	List<string> messages = new List<string>();
	System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 100 };
	Cwzz_PreAge form;
	GridInput grid;

	public PreAgeTests()
	{
		// Like a person, answer each window the form opens: keep what it says, press its default button.
		answerer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
				if (open != form && open.Visible)
				{
					FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					messages.Add(text != null ? (string)text.GetValue(open) : open.GetType().Name);
					if (open.AcceptButton != null)
						open.AcceptButton.PerformClick();
					else
						open.Close();
					break;
				}
		};
		answerer.Start();
	}

	public void Dispose()
	{
		answerer.Stop();
		if (form != null)
			form.Dispose();
		File.Delete(dataFile);
	}

	// Stored rows: id, company, sort, account code, customer code, supplier code.
	void Store(params string[][] rows)
	{
		string xml = "<PreAgeData>";
		foreach (string[] r in rows)
			xml += string.Format("<PreAge><VoucherMainID>{0}</VoucherMainID><CompanyID>{1}</CompanyID><AgeSort>{2}</AgeSort><AccCode>{3}</AccCode><CusCode>{4}</CusCode><SupplierCode>{5}</SupplierCode></PreAge>", r);
		File.WriteAllText(dataFile, xml + "</PreAgeData>");
	}

	DataRow[] Stored()
	{
		DataSet data = new DataSet();
		if (File.Exists(dataFile))
			data.ReadXml(dataFile);
		return data.Tables.Count == 0 ? new DataRow[0] : data.Tables[0].Select();
	}

	void Open()
	{
		StaticVariable.OperationCompanyID = "01";
		StaticVariable.sZENLEREXWebService = new ZENLEREXWebService(dataFile);
		form = new Cwzz_PreAge();
		form.Show();
		for (int i = 0; i < 10; i++)
			Pump();
		grid = (GridInput)CommonFunction.FindControl(form, "gridInputAddRow");
	}

	void Pump()
	{
		for (int i = 0; i < 5; i++)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}

	// Types into the focused control a key at a time, as a person does.
	void Type(string keys)
	{
		foreach (Match key in Regex.Matches(keys, "{[^}]+}|."))
		{
			SendKeys.SendWait(key.Value);
			Pump();
		}
	}

	InputComboBox Combo(string name)
	{
		return (InputComboBox)CommonFunction.FindControl(form, name);
	}

	ToolBarButton Button(string tag)
	{
		foreach (ToolBarButton button in ((ToolBar)CommonFunction.FindControl(form, "toolBarBase")).Buttons)
			if (tag.Equals(button.Tag))
				return button;
		return null;
	}

	void Click(string tag)
	{
		typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(Button(tag).Parent, new object[] { new ToolBarButtonClickEventArgs(Button(tag)) });
		Pump();
	}

	// A key as the form sees it first (KeyPreview).
	void Press(Keys key)
	{
		typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(key) });
		Pump();
	}

	static string[] Customer = { "1", "01", "01", "1122", "C1", "" }, Supplier = { "2", "01", "02", "2202", "", "S1" };

	[Fact]
	public void Start_ShowsSessionCompanysCustomerRows()
	{
		Store(Customer, Supplier, new[] { "3", "02", "01", "1123", "C2", "" });
		Open();
		Assert.Equal("01", Combo("CompanyID").Value);
		Assert.Equal(3, grid.Rows.Count);
		Assert.Equal("C1", grid[1, "CusCode"]);
		Assert.True(grid.Cols["CusCode"].Visible);
		Assert.False(grid.Cols["SupplierCode"].Visible);
		// leaving rows nobody edited checks and saves nothing
		grid.Row = 2;
		grid.Row = 1;
		Assert.Empty(messages);
	}

	[Fact]
	public void ChooseSortOrCompany_ReloadsAndSetsEditing()
	{
		Store(Customer, Supplier);
		Open();
		Combo("AgeSort").Value = "02";
		Assert.Equal("S1", grid[1, "SupplierCode"]);
		Assert.True(grid.Cols["SupplierName"].Visible);
		Assert.False(grid.Cols["CusCode"].Visible);
		Assert.True(grid.AllowEditing);
		Combo("CompanyID").Value = "99";
		Assert.Equal("", Combo("CompanyID").Value);
		Assert.Equal(2, grid.Rows.Count);
		Assert.False(grid.AllowEditing);
		Assert.False(Button("DelButton").Enabled);
	}

	[Fact]
	public void AddRow_InsertsOnceThenUpdates()
	{
		Open();
		grid.Focus();
		Type("1122{ENTER}{RIGHT}{RIGHT}C9{ENTER}{DOWN}");
		Assert.Empty(messages);
		Assert.Equal("01", Assert.Single(Stored())["CompanyID"]);
		Assert.Equal(Stored()[0]["VoucherMainID"], grid[1, "VoucherMainID"]);
		Type("{UP}C8{ENTER}{DOWN}");
		Assert.Equal("C8", Assert.Single(Stored())["CusCode"]);
	}

	[Fact]
	public void ChangeStoredRow_Updates()
	{
		Store(Customer);
		Open();
		grid.Focus();
		Type("{RIGHT}Cash{ENTER}{DOWN}");
		Assert.Equal("Cash", Assert.Single(Stored())["AccName"]);
	}

	[Theory]
	[InlineData("01", "CusCode", "客户编码不能为空！")]
	[InlineData("02", "SupplierCode", "供应商编码不能为空！")]
	public void LeaveRowWithoutCode_HeldOnCodeCell(string sort, string code, string message)
	{
		Open();
		Combo("AgeSort").Value = sort;
		grid.Focus();
		Type("1122{ENTER}{DOWN}");
		Assert.Equal(new[] { message }, messages);
		Assert.Equal(1, grid.Row);
		Assert.Equal(grid.Cols[code].Index, grid.Col);
		Assert.Empty(Stored());
	}

	[Fact]
	public void Delete_UnsavedLocally_StoredOnServer_RefusalKeepsRow()
	{
		Store(Customer, new[] { "3", "01", "01", "1123", "C2", "" });
		Open();
		// Delete typed in a text box deletes no row
		CommonFunction.FindControl(form, "QuickLocate").Controls[0].Focus();
		Press(Keys.Delete);
		Assert.Equal(2, Stored().Length);
		grid.Focus();
		grid.Row = 3;
		Type("9{ENTER}");
		Press(Keys.Delete);
		Assert.Equal(4, grid.Rows.Count);
		Assert.Equal(2, Stored().Length);
		grid.Row = 1;
		Click("DelButton");
		Assert.Equal("1123", grid[1, "AccCode"]);
		Assert.Equal("3", Assert.Single(Stored())["VoucherMainID"]);
		File.WriteAllText(dataFile, "<PreAgeData />");
		Click("DelButton");
		Assert.Equal("1123", grid[1, "AccCode"]);
		Assert.Single(messages);
		// no company: the Delete key deletes nothing, as the toolbar button is off
		Store(new[] { "4", "", "01", "1199", "C9", "" });
		Combo("CompanyID").Value = "";
		grid.Focus();
		Press(Keys.Delete);
		Assert.Single(Stored());
	}

	[Fact]
	public void QuickLocate_FindsAccountCode()
	{
		Store(Customer, new[] { "3", "01", "01", "2241", "C2", "" });
		Open();
		CommonFunction.FindControl(form, "QuickLocate").Controls[0].Focus();
		Type("22");
		Assert.Equal(2, grid.Row);
		Type("9");
		Assert.Equal(2, grid.Row);
	}

	[Fact]
	public void EnteringCodeColumn_ClearsOtherSide()
	{
		Store(new[] { "1", "01", "01", "1122", "C1", "S1" });
		Open();
		grid.Col = grid.Cols["CusCode"].Index;
		Assert.Null(grid[1, "SupplierCode"]);
		grid.Col = grid.Cols["SupplierCode"].Index;
		Assert.Null(grid[1, "CusCode"]);
	}

	[Fact]
	public void Print_SetupPreviewAndPrintToPdf()
	{
		Open();
		string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
		DateTime start = DateTime.Now.AddSeconds(-1);
		Click("PrintSetButton");
		Click("PrintViewButton");
		Click("PrintButton");
		Assert.Equal(new[] { "DialogForm", "PrintPreviewDialog", "DialogForm" }, messages.GetRange(0, 3));
		for (int i = 0; i < 100 && !Array.Exists(Directory.Exists(pdfs) ? Directory.GetFiles(pdfs) : new string[0], f => File.GetLastWriteTime(f) > start); i++)
			Thread.Sleep(200);
		Assert.True(Array.Exists(Directory.GetFiles(pdfs), f => File.GetLastWriteTime(f) > start));
	}

	[Fact]
	public void F1_ShowsHelp()
	{
		Open();
		Press(Keys.F1);
		Assert.StartsWith("账龄预置", Assert.Single(messages));
	}

	[Fact]
	public void Exit_SavesEditedRowAndCloses()
	{
		Store(Customer);
		Open();
		grid.Focus();
		grid.Col = grid.Cols["CusCode"].Index;
		Type("C5");
		Click("ExitButton");
		Assert.Equal("C5", Assert.Single(Stored())["CusCode"]);
		Assert.True(form.IsDisposed);
		// a row that fails its check keeps the form open
		Open();
		grid.Focus();
		grid.Row = 2;
		Type("1124{ENTER}");
		Click("ExitButton");
		Assert.Single(messages);
		Assert.False(form.IsDisposed);
	}

	[Fact]
	public void Query_ShowsServerFailure()
	{
		Open();
		File.WriteAllText(dataFile, "not xml");
		form.QueryOperation();
		DataSet answer = new DataSet();
		StaticVariable.sZENLEREXWebService.Execute(new DataSet("Cwzz_PreAge_QueryAll"), ref answer);
		Assert.Equal(new[] { answer.Tables["Exception"].Rows[0]["Message"] }, messages);
	}
}
