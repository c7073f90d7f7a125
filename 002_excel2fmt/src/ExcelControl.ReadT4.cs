/*
 * Reads a worksheet row by row from row 4 and turns each row's cells into a field record. Each
 * record is handed to native routines that grow one format handle, and that handle is finally
 * saved as a .fmt file with a .log file beside it. The columns array maps each record field to a
 * sheet column, and a zero entry means that field is not read. The same frec value is refilled for
 * every row, so a field that is neither reset nor read keeps its value from the previous row. A
 * non-null macro sheet switches both the per-row add and the final save to the Test_Ex entry
 * points and lets that sheet amend the record and the format header.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace excel2fmt
{
    internal partial class ExcelControl
    {
        /// <summary>
        /// Returns 0 on success, 1 when the save call returns -1, 2 when creation gives a negative
        /// handle, and 3 when creation throws. Indices 1 through 33 of columns are read without a
        /// length check, so the array needs at least 34 entries. Parse failures from Int16.Parse,
        /// Byte.Parse or Int32.Parse are not caught and leave the method as exceptions.
        /// </summary>
        public unsafe int ExcelFile_T4_Read(Microsoft.Office.Interop.Excel._Worksheet sheet, _Worksheet macrosheet, _Worksheet propsheet, Form1.FREC_ADD_EX frec, int[] columns)
        {
            // Data starts on row 4, and rows above it are never read.
            Int32 row = 4;

            page = 0;
            // These sizes are copied into MaxColum and maxRow of the format header just before
            // saving.
            maxcolumn = this.args.FormatSize_X; maxline = this.args.FormatSize_Y;
            IntPtr hFrecAdd;
            Microsoft.Office.Interop.Excel.Range cell;
            Microsoft.Office.Interop.Excel.Range cell2;
            IntPtr hFmtAdd;
            int hFmtCreate;
            int retwri;
            // Passed by address to each add call. Its value is not read afterwards in this method.
            int record_no = 0;
            int seqNo = 1;
            // Shared out-target for every Byte.TryParse below. A failed parse sets it to 0, but
            // the field being parsed is left unchanged.
            byte fpos = 0;
            string output_name = this.args.OutputFolder;

            // 表形式の作成
            try
            {
                // The returned handle is kept as an int and passed back as an int* to every later
                // add and save call.
                hFmtCreate = (int)FmtCreate_DLL();
                if (hFmtCreate < 0)
                {
                    return (2);
                }
            }
            catch
            {
                return (3);
            }

            while (true)
            {
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[1]];
                // The first row whose key column shows empty text ends the loop. If row 4 is
                // already empty, no records are added, but a format file is still saved.
                if (string.IsNullOrEmpty((cell.Text).ToString()) == true)
                    break;

                if (worker != null)
                {
                    // Reports every tenth data row: row 13 reports 10, and row 23 reports 20.
                    if ((row - 3) % 10 == 0)
                        worker.ReportProgress(row - 3);
                }

                // ページ番号読み取り
                if (columns[23] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[23]];
                    // Page_No, FPos_Y and FPos_X are not reset per row. A blank or non-numeric
                    // cell therefore keeps the previous row's value.
                    if (Byte.TryParse(cell.Text.ToString(), out fpos))
                    {
                        frec.Page_No = fpos;
                    }
                }

                // FPOS_Y読み取り
                if (columns[24] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[24]];
                    if (Byte.TryParse(cell.Text.ToString(), out fpos))
                    {
                        frec.FPos_Y = fpos; 
                    }
                            
                }

                // FPOS_X読み取り
                if (columns[25] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[25]];
                    if (Byte.TryParse(cell.Text.ToString(), out fpos))
                    {
                        frec.FPos_X = fpos;
                    }
                }


                // Reset to 0 on every row so the comment block further down can tell that no
                // length was given and derive one.
                frec.FLen = 0;
                // FLEN読み取り
                if (columns[2] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[2]];
                    if (!string.IsNullOrEmpty((cell.Text).ToString()))
                    {
                        frec.FLen = Int16.Parse((cell.Text).ToString());
                    }
                }

                // sFName読み取り
                if (columns[3] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[3]];
                    frec.sFName = (cell.Text).ToString();
                }

                // ATTR_1読み取り
                if (columns[4] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[4]];
                    frec.attr_1 = frecAttrCnv((cell.Text).ToString());
                }

                // ATTR_4読み取り
                if (columns[5] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[5]];
                    frec.attr_4 = frecAttrCnv((cell.Text).ToString());
                }

                // ATTR_3読み取り
                if (columns[6] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[6]];
                    frec.attr_3 = frecAlphaCnv((cell.Text).ToString());
                }

                // ATTR_2読み取り
                if (columns[7] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[7]];
                    frec.attr_2 = frecNumCnv((cell.Text).ToString());
                }

                // SIGN読み取り
                if (columns[8] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[8]];
                    frec.sign = frecSignCnv((cell.Text).ToString());
                }
                // Decimal point count is reset per row, so a blank cell means 0.
                frec.point = 0;
                if (columns[9] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[9]];
                    if (string.IsNullOrEmpty(((cell.Text).ToString())) == false)
                    {
                        frec.point = Byte.Parse((cell.Text).ToString());
                    }
                }

                // PAD読み取り
                if (columns[10] != 0 && columns[16] != 0)
                {
                    String pad_tmp;
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[10]];
                    pad_tmp = (cell.Text).ToString();
                    cell2 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[16]];
                    frec.pad = frecPadCnv(pad_tmp, (cell2.Text).ToString());

                }

                // MODULO読み取り
                if (columns[11] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[11]];
                    // The same cell text is converted twice, once into a numeric id and once into
                    // a string form, and both go into the record.
                    frec.modulo = frecModIdCnv((cell.Text).ToString());
                    frec.modulo_str = frecModStrCnv((cell.Text).ToString());

                }

                // KEISAN_MODE読み取り
                if (columns[12] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[12]];
                    frec.keisan_mode = frecKeisanModeCnv((cell.Text).ToString());
                    frec.keisan_str = frecKeisanStrCnv((cell.Text).ToString());

                }

                // VERI
                if (columns[13] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[13]];
                    frec.veri = frecVeriCnv((cell.Text).ToString());
                }

                // dkind
                if (columns[14] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[14]];
                    frec.dkind = frecDkindCnv((cell.Text).ToString());

                    // A dkind of 1 forces all four attributes to 1. Because this runs after the
                    // attribute columns are read, it overrides whatever those cells held.
                    if (frec.dkind == 1)
                    {
                        frec.attr_4 = 1;
                        frec.attr_1 = frec.attr_2 = frec.attr_3 = 1;
                    }
                }

                // 桁順
                frec.Hiki_Jun = 0;
                // Like point, Hiki_Jun, InputSeq, pallet_no and sub_seq are zeroed first, so an
                // unmapped or blank column gives 0 rather than the previous row's value.
                if (columns[15] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[15]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        frec.Hiki_Jun = Int32.Parse((cell.Text).ToString());
                    }
                }

                // InputSeq
                frec.InputSeq = 0;
                if (columns[26] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[26]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        frec.InputSeq = Int32.Parse((cell.Text).ToString());
                    }
                }

                // pallet_no
                frec.pallet_no = 0;
                if (columns[27] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[27]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        frec.pallet_no = Int16.Parse((cell.Text).ToString());
                    }
                }

                // sub_seq
                frec.sub_seq = 0;
                if (columns[28] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[28]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        frec.sub_seq = Int16.Parse((cell.Text).ToString());
                    }
                }

                // TAB
                if (columns[17] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[17]];
                    frec.tab = frecTabCnv((cell.Text).ToString());
                }

                // JMP
                if (columns[18] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[18]];
                    // JMP uses the same converter as TAB.
                    frec.jmp = frecTabCnv((cell.Text).ToString());
                }

                // DUP
                if (columns[19] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[19]];
                    frec.dup = frecDupeCnv((cell.Text).ToString());
                }

                // BOUND
                if (columns[20] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[20]];
                    frec.bound = frecBoundCnv((cell.Text).ToString());
                }

                // RANGE
                if (columns[22] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[22]];
                    frec.range_check = frecRegionIdCnv((cell.Text).ToString());
                    frec.range_str = frecRegionStrCnv((cell.Text).ToString());
                }

                // DB_ID
                frec.db_ID = 0;
                if (columns[29] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[29]];
                    // db_ID was just zeroed, so text that is not a byte from 0 to 255 leaves it at
                    // 0.
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        if (Byte.TryParse((cell.Text).ToString(), out fpos))
                        {
                            frec.db_ID = fpos;
                        }
                    }
                }

                // DB_FLD
                frec.db_fld = 0;
                if (columns[30] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[30]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        if (Byte.TryParse((cell.Text).ToString(), out fpos))
                        {
                            frec.db_fld = fpos;
                        }
                    }
                }
                
                // IMAGE
                if (columns[31] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[31]];

                    // A non-null result is read at indices 0 through 7. A null result clears all
                    // eight image fields, so a blank image cell does not inherit the previous
                    // row's values.
                    int[] images = frecImageCnv((cell.Text).ToString());
                    if (images != null)
                    {
                        frec.img_x = images[0];
                        frec.img_y = images[1];
                        frec.img_angle = images[2];
                        frec.img_rate = images[3];
                        frec.img_point_x1 = images[4];
                        frec.img_point_y1 = images[5];
                        frec.img_point_x2 = images[6];
                        frec.img_point_y2 = images[7];
                    }
                    else
                    {
                        frec.img_x = 0;
                        frec.img_y = 0;
                        frec.img_angle = 0;
                        frec.img_rate = 0;
                        frec.img_point_x1 = 0;
                        frec.img_point_y1 = 0;
                        frec.img_point_x2 = 0;
                        frec.img_point_y2 = 0;
                    }
                }

                // 正規表現文字列
                if (columns[32] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[32]];
                    frec.regular_exp_str = (cell.Text).ToString();
                }

                // コメント行番号
                if (columns[21] != 0)
                {
                    // sShoki is set only when this column is mapped; otherwise it carries over
                    // from the previous row.
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[21]];
                    frec.sShoki = (cell.Text).ToString();
                    if (frec.FLen == 0)
                    {
                        // Uses the comment text to supply the length only when FLen is still 0,
                        // meaning the FLEN column was unmapped, blank, or explicitly 0.
                        frec.FLen = GetCommentLen(frec.sShoki);
                    }
                }

                if (columns[33] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[33]];
                    // Writes the running sequence number back into the worksheet, so the workbook
                    // itself is changed by this read.
                    cell.Value2 = seqNo;
                }

                // partID
                frec.partID = 0;
                // The length checks let a columns array of 34 or 35 entries skip partID and
                // srcRecID, leaving them at 0.
                if (columns.Length >= 35 && columns[34] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[34]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        frec.partID = Int16.Parse((cell.Text).ToString());
                    }
                }

                // srcRecID
                frec.srcRecID = 0;
                if (columns.Length >= 36 && columns[35] != 0)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, columns[35]];
                    if (string.IsNullOrEmpty((cell.Text).ToString()) == false)
                    {
                        frec.srcRecID = Int16.Parse((cell.Text).ToString());
                    }
                }


                if (macrosheet == null)
                {
                    // The record is copied into a fresh unmanaged block for the native add call
                    // and freed right after. fDeleteOld is false because the block is new.
                    hFrecAdd = Marshal.AllocHGlobal(Marshal.SizeOf(frec));
                    Marshal.StructureToPtr(frec, hFrecAdd, false);


                    FRECD_AddRec_Ex_DLL((int*)hFmtCreate, hFrecAdd, &record_no);
                    Marshal.FreeHGlobal(hFrecAdd);
                }
                else
                {
                    // The macro sheet may amend this row's record. Since the result is assigned
                    // back to frec, its changes also carry into later rows for fields that are not
                    // reset.
                    frec = FrecMacroSheetRead(macrosheet, frec, row);
                    hFrecAdd = Marshal.AllocCoTaskMem(Marshal.SizeOf(frec));
                    Marshal.StructureToPtr(frec, hFrecAdd, false);
                    FRECD_AddRec_Test_Ex_DLL((int*)hFmtCreate, hFrecAdd, &record_no);
                    // DestroyStructure releases any memory the marshaler allocated for the
                    // record's reference fields before the block itself is freed.
                    Marshal.DestroyStructure(hFrecAdd, frec.GetType());
                    Marshal.FreeCoTaskMem(hFrecAdd);
                }

                // seqNo stays equal to row - 3, so the written sequence starts at 1 on
                // row 4.
                seqNo++;
                row++;
            }
            if (worker != null)
            {
                // Reports the number of data rows processed. For example, if the loop stops at row
                // 14, this reports 10.
                worker.ReportProgress(row - 4);
            }

            //Fmtファイル作り

            Form1.FMT_ADD FmtAdd = new Form1.FMT_ADD();
            // A sheet named "A.表形式" gives output\A.fmt: the suffix is stripped by
            // GetFileNameWithoutExtension, then ".fmt" is appended. A sheet named "C.FMT" already
            // ends in .fmt in a case-insensitive check and is kept as is.
            string fname = output_name + "\\" + sheet.Name;
            if(fname.EndsWith(".表形式")) {
                fname = Path.Combine(output_name, Path.GetFileNameWithoutExtension(fname));
            }
            if (fname.ToLower().EndsWith(".fmt") == false)
            {
                fname = fname + ".fmt";
            }

            // The log name follows the sheet name the same way, but ".log" is always appended.
            // "A.表形式" gives output\A.log, while "C.fmt" gives output\C.fmt.log.
            string log_path = output_name + "\\" + sheet.Name;
            if (log_path.EndsWith(".表形式"))
            {
                // .log を付けると本来のファイル名と被るので .表形式 を削除
                log_path = Path.Combine(output_name, Path.GetFileNameWithoutExtension(log_path));
            }
            log_path += ".log";
            // Without a macro sheet, the header starts from defaults and is filled only from the
            // property sheet, when one is given.
            if(macrosheet == null)
            {
                if(propsheet != null)
                {
                    ReadRelation.FmtPropSheetRead(propsheet, ref FmtAdd);
                }
                // The sizes are set after any sheet has filled the header, so they always override
                // values read from either sheet.
                FmtAdd.MaxColum = maxcolumn;
                FmtAdd.maxRow = maxline;
                hFmtAdd = Marshal.AllocHGlobal(Marshal.SizeOf(FmtAdd));
                Marshal.StructureToPtr(FmtAdd, hFmtAdd, false);
                retwri = FmtSave_Ex_log_DLL((int*)hFmtCreate, fname, hFmtAdd, log_path);
                Marshal.DestroyStructure(hFmtAdd, FmtAdd.GetType());
                Marshal.FreeHGlobal(hFmtAdd);
            } else
            {
                // The macro sheet fills the header first, so a property sheet read next can
                // override those values.
                FmtAdd = FmtMacroSheetRead(macrosheet, FmtAdd);
                if (propsheet != null)
                {
                    ReadRelation.FmtPropSheetRead(propsheet, ref FmtAdd);
                }
                else
                {
                    // With a macro sheet but no property sheet, these four strings are forced to
                    // empty text.
                    FmtAdd.name = "";
                    FmtAdd.commnet = "";
                    FmtAdd.attrnums = "";
                    FmtAdd.attrstrs = "";
                }
                FmtAdd.MaxColum = maxcolumn;
                FmtAdd.maxRow = maxline;
                hFmtAdd = Marshal.AllocCoTaskMem(Marshal.SizeOf(FmtAdd));
                Marshal.StructureToPtr(FmtAdd, hFmtAdd, false);
                retwri = FmtSave_Ex_log_Test_DLL((int*)hFmtCreate, fname, hFmtAdd, log_path);

                // Releases marshaler-owned memory for the header's reference fields before freeing
                // the CoTaskMem block.
                Marshal.DestroyStructure(hFmtAdd, FmtAdd.GetType());
                Marshal.FreeCoTaskMem(hFmtAdd);
            }

            // Only -1 counts as a failed save. Any other return value is treated as success.
            if (retwri == -1)
                return 1;

            return 0;
        }
    }
}
