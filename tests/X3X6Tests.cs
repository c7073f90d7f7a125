/*
 * Runs Form1's image link, SP1 build, SP1 program launch and Excel tab code the way their buttons
 * do, on workbooks made from template.xlsm. Tests that read the config take SYSDIR and SPCFG
 * through FmtFiles.EntryKey, and the EntryRegistry collection keeps them from running in parallel
 * with each other under xUnit. Each stop before the protector check is checked by what is absent
 * afterwards: no FMT, no log, no SP1 and no program run.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using excel2fmt;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using Item = FmtFiles.Item;

// X3 image link, X4 SP1 build, X5 SP1 programs, X6 Excel tab: through Form1 as its buttons run it.
[Collection("EntryRegistry")]
public class X3X6Tests
{
	/// <summary>
	/// Config and log files are read and written as Shift_JIS.
	/// </summary>
	static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");
	static BackgroundWorker Worker() { return new BackgroundWorker { WorkerReportsProgress = true }; }

	// the shipped editor-compatible workbook with its table sheet named NAME.表形式 and one item row per number
	static string Book(string dir, string name, params int[] items)
	{
		string path = Path.Combine(dir, "book.xlsm");
		IWorkbook wb = WorkbookFactory.Create(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template.xlsm"));
		wb.SetSheetName(wb.GetSheetIndex(Form1.FMTEDITSHEET), name + Form1.TABLESHEET);
		ISheet s = wb.GetSheet(name + Form1.TABLESHEET);
		foreach (int n in items)
		{
			// Item n goes at row index 2 + n, so item 1 is sheet row 4, the first item row.
			IRow r = s.CreateRow(2 + n);
			r.CreateCell(0).SetCellValue(n);
			r.CreateCell(1).SetCellValue(4);
			r.CreateCell(2).SetCellValue("項目" + n);
		}
		// Each format also gets its property sheet, named with the format name.
		wb.CreateSheet(name + Form1.FMTPROPSHEET);
		using (FileStream fs = new FileStream(path, FileMode.Create)) wb.Write(fs, false);
		return path;
	}

	static string Cell(ISheet s, int row, int col)
	{
		IRow r = s.GetRow(row - 1);
		return r == null || r.GetCell(col - 1) == null ? "" : r.GetCell(col - 1).ToString();
	}

	[Fact]
	public void ImageLinkReadsTheConfigWritesTheTemporaryOneAndPutsPositionsBack()
	{
		string dir = FmtFiles.TempDir();
		// The config keeps one setting per line as NAME(value).
		string cfg = Path.Combine(dir, Form1.CFGFILENAME);
		File.WriteAllLines(cfg, new[] { "IMAGE_EWIN_COLUMN(66)", "IMAGE_EWIN_ROW(22)", "EWIN_FONT_SZ(18)", "PATH_IMAGE(/画像)",
			"IMAGE_POSTYP(3)", "IMAGE_MARK_COLOR(16711680)", "IMAGE_MARK_ALPHA(40)", "IMAGE_MARK_SIZE(3)", "IMAGE_MARK_SHP(2)", "PATH_EXE(/opt/x)" }, Sjis);
		// The link run writes its temporary config beside the executable. The finally block
		// removes it, since it lies outside the temp folder.
		string tmpCfg = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Form1.CFGFILENAME);
		using (new FmtFiles.EntryKey("SYSDIR", dir, "SPCFG", Form1.CFGFILENAME))
		using (Form1 f = new Form1())
		{
			try
			{
				// 設定読込, after its confirmation
				FmtFiles.Call(f, "ReadEntryWinConfig");
				Assert.Equal("66", FmtFiles.Field<TextBox>(f, "FmtSizeColText").Text);
				Assert.Equal("22", FmtFiles.Field<TextBox>(f, "FmtSizeLineText").Text);
				Assert.Equal("/画像", FmtFiles.Field<TextBox>(f, "ImageFolderText").Text);
				Assert.True(FmtFiles.Field<RadioButton>(f, "RightSideRadio").Checked);
				// 16711680 is 0xFF0000, and the form is expected to show it as blue 255.
				Assert.Equal(255, FmtFiles.Field<TextBox>(f, "ColorText").BackColor.B);
				Assert.Equal("40", FmtFiles.Field<TextBox>(f, "ClarityText").Text);
				// IMAGE_MARK_SHP 2 is expected as combo index 1.
				Assert.Equal(1, FmtFiles.Field<ComboBox>(f, "ShapeCombo").SelectedIndex);

				// the link run's temporary config carries the form's values
				FmtFiles.Field<TextBox>(f, "FmtSizeColText").Text = "70";
				FmtFiles.Call(f, "SetTmpCfgFile");
				string[] lines = File.ReadAllLines(tmpCfg, Sjis);
				foreach (string l in new[] { "IMAGE_EWIN_COLUMN(70)", "ENTRY_DISP_COLUMN(70)", "IMAGE_POSTYP(3)", "IMAGE_MARK_COLOR(16711680)", "IMAGE_MARK_SHP(2)", "PATH_EXE(/opt/x)" })
					Assert.Contains(l, lines);
				// The source config still holds 66, so only the temporary copy took the form's 70.
				Assert.Contains("IMAGE_EWIN_COLUMN(66)", File.ReadAllLines(cfg, Sjis));

				// behind the protector: the FMT that ewin positioned goes back into the workbook
				string xlsm = Book(dir, "x", 1, 2);
				string fmt = FmtFiles.Write(dir, "x.fmt", new Item { Name = "A", Seq = 1, ImgX = 100, ImgY = 200 }, new Item { Name = "B", Seq = 2, Dkind = 1, ImgX = 5 });
				FMTProperty p = new FMTProperty { readExcelPath = xlsm };
				FmtFiles.Call(f, "UpdateFmtSheet", Worker(), new DoWorkEventArgs(p), fmt);
				// UpdateFmtSheet deletes the FMT once its positions are in the workbook.
				Assert.False(File.Exists(fmt));
				IWorkbook wb = WorkbookFactory.Create(xlsm);
				// Item A's 100 and 200 become the position text in column 31. Item B, with Dkind
				// 1, is expected to leave that cell empty.
				Assert.Equal("100:200:0:0:0:0:0:0", Cell(wb.GetSheet("x" + Form1.TABLESHEET), 4, 31));
				Assert.Equal("", Cell(wb.GetSheet("x" + Form1.TABLESHEET), 5, 31));
				Assert.Equal("70", Cell(wb.GetSheet(Form1.SP1PROPSHEET), 6, 2));
				Assert.Equal("255", Cell(wb.GetSheet(Form1.SP1PROPSHEET), 12, 2));
				Assert.Equal("70", Cell(wb.GetSheet("x" + Form1.FMTPROPSHEET), 7, 2));
			}
			finally
			{
				File.Delete(tmpCfg);
			}
		}
	}

	[Fact]
	public void Sp1BuildTakesItsHeaderSheetAndStopsInItsFmtStep()
	{
		string dir = FmtFiles.TempDir();
		string xlsm = Book(dir, "x", 1);
		IWorkbook wb = WorkbookFactory.Create(xlsm);
		ISheet prop = wb.GetSheet(Form1.SP1PROPSHEET);
		// Numbers are written as numeric cells and text as string cells, the way a real header
		// sheet holds them.
		string[] keys = { "font_sz", "line", "column", "line_color_r", "comment", "image_path" };
		object[] vals = { 16.0, 24.0, 300.0, 200.0, "注記", "/img" };
		for (int i = 0; i < keys.Length; i++)
		{
			IRow r = prop.CreateRow(i);
			r.CreateCell(0).SetCellValue(keys[i]);
			if (vals[i] is double) r.CreateCell(1).SetCellValue((double)vals[i]); else r.CreateCell(1).SetCellValue((string)vals[i]);
		}
		using (FileStream fs = new FileStream(xlsm, FileMode.Create)) wb.Write(fs, false);

		Excel._Workbook book = new Excel.Application().Workbooks.Open(xlsm);
		Form1.SP1_HD_WT hd = new Form1.SP1_HD_WT();
		Sp1Info.Sp1HDSheetRead(ExcelUtil.FindSheet(book, Form1.SP1PROPSHEET), ref hd, Worker());
		book.Close(false);
		// setSp1Hdr turns the read header into sp1hdr. The column 300 comes out as 300 - 256 = 44.
		Sp1Info info = new Sp1Info();
		info.setSp1Hdr(hd);
		Assert.Equal(16, info.sp1hdr.Font_sz);
		Assert.Equal(24, info.sp1hdr.Disp_line);
		Assert.Equal(44, info.sp1hdr.Disp_col);   // 300 kept to its low byte
		Assert.Equal(200, info.sp1hdr.Line_color_r);
		Assert.Equal("注記", Sjis.GetString(info.sp1hdr.Comment).TrimEnd('\0'));
		Assert.Equal("/img", info.sGetSp1String(info.sp1hdr.Image_path_id));

		// SP1作成's worker: the format's FMT step meets the protector, so no SP1 is written and the worker fails
		string sp1 = Path.Combine(dir, "out.sp1");
		// A log for item 1 lets the test check that the FMT step writes it back into the sheet and
		// deletes it.
		File.WriteAllLines(Path.Combine(dir, "x.log"), new[] { "1,4106,dup" }, Sjis);
		using (Form1 f = new Form1())
		{
			// Reading Handle creates the form's window.
			IntPtr shown = f.Handle;   // as in the running program
			FmtFiles.Field<TextBox>(f, "textBoxExcelPathForSp1").Text = xlsm;
			FmtFiles.Field<TextBox>(f, "textBoxSp1PathForSp1Tab").Text = sp1;
			FMTProperty fp = (FMTProperty)FmtFiles.Call(f, "Form_GetAll");
			fp.readExcelPath = xlsm;
			Exception failed = Assert.Throws<System.Reflection.TargetInvocationException>(() => FmtFiles.Call(f, "backgroundWorker_Sp1Make_DoWork", Worker(), new DoWorkEventArgs(fp)));
			// Reflection wraps the worker's exception, so the inner FileNotFoundException is what
			// the step threw.
			Assert.IsType<FileNotFoundException>(failed.InnerException);   // the FMT the step did not make
		}
		Assert.False(File.Exists(Path.Combine(dir, "x.log")));   // the step's log went back into the sheet
		Assert.False(File.Exists(Path.Combine(dir, "x.fmt")));
		Assert.False(File.Exists(sp1));
	}

	[Theory]
	[InlineData("buttonSp1Prop_Click", "sp1prop.exe")]
	[InlineData("buttonSp1Macro_Click", "sp1macro.exe")]
	public void Sp1ProgramsStartFromPathExeWithTheSp1(string button, string program)
	{
		string dir = FmtFiles.TempDir();
		string bin = Directory.CreateDirectory(Path.Combine(dir, "bin")).FullName;
		string exe = Path.Combine(bin, program);
		Script(exe);
		File.WriteAllLines(Path.Combine(dir, Form1.CFGFILENAME), new[] { "PATH_EXE(" + bin + ")" }, Sjis);
		// The space in the file name checks that the SP1 path reaches the program as one argument.
		string sp1 = Path.Combine(dir, "a b.sp1");
		File.WriteAllText(sp1, "");
		using (new FmtFiles.EntryKey("SYSDIR", dir, "SPCFG", Form1.CFGFILENAME))
		using (Form1 f = new Form1())
		{
			FmtFiles.Field<TextBox>(f, "textBoxSp1PathForSp1Tab").Text = sp1;
			FmtFiles.Call(f, button, null, EventArgs.Empty);
		}
		// The script writes its argument count and then each argument on its own line.
		Assert.Equal(new[] { "1", sp1 }, File.ReadAllLines(exe + ".args"));   // one argument
	}

	// a program that writes its argument count and arguments, a line each, to PROGRAM.args
	static void Script(string exe)
	{
		// A shell script is named .exe so the form's start of PATH_EXE/PROGRAM runs it. $0.args
		// places the output beside it.
		File.WriteAllText(exe, "#!/bin/sh\nprintf '%s\\n' \"$#\" \"$@\" > \"$0.args\"\n");
		// chmod makes the script runnable, and WaitForExit makes sure it is before the test goes
		// on.
		System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
	}

	[Fact]
	public void ImageLinkStopsWithTheFmtStepsProtectorMessageAndRunsNoEwin()
	{
		string dir = FmtFiles.TempDir();
		string bin = Directory.CreateDirectory(Path.Combine(dir, "bin")).FullName;
		Script(Path.Combine(bin, "ewin.exe"));
		File.WriteAllLines(Path.Combine(dir, Form1.CFGFILENAME), new[] { "PATH_EXE(" + bin + ")" }, Sjis);
		// FmtName is the table sheet name, and only that sheet is made since AllOutputCheck is
		// false.
		FMTProperty p = new FMTProperty { readExcelPath = Book(dir, "x", 1), FmtName = "x" + Form1.TABLESHEET, OutputFolder = dir, AllOutputCheck = false };
		DoWorkEventArgs e = new DoWorkEventArgs(p);
		using (new FmtFiles.EntryKey("SYSDIR", dir, "SPCFG", Form1.CFGFILENAME))
		using (Form1 f = new Form1())
			FmtFiles.Call(f, "backgroundWorker_ExecEwin_DoWork", Worker(), e);
		Assert.StartsWith("プロテクタのチェックに失敗しました", (string)e.Result);
		// No .args file means the ewin script was never started.
		Assert.False(File.Exists(Path.Combine(bin, "ewin.exe.args")));
	}

	[Fact]
	public void ExcelTabListsTheFormatsAndMakesTheChosenTableSheetActive()
	{
		string dir = FmtFiles.TempDir();
		XSSFWorkbook wb = new XSSFWorkbook();
		// Only names ending in TABLESHEET are formats. The cover sheet and the property sheet must
		// not show up in the list.
		foreach (string n in new[] { "表紙", "a" + Form1.TABLESHEET, "a" + Form1.FMTPROPSHEET, "b" + Form1.TABLESHEET }) wb.CreateSheet(n);
		string xlsm = Path.Combine(dir, "x6.xlsm");
		using (FileStream fs = new FileStream(xlsm, FileMode.Create)) wb.Write(fs, false);
		using (Form1 f = new Form1())
		{
			FmtFiles.Field<TextBox>(f, "textBoxExcelFile").Text = xlsm;
			FmtFiles.Call(f, "buttonReadExcel_Click", null, EventArgs.Empty);
			ComboBox formats = FmtFiles.Field<ComboBox>(f, "comboBoxSelFormat");
			Assert.Equal(new object[] { "a", "b" }, new System.Collections.ArrayList(formats.Items).ToArray());
			// Index 1 picks "b". The saved workbook is reopened below to check that its table
			// sheet became the active one.
			formats.SelectedIndex = 1;
			FmtFiles.Call(f, "buttonEditSheet_Click", null, EventArgs.Empty);
		}
		IWorkbook back = WorkbookFactory.Create(xlsm);
		Assert.Equal("b" + Form1.TABLESHEET, back.GetSheetName(back.ActiveSheetIndex));
	}
}
