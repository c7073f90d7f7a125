/*
 * Writes format data into Excel worksheets through COM interop. FmtPropWrite fills a two-column
 * property list from a format header, and fetches the comment text from a native call through the
 * format handle. Sp1MacroWrite writes a bordered table that pairs each entry of SP1_MacroStr with
 * the macro string at the same index, and reports progress through a BackgroundWorker.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Excel = Microsoft.Office.Interop.Excel;
using ListStream = System.Collections.Generic.List<System.IO.StreamWriter>;
using ListString = System.Collections.Generic.List<string>;
using Microsoft.Office.Interop.Excel;
using System.ComponentModel;

namespace excel2fmt
{
    partial class ExcelControl
    {
        public unsafe void FmtPropWrite(Excel._Worksheet sheet, 
            int hFmt, Form1.FMTHDRD fmthd)
        {
            // Both counters start at 1 and rise in step, so despite its name, column holds a row
            // number and each value lands in column 2 beside its label. For example, the third
            // pair goes to row 3, with pg_cnt in column 1 and its value in column 2.
            int line = 1;
            int column = 1;
            StringBuilder comment = new StringBuilder("",256);

            sheet.Cells[line++, 1].Value2 = "rec_cnt";
            sheet.Cells[column++, 2].Value2 = fmthd.rec_cnt;
            sheet.Cells[line++, 1].Value2 = "rec_len";
            sheet.Cells[column++, 2].Value2 = fmthd.rec_len;
            sheet.Cells[line++, 1].Value2 = "pg_cnt";
            sheet.Cells[column++, 2].Value2 = fmthd.pg_cnt;
            sheet.Cells[line++, 1].Value2 = "commnet";
            // The builder starts with a capacity of 256 and is filled only when the call returns
            // 0.
            if (get_fmt_fstr_DLL(
                (int*)hFmt, fmthd.comment_id, comment)
                == 0)
            {
                sheet.Cells[column++, 2].Value2 = comment.ToString();
            }
            else
            {
                // Skipping the value still moves the row counter, so the later values stay level
                // with their labels.
                ++column;
            }
            sheet.Cells[line++, 1].Value2 = "name_id";
            sheet.Cells[column++, 2].Value2 = fmthd.name_id;
            sheet.Cells[line++, 1].Value2 = "sub_format_flag";
            sheet.Cells[column++, 2].Value2 = "";

            sheet.Cells[line++, 1].Value2 = "max_col";
            sheet.Cells[column++, 2].Value2 = fmthd.max_col;
            sheet.Cells[line++, 1].Value2 = "max_line";
            sheet.Cells[column++, 2].Value2 = fmthd.max_line;
            // These three labels get no value, so column no longer tracks line from here on.
            sheet.Cells[line++, 1].Value2 = "attrnum.x";
            sheet.Cells[line++, 1].Value2 = "attrstr.x";
            sheet.Cells[line++, 1].Value2 = "max_outseq";
        }
        public void Sp1MacroWrite(Excel._Worksheet sheet, string[] Sp1_Macros, BackgroundWorker worker)
        {
            int line, column1, column2;

            line = 3; column1 = 3; column2 = 4;
            sheet.Cells[line, column1].Value2 = "イベント名";
            sheet.Cells[line, column2].Value2 = "ＳＰ１マクロ文字列";
            sheet.Cells[line, column1].Columns.ColumnWidth = 25;
            sheet.Cells[line, column1].Borders.LineStyle = true;
            sheet.Cells[line, column2].Borders.LineStyle = true;
            sheet.Cells[line, column1].Interior.ColorIndex = 6;
            sheet.Cells[line, column2].Interior.ColorIndex = 6;
            line++;
            // The first report passes the item count as user state, before any item is written.
            worker.ReportProgress(0, SP1_MacroStr.Length);
            // Sp1_Macros is read with the same index, so it must hold at least SP1_MacroStr.Length
            // entries.
            for (int i = 0; i < SP1_MacroStr.Length; ++i)
            {
                sheet.Cells[line, column1].Value2 = SP1_MacroStr[i];
                sheet.Cells[line, column2].Value2 = Sp1_Macros[i];
                sheet.Cells[line, column2].WrapText = false;
                sheet.Cells[line, column2].Columns.ColumnWidth = 80;
                // The row is autofitted while wrapping is off, and wrapping is turned on only
                // afterwards.
                sheet.Cells[line, column2].Rows.AutoFit();
                sheet.Cells[line, column2].WrapText = true;
                sheet.Cells[line, column1].Borders.LineStyle = true;
                sheet.Cells[line, column2].Borders.LineStyle = true;
                sheet.Cells[line, 6].Value2 = 0;
                // Column 6 always gets 0, and column 7 gets a one-based sequence number.
                sheet.Cells[line, 7].Value2 = i + 1;
                worker.ReportProgress(i);
                ++line;
            }
            worker.ReportProgress(SP1_MacroStr.Length);
        }
    }
}
