/*
 * Fills two Excel worksheets for a format. One gets the format's derived names, table size, page
 * count and the running executable's path in fixed cells of column C. The other lists event names
 * against their format macro strings. The macro sheet is built from two name tables in turn, each
 * paired by index with a caller's macro array, and it reports progress to a BackgroundWorker as
 * each row is written.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.ComponentModel;


namespace excel2fmt
{
    partial class ExcelControl
    {
        /// <summary>
        /// フォーマット設定関係
        /// </summary>
        public int SettingSheetWrite(Excel._Worksheet sheet, string fmtname, int row, int column, int page_num)
        {
            // All values go into column C (3) at fixed rows 5 to 10, so for fmtname "ABC" row 5
            // gets "ABC.FMT", row 6 "ABC.表形式" and row 7 "ABC.画面".
            int cur_col = 3;
            sheet.Cells[5, cur_col].Value2 = fmtname + ".FMT";              // ﾌｫｰﾏｯﾄ名
            sheet.Cells[6, cur_col].Value2 = fmtname + ".表形式";           // 表示ｲﾍﾞﾝﾄ名
            sheet.Cells[7, cur_col].Value2 = fmtname + ".画面";             // 画面ｲﾍﾞﾝﾄ名
            sheet.Cells[8, cur_col].Value2 = row;                           // 表行数
            sheet.Cells[9, cur_col].Value2 = column;                        // 表列数
            sheet.Cells[10, cur_col].Value2 = page_num;                     // ページ数
            // Row 19 receives the full path of the running executable, and the method then returns
            // 0 in every case.
            sheet.Cells[19, 3].Value2 = Application.ExecutablePath; // ＣＦＭＴ＿ＦＭＴ　マクロ
            return (0);
        }

        /// <summary>
        /// フォーマットマクロ設定情報
        /// </summary>
        public void FmtHDMacroSheetWrite(Excel._Worksheet sheet, string[] HdMacros, string[] HDMacro_ext, BackgroundWorker worker)
        {
            // Rows start at 3 because row 2 holds the header; column D takes the macro text, and
            // columns F and G take the extra values.
            int macro_top = 3;       // ﾏｸﾛ格納先行
            int macro_col = 3;       // ﾏｸﾛ格納先列
            int detail_col = 4;      // ﾏｸﾛ格納先列
            int info1_col = 6;       // ﾏｸﾛ格納先列
            int info2_col = 7;       // ﾏｸﾛ格納先列

            sheet.Cells[2, 3].Value2 = "イベント名";
            sheet.Cells[2, 4].Value2 = "フォーマットマクロ文字列";
            sheet.Cells[2, 3].Columns.ColumnWidth = 25;
            sheet.Cells[2, 3].Borders.LineStyle = true;
            sheet.Cells[2, 4].Borders.LineStyle = true;
            sheet.Cells[2, 3].Interior.ColorIndex = 6;
            sheet.Cells[2, 4].Interior.ColorIndex = 6;

            // The first report sends 0 percent with the total row count plus one as user state, so
            // a listener can size its display before any rows arrive; later reports pass only each
            // row's sequence number.
            worker.ReportProgress(0, FMTHD_MacroStr.Length + FMTHD_MacroStr_Ext.Length + 1);
            for (int i = 0; i < FMTHD_MacroStr.Length; i++)
            {
                sheet.Cells[macro_top, macro_col].Value2 = FMTHD_MacroStr[i];
                sheet.Cells[macro_top, macro_col].Borders.LineStyle = true;
                sheet.Cells[macro_top, detail_col].Borders.LineStyle = true;
                sheet.Cells[macro_top, info1_col].Value2 = 0;                       // 編集した場合最初の行の値(1始まり行)
                // Column G holds a 1-based sequence number: row 3 gets 1 and row 4 gets 2, and the
                // numbering runs on unbroken into the second loop.
                sheet.Cells[macro_top, info2_col].Value2 = macro_top - 2;

                // HdMacros is read by the same index as FMTHD_MacroStr, so it must be at least as
                // long; null or empty entries leave column D blank but bordered.
                if (HdMacros[i] != null && HdMacros[i].Length > 0)
                {
                    sheet.Cells[macro_top, detail_col].Value2 = HdMacros[i];
                    // Row height is auto-fitted while wrapping is off and the width is 80, so it
                    // fits the unwrapped text; wrapping is switched on afterwards without
                    // refitting.
                    sheet.Cells[macro_top, detail_col].WrapText = false;     // Wordwrap['x] 文字列の折り返し解除
                    sheet.Cells[macro_top, detail_col].Columns.ColumnWidth = 80; // 列の幅を変更
                    sheet.Cells[macro_top, detail_col].Rows.AutoFit();           // 行の高さを自動調整
                    sheet.Cells[macro_top, detail_col].WrapText = true;      // 文字列の折り返し設定
                }
                worker.ReportProgress(macro_top - 2);
                macro_top++;
            }

            // macro_top is not reset, so these rows follow directly below the first list, and
            // HDMacro_ext must be at least as long as FMTHD_MacroStr_Ext.
            for (int j = 0; j < FMTHD_MacroStr_Ext.Length; j++)
            {
                sheet.Cells[macro_top, macro_col].Value2 = FMTHD_MacroStr_Ext[j];
                sheet.Cells[macro_top, macro_col].Borders.LineStyle = true;
                sheet.Cells[macro_top, detail_col].Borders.LineStyle = true;
                sheet.Cells[macro_top, info1_col].Value2 = 0;                       // 編集した場合最初の行の値(1始まり行)
                sheet.Cells[macro_top, info2_col].Value2 = macro_top - 2;
                if (HDMacro_ext[j] != null && HDMacro_ext[j].Length > 0)
                {
                    sheet.Cells[macro_top, detail_col].Value2 = HDMacro_ext[j];
                    sheet.Cells[macro_top, detail_col].WrapText = false;     // Wordwrap['x] 文字列の折り返し解除
                    sheet.Cells[macro_top, detail_col].Columns.ColumnWidth = 80; // 列の幅を変更
                    sheet.Cells[macro_top, detail_col].Rows.AutoFit();           // 行の高さを自動調整
                    sheet.Cells[macro_top, detail_col].WrapText = true;      // 文字列の折り返し設定
                }
                worker.ReportProgress(macro_top - 2);
                macro_top++;
            }
        }

    }
}
