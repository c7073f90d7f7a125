// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program and its interop is not
// served here). Only the types and members that excel2fmt calls; the workbook work is handed to
// NPOI (.xls through HSSF, .xlsx/.xlsm through XSSF). There is no VBA engine: Run does nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
	using Excel = Microsoft.Office.Interop.Excel;

	/// <summary>
	/// Wraps NPOI workbooks in Excel-shaped objects. Workbooks.Open reads a file into a Workbook
	/// kept in a process-wide list keyed by full path. Sheets, Worksheet and Range are light views
	/// built on demand over the NPOI sheet. Edits such as setting values, styles or sheet names
	/// mark their Workbook unsaved, and only Save, Close(true) or setting Application.Visible to
	/// true writes it back.
	/// </summary>
	public enum XlSheetVisibility { xlSheetVisible = -1 }
	public enum XlInsertShiftDirection { xlShiftDown = -4121 }
	public enum Constants { xlCenter = -4108 }

	public class Application
	{
		public Application() { Workbooks = new Workbooks(); }
		public Workbooks Workbooks { get; private set; }
		public bool DisplayAlerts { get; set; }
		/// <summary>表示すると利用者に渡したことになり、変更のあるブックは保存される(画面が無いので)</summary>
		public bool Visible
		{
			set { if (value) foreach (Workbook b in Workbooks) if (!b.Saved) b.Save(); }
		}
		/// <summary>
		/// Empty here, whereas Excel's Quit closes the application.
		/// </summary>
		public void Quit() { }
		/// <summary>VBA マクロの実行(VBA エンジンが無いので何もしない)</summary>
		public dynamic Run(object Macro, object Arg1 = null, object Arg2 = null, object Arg3 = null) { return null; }
	}

	public class Workbooks : IEnumerable
	{
		// 開いているブックはプロセスで1つ(同じファイルを開くと開いているブックを返す)
		static readonly List<Workbook> open = new List<Workbook>();
		readonly List<Workbook> books = new List<Workbook>();
		public IEnumerator GetEnumerator() { return books.ToArray().GetEnumerator(); }
		internal void Remove(Workbook b) { books.Remove(b); lock (open) open.Remove(b); }

		public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
			object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
			object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
			object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
		{
			// Only Filename is used here; ReadOnly, Password and the other arguments that Excel
			// honours are ignored.
			string path = Path.GetFullPath(Filename);
			lock (open)
			{
				Workbook b = open.Find(w => w.FullName == path);
				if (b == null) { b = new Workbook(this, path); open.Add(b); }
				if (!books.Contains(b)) books.Add(b);
				return b;
			}
		}
	}

	public interface _Workbook
	{
		Sheets Worksheets { get; }
		bool Saved { get; set; }
		void Save();
		void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
	}

	public class Workbook : _Workbook
	{
		internal readonly IWorkbook wb;
		readonly Workbooks owner;
		public string FullName { get; private set; }
		public bool Saved { get; set; }
		public Sheets Worksheets { get { return new Sheets(this); } }

		internal Workbook(Workbooks owner, string path)
		{
			this.owner = owner;
			FullName = path;
			string ext = Path.GetExtension(path).ToLowerInvariant();
			if (ext == ".html" || ext == ".htm") { wb = HtmlTable.Read(path); }
			else
			{
				byte[] data = File.ReadAllBytes(path);
				wb = ext == ".xls" ? (IWorkbook)new HSSFWorkbook(new MemoryStream(data)) : new XSSFWorkbook(new MemoryStream(data));
			}
			Saved = true;
		}

		public void Save()
		{
			// NPOI writes its own format to FullName whatever the extension, so a book read from
			// .html is saved as binary .xls data under that name, while Excel keeps the file's
			// format.
			using (FileStream fs = new FileStream(FullName, FileMode.Create, FileAccess.Write)) wb.Write(fs, false);
			Saved = true;
		}

		public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
		{
			// Filename is ignored here, whereas Excel saves under that name when SaveChanges is
			// true.
			if (SaveChanges is bool && (bool)SaveChanges) Save();
			owner.Remove(this);
		}

		internal Worksheet Sheet(int index) { return new Worksheet(this, wb.GetSheetAt(index)); }
	}

	public class Sheets : IEnumerable
	{
		readonly Workbook book;
		internal Sheets(Workbook book) { this.book = book; }
		public int Count { get { return book.wb.NumberOfSheets; } }

		[System.Runtime.CompilerServices.IndexerName("_Default")]
		public dynamic this[object Index] { get { return get_Item(Index); } }

		public dynamic get_Item(object Index)
		{
			if (Index is string)
			{
				int i = book.wb.GetSheetIndex((string)Index);
				if (i < 0) throw new ArgumentException("シートがありません: " + Index);
				return book.Sheet(i);
			}
			int n = Convert.ToInt32(Index);
			if (n < 1 || n > Count) throw new ArgumentOutOfRangeException("Index");
			return book.Sheet(n - 1);
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++) yield return book.Sheet(i);
		}

		/// <summary>新しいシートを Before の前か After の後(どちらも無ければ先頭)に追加する</summary>
		public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
		{
			// Count and Type are ignored, so one worksheet is added where Excel would add Count
			// sheets.
			int n = 1;
			while (book.wb.GetSheetIndex("Sheet" + n) >= 0) n++;
			ISheet s = book.wb.CreateSheet("Sheet" + n);
			book.wb.SetSheetOrder(s.SheetName, Worksheet.Position(Before, After));
			book.Saved = false;
			return new Worksheet(book, s);
		}
	}

	public interface _Worksheet
	{
		string Name { get; set; }
		XlSheetVisibility Visible { set; }
		Range Cells { get; }
		Range Rows { get; }
		RangeIndexer Range { get; }
		void Delete();
		void Activate();
		void Copy(object Before = null, object After = null);
	}

	public class Worksheet : _Worksheet
	{
		internal readonly Workbook book;
		internal readonly ISheet sheet;
		internal Worksheet(Workbook book, ISheet sheet) { this.book = book; this.sheet = sheet; }
		internal int Index { get { return book.wb.GetSheetIndex(sheet); } }

		public string Name
		{
			get { return sheet.SheetName; }
			set { book.wb.SetSheetName(Index, value); book.Saved = false; }
		}

		public XlSheetVisibility Visible
		{
			set { book.wb.SetSheetHidden(Index, value == XlSheetVisibility.xlSheetVisible ? SheetState.Visible : SheetState.Hidden); }
		}

		const int MaxRow = 1048576, MaxCol = 16384;
		public Excel.Range Cells { get { return new Excel.Range(this, 1, 1, MaxRow, MaxCol); } }
		public Excel.Range Rows { get { return new Excel.Range(this, 1, 1, MaxRow, MaxCol, Excel.Range.Kind.Rows); } }
		public RangeIndexer Range { get { return new RangeIndexer(this); } }

		public void Activate()
		{
			book.wb.SetActiveSheet(Index);
			book.wb.SetSelectedTab(Index);
		}

		public void Delete()
		{
			book.wb.RemoveSheetAt(Index);
			book.Saved = false;
		}

		/// <summary>Before の前か After の後へ写す(別のブックへも)</summary>
		public void Copy(object Before = null, object After = null)
		{
			// With neither argument this throws, whereas Excel copies the sheet into a new
			// workbook.
			Worksheet at = (Before as Worksheet) ?? (Worksheet)After;
			Workbook target = at.book;
			string name = sheet.SheetName;
			for (int n = 2; target.wb.GetSheetIndex(name) >= 0; n++) name = sheet.SheetName + " (" + n + ")";
			ISheet copy;
			if (target == book)
			{
				copy = book.wb.CloneSheet(Index);
				book.wb.SetSheetName(book.wb.GetSheetIndex(copy), name);
			}
			else
			{
				copy = target.wb.CreateSheet(name);
				CopyCells(sheet, copy);
			}
			target.wb.SetSheetOrder(name, Position(Before, After));
			target.Saved = false;
		}

		internal static int Position(object Before, object After)
		{
			Worksheet b = Before as Worksheet, a = After as Worksheet;
			if (b != null) return b.Index;
			if (a != null) return Math.Min(a.Index + 1, a.book.wb.NumberOfSheets - 1);
			return 0;
		}

		static void CopyCells(ISheet from, ISheet to)
		{
			// Only values (formula cells give their cached result), row heights, wrap text, the
			// widths of the first 256 columns and merged areas reach another book, while Excel
			// copies all formatting and formulas.
			for (int r = from.FirstRowNum; r <= from.LastRowNum; r++)
			{
				IRow src = from.GetRow(r);
				if (src == null) continue;
				IRow dst = to.CreateRow(r);
				if (src.Height > 0) dst.Height = src.Height;
				foreach (ICell c in src.Cells)
				{
					Excel.Range.SetValue(dst.CreateCell(c.ColumnIndex), Excel.Range.GetValue(c));
					if (c.CellStyle != null && c.CellStyle.WrapText)
					{
						ICellStyle st = to.Workbook.CreateCellStyle();
						st.WrapText = true;
						dst.GetCell(c.ColumnIndex).CellStyle = st;
					}
				}
			}
			for (int c = 0; c < 256; c++) to.SetColumnWidth(c, from.GetColumnWidth(c));
			foreach (CellRangeAddress m in from.MergedRegions) to.AddMergedRegion(m);
		}
	}

	/// <summary>sheet.Range[c1, c2] の形を与える</summary>
	public class RangeIndexer
	{
		readonly Worksheet ws;
		internal RangeIndexer(Worksheet ws) { this.ws = ws; }
		public Range this[object Cell1, object Cell2 = null]
		{
			get
			{
				Range a = ToRange(Cell1), b = Cell2 == null ? a : ToRange(Cell2);
				return new Range(ws, Math.Min(a.r1, b.r1), Math.Min(a.c1, b.c1), Math.Max(a.r2, b.r2), Math.Max(a.c2, b.c2));
			}
		}

		Range ToRange(object o)
		{
			Range r = o as Range;
			if (r != null) return r;
			string s = o.ToString();
			string[] parts = s.Split(':');
			CellReference p = new CellReference(parts[0]), q = new CellReference(parts[parts.Length - 1]);
			return new Range(ws, p.Row + 1, p.Col + 1, q.Row + 1, q.Col + 1);
		}
	}

	public class Range
	{
		internal enum Kind { Cells, Rows }
		internal readonly Worksheet ws;
		internal readonly int r1, c1, r2, c2;
		readonly Kind kind;

		internal Range(Worksheet ws, int r1, int c1, int r2, int c2, Kind kind = Kind.Cells)
		{
			this.ws = ws; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; this.kind = kind;
		}

		ISheet Sheet { get { return ws.sheet; } }
		/// <summary>[row, col] は範囲の左上から数える(1 始まり)。Rows では [n] が行</summary>
		public dynamic this[object RowIndex, object ColumnIndex = null]
		{
			get
			{
				int i = Convert.ToInt32(RowIndex);
				if (ColumnIndex == null || ColumnIndex is System.Reflection.Missing)
				{
					if (kind == Kind.Rows) return new Range(ws, r1 + i - 1, c1, r1 + i - 1, c2, Kind.Rows);
					return new Range(ws, r1 + i - 1, c1, r1 + i - 1, c1);
				}
				int j = Convert.ToInt32(ColumnIndex);
				return new Range(ws, r1 + i - 1, c1 + j - 1, r1 + i - 1, c1 + j - 1);
			}
		}

		public Range Rows { get { return new Range(ws, r1, c1, r2, c2, Kind.Rows); } }
		public Range Columns { get { return new Range(ws, r1, c1, r2, c2); } }

		ICell Cell(int r, int c, bool create)
		{
			IRow row = Sheet.GetRow(r - 1);
			if (row == null) { if (!create) return null; row = Sheet.CreateRow(r - 1); }
			ICell cell = row.GetCell(c - 1);
			if (cell == null && create) cell = row.CreateCell(c - 1);
			return cell;
		}

		// 行全体・列全体の範囲は使っている行・列までに限る
		int LastRow { get { return r2 >= 1048576 ? Math.Max(r1, Sheet.LastRowNum + 1) : r2; } }
		int LastCol
		{
			get
			{
				if (c2 < 16384) return Math.Min(c2, ws.book.wb is HSSFWorkbook ? 256 : 16384);
				int last = c1;
				for (int r = r1; r <= Math.Min(LastRow, Sheet.LastRowNum + 1); r++)
				{
					IRow row = Sheet.GetRow(r - 1);
					if (row != null) last = Math.Max(last, (int)row.LastCellNum);
				}
				return last;
			}
		}

		IEnumerable<ICell> Each(bool create)
		{
			int lastRow = LastRow, lastCol = LastCol;
			for (int r = r1; r <= lastRow; r++)
				for (int c = c1; c <= lastCol; c++)
				{
					ICell cell = Cell(r, c, create);
					if (cell != null) yield return cell;
				}
		}

		internal static object GetValue(ICell cell)
		{
			if (cell == null) return null;
			CellType t = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
			switch (t)
			{
				case CellType.Numeric: return cell.NumericCellValue;
				case CellType.String: return cell.StringCellValue;
				case CellType.Boolean: return cell.BooleanCellValue;
				default: return null;
			}
		}

		internal static void SetValue(ICell cell, object v)
		{
			if (v == null) { cell.SetBlank(); return; }
			if (v is string) { cell.SetCellValue((string)v); return; }
			if (v is bool) { cell.SetCellValue((bool)v); return; }
			if (v is DateTime) { cell.SetCellValue(((DateTime)v).ToOADate()); return; }
			cell.SetCellValue(Convert.ToDouble(v));
		}

		public dynamic Value2
		{
			// Gives only the top-left cell's value, where Excel returns a two-dimensional array
			// for a multi-cell range.
			get { return GetValue(Cell(r1, c1, false)); }
			set { foreach (ICell cell in Each(true)) SetValue(cell, value); ws.book.Saved = false; }
		}

		/// <summary>表示されている文字列(空なら "")</summary>
		public dynamic Text
		{
			get
			{
				ICell cell = Cell(r1, c1, false);
				return cell == null ? "" : new DataFormatter().FormatCellValue(cell, ws.book.wb.GetCreationHelper().CreateFormulaEvaluator());
			}
		}

		// セル書式を写してから変える
		void Style(Action<ICellStyle, IWorkbook> change)
		{
			IWorkbook wb = ws.book.wb;
			foreach (ICell cell in Each(true))
			{
				ICellStyle st = wb.CreateCellStyle();
				st.CloneStyleFrom(cell.CellStyle);
				change(st, wb);
				cell.CellStyle = st;
			}
			ws.book.Saved = false;
		}

		public dynamic MergeCells
		{
			set
			{
				// False does nothing here, while Excel unmerges the cells.
				if ((bool)value && (r1 != r2 || c1 != c2)) Sheet.AddMergedRegion(new CellRangeAddress(r1 - 1, r2 - 1, c1 - 1, c2 - 1));
			}
		}

		public dynamic HorizontalAlignment
		{
			set
			{
				// Any value other than centre becomes left-aligned, whereas Excel also has right,
				// general and other alignments.
				NPOI.SS.UserModel.HorizontalAlignment a = Convert.ToInt32(value) == (int)Constants.xlCenter
					? NPOI.SS.UserModel.HorizontalAlignment.Center : NPOI.SS.UserModel.HorizontalAlignment.Left;
				Style((st, wb) => st.Alignment = a);
			}
		}

		public dynamic WrapText
		{
			set { bool w = (bool)value; Style((st, wb) => st.WrapText = w); }
		}

		public dynamic ColumnWidth
		{
			set { for (int c = c1; c <= LastCol; c++) Sheet.SetColumnWidth(c - 1, (int)(Convert.ToDouble(value) * 256)); }
		}

		/// <summary>行の高さの自動調整(NPOI の行は既定で内容に合う)</summary>
		public void AutoFit() { }

		/// <summary>行を挿入して下の行を下げる</summary>
		public dynamic Insert(object Shift = null, object CopyOrigin = null)
		{
			// Shift and CopyOrigin are ignored, and whole rows always move down, even for a range
			// of cells that Excel would shift on its own.
			int n = r2 - r1 + 1;
			if (Sheet.LastRowNum >= r1 - 1) Sheet.ShiftRows(r1 - 1, Sheet.LastRowNum, n);
			ws.book.Saved = false;
			return true;
		}

		public Interior Interior { get { return new Interior(this); } }
		public Borders Borders { get { return new Borders(this); } }

		public Comment Comment
		{
			get { ICell c = Cell(r1, c1, false); return c != null && c.CellComment != null ? new Comment(c) : null; }
		}

		public Comment AddComment(object Text = null)
		{
			ICell cell = Cell(r1, c1, true);
			IDrawing draw = Sheet.DrawingPatriarch ?? Sheet.CreateDrawingPatriarch();
			IClientAnchor anchor = ws.book.wb.GetCreationHelper().CreateClientAnchor();
			anchor.Col1 = c1; anchor.Row1 = r1 - 1; anchor.Col2 = c1 + 3; anchor.Row2 = r1 + 3;
			IComment com = draw.CreateCellComment(anchor);
			com.String = ws.book.wb.GetCreationHelper().CreateRichTextString(Text == null ? "" : Text.ToString());
			cell.CellComment = com;
			ws.book.Saved = false;
			return new Comment(cell);
		}

		public string NoteText()
		{
			Comment c = Comment;
			return c == null ? "" : c.Text();
		}

		public void ClearComments()
		{
			foreach (ICell cell in Each(false)) if (cell.CellComment != null) cell.RemoveCellComment();
			ws.book.Saved = false;
		}

		internal void SetFill(short index, byte[] rgb)
		{
			Style((st, wb) =>
			{
				if (index < 0) { st.FillPattern = FillPattern.NoFill; return; }
				st.FillPattern = FillPattern.SolidForeground;
				XSSFCellStyle x = st as XSSFCellStyle;
				if (x != null && rgb != null) x.SetFillForegroundColor(new XSSFColor(rgb));
				else st.FillForegroundColor = index;
			});
		}

		internal void StyleBorders(BorderStyle b)
		{
			Style((st, wb) => { st.BorderTop = b; st.BorderBottom = b; st.BorderLeft = b; st.BorderRight = b; });
		}
	}

	public class Interior
	{
		readonly Range range;
		internal Interior(Range range) { this.range = range; }

		/// <summary>色(Excel の BGR 整数)</summary>
		public dynamic Color
		{
			set
			{
				int v = Convert.ToInt32(value);
				byte[] rgb = { (byte)(v & 0xff), (byte)((v >> 8) & 0xff), (byte)((v >> 16) & 0xff) };
				short index = 0;
				HSSFWorkbook h = range.ws.book.wb as HSSFWorkbook;
				if (h != null)
				{
					HSSFPalette pal = h.GetCustomPalette();
					HSSFColor c = pal.FindColor(rgb[0], rgb[1], rgb[2]) ?? pal.FindSimilarColor(rgb[0], rgb[1], rgb[2]);
					index = c.Indexed;
				}
				range.SetFill(index, rgb);
			}
		}

		/// <summary>色番号(1-56、なし -4142)</summary>
		public dynamic ColorIndex
		{
			set
			{
				int v = Convert.ToInt32(value);
				range.SetFill(v < 1 ? (short)-1 : (short)(v + 7), null);
			}
		}
	}

	public class Borders
	{
		readonly Range range;
		internal Borders(Range range) { this.range = range; }

		/// <summary>罫線(1 実線、-4142 なし)</summary>
		public dynamic LineStyle
		{
			set
			{
				// Any style other than none becomes a thin solid line, unlike Excel's dashed,
				// dotted and double styles.
				BorderStyle b = Convert.ToInt32(value) == -4142 ? BorderStyle.None : BorderStyle.Thin;
				range.StyleBorders(b);
			}
		}
	}

	public class Comment
	{
		readonly ICell cell;
		internal Comment(ICell cell) { this.cell = cell; }
		public string Text() { return cell.CellComment.String.String; }
		public void Delete() { cell.RemoveCellComment(); }
	}

	// HTML の表を1枚のシートとして読む(Excel が .html を開くときと同じく)
	static class HtmlTable
	{
		internal static IWorkbook Read(string path)
		{
			string html = File.ReadAllText(path, DetectEncoding(path));
			HSSFWorkbook wb = new HSSFWorkbook();
			string name = Path.GetFileNameWithoutExtension(path);
			ISheet sheet = wb.CreateSheet(name.Length > 31 ? name.Substring(0, 31) : name);
			int r = 0;
			foreach (Match tr in Regex.Matches(html, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
			{
				IRow row = sheet.CreateRow(r++);
				int c = 0;
				foreach (Match td in Regex.Matches(tr.Groups[1].Value, @"<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
				{
					string text = Regex.Replace(td.Groups[1].Value, @"\s*<br\s*/?>\s*", "\n", RegexOptions.IgnoreCase);
					text = Regex.Replace(text, @"<[^>]+>", "");
					text = System.Net.WebUtility.HtmlDecode(text.Trim('\r', '\n'));
					ICell cell = row.CreateCell(c++);
					if (text.Length > 0) cell.SetCellValue(text);
				}
			}
			return wb;
		}

		static Encoding DetectEncoding(string path)
		{
			string head = Encoding.ASCII.GetString(File.ReadAllBytes(path).Take(1024).ToArray());
			Match m = Regex.Match(head, @"charset=[""']?([A-Za-z0-9_\-]+)", RegexOptions.IgnoreCase);
			try { return m.Success ? Encoding.GetEncoding(m.Groups[1].Value) : Encoding.UTF8; }
			catch { return Encoding.UTF8; }
		}
	}
}
