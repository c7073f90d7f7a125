/*
 * Writes one field record as a single row of an Excel worksheet through Office interop, turning
 * each record attribute into display text with helper methods and placing it at a column taken
 * from the T2 column table. After writing, it inserts a row below, so calls with increasing i fill
 * consecutive rows. It always returns 0.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace excel2fmt
{
    internal partial class ExcelControl
    {
        /* Excelファイル3を書く */
        public int ExcelFile_T3_Write(_Worksheet sheet, Form1.FRECD frec, int i, string value, string checkValue)
        {
            // Indexes 1 to 29 are used, so the table needs at least 30 entries.
            int[] columns = XlsFormats.GetXlsColumnsT2();
            // Data rows start at sheet row 4: i = 0 writes row 4, i = 2 writes row 6.
            int row = i + 4;

            // The displayed sequence number is 1-based, so i = 0 shows 1.
            sheet.Cells[row, columns[1]].Value2 = (i + 1);
            sheet.Cells[row, columns[2]].Value2 = frec.len.ToString();
            sheet.Cells[row, columns[3]].Value2 = frec.name.ToString();
            sheet.Cells[row, columns[4]].Value2 = GetAttrString(frec.attr[0]);
            sheet.Cells[row, columns[5]].Value2 = GetAttrString(frec.attr[3]);
            sheet.Cells[row, columns[6]].Value2 = GetAlphaString(frec.attr[2]);
            sheet.Cells[row, columns[7]].Value2 = GetNumString(frec.attr[1]);

            sheet.Cells[row, columns[8]].Value2 = GetSignString(frec.sign);
            sheet.Cells[row, columns[9]].Value2 = GetPointString(frec.point);     // 小数点桁数
            sheet.Cells[row, columns[10]].Value2 = GetPadString(frec.pad);
            sheet.Cells[row, columns[11]].Value2 = GetModulusString(frec.modulo);
            sheet.Cells[row, columns[12]].Value2 = GetkeisanString(frec.keisan_id);
            sheet.Cells[row, columns[13]].Value2 = GetVerifyString(frec.veri);
            sheet.Cells[row, columns[14]].Value2 = GetItemTypeString(frec.dkind);
            sheet.Cells[row, columns[15]].Value2 = frec.seq;                       // R順序
            sheet.Cells[row, columns[29]].Value2 = frec.input_seq;                 // I順序
            // Reads the same pad value as column 10 but renders it as the fill character.
            sheet.Cells[row, columns[16]].Value2 = GetTumeString(frec.pad);        // 詰める文字
            sheet.Cells[row, columns[17]].Value2 = GetTabStopString(frec.tab);     // Tabを止めるか
            sheet.Cells[row, columns[18]].Value2 = GetAutoReleaseString(frec.jmp); // Enterで飛ばすか
            sheet.Cells[row, columns[19]].Value2 = GetDupeString(frec.dup);        // データ重複が可能か
            sheet.Cells[row, columns[20]].Value2 = GetBoundString(frec.bound);
            sheet.Cells[row, columns[21]].Value2 = value;                          // 設定可能文字

            string rangeCheck = GetRangeCheckstring(frec.range_check);
            // An empty checkValue leaves the range column unwritten; a null one would throw here.
            if (checkValue.Length > 0)
            {
                // ":"は、"～"に置き換える
                string bound = checkValue;
                // For example "1:99" becomes "1～99", giving rangeCheck + ":1～99", so the single
                // colon separates the check kind from its bounds.
                bound = bound.Replace(':', '～');
                sheet.Cells[row, columns[22]].Value2 = rangeCheck + ":" + bound; // 範囲チェック
            }

            // The record id is 0-based and is shown 1-based.
            sheet.Cells[row, columns[25]].Value2 = (frec.id + 1);
            // Shifts existing rows down so that row + 1, which the next call with i + 1 writes, is
            // empty and nothing below gets overwritten.
            sheet.Rows[row + 1].Insert(XlInsertShiftDirection.xlShiftDown);

            return 0;
        }
    }
}
