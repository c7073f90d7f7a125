/*
 * Exercises ExcelControl's conversions between sheet text and FMT codes, the column map built from
 * a temp4 header, and Form1's make run. The make run must stop at the item limit or at the
 * protector check. Further tests cover writing an FMT log back into the sheet as comments and
 * fills, and Program's command-line merge with its error-log merge. Workbooks are built with NPOI,
 * edited through Excel interop where the code under test needs it, and read back with NPOI.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using excel2fmt;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Item = FmtFiles.Item;

// X1 (Excel to FMT) rules behind the protector check, and X9's merge step.
public class X1X9Tests
{
	[Fact]
	public void SheetTextReadsBackToTheCodesItWasWrittenFrom()
	{
		ExcelControl ec = new ExcelControl();
		// Each GetXxxString turns a code into sheet text, and the matching frecXxxCnv must return
		// the same code for every value in these ranges.
		for (int a = 0; a <= 2; a++) Assert.Equal(a, ec.frecAttrCnv(ec.GetAttrString(a)));
		for (int a = 0; a <= 3; a++) Assert.Equal(a, ec.frecNumCnv(ec.GetNumString(a)));
		for (int a = 0; a <= 3; a++) Assert.Equal(a, ec.frecAlphaCnv(ec.GetAlphaString(a)));
		for (int s = 0; s <= 2; s++) Assert.Equal(s, ec.frecSignCnv(ec.GetSignString(s)));
		// Padding is rebuilt from two texts, the pad string and the tume string, so both are
		// passed back.
		foreach (int pad in new[] { 0, 1, 2, 3, 4, 8, 10, 16, 17, 24 })
			Assert.Equal(pad, ec.frecPadCnv(ec.GetPadString(pad), ec.GetTumeString(pad)));
		// A three-part modulus text maps to id 2 and to the string "1,1". An empty text maps to id
		// 0.
		Assert.Equal(2, ec.frecModIdCnv("10,分割,非補数"));
		Assert.Equal(0, ec.frecModIdCnv(""));
		Assert.Equal("1,1", ec.frecModStrCnv("10,分割,非補数"));
	}

	[Fact]
	public void ColumnMapsPlaceEachItemPart()
	{
		// The header holds 5, 0, 3 and 99. The map always has 37 entries, whatever the header
		// holds.
		int[] t4 = XlsFormats.GetXlsColumnsT4(new[] { 5, 0, 3, 99 });
		Assert.Equal(4, t4[0]);
		Assert.Equal(1, t4[1]);
		Assert.Equal(2, t4[5]);
		Assert.Equal(4, t4[3]);
		Assert.Equal(37, t4.Length);
	}

	/// <summary>
	/// Builds a temp4 sheet named "form". Row 0 has the marker in A1 and header keys 2 to 24 in
	/// columns B to X, and row 1 has their labels. Item rows start at row index 3, so item n sits
	/// at index n + 2.
	/// </summary>
	static string Temp4Book(string dir, int rows)
	{
		XSSFWorkbook wb = new XSSFWorkbook();
		ISheet s = wb.CreateSheet("form");
		IRow k = s.CreateRow(0), l = s.CreateRow(1);
		k.CreateCell(0).SetCellValue("xls2fmt:temp4:");
		// Key c goes in column index c - 1, e.g. key 2 in column B.
		for (int c = 2; c <= 24; c++) { k.CreateCell(c - 1).SetCellValue(c); l.CreateCell(c - 1).SetCellValue("h" + c); }
		for (int r = 0; r < rows; r++)
		{
			IRow row = s.CreateRow(3 + r);
			row.CreateCell(0).SetCellValue(r + 1);
			row.CreateCell(1).SetCellValue(4);
			row.CreateCell(2).SetCellValue("項目" + (r + 1));
		}
		string path = Path.Combine(dir, "in.xlsx");
		using (FileStream fs = new FileStream(path, FileMode.Create)) wb.Write(fs, false);
		return path;
	}

	/// <summary>
	/// Runs the make worker body synchronously with the property as its argument. It returns
	/// e.Result, which the tests read as the stop message.
	/// </summary>
	static object Make(string xls, string dir)
	{
		FMTProperty p = new FMTProperty();
		// AllOutputCheck false limits the run to the sheet named by FmtName.
		p.readExcelPath = xls; p.FmtName = "form"; p.OutputFolder = dir; p.AllOutputCheck = false;
		p.FmtFileList = new System.Collections.Generic.List<string>();
		DoWorkEventArgs e = new DoWorkEventArgs(p);
		using (Form1 f = new Form1())
			FmtFiles.Call(f, "backgroundWorker_DoWork", new BackgroundWorker { WorkerReportsProgress = true }, e);
		return e.Result;
	}

	[Fact]
	public void MakeCheckLeavesASizeThatIsNotANumberToTheSettingsCheck()
	{
		string dir = FmtFiles.TempDir();
		using (Form1 f = new Form1())
		{
			FmtFiles.Field<System.Windows.Forms.TextBox>(f, "SideSize_Text").Text = "12a";
			FmtFiles.Field<System.Windows.Forms.TextBox>(f, "LengthSize_Text").Text = "10";
			FmtFiles.Field<System.Windows.Forms.TextBox>(f, "ReadExcelPathText").Text = Temp4Book(dir, 1);
			FmtFiles.Field<System.Windows.Forms.TextBox>(f, "FormatFolderText").Text = dir;
			FmtFiles.Field<System.Windows.Forms.RadioButton>(f, "Image1").Checked = true;
			FmtFiles.Field<System.Windows.Forms.CheckBox>(f, "AllOutputCheck").Checked = true;
			FmtFiles.Field<System.Windows.Forms.CheckBox>(f, "CheckXlsmMake").Checked = false;
			// The make check returns 0 here although the side size "12a" is not a number. The
			// failure then shows as a null from Form_GetAll.
			Assert.Equal(0, FmtFiles.Call(f, "FormatMake_Check"));
			Assert.Null(FmtFiles.Call(f, "Form_GetAll"));
		}
	}

	[Fact]
	public void MakeStopsOverTwoThousandItemsAndOtherwiseAtTheProtector()
	{
		string dir = FmtFiles.TempDir();
		// 2001 rows exceed the 2000-item limit. Three rows pass that check and stop at the
		// protector, and neither run leaves form.fmt.
		Assert.StartsWith("コメントを含めた項目数が2000を超えています", (string)Make(Temp4Book(dir, 2001), dir));
		Assert.StartsWith("プロテクタのチェックに失敗しました", (string)Make(Temp4Book(dir, 3), dir));
		Assert.False(File.Exists(Path.Combine(dir, "form.fmt")));
	}

	[Fact]
	public void FmtLogIsWrittenBackAsColouredCellsAndComments()
	{
		string dir = FmtFiles.TempDir();
		string xls = Temp4Book(dir, 3);
		string fmt = Path.Combine(dir, "form.fmt");
		// item 2: input order used twice (0x100A), twice, and a line without three parts
		File.WriteAllLines(Path.Combine(dir, "form.log"), new[] { "# log", "2,4106,順序重複", "2,4106,再度", "bad line" }, Encoding.GetEncoding("Shift_JIS"));
		Excel._Workbook book = new Excel.Application().Workbooks.Open(xls);
		Excel._Worksheet sheet = ExcelUtil.FindSheet(book, "form");
		ExcelControl ec = new ExcelControl();
		// Columns come from the sheet's own header, so the write lands where the header says.
		int[] columns = XlsFormats.GetXlsColumnsT4(ec.ExcelFile_T4_GetHeader(sheet));
		Assert.True(ec.ExcelFile_T4_WriteError(sheet, columns, new FmtErrorLog(fmt)));
		book.Save();
		book.Close(false);
		// Writing the log back deletes form.log.
		Assert.False(File.Exists(Path.Combine(dir, "form.log")));

		ISheet s = WorkbookFactory.Create(xls).GetSheet("form");
		ICell hit = null;
		foreach (ICell c in s.GetRow(4).Cells) if (c.CellComment != null) hit = c;
		Assert.NotNull(hit);
		// Both messages for item 2 are joined by a newline in one cell comment. The row's first
		// cell is filled, while item 1's row at index 3 is not.
		Assert.Equal("順序重複\n再度", hit.CellComment.String.String);
		Assert.Equal(FillPattern.SolidForeground, hit.CellStyle.FillPattern);
		Assert.Equal(FillPattern.SolidForeground, s.GetRow(4).GetCell(0).CellStyle.FillPattern);
		Assert.NotEqual(FillPattern.SolidForeground, s.GetRow(3).GetCell(0).CellStyle.FillPattern);
	}

	/// <summary>
	/// Program is looked up by name in Form1's assembly, and its statics are set by reflection.
	/// </summary>
	static readonly Type P = typeof(Form1).Assembly.GetType("excel2fmt.Program");
	static void SetStatic(string n, object v) { P.GetField(n, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, v); }

	[Fact]
	public unsafe void CommandLineMergeStepCopiesRecordsStringsAndLogs()
	{
		string dir = FmtFiles.TempDir();
		string a = FmtFiles.Write(dir, "a.fmt", new Item { Name = "A1", Seq = 1, Keisan = "X*2", Modulo = "M11", Value = "v", Macro = "MOVE(1)" });
		string b = FmtFiles.Write(dir, "b.fmt", new Item { Name = "B1", Seq = 1, Page = 1 });
		string empty = FmtFiles.Write(dir, "out.fmt");
		File.WriteAllLines(Path.Combine(dir, "b.log"), new[] { "1,4106,dup" });
		// The merge keeps its running maxima in statics, so they are zeroed before the first file.
		SetStatic("maxRec", 0); SetStatic("maxPage", 0); SetStatic("maxSeq", 0);
		int hw = ReadRelation.FmtLoad_DLL(empty);
		MethodInfo sub = P.GetMethod("CombineFMTSub", BindingFlags.NonPublic | BindingFlags.Static);
		sub.Invoke(null, new object[] { hw, ReadRelation.FmtLoad_DLL(a), 0, 0 });
		// b is combined with page and seq offsets of 1, so its record is expected at page 2, seq
		// 2.
		sub.Invoke(null, new object[] { hw, ReadRelation.FmtLoad_DLL(b), 1, 1 });
		Form1.FMT_ADD add = new Form1.FMT_ADD();
		IntPtr pa = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FMT_ADD)));
		Marshal.StructureToPtr(add, pa, false);
		// The merged handle is saved over out.fmt itself.
		Assert.Equal(0, ExcelControl.FmtSave_Ex_log_DLL((int*)hw, empty, pa, Path.Combine(dir, "merged.log")));

		BaseV5.FormatV4Obj o = FmtFiles.Read(empty);
		Assert.Equal(2, o.hdr.rec_cnt);
		Assert.Equal(2, o.Fields[1].page);
		Assert.Equal(2, o.Fields[1].seq);
		// Finds a string by id and decodes its sz bytes as Shift_JIS. Returns null when no string
		// has that id.
		string Str(short id) { foreach (BaseV5.FormatStringV4 s in o.Fstrs) if (s.id == id) return Encoding.GetEncoding("Shift_JIS").GetString(s.str, 0, s.sz); return null; }
		Assert.Equal("X*2", Str(o.Fields[0].keisan_id));
		Assert.Equal("M11", Str(o.Fields[0].modulo_id));
		Assert.Equal("v", Str(o.Fields[0].value_id));
		Assert.Equal("MOVE(1)", Str(o.Fields[0].macro_id[0]));

		FmtErrorLog log = new FmtErrorLog(null);
		// AddErrorLog is false for a, which has no a.log. For b it is true, and b's offset 1 turns
		// item 1 into id 2, keeping type 4106.
		Assert.False(log.AddErrorLog(new FmtErrorLog(a), 0));
		Assert.True(log.AddErrorLog(new FmtErrorLog(b), 1));
		Assert.Equal(2, log.GetID(0));
		Assert.Equal(4106, log.GetType(0));
	}
}
