/*
 * Writes one field record as one row of a worksheet table, filling columns 1 to 22 from the
 * record's fields through the Get…String converters, then inserts a blank row below it. Callers
 * pass items in order with i counting from zero.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace excel2fmt
{
    partial class ExcelControl
    {
        //------------------------------------------------
        // 表ファイル出力
        // sheet : 対象シート
        // frec : 対象アイテム
        // i    : アイテム数
        // value: 値
        // checkValue : 妥当性内容
        public int ExcelFile_Write(_Worksheet sheet, Form1.FRECD frec, int i,String value,String checkValue)
        {
            // The table starts on row 3, so i=0 writes row 3 with No. 1, and i=4 writes row 7 with
            // No. 5.
            int row = i + 3;

            //No.
            ((Range)sheet.Cells[row, 1]).Value2 = (i + 1);
            //Size
            ((Range)sheet.Cells[row, 2]).Value2 = frec.len.ToString();
            //アイテム名
            ((Range)sheet.Cells[row, 3]).Value2 = frec.name.ToString();
            //属性
            ((Range)sheet.Cells[row, 4]).Value2 = GetAttrString(frec.attr[0]); 
            //（半角?）
            ((Range)sheet.Cells[row, 5]).Value2 = GetAttrString(frec.attr[3]); 
            //文字(ｶﾅ･英数)
            ((Range)sheet.Cells[row, 6]).Value2 = GetAlphaString(frec.attr[2]); 
            //(数値・記号)
            ((Range)sheet.Cells[row, 7]).Value2 = GetNumString(frec.attr[1]);

            //(符号)-
            ((Range)sheet.Cells[row, 8]).Value2 = GetSignString(frec.sign); 
            //小数点
            ((Range)sheet.Cells[row, 9]).Value2 = GetPointString(frec.point); 
            //パディング文
            ((Range)sheet.Cells[row, 10]).Value2 = GetPadString(frec.pad); 
            //余剰算
            ((Range)sheet.Cells[row, 11]).Value2 = GetModulusString(frec.modulo); 
            //計算式
            ((Range)sheet.Cells[row, 12]).Value2 = GetkeisanString(frec.keisan_id); 
            //数値検査
            ((Range)sheet.Cells[row, 13]).Value2 = GetVerifyString(frec.veri);
            //EDIT方法
            ((Range)sheet.Cells[row, 14]).Value2 = GetItemTypeString(frec.dkind);
            //EDIT順
            ((Range)sheet.Cells[row, 15]).Value2 = frec.seq;
            //大文字化
            ((Range)sheet.Cells[row, 16]).Value2 = GetTumeString(frec.pad);
            //ﾚｲｱｳﾄ位置
            ((Range)sheet.Cells[row, 17]).Value2 = GetTabStopString(frec.tab); 
            //入力完了
            ((Range)sheet.Cells[row, 18]).Value2 = GetAutoReleaseString(frec.jmp); 
            //重複不可
            ((Range)sheet.Cells[row, 19]).Value2 = GetDupeString(frec.dup); 
            //範囲
            ((Range)sheet.Cells[row, 20]).Value2 = GetBoundString(frec.bound); 
            //初期値
            ((Range)sheet.Cells[row, 21]).Value2 = value; 
            //妥当性
            String RejectMessage = GetRangeCheckstring(frec.range_check);
            // Column 22 is written only when checkValue is non-empty; with an empty checkValue
            // that cell stays blank.
            if (checkValue.Length > 0)
            {
                // 値中のコロンは全角'～'に変換する
                String msg = checkValue;
                // The cell uses ':' to join the message to the value, so colons inside the value
                // become full-width '～' to leave that one separator. For example, a RejectMessage
                // of "E" and a value of "1:9" give "E:1～9".
                msg = msg.Replace(':', '～');

                ((Range)sheet.Cells[row, 22]).Value2 = RejectMessage + ":" + msg;
            }

            // 次の行を挿入する
            ((Range)sheet.Rows[row + 1, System.Type.Missing]).Insert(
                XlInsertShiftDirection.xlShiftDown,System.Type.Missing);

            // The method returns 0 on every path. Before that, the row after the one just written
            // is inserted with xlShiftDown, which pushes any existing rows below it down by one.
            return 0;
        }
    }
}
