/*
 * Builds a format from a worksheet: a native format is created first, then each row from row 3
 * down to the first one with an empty first column becomes one field record that is positioned and
 * added, and the format is saved last. A single frec is reused for every row, so its X, Y and page
 * values build on the previous field, together with the class fields line, column, page and
 * incRowBefore. Each field is wrapped to a new line or page from its length against FormatSize_X
 * and FormatSize_Y. The return value is 0 when the save succeeds, 1 when the save fails, 2 when
 * the format can't be created and 3 when creation throws.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    partial class ExcelControl
    {
        public unsafe int ExcelFile_Read(Excel._Worksheet sheet, Form1.FREC_ADD_EX frec)
        {
            int xlsfmt_row = 3;
            Excel.Range range;

            // page 0 marks that no field has been placed yet, so the first record takes the
            // top-left position below.
            page = 0;
            maxcolumn = args.FormatSize_X;
            maxline = args.FormatSize_Y;

            int fmt_index;
            int m_fmt_e = 0;
            int recLen;
            int fieldInRow = 1;
            int breakLines = 1;
            int lineStep = 1;
            int y = 0;
            int est_len = 0;

            try
            {
                fmt_index = FmtCreate_DLL();
                
                if (fmt_index < 0)
                {
                    return 2;
                }
            }
            catch
            {
                return 3;
            }

            if (args.RowFlag == 1)
            {
                // The line step is RowSize+1 with row spacing on, otherwise 1.
                lineStep = args.RowSize + 1;
            }

            string outputpath = args.OutputFolder;

            while (true)
            {
                if (args.ColumnFlag == 1)
                {
                    // In column mode breakLines is reset to 0 on every row.
                    breakLines = 0;
                }

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 1];
                if (string.IsNullOrEmpty(range.Text.ToString()) == true)
                {
                    break;
                }

                // Progress is reported every ten rows, e.g. at row 12 it reports 10 and at row 22
                // it reports 20.
                if(worker != null && (xlsfmt_row - 2) % 10 == 0){
                   worker.ReportProgress(xlsfmt_row - 2);
                }

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 14];
                // A kind of 99 in column 14 marks a page-break row: the next row is read instead,
                // at the top-left of the next page.
                if (frecDkindCnv(range.Text.ToString()) == 99)
                {
                    xlsfmt_row++;

                    // 1: a following multi-line field starts at TopPos, not one line above it
                    incRowBefore = 1;
                    frec.FPos_X = (byte)args.LeftPos;
                    frec.FPos_Y = (byte)args.TopPos;
                    frec.Page_No++;
                }

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 2];
                if (string.IsNullOrEmpty(range.Text.ToString()) == false)
                {
                    // short.Parse, and Byte.Parse and int.Parse below, throw on non-numeric text,
                    // and nothing in this method catches it.
                    frec.FLen = short.Parse(range.Text.ToString());
                }
                else
                {
                    frec.FLen = 0;
                }
                
                
                range = (Excel.Range)sheet.Cells[xlsfmt_row, 3];
                frec.sFName = range.Text.ToString();
                
                range = (Excel.Range)sheet.Cells[xlsfmt_row, 4];
                frec.attr_1 = frecAttrCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 5];
                frec.attr_4 = frecAttrCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 6];
                frec.attr_3 = frecAlphaCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 7];
                frec.attr_2 = frecNumCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 8];
                frec.sign = frecSignCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 9];
                if (string.IsNullOrEmpty(range.Text.ToString()) == true)
                {
                    frec.point = 0;
                }
                else
                {
                    frec.point = Byte.Parse(range.Text.ToString());
                }

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 10];
                string ch = range.Text.ToString();
                range = (Excel.Range)sheet.Cells[xlsfmt_row, 16];
                // The padding value is derived from columns 10 and 16 together.
                frec.pad = frecPadCnv(ch, range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 11];
                // Column 11 supplies both the modulo id and its string, as column 22 does for the
                // range check.
                frec.modulo = frecModIdCnv(range.Text.ToString());

                frec.modulo_str = frecModStrCnv(range.Text.ToString());

                frec.keisan_mode = 0;
                frec.keisan_str = "";

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 13];
                frec.veri = frecVeriCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 14];
                frec.dkind = frecDkindCnv(range.Text.ToString());

                if (frec.dkind == 1)
                {
                    // Kind 1 overrides whatever attributes the row gave, setting all four to 1.
                    frec.attr_1 = frec.attr_2 = frec.attr_3 = frec.attr_4 = 1;
                }
   
                range = (Excel.Range)sheet.Cells[xlsfmt_row, 15];
                if (string.IsNullOrEmpty(range.Text.ToString()) == false)
                {
                    frec.Hiki_Jun = int.Parse(range.Text.ToString());
                }
                else
                {
                    frec.Hiki_Jun = 0;
                }
                
                range = (Excel.Range)sheet.Cells[xlsfmt_row, 17];
                frec.tab = frecTabCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 18];
                frec.jmp = frecTabCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 19];
                frec.dup = frecDupeCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 20];
                frec.bound = frecBoundCnv(range.Text.ToString());

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 21];
                frec.sShoki = range.Text.ToString();

                if (frec.FLen == 0)
                {
                    // With no length given, the field is as long as its initial value text.
                    frec.FLen = GetCommentLen(frec.sShoki);
                }

                range = (Excel.Range)sheet.Cells[xlsfmt_row, 22];
                frec.range_check = frecRegionIdCnv(range.Text.ToString());

                frec.range_str = frecRegionStrCnv(range.Text.ToString());
            
                recLen = frec.FLen;
                
                if (args.CommentCheck == 1 || y == 1)
                {
                    // The label is the field name plus one gap, and it counts toward the record's
                    // width for wrapping.
                    est_len = GetCommentLen(frec.sFName) + 1;
                    recLen += est_len;
                }

                // incRow is the number of lines the record fills, rounded up: with LeftPos 1 and
                // maxcolumn 80, a recLen of 80 gives 80/80 = 1, remainder 0, so 1 line, and a
                // recLen of 100 gives 1 plus a remainder of 20, so 2 lines.
                int incRow = (args.LeftPos + recLen - 1) / maxcolumn;
                if ((args.LeftPos + recLen - 1) % maxcolumn > 0)
                {
                    incRow++;
                }
                
                if (page == 0)
                {
                    frec.FPos_X = (byte)args.LeftPos;
                    frec.FPos_Y = (byte)args.TopPos;
                    frec.Page_No = 1;
                    
                    
                    if (args.ImageCheck == 1)
                    {
                        // With ImageCheck 1 the image field comes before the first record, which
                        // then moves down by lineStep.
                        ImageField_Add(fmt_index, m_fmt_e, frec, 1);

                        frec.FPos_Y = (byte)(frec.FPos_Y + lineStep);
                    }
                }
                else
                {   // 最初の行のレコードではない場合
                    // ファイル名が長い場合、複数行に跨ることもある。
                    // そうすると、下の行のレコードを登録する時に、INCROWBEFOREに値がセットされていて
                    // INCROWとは関係なく最下位行という概念が維持されながら登録がされてしまう。
                    // で、1行に２つ登録しようとすると(それが桁数の問題で表現されても)、当然、重なってしまう。

                    //ファイル名が長くて複数行に記憶したレコードの事情を処理
                    if (incRowBefore > 1 || incRow > 1)
                    {
                        // The previous record's incRowBefore decides how far Y moves: with the
                        // default breakLines of 1 and a one-line previous record it is 2, so Y
                        // moves down one line.
                        fieldInRow = 1;
                        frec.FPos_X = (byte)args.LeftPos;
                        frec.FPos_Y = (byte)(frec.FPos_Y + incRowBefore - 1);
                        column = frec.FPos_Y;
                    }
                    // レコードサイズが入ってて、次行に書くとき
                    else if (line + recLen > maxcolumn || (args.ColumnFlag == 1 && fieldInRow > args.ColumnTimes))
                    {
                        // The field moves to a new line when it won't fit after the previous
                        // field's end (line), or when column mode has already placed ColumnTimes
                        // fields in this row.
                        fieldInRow = 1;
                        frec.FPos_X = (byte)args.LeftPos;
                        frec.FPos_Y = (byte)(frec.FPos_Y + lineStep);
                        column = frec.FPos_Y;    
                    }

                    // The page overflows when the record's last line passes maxline, e.g. column
                    // 24 with incRow 2 gives 25 > 24 on a 24-line page, so the field restarts at
                    // TopPos on the next page.
                    if (column + incRow -1 > maxline)
                    {
                        fieldInRow = 1;
                        frec.FPos_X = (byte)args.LeftPos;
                        frec.FPos_Y = (byte)(args.TopPos);
                        page = page + 1;
                        frec.Page_No = (byte)page;
                    }
                }

                if (args.RowFlag == 1 && args.ColumnFlag != 1 && breakLines != 0)
                {
                	// Without column mode, row spacing makes the gap carried to the next record
                	// lineStep lines instead of one.
                	breakLines = lineStep;
                }

                if (args.ImageCheck == 1 && frec.Hiki_Jun != 0)
                {
                    // With a leading image field, each non-zero order number is raised by one, and
                    // 0 stays 0.
                    frec.Hiki_Jun = frec.Hiki_Jun + 1;
                }
                
                if (args.CommentCheck == 1)
                {   
                    // The label goes at the current position, and the field starts est_len columns
                    // to its right.
                    CommentField_Add(fmt_index, m_fmt_e, frec);
                    frec.FPos_X = (byte)(frec.FPos_X + est_len);
                }

                column = frec.FPos_Y;
                page = frec.Page_No;
                // These values carry this record's line, page and line span into the placement of
                // the next row.
                incRowBefore = incRow + breakLines;

                IntPtr recDataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FREC_ADD_EX)));
                Marshal.StructureToPtr(frec, recDataPtr, false);
                // The record is copied to unmanaged memory for the call and freed right after.
                // m_fmt_e is passed by address so the DLL can update the value that later calls
                // receive.
                FRECD_AddRec_Ex_DLL((int*)fmt_index, recDataPtr, &m_fmt_e);
                Marshal.FreeHGlobal(recDataPtr);

              
                
                // The next X is past this field plus a gap of SpaceSize columns in column mode, or
                // one column otherwise.
                frec.FPos_X = (byte)(frec.FPos_X + frec.FLen);

                if (args.ColumnFlag == 1)
                {
                    frec.FPos_X = (byte)(frec.FPos_X + args.SpaceSize);
                }
                else
                {
                    frec.FPos_X = (byte)(frec.FPos_X + 1);
                }
                
                line = frec.FPos_X;
                fieldInRow++;
                xlsfmt_row++;
            }

            if (args.ImageCheck == 2)
            {
                frec.FPos_X = 1;
                // In column mode, where breakLines stays 0, the trailing image field is pushed
                // lineStep further down.
                if (breakLines == 0)
                {
                    incRowBefore = incRowBefore + lineStep;
                }

                ImageField_Add(fmt_index, m_fmt_e, frec, 2);
            }

            if (worker != null) { 
                // The final report is the number of rows read from row 3 up to the empty one,
                // page-break rows included.
                worker.ReportProgress(xlsfmt_row - 3);
            }


            Form1.FMT_ADD fmt_add = new Form1.FMT_ADD();
            string fmt_fileName = outputpath + @"\" + sheet.Name;
            // The extension check ignores case, so a sheet named "A.FMT" keeps its name, and "A"
            // becomes "A.fmt".
            if (! fmt_fileName.ToLower().EndsWith(".fmt"))
            {
                fmt_fileName = fmt_fileName + ".fmt";
            }
            string fmt_logFileName = outputpath + @"\" + sheet.Name;
            if (! fmt_logFileName.ToLower().EndsWith(".fmt"))
            {
                // The log name follows the format name, e.g. "A" gives "A.log" and "A.FMT" has its
                // last three characters replaced to give "A.log".
                fmt_logFileName = fmt_logFileName + ".log";
            }
            else {
                fmt_logFileName = fmt_logFileName.Substring(0, (fmt_logFileName.Length - 3)) + "log";
            }

            fmt_add.MaxColum = maxcolumn;
            fmt_add.maxRow = maxline;
            IntPtr fmt_add_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FMT_ADD)));
            Marshal.StructureToPtr(fmt_add, fmt_add_ptr, false);    
            int saved = FmtSave_Ex_log_DLL((int*)fmt_index, fmt_fileName, fmt_add_ptr, fmt_logFileName);
            // DestroyStructure releases what StructureToPtr allocated for the struct's fields
            // before the block itself is freed.
            Marshal.DestroyStructure(fmt_add_ptr, typeof(Form1.FMT_ADD));
            Marshal.FreeHGlobal(fmt_add_ptr);
            // Only -1 from the save counts as failure, and any other value returns 0.
            if (saved == -1)
            {
                return 1;
            }
            return 0;
        }
    }
}
