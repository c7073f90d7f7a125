/*
 * Writes one field's macros into a macro worksheet as a highlighted header row followed by one row
 * per macro, and converts macro line breaks to CRLF. FmtMacroSheetWrite finds the next free block
 * by scanning column 3, then fills the rows downward from there.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using BaseV5;
using _Excel = Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    /// <summary>
    /// Excelの制御クラス
    /// </summary>
    partial class ExcelControl
    {
        /// <summary>
        /// マクロシートの更新
        /// </summary>
        /// <param name="sheet">Excel書式定義マクロ対象</param>
        /// <param name="Frec_Macros">全体で動作するマクロ</param>
        /// <param name="fieldNo">情報1行目=0</param>
        /// <param name="name">項目名</param>
        public void FmtMacroSheetWrite(_Worksheet sheet, string[] Frec_Macros, int fieldNo, string name)
        {
            int xpos = macro_line;
            int macro_col = 3;

            int string_col = 4;
            int num_col = 6;
            int no_col = 7;

            // Probes rows macro_line, 2×macro_line, and so on, stopping at the first row whose
            // column-3 cell is null or empty. Each field's block therefore starts on a multiple of
            // macro_line.
            while ((string)((Range)sheet.Cells[xpos, macro_col]).Value2 != null && ((string)((Range)sheet.Cells[xpos, macro_col]).Value2).Length != 0) {
                xpos += macro_line;
            }
            {
                // The header names the field with its zero-based number, while column 6 of the
                // macro rows holds fieldNo + 1.
                string columnName = "項目番号（NUMBER）　項目名（NAME） マクロ文字列".Replace("NUMBER", fieldNo.ToString()).Replace("NAME", name);
                ((Range)sheet.Cells[xpos, macro_col]).Value2 = "イベント名";
                ((Range)sheet.Cells[xpos, string_col]).Value2 = columnName;
                ((Range)sheet.Cells[xpos, macro_col]).Borders.LineStyle = true;
                ((Range)sheet.Cells[xpos, string_col]).Borders.LineStyle = true;
                ((Range)sheet.Cells[xpos, macro_col]).Interior.ColorIndex = 6;
                ((Range)sheet.Cells[xpos, string_col]).Interior.ColorIndex = 6;
                xpos++;
            }

            // FMT_MacroStr supplies the event name for each index, so it must have at least as
            // many entries as Frec_Macros. The row is auto-fitted before wrapping is switched on,
            // so its height comes from the unwrapped text at width 80.
            for (int no = 0; no < Frec_Macros.Length; no++)
            {
                ((Range)sheet.Cells[xpos, macro_col]).Value2 = FMT_MacroStr[no];
                ((Range)sheet.Cells[xpos, string_col]).Value2 = Frec_Macros[no];
                ((Range)sheet.Cells[xpos, string_col]).WrapText = false;
                ((Range)sheet.Cells[xpos, string_col]).Columns.ColumnWidth = 80;
                ((Range)sheet.Cells[xpos, string_col]).Rows.AutoFit();
                ((Range)sheet.Cells[xpos, string_col]).WrapText = true;

                ((Range)sheet.Cells[xpos, macro_col]).Borders.LineStyle = true;
                ((Range)sheet.Cells[xpos, string_col]).Borders.LineStyle = true;
                ((Range)sheet.Cells[xpos, num_col]).Value2 = fieldNo + 1;
                ((Range)sheet.Cells[xpos, no_col]).Value2 = no + 1;
                xpos++;
            }
        }

        /// <summary>
        /// マクロ文字列の改行をCRLFに変換
        /// </summary>
        /// <param name="macro_string">マクロ文字列</param>
        private string GetFmtmacroStr(string macro_string)
        {
            if (macro_string == null || macro_string.Length == 0)
                return null;
            // Existing CRLF pairs are kept: "a\r\nb" first becomes "a\r\r\nb", and the second
            // Replace turns it back into "a\r\nb", while "a\nb" becomes "a\r\nb".
            return macro_string.Replace("\n", "\r\n").Replace("\r\r","\r");
        }
    }
}
