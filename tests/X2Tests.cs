/*
 * Writes FMT and SP1 files with FmtFiles and BaseV5, runs ReadRelation and ExcelControl on copies
 * of the shipped templates through Excel interop, and reads the saved cells back with NPOI. The
 * first test maps FMT records onto the standard and expansion table sheets. The second writes one
 * record by the editor template's header columns. The third fills the SP1 property sheet and
 * checks that an unreadable SP1 throws.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using excel2fmt;
using NPOI.SS.UserModel;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Item = FmtFiles.Item;

// X2: FMT and SP1 files written with BaseV5, out to the shipped templates through ReadRelation and ExcelControl.
public class X2Tests
{
	static BackgroundWorker Worker() { return new BackgroundWorker { WorkerReportsProgress = true }; }

	/// <summary>
	/// Copies a template from the test output folder to the temp folder, so the shipped file is
	/// never changed.
	/// </summary>
	static string Template(string dir, string name, string outName)
	{
		string path = Path.Combine(dir, outName);
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), path);
		return path;
	}

	static string Fmt(string dir)
	{
		return FmtFiles.Write(dir, "x2.fmt",
			new Item { Name = "氏名", Seq = 1, Len = 10, Value = "山田", Range = "1:9" },
			new Item { Name = "金額", Seq = 2, Len = 6, Line = 2, Page = 2 });
	}

	/// <summary>
	/// Takes 1-based row and column like Excel, converts them for NPOI, and returns "" for a
	/// missing row or cell.
	/// </summary>
	static string Cell(ISheet s, int row, int col)
	{
		IRow r = s.GetRow(row - 1);
		return r == null || r.GetCell(col - 1) == null ? "" : r.GetCell(col - 1).ToString();
	}

	/// <summary>
	/// Each case gives the sheet, its template file, the first item row and the columns of number,
	/// length, name, value and range.
	/// </summary>
	[Theory]
	[InlineData(Form1.STANDARDSHEET, "standard_template.xls", 3, 1, 2, 3, 21, 22)]
	[InlineData(Form1.EXPANSIONSHEET, "expansion_template.xls", 4, 1, 3, 4, 26, 27)]
	public void FmtRecordsGoToTheTableSheet(string template, string file, int firstRow, int noCol, int lenCol, int nameCol, int valueCol, int rangeCol)
	{
		string dir = FmtFiles.TempDir();
		string xls = Template(dir, file, "out" + Path.GetExtension(file));
		string fmt = Fmt(dir);
		Excel.Application app = new Excel.Application();
		Excel._Workbook book = app.Workbooks.Open(xls);
		Excel._Worksheet sheet = (Excel._Worksheet)book.Worksheets[template];
		ReadRelation rr = new ReadRelation(template);
		int h = rr.ReadFormatFile(fmt);
		// The header read is expected to report two records. That count bounds the record loop
		// below.
		Form1.FMTHDRD hd = rr.ReadFormatHeader(new Form1.FMTHDRD(), h, book.Worksheets, null, Worker());
		Assert.Equal(2, hd.rec_cnt);
		rr.ReadFormatRecord(new ExcelControl(), hd.rec_cnt, h, false, null, sheet, Worker(), null);
		book.Save();
		book.Close(false);

		ISheet s = WorkbookFactory.Create(xls).GetSheet(template);
		Assert.Equal("1", Cell(s, firstRow, noCol));
		Assert.Equal("10", Cell(s, firstRow, lenCol));
		Assert.Equal("氏名", Cell(s, firstRow, nameCol));
		Assert.Equal("山田", Cell(s, firstRow, valueCol));
		// A range written as "1:9" is expected to show as ":1～9".
		Assert.Equal(":1～9", Cell(s, firstRow, rangeCol));
		Assert.Equal("金額", Cell(s, firstRow + 1, nameCol));
		Assert.Equal("6", Cell(s, firstRow + 1, lenCol));
	}

	[Fact]
	public unsafe void EditorTemplateColumnsComeFromItsHeader()
	{
		string dir = FmtFiles.TempDir();
		string xlsm = Template(dir, "template.xlsm", "out.xlsm");
		int h = ReadRelation.FmtLoad_DLL(Fmt(dir));
		Excel.Application app = new Excel.Application();
		Excel._Workbook book = app.Workbooks.Open(xlsm);
		Excel._Worksheet sheet = (Excel._Worksheet)book.Worksheets[Form1.FMTEDITSHEET];
		ExcelControl ec = new ExcelControl();
		int[] columns = XlsFormats.GetXlsColumnsT4(ec.ExcelFile_T4_GetHeader(sheet));
		// The editor header maps key 0 to column 34.
		Assert.Equal(34, columns[0]);
		IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FRECD)));
		Marshal.StructureToPtr(new Form1.FRECD(), p, false);
		// Record index 1 is the second item, 金額.
		Assert.Equal(0, ReadRelation.Get_FmtRec_DLL((int*)h, 1, p));
		Form1.FRECD rec = (Form1.FRECD)Marshal.PtrToStructure(p, typeof(Form1.FRECD));
		Marshal.FreeHGlobal(p);
		// keisan_mode 1 is expected to put the "表:" prefix before the formula A+B.
		rec.keisan_mode = 1;
		ec.ExcelFile_T4_Write(sheet, rec, 0, "", "", "", "", "A+B", columns);
		book.Save();
		book.Close(false);

		ISheet s = WorkbookFactory.Create(xlsm).GetSheet(Form1.FMTEDITSHEET);
		Assert.Equal("金額", Cell(s, 4, 3));
		Assert.Equal("6", Cell(s, 4, 2));
		Assert.Equal("2", Cell(s, 4, 23));   // page, key 23
		Assert.Equal("2", Cell(s, 4, 24));   // line, key 24
		Assert.Equal("2", Cell(s, 4, 15));   // input order
		// Row 4 is the first item row in the editor sheet. Column 12 holds the formula, and column
		// 15 the input order.
		Assert.Equal("表:A+B", Cell(s, 4, 12));
	}

	[Fact]
	public void Sp1HeaderGoesToItsPropertySheet()
	{
		string dir = FmtFiles.TempDir();
		BaseV5.Sp1Manage sp = new BaseV5.Sp1Manage();
		sp.AppendFormat(Fmt(dir));
		sp.sp1hdr.Font_sz = 14;
		sp.sp1hdr.Disp_col = 72;
		// The image path is stored as an SP1 string, and the header keeps only its id.
		sp.sp1hdr.Image_path_id = sp.AddNewSp1Str("/画像");
		string sp1 = Path.Combine(dir, "x2.sp1");
		sp.saveAs(sp1);
		string xlsm = Template(dir, "template.xlsm", "out.xlsm");
		Excel.Application app = new Excel.Application();
		Excel._Workbook book = app.Workbooks.Open(xlsm);
		new ReadRelation(Form1.FMTEDITSHEET).ReadSp1Prop(new ExcelControl(), sp1, book);
		book.Save();
		book.Close(false);

		ISheet s = WorkbookFactory.Create(xlsm).GetSheet(Form1.SP1PROPSHEET);
		string all = "";
		// Rows are joined as key=value; pairs, so each expectation is a substring check. The image
		// path's own key is not checked.
		for (int r = 1; r <= s.LastRowNum + 1; r++) all += Cell(s, r, 1) + "=" + Cell(s, r, 2) + ";";
		Assert.Contains("name=x2.sp1;", all);
		Assert.Contains("font_sz=14;", all);
		Assert.Contains("column=72;", all);
		Assert.Contains("=/画像;", all);

		// an SP1 that cannot be read fails the run instead of leaving an empty workbook
		string bad = Path.Combine(dir, "bad.sp1");
		// A one-byte file that cannot be read as an SP1.
		File.WriteAllText(bad, "x");
		// The book was closed above, so it is reopened for the failing run.
		book = app.Workbooks.Open(xlsm);
		Assert.Throws<IOException>(() => new ReadRelation(Form1.FMTEDITSHEET).ReadSp1(new ExcelControl(), dir, bad, book, app.Workbooks, new ExcelSheetOpe(Form1.FMTEDITSHEET), false, Worker()));
		book.Close(false);
	}
}
