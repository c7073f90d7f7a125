/*
 * Checks the ExcelUtil sheet and cell finders and its property readers against a workbook written
 * with NPOI and opened through Excel Interop. The property sheet holds keys in column A and values
 * in column B, with a blank fourth row.
 */
using System.IO;
using excel2fmt;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class ExcelUtilTests
{
	// A property sheet as the templates hold it: key in column A, value in column B.
	static string MakeBook(string dir, string name, IWorkbook wb)
	{
		ISheet s = wb.CreateSheet("sp1.プロパティ");
		string[] keys = { "font_sz", "line", "comment", "", "after_gap" };
		object[] vals = { 12.0, 25.0, "注記", null, 9.0 };
		for (int i = 0; i < keys.Length; i++)
		{
			IRow r = s.CreateRow(i);
			// Row 4 gets neither cell. Text values go in as strings and numbers as doubles.
			if (keys[i].Length > 0) r.CreateCell(0).SetCellValue(keys[i]);
			if (vals[i] is double) r.CreateCell(1).SetCellValue((double)vals[i]);
			else if (vals[i] != null) r.CreateCell(1).SetCellValue((string)vals[i]);
		}
		wb.CreateSheet("other");
		string path = Path.Combine(dir, name);
		using (FileStream fs = new FileStream(path, FileMode.Create)) wb.Write(fs, false);
		return path;
	}

	[Fact]
	public void FindersAndPropertyReaders()
	{
		string path = MakeBook(FmtFiles.TempDir(), "a.xls", new HSSFWorkbook());
		Excel._Workbook book = new Excel.Application().Workbooks.Open(path);
		Excel._Worksheet sheet = ExcelUtil.FindSheet(book, "sp1.プロパティ");
		Assert.NotNull(sheet);
		Assert.Null(ExcelUtil.FindSheet(book, "none"));
		// Rows and columns are 1-based: line is row 2, and 注記 is column B of row 3. after_gap,
		// below the blank row, is reported as -1.
		Assert.Equal(2, ExcelUtil.FindCellROW(sheet, 1, 1, "line"));
		Assert.Equal(-1, ExcelUtil.FindCellROW(sheet, 1, 1, "after_gap"));
		Assert.Equal(2, ExcelUtil.FindCellCOLUMN(sheet, 1, 3, "注記"));
		Assert.Equal(-1, ExcelUtil.FindCellCOLUMN(sheet, 1, 3, "x"));
		// The value reader gives 0 for text and for missing keys. The string reader gives 25 for
		// the number 25.0 and an empty string for a missing key.
		Assert.Equal(12, ExcelUtil.GetExlPropReadValue(sheet, "font_sz"));
		Assert.Equal(0, ExcelUtil.GetExlPropReadValue(sheet, "comment"));
		Assert.Equal(0, ExcelUtil.GetExlPropReadValue(sheet, "missing"));
		Assert.Equal("注記", ExcelUtil.GetExlPropReadString(sheet, "comment"));
		Assert.Equal("25", ExcelUtil.GetExlPropReadString(sheet, "line"));
		Assert.Equal("", ExcelUtil.GetExlPropReadString(sheet, "missing"));
		// Closes the workbook without saving.
		book.Close(false);
	}
}
