/*
 * Turns the rows of one worksheet into the fields of a form-layout file through the native format
 * library. A handle is created first. Each row from sheet row 4 downward is then read into frec,
 * given a column, line and page, and added as a record. Finally the form is saved together with a
 * log file. Reading stops at the first row whose item-position cell is empty. Layout state carried
 * from row to row (line, column, page, incRow, incRowBefore, recLen) is held in instance fields,
 * so each call overwrites it.
 */
using System;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace excel2fmt
{
    partial class ExcelControl
    {
        /// <summary>
        /// Returns 0 when the form was saved, 1 when saving reported -1, 2 when the handle call
        /// returned a negative value, and 3 when that call threw. Parse errors in the numeric cells
        /// are not caught here and leave the method as exceptions.
        /// </summary>
        public unsafe int ExcelFile_T3_Read(_Worksheet sheet, Form1.FREC_ADD_EX frec)
        {
            #region 変数初期化
            // Reading begins at sheet row 4. Progress values are derived from this start (rowcount
            // - 3 and rowcount - 4).
            int rowcount = 4;		        // Excel行カウンタ
            // page 0 means no field has been placed yet. The first-field branch below tests this,
            // and each row then sets page to the current page number.
            page = 0;

            // Form width in character columns; the overflow and line-span calculations divide by
            // it.
            maxcolumn = args.FormatSize_X;  // 帳票X方向サイズ
            // Form height in lines; a field that would end below it moves to a new page.
            maxline = args.FormatSize_Y;    // 帳票Y方向サイズ
            
            Microsoft.Office.Interop.Excel.Range range;     // 範囲

            int ret;                  // 関数の戻り値
            int Rec_No = 0;            // レコード番号
            int macro_no = 1;
            int fieldInRow = 1;
            int breakLines = 1;
            int lineStep = 1;
            int coment_flg = 1;
            int commentlen = 0;
            int doublepaper = 1;

            #endregion

            #region ExcelItem(ref)

            string Out_DIR = args.OutputFolder;

            // ExcelCol[k] is the sheet column that holds item k of a row. The indexes used below
            // (1 to 29) select the individual cells.
            int[] ExcelCol = XlsFormats.GetXlsColumnsT2();
            #endregion

            /// ここから本編 /// ここから本編 /// ここから本編 /// ここから本編            
            #region ハンドルを作成
            try
            {
                // ret keeps the handle value, which every later DLL call receives cast to a
                // pointer.
                ret = FmtCreate_DLL();
                if (ret < 0)
                {
                    return 2;
                }
            }
            catch
            {
                return 3;
            }
            #endregion

            // With RowFlag 1, every move to a new line advances RowSize + 1 lines instead of 1.
            // For example, RowSize 1 gives lineStep 2, leaving one blank line between field lines.
            if (args.RowFlag == 1)
            {
                // 複数行指定時の行数複写が、1にチェックされているとき
                lineStep = args.RowSize + 1;
            }

            #region Excelデータ取得ボディメイン部
            while (true)
            {
                // Excelセル「項目格納位置」
                range = sheet.Cells[rowcount ,ExcelCol[ 1]];
                // range.Text is the cell's displayed text, so a cell that only looks empty also
                // ends the loop.
                if (string.IsNullOrEmpty(Convert.ToString(range.Text)))
                {
                    // 「項目格納位置」が取得できなくなったらループを抜ける
                    break;
                }

                // worker is optional. When it is present, progress is reported every tenth data
                // row, for example rowcount 13 reports 10.
                if (worker != null)
                {
                    // メッセージ表示
                    if ((rowcount - 3) % 10 == 0)
                    {
                        worker.ReportProgress(rowcount-3);
                    }
                }

                // Excelセル「DtKind」
                range = sheet.Cells[rowcount, ExcelCol[14]];
                // A row whose DtKind converts to 99 is a page break. It becomes no field itself:
                // rowcount moves on to the following row, whose cells fill frec for the rest of
                // this pass, while the position is reset to the top-left of the next page.
                if (frecDkindCnv(Convert.ToString(range.Text)) == 99)
                {
                    // 改頁
                    rowcount++;
                    // 1: a following multi-line field starts at TopPos, not one line above it
                    incRowBefore = 1;
                    frec.FPos_X = (byte)args.LeftPos;
                    frec.FPos_Y = (byte)args.TopPos;
                    frec.Page_No++;
                }

                // In column mode no extra line break follows a field. Otherwise the 改段 cell
                // decides: empty gives 0, a number gives that many lines, and any other text gives
                // 1.
                if (args.ColumnFlag == 1)
                {
                    // 改段
                    breakLines = 0;
                }
                else
                {
                    // Excelセル「改段」
                    range = sheet.Cells[rowcount, ExcelCol[26]];
                    string kaidan = Convert.ToString(range.Text);
                    if (string.IsNullOrEmpty(kaidan))
                    {
                        breakLines = 0;
                    }
                    else if (kaidan.Equals("改") || kaidan.Equals("頁"))
                    {
                        // "改" or "頁" sets breakLines to the full column width, so incRowBefore grows
                        // past 1 and the next field starts on a new line.
                        breakLines = maxcolumn;
                    }
                    else if (!int.TryParse(kaidan, out breakLines))
                    {
                        breakLines = 1;
                    }
                }

                // Excelセル「設計注釈」
                range = sheet.Cells[rowcount, ExcelCol[27]];
                // A result of 1 puts a comment label made from the item name in front of the
                // field, in the same way as CommentCheck 1 does for every field.
                coment_flg = designCommentCnv(Convert.ToString(range.Text));

                // Excelセル「項目間隔」
                range = sheet.Cells[rowcount, ExcelCol[28]];
                string kankaku = Convert.ToString(range.Text);
                // Item spacing, meaning the blank columns after a field when not in column mode.
                // It falls back to 1 when the cell is empty or not a number.
                if (string.IsNullOrEmpty(kankaku))
                {
                    doublepaper = 1;
                }
                else if (!int.TryParse(kankaku, out doublepaper))
                {
                    doublepaper = 1;
                }

                // Excelセル「項目長」
                range = sheet.Cells[rowcount, ExcelCol[2]];
                string tmp = Convert.ToString(range.Text);
                if (string.IsNullOrEmpty(tmp))
                {
                    // A length of 0 is replaced after the initial value is read, by the display
                    // length of that value.
                    frec.FLen = 0;
                }
                else
                {
                    frec.FLen = short.Parse(tmp);
                }

                // Excelセル「項目名称」
                range = sheet.Cells[rowcount, ExcelCol[3]];
                frec.sFName = Convert.ToString(range.Text);

                // Excelセル「入出力属性」
                range = sheet.Cells[rowcount, ExcelCol[4]];
                frec.attr_1 = frecAttrCnv(Convert.ToString(range.Text));

                // Excelセル「印字属性」
                range = sheet.Cells[rowcount, ExcelCol[5]];
                frec.attr_4 = frecAttrCnv(Convert.ToString(range.Text));

                // Excelセル「文字属性」
                range = sheet.Cells[rowcount, ExcelCol[6]];
                frec.attr_3 = frecAlphaCnv(Convert.ToString(range.Text));

                // Excelセル「数値属性」
                range = sheet.Cells[rowcount, ExcelCol[7]];
                frec.attr_2 = frecNumCnv(Convert.ToString(range.Text));

                // Excelセル「項目種別」
                range = sheet.Cells[rowcount, ExcelCol[8]];
                frec.sign = frecSignCnv(Convert.ToString(range.Text));

                // Excelセル「小数桁数」
                range = sheet.Cells[rowcount, ExcelCol[9]];
                tmp = Convert.ToString(range.Text);
                if (string.IsNullOrEmpty(tmp))
                {
                    frec.point = 0;
                }
                else
                {
                    frec.point = Byte.Parse(tmp);
                }

                // Excelセル「左引出位置」
                range = sheet.Cells[rowcount, ExcelCol[10]];
                string hidari_hikidashi = Convert.ToString(range.Text);

                // Excelセル「パディング」
                range = sheet.Cells[rowcount, ExcelCol[16]];
                // Padding depends on both the left-draw cell and the padding cell, so both are
                // read before converting.
                frec.pad = frecPadCnv(hidari_hikidashi, Convert.ToString(range.Text));

                // Excelセル「モジュラス」
                range = sheet.Cells[rowcount, ExcelCol[11]];
                // The same modulus cell yields both an id and a string. The calculation mode is
                // always cleared for this sheet type.
                frec.modulo = frecModIdCnv(Convert.ToString(range.Text));
                frec.modulo_str = frecModStrCnv(Convert.ToString(range.Text));
                frec.keisan_mode = 0;
                frec.keisan_str = "";

                // Excelセル「入力有無」
                range = sheet.Cells[rowcount, ExcelCol[13]];
                frec.veri = frecVeriCnv(Convert.ToString(range.Text));

                // Excelセル「DtKind」
                range = sheet.Cells[rowcount, ExcelCol[14]];
                frec.dkind = frecDkindCnv(Convert.ToString(range.Text));
                // DtKind 1 forces all four attribute codes to 1, overriding the values read above.
                if (frec.dkind == 1)
                {
                    frec.attr_4 = frec.attr_1 = frec.attr_2 = frec.attr_3 = 1;
                }

                // Excelセル「引数INDEX」
                range = sheet.Cells[rowcount, ExcelCol[15]];
                tmp = Convert.ToString(range.Text);
                if (string.IsNullOrEmpty(tmp))
                {
                    frec.Hiki_Jun = 0;
                }
                else
                {
                    frec.Hiki_Jun = int.Parse(tmp);
                }

                // Excelセル「入力順序」
                range = sheet.Cells[rowcount, ExcelCol[29]];
                tmp = Convert.ToString(range.Text);
                if (string.IsNullOrEmpty(tmp))
                {
                    frec.InputSeq = 0;
                }
                else
                {
                    frec.InputSeq = int.Parse(tmp);
                }

                // Excelセル「タブ」
                range = sheet.Cells[rowcount, ExcelCol[17]];
                frec.tab = frecTabCnv(Convert.ToString(range.Text));

                // Excelセル「ジャンプ先ID」
                range = sheet.Cells[rowcount, ExcelCol[18]];
                frec.jmp = frecTabCnv(Convert.ToString(range.Text));

                // Excelセル「重複個数」
                range = sheet.Cells[rowcount, ExcelCol[19]];
                frec.dup = frecDupeCnv(Convert.ToString(range.Text));

                // Excelセル「境界線引出」
                range = sheet.Cells[rowcount, ExcelCol[20]];
                frec.bound = frecBoundCnv(Convert.ToString(range.Text));

                // Excelセル「初期値」
                range = sheet.Cells[rowcount, ExcelCol[21]];
                frec.sShoki = Convert.ToString(range.Text);
                if (frec.FLen == 0)
                {
                    frec.FLen = GetCommentLen(frec.sShoki);
                }

                // Excelセル「範囲チェック種別」
                range = sheet.Cells[rowcount, ExcelCol[22]];
                frec.range_check = frecRegionIdCnv(Convert.ToString(range.Text));
                frec.range_str = frecRegionStrCnv(Convert.ToString(range.Text));

                // recLen is the width the field needs on the line. It includes the comment label
                // plus one separating column when a label is added, for example a name of length 6
                // and FLen 10 give 17.
                recLen = frec.FLen;
                if (args.CommentCheck == 1 || coment_flg == 1)
                {
                    commentlen = GetCommentLen(frec.sFName) + 1;
                    recLen = recLen + commentlen;
                }

                // Number of lines the field spans, rounded up. For example, LeftPos 1, recLen 85,
                // width 80 gives 84/80 = 1 and remainder 4, so 2 lines.
                incRow = (args.LeftPos + recLen - 1) / maxcolumn;
                if (((args.LeftPos + recLen - 1) % maxcolumn) > 0)
                {
                    incRow++;
                }

                // First row: the field starts at LeftPos/TopPos on page 1. With ImageCheck 1 an
                // image field is added there first and the data moves down lineStep lines, using
                // one more field number.
                if (page == 0)
                {
                    #region 最初のフィールド追加
                    frec.FPos_X = (Byte)args.LeftPos;
                    frec.FPos_Y = (Byte)args.TopPos;
                    frec.Page_No = 1;
                    if (args.ImageCheck == 1)
                    {
                        ImageField_Add(ret, Rec_No, frec, 1);
                        frec.FPos_Y = (Byte)(frec.FPos_Y + lineStep);
                        macro_no++;
                    }
                    #endregion
                }
                else
                {
                    // A new line is forced when the previous field spanned several lines or was
                    // followed by a break (incRowBefore > 1), or when this field spans several
                    // lines.
                    if(incRowBefore > 1 || incRow > 1)
                    {
                        #region 複数行を登録した直後は改行する
                        fieldInRow = 1;		// カウンター：改行うんでおく
                        frec.FPos_X = (Byte)args.LeftPos;
                        // Moves below the previous multi-line block. incRowBefore includes breakLines,
                        // so a column break adds extra lines.
                        frec.FPos_Y = (Byte)(frec.FPos_Y + incRowBefore -1);
                        column = frec.FPos_Y;
                        #endregion
                    }
                    else if (((line + recLen) > maxcolumn)
                        || (args.ColumnFlag == 1 && fieldInRow > args.ColumnTimes))
                    {
                        #region 指定列数を超えていたら、またはColumn属性が１なら改行
                        fieldInRow = 1;		// カウンター：改行うんでおく
                        frec.FPos_X = (Byte)args.LeftPos;
                        frec.FPos_Y = (Byte)(frec.FPos_Y + lineStep);
                        column = frec.FPos_Y;
                        #endregion
                    }
                    if ((column + incRow - 1) > maxline)
                    {
                        #region 指定行数を超えていたら改ページ
                        fieldInRow = 1;		// カウンター：改行うんでおく
                        frec.FPos_X = (Byte)args.LeftPos;
                        frec.FPos_Y = (Byte)args.TopPos;
                        page++;
                        frec.Page_No = (Byte)page;
                        #endregion
                    }
                }

                // In multi-row mode any nonzero break is normalised to lineStep, so a break moves
                // down the same distance as an ordinary new line.
                if (args.RowFlag == 1 && args.ColumnFlag != 1 && breakLines != 0)
                {
                    breakLines = lineStep;
                }

                // When the leading image field is present, each nonzero argument index is shifted
                // up by one.
                if(args.ImageCheck == 1 && frec.Hiki_Jun != 0)
                {
                    frec.Hiki_Jun = frec.Hiki_Jun + 1;
                }

                // The comment label is added at the current position, and the data field then
                // starts commentlen columns to the right of it.
                if (args.CommentCheck == 1 || coment_flg == 1)
                {
                    CommentField_Add(ret, Rec_No, frec);
                    frec.FPos_X = (Byte)(frec.FPos_X + commentlen);
                    macro_no++;
                }

                // Excelセル「マクロ行」へ番号を書込む
                ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[rowcount, ExcelCol[25]]).Value2 = macro_no;

                column = frec.FPos_Y;
                page = frec.Page_No;
                // Saved for the next row's new-line test. A field on one line with breakLines 0
                // gives 1, so the next field can stay on the same line.
                incRowBefore = incRow + breakLines;

                #region データをFieldに変換する
                IntPtr ptr;
                // frec is copied into freshly allocated unmanaged memory for the call, which fills
                // Rec_No, and that memory is freed straight afterwards.
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FREC_ADD_EX)));
                Marshal.StructureToPtr(frec, ptr, false);
                FRECD_AddRec_Ex_DLL((int*)ret, ptr, &Rec_No);
                Marshal.FreeHGlobal(ptr);
                #endregion
                // Advances past the field. Column mode adds the user spacing and other modes add
                // the item spacing from the sheet.
                frec.FPos_X += (Byte)frec.FLen;
                if (args.ColumnFlag == 1)
                {
                    frec.FPos_X += (Byte)args.SpaceSize;  // ユーザスペース
                }
                else
                {
                    frec.FPos_X += (Byte)doublepaper;
                }

                line = frec.FPos_X;
                fieldInRow++;

                // エクセルのカウンター
                macro_no++;
                rowcount++;
            }
            #endregion Excelデータ取得ボディメイン部

            #region データを記述
            // ImageCheck 2 appends a single image field after the last row, starting at column 1.
            if (args.ImageCheck == 2)
            {
                frec.FPos_X = 1;
                if (breakLines == 0)
                {
                    incRowBefore = incRowBefore + lineStep;
                }

                ImageField_Add(ret, Rec_No, frec, 2);
            }
            #endregion

            // メッセージ表示
            if (worker != null)
            {
                // 処理進捗状況更新の合図
                worker.ReportProgress(rowcount-4);
            }

            // 帳票ファイルを作成
            Form1.FMT_ADD fmtAdd = new Form1.FMT_ADD();
            // The output name is the sheet name in the output folder, and ".fmt" is added unless
            // it already ends that way in any letter case.
            string fmt_name = Out_DIR + "\\" + sheet.Name;
            if (!(fmt_name.ToLower().EndsWith(".fmt")))
            {
                fmt_name += ".fmt";
            }

            // The log takes ".log" in place of ".fmt", or added when the sheet name has no ".fmt".
            string fmt_log = Out_DIR + "\\" + sheet.Name;
            if (!(fmt_log.ToLower().EndsWith(".fmt")))
            {
                fmt_log += ".log";
            }
            else
            {
                // Only the last three characters are replaced, so "A.FMT" saves as "A.FMT" with
                // log "A.log".
                fmt_log = fmt_log.Substring(0, fmt_log.Length - 3) + "log";
            }

            fmtAdd.MaxColum = maxcolumn;

            fmtAdd.maxRow = maxline;

            IntPtr fmtAdd_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FMT_ADD)));
            Marshal.StructureToPtr(fmtAdd, fmtAdd_ptr, false);
            int saved = FmtSave_Ex_log_DLL((int*)ret, fmt_name, fmtAdd_ptr, fmt_log);
            // Frees any memory the marshaler allocated for reference fields of the copied
            // structure before the block itself is released.
            Marshal.DestroyStructure(fmtAdd_ptr, typeof(Form1.FMT_ADD));
            Marshal.FreeHGlobal(fmtAdd_ptr);
            if (saved == -1)
            {
                // 書き込み失敗
                return 1;
            }

            return 0;
        }
    }
}
