/*
 * Turns numeric format settings into the short labels written into spreadsheet cells, and marks
 * format errors on an Excel worksheet. Most Get...String methods are independent lookups that map
 * one code to a label, returning an empty string or the fallback 未定義値 for codes they do not list.
 * The error writers work in the same order. Each one clears every fill and comment on the sheet.
 * It then walks the FmtErrorLog entries from GetID(0) through GetNextID until a non-positive id
 * comes back, tinting each entry's row and error cell and attaching the message as a cell comment.
 * Finally it empties the log. ExcelFile_WriteError picks the writer by sheet type.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using BaseV5;

namespace excel2fmt
{
    partial class ExcelControl
    {
        /// <summary>
        /// 剰余から文字列を得る
        /// </summary>
        public string GetModulusStringT4(int module, string modulo_str)
        {
            string ret = "";
            // Split always yields at least one element, so str[0] exists even for an empty input;
            // only the first two comma-separated fields are translated, later fields are copied
            // unchanged, and fields other than 0 or 1 stay as written.
            String[] str = modulo_str.Split(new char[] { ',' });
            if (str.Length >= 1)
            {
                switch (str[0])
                {
                    case "0":
                        str[0] = "一括";
                        break;
                    case "1":
                        str[0] = "分割";
                        break;
                }
            }
            if (str.Length >= 2)
            {
                switch (str[1])
                {
                    case "0":
                        str[1] = "補数";
                        break;
                    case "1":
                        str[1] = "非補数";
                        break;
                }
            }
            // The fields are joined back with commas, so module 2 with "1,0" gives "10,分割,補数" and
            // module 4 with "0" gives "A,一括".
            string temp_str = str[0];
            for(int i=1;i<str.Length;i++){
                temp_str = string.Format("{0},{1}", temp_str, str[i]);
            }

            // A module outside 1 to 4 returns an empty string, whatever modulo_str holds.
            switch (module) {
                case 1:
                    ret = string.Format("9,{0}", temp_str);
                    break;
                case 2:
                    ret = string.Format("10,{0}", temp_str);
                    break;
                case 3:
                    ret = string.Format("11,{0}", temp_str);
                    break;
                case 4:
                    ret = string.Format("A,{0}", temp_str);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 計算有無から文字列を得る
        /// </summary>
        public string GetkeisanString(int keisan_mode)
        {
            string ret = "";
            // Any non-zero mode, negative values included, gives 有; zero gives an empty string.
            if (keisan_mode !=0)
            {
                ret = "有";
            }
            return ret;
        }
        /// <summary>
        /// 計算表/計算非から文字列を得る
        /// </summary>
        public string GetKeisanStringT4(int keisan_mode, string keisan_str)
        {
            string ret = "";
            // Mode 1 prefixes 表: and mode 2 prefixes 非:, for example (2, "abc") gives "非:abc"; any
            // other mode drops keisan_str and returns an empty string.
            switch (keisan_mode)
            {
                case 1:
                    ret = string.Format("表:{0}", keisan_str);
                    break;
                case 2:
                    ret = string.Format("非:{0}", keisan_str);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 検証から文字列を得る
        /// </summary>
        public string GetVerifyString(int veri)
        {
            string ret = "";
            // 0 is a valid code with an empty label, unlike values outside 0 to 2, which get the
            // visible fallback 未定義値.
            if (veri == 0)
            {
                ret = "";
            }
            else if (veri == 1)
            {
                ret = "要";
            }
            else if (veri == 2)
            {
                ret = "空";
            }
            else
            {
                ret = "未定義値";
            }
            return ret;
        }
        /// <summary>
        /// 項目型から文字列を得る
        /// </summary>
        public string GetItemTypeString(int dkind)
        {
            string ret = "";
            // Codes 5, 6 and 10 are not listed, so they fall through to 未定義値 like any other
            // unlisted value; 0 gives an empty label.
            if (dkind == 0)
            {
                ret = "";
            }
            else if (dkind == 1)
            {
                ret = "コ";
            }
            else if (dkind == 2)
            {
                ret = "フ";
            }
            else if (dkind == 3)
            {
                ret = "固";
            }
            else if (dkind == 4)
            {
                ret = "レ";
            }
            else if (dkind == 7)
            {
                ret = "ｲ1";
            }
            else if (dkind == 8)
            {
                ret = "ﾌ1";
            }
            else if (dkind == 9)
            {
                ret = "区";
            }
            else if (dkind == 11)
            {
                ret = "ｲ2";
            }
            else if (dkind == 12)
            {
                ret = "ﾌ2";
            }
            else
            {
                ret = "未定義値";
            }
            return ret;
        }
        /// <summary>
        /// タブ位置から文字列を得る
        /// </summary>
        public string GetTabStopString(int tab)
        {
            string ret = "";
            // Only the value 1 yields *, and every other value, other non-zero ones included,
            // gives an empty string.
            if (tab == 1)
            {
                ret = "*";
            }
            return ret;
        }
        /// <summary>
        /// 項目自動解放から文字列を得る
        /// </summary>
        public string GetAutoReleaseString(int jmp)
        {
            string ret = "";
            // As with the tab stop, only 1 yields * and everything else is empty.
            if (jmp == 1)
            {
                ret = "*";
            }
            return ret;
        }
        /// <summary>
        /// 入力禁止から文字列を得る
        /// </summary>
        public string GetDupeString(int dup)
        {
            string ret = "";
            // The bits are tested from 0x04 down and only one label is returned, so the highest
            // set bit wins: 6 gives SK and 3 gives D2. Bits above 0x04 are ignored, so 8 alone
            // gives an empty string.
            if ((dup & 0x04) != 0)
            {
                ret = "SK";
            }
            else if ((dup & 0x02) != 0)
            {
                ret = "D2";
            }
            else if ((dup & 0x01) != 0)
            {
                ret = "D1";
            }
            return ret;
        }
        /// <summary>
        /// 入力限界から文字列を得る
        /// </summary>
        public string GetBoundString(int bound)
        {
            string ret = "";
            // Values other than 1, 2 and 3 give an empty string.
            if (bound == 1)
            {
                ret = "部";
            }
            else if (bound == 2)
            {
                ret = "全";
            }
            else if (bound == 3)
            {
                ret = "ME";
            }
            return ret;
        }
        /// <summary>
        /// 範囲checkから文字列を得る
        /// </summary>
        public string GetRangeCheckstring(int range_check)
        {
            string ret = "";
            // Values other than 1 to 4 give an empty string.
            if (range_check == 1)
            {
                ret = "指";
            }
            else if (range_check == 2)
            {
                ret = "外";
            }
            else if (range_check == 3)
            {
                ret = "字指";
            }
            else if (range_check == 4)
            {
                ret = "字外";
            }
            return ret;
        }
        /// <summary>
        /// DBから文字列を得る
        /// </summary>
        public string GetDBstring(int DB)
        {
            string ret = "";
            // 1 is the key field; 2 to 21 become D1 to D20 by subtracting one, so 5 gives D4;
            // anything else, 0 and 22 included, gives an empty string.
            if (DB == 1)
            {
                ret = "キー";
            }
            else if (DB >= 2 && DB <= 21)
            {
                ret = string.Format("D{0}", (DB - 1));
            }
            return ret;
        }
        /// <summary>
        /// 配置部品情報から文字列を得る
        /// </summary>
        public string GetImageString(int img_x, int img_y, int img_angle, int img_rate, int img_point_x1, int img_point_y1, int img_point_x2, int img_point_y2)
        {
            // An all-zero set counts as no placed part and leaves the cell empty; one non-zero
            // value is enough to output all eight.
            if (img_x == 0 &&
                img_y == 0 &&
                img_angle == 0 &&
                img_rate == 0 &&
                img_point_x1 == 0 &&
                img_point_y1 == 0 &&
                img_point_x2 == 0 &&
                img_point_y2 == 0)
            {
                return "";
            }
            else
            {
                string[] str ={   
                    img_x.ToString(),
                    img_y.ToString(),
                    img_angle.ToString(),
                    img_rate.ToString(),
                    img_point_x1.ToString(),
                    img_point_y1.ToString(),
                    img_point_x2.ToString(),
                    img_point_y2.ToString()
                };
                // The string array binds to the params object[] argument, so the values appear in
                // parameter order, for example 10:20:0:100:0:0:0:0.
                return string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}", str);
            }
        }
        /// <summary>
        /// エラー位置をExcelファイルに表示する
        /// </summary>
        public bool ExcelFile_WriteError(int SheetType, _Worksheet sheet, int[] columns, FmtErrorLog errorLog)
        {
            // Types 3 and 4 use their own writers with the columns map, while every other type
            // uses the normal layout, which ignores columns; the writers' results are not passed
            // on, and true is returned in every case.
            if (SheetType == 3)
            {
                ExcelFile_T3_WriteError(sheet, columns, errorLog);
            }
            else if (SheetType == 4)
            {
                ExcelFile_T4_WriteError(sheet, columns, errorLog);
            }
            else
            {
                ExcelFile_N_WriteError(sheet, errorLog);
            }
            return true;
        }
        /// <summary>
        /// エラー位置をExcelファイルに表示する
        /// (通常Excelファイル用)
        /// </summary>
        public bool ExcelFile_N_WriteError(_Worksheet sheet, FmtErrorLog errorLog)
        {
            int row = 3;
            int max_columns = 23;
            bool error_flg = false;

            // Resetting all fills and comments first leaves only this log's errors visible. It
            // also lets the comment check below detect rows already marked earlier in this same
            // pass.
            sheet.Cells.Interior.ColorIndex = 0;
            sheet.Cells.ClearComments();

            // An empty log skips the loop, so the method marks nothing and returns false.
            int id = errorLog.GetID(0);
            while (id > 0)
            {
                // Data rows start below two header rows, so id 1 maps to sheet row 3.
                row = id + 2;
                bool hasLine = false;
                // A comment anywhere in the first 23 columns means an earlier entry already marked
                // this row, so the row fill is applied only for a row's first error.
                for (int j = 1; j <= max_columns; j++)
                {
                    if (sheet.Cells[row, j].Comment != null)
                    {
                        hasLine = true;
                        break;
                    }
                }

                if (!hasLine)
                {
                    //背景色は以下の指定が正しい
                    sheet.Range[sheet.Cells[row, 1], sheet.Cells[row, max_columns]].Interior.Color = 0x00FFCCCC;
                }

                int error_column;
                string message;

                // In the normal layout the log supplies a sheet column number directly, not an
                // index into a columns map as in the T3 and T4 writers.
                error_column = errorLog.Get_N_CurrentErrorColumn();
                message = errorLog.GetCurrentMessage();

                // When several errors hit the same cell, the old note text is kept and the new
                // message is appended on a new line. The old comment is deleted first because a
                // cell holds only one comment.
                if (sheet.Cells[row, error_column].Comment != null)
                {
                    message = sheet.Cells[row, error_column].NoteText() + "\n" + message;
                    sheet.Cells[row, error_column].Comment.Delete();
                }
                sheet.Cells[row, error_column].AddComment(message);
                // The cell fill is set after the row fill, so the error cell stands out from its
                // tinted row.
                sheet.Cells[row, error_column].Interior.Color = 0x00CCCCFF;

                id = errorLog.GetNextID();

                error_flg = true;
            }

            // The log is emptied after writing, so the same entries are not written again; the
            // return value tells whether any error was marked.
            errorLog.DeleteLog();
            return error_flg;
        }

        /// <summary>
        /// エラー位置をExcelファイルに表示する
        /// (T3用)
        /// </summary>
        public bool ExcelFile_T3_WriteError(_Worksheet sheet, int[] columns,FmtErrorLog errorLog)
        {
            int row = 4;
            int max_columns = columns.Length;
            bool error_flg = false;


            // This writer uses the same reset as the normal one, but the T3 layout has three
            // header rows and maps the log's column index through columns.
            sheet.Cells.Interior.ColorIndex = 0;
            sheet.Cells.ClearComments();

            int id = errorLog.GetID(0);
            while(id>0)
            {
                // id 1 maps to sheet row 4.
                row = id + 3;
                bool hasLine = false;
                // Only the first columns.Length sheet columns are searched and tinted, which is
                // the count of mapped columns, not the largest column number in the map.
                for (int j = 1; j <= columns.Length; j++)
                {
                    if (sheet.Cells[row, j].Comment != null)
                    {
                        hasLine = true;
                        break;
                    }
                }

                if (!hasLine)
                {
                    //背景色は以下の指定が正しい
                    sheet.Range[sheet.Cells[row, 1], sheet.Cells[row, columns.Length]].Interior.Color = 0x00FFCCCC;
                }
                
                int column;
                string message;

                // The log gives a position in columns, not a sheet column: with columns {2, 5, 7},
                // index 1 marks column 5.
                column = columns[errorLog.Get_T3_CurrentErrorColumn()];
                message = errorLog.GetCurrentMessage();

                // Existing comment text is carried over, so errors on the same cell add up rather
                // than overwrite each other.
                if (sheet.Cells[row, column].Comment != null)
                {
                    message = sheet.Cells[row, column].NoteText() + "\n" + message;
                    sheet.Cells[row, column].Comment.Delete();
                }
                sheet.Cells[row, column].AddComment(message);
                sheet.Cells[row, column].Interior.Color = 0x00CCCCFF;
                //過去のエラーが存在する場合は追記

                id = errorLog.GetNextID();

                error_flg = true;
            }
            // Clearing the log and returning whether any entry was written work as in the normal
            // writer.
            errorLog.DeleteLog();
            return error_flg;
        }

        /// <summary>
        /// エラー位置をExcelファイルに表示する
        /// (T4用)
        /// </summary>
        public bool ExcelFile_T4_WriteError(_Worksheet sheet, int[] columns, FmtErrorLog errorLog)
        {
            int row = 4;
            int max_columns = columns.Length;
            bool error_flg = false;

            // This writer matches the T3 writer except that the column index is read through
            // Get_T4_CurrentErrorColumn.
            sheet.Cells.Interior.ColorIndex = 0;
            sheet.Cells.ClearComments();

            int id = errorLog.GetID(0);
            while (id > 0)
            {
                // As in T3, id 1 maps to sheet row 4.
                row = id + 3;
                bool hasLine = false;
                // The search covers columns.Length columns, so a row is tinted only for its first
                // error in this pass.
                for (int j = 1; j <= columns.Length; j++)
                {
                    if (sheet.Cells[row, j].Comment != null)
                    {
                        hasLine = true;
                        break;
                    }
                }
                if (!hasLine)
                {
                    //背景色は以下の指定が正しい
                    sheet.Range[sheet.Cells[row, 1], sheet.Cells[row, columns.Length]].Interior.Color = 0x00FFCCCC;
                }
                int column;
                string message;

                // The result is a position in columns, so it must be smaller than columns.Length.
                column = columns[errorLog.Get_T4_CurrentErrorColumn()];
                message = errorLog.GetCurrentMessage();

                if (sheet.Cells[row, column].Comment != null)
                {
                    message = sheet.Cells[row, column].NoteText() + "\n" + message;
                    sheet.Cells[row, column].Comment.Delete();
                }
                sheet.Cells[row, column].AddComment(message);
                sheet.Cells[row, column].Interior.Color = 0x00CCCCFF;
                //過去のエラーが存在する場合は追記

                id = errorLog.GetNextID();

                error_flg = true;
            }
            // The log is emptied whether or not any entry was written.
            errorLog.DeleteLog();
            return error_flg;
        }

    }
}
