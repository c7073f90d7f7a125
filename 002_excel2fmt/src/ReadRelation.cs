/*
 * Moves data between native format and sp1 files, opened through ComDll.dll, and Excel workbooks,
 * in both directions. For reading, ReadSp1 loads an sp1 handle and copies its header out through
 * unmanaged memory. It rebuilds the "sp1.プロパティ" sheet and writes the sp1 macros. Then, for each
 * contained format, it writes header macros (ReadFormatHeader), a copied check sheet, the table
 * rows (ReadFormatRecord), a property sheet and error columns. For writing, WriteSp1 reads the
 * property and macro sheets and every ".表形式" sheet, then assembles a new sp1 through Sp1Info and
 * deletes the intermediate .fmt files. TemplateComboText selects the sheet layout, and
 * MacroHtmlText carries HTML from ReadFormatHeader to ReadFormatRecord on the same instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;


namespace excel2fmt
{
    partial class ReadRelation
    {
        /// <summary>
        /// Template mode text, set only by the constructor and compared against literal mode names
        /// to choose column layouts, record writers and whether macro HTML is built.
        /// </summary>
        String TemplateComboText;

        /// <summary>
        /// Largest rec.page among records written by ReadFormatRecord; static, so it is shared by
        /// all instances and is not reset anywhere here.
        /// </summary>
        public static int MaxPageNumber;
        
        /// <summary>
        /// Native handles are returned as int and passed back cast to int*, so callers treat them
        /// as opaque values. ReadFormatFile maps the negative results of FmtLoad_DLL to messages.
        /// </summary>
        [DllImport("ComDll.dll")]
        public static extern int FmtLoad_DLL(string pFileName);                    /* フォーマット読込        */
        [DllImport("ComDll.dll")]
        public static extern unsafe int Get_FmtHd_DLL(int* lngFmt, IntPtr fmthd_ptr);    /* フォーマットヘッダー    */
        [DllImport("ComDll.dll")]
        public static extern unsafe int get_fmt_fstr_DLL(int* lngFmt, int id,
                                        StringBuilder sVal);    /* 文字列取得 */
        [DllImport("ComDll.dll")]
        public static extern unsafe int Get_FmtRec_DLL(int* lngFmt, int count, IntPtr frec_ptr);      /* フィールドレコード */

        [DllImport("ComDll.dll")]
        public static extern unsafe int get_fmt_macro_size_DLL(int* lngFmt, int id);   /* マクロサイズ(改行コード込み) */
        [DllImport("ComDll.dll")]
        public static extern int Sp1Create_DLL();
        [DllImport("ComDll.dll")]
        public static extern unsafe int Sp1Load_DLL(int* lngSp1, string pFileName, int st, int ed, int* pError);
        [DllImport("ComDll.dll")]
        public static extern unsafe int Get_Sp1Hd_DLL(int* lngSp1, IntPtr sp1hd_ptr);
        [DllImport("ComDll.dll")]
        public static extern unsafe int Get_pFmtNo_DLL(int* lngSp1, int fmt_no);
        [DllImport("ComDll.dll")]
        public static extern unsafe int Sp1GetFstr_DLL(int* lngSp1, int id,
                                       StringBuilder sVal);    /* 文字列取得 */
        [DllImport("ComDll.dll")]
        public static extern unsafe int Sp1GetMacroSize_DLL(int* lngSp1, int id);   /* マクロサイズ(改行コード込み)*/


        public ReadRelation(string str)
        {
            TemplateComboText = str;
        }

        /// <summary>
        /// Returns an array as long as sp1hd.macro; a slot whose id is 0 stays null. For ids {0,
        /// 7}, the result is [null, text stored under 7].
        /// </summary>
        unsafe string[] ReadSp1Macro(int lngSp1,Form1.SP1HDRD sp1hd)
        {
            var macro = new string[sp1hd.macro.Length];
            for (var i = 0; i < sp1hd.macro.Length; i++)
            {
                if (sp1hd.macro[i] != 0)
                {
                    // The size is queried first so the buffer can hold the whole macro, line
                    // breaks included.
                    int macrosize = Sp1GetMacroSize_DLL((int*)lngSp1, sp1hd.macro[i]);


                    StringBuilder macrobuff = new StringBuilder("", macrosize);

                    // The status of this call is not examined, so a failed fetch yields whatever
                    // the builder holds, here an empty string.
                    Sp1GetFstr_DLL((int*)lngSp1, sp1hd.macro[i], macrobuff);
                    macro[i] = macrobuff.ToString();
                }
            }
            
            return macro;
        }

        /// <summary>
        /// Recreates the "sp1.プロパティ" sheet as the last sheet and fills it from a freshly loaded sp1
        /// header.
        /// </summary>
        public unsafe void ReadSp1Prop(ExcelControl excelcontrol,String Sp1Name,Microsoft.Office.Interop.Excel._Workbook book)
        {
            int rc;
            int lngSp1;
            Microsoft.Office.Interop.Excel._Worksheet sheet = null;
            Form1.SP1HDRD sp1hd = new Form1.SP1HDRD();
            Sheets sheets = book.Worksheets;

            sheet = (Microsoft.Office.Interop.Excel._Worksheet)sheets["sp1.プロパティ"];
            sheet.Delete();

            // Add with After set to the current last sheet places the new sheet at the end, which
            // is why the next line takes sheets[sheets.Count].
            sheets.Add(Type.Missing, sheets[sheets.Count], 1);

            sheet = (Microsoft.Office.Interop.Excel._Worksheet)sheets[sheets.Count];
            sheet.Name = "sp1.プロパティ";

            lngSp1 = Sp1Create_DLL();
            // The loader is asked for the range 1 to 99999 with no error-output pointer; -1 is a
            // failed load.
            rc = Sp1Load_DLL((int*)lngSp1, Sp1Name, 1, 99999, null);
            if (rc == -1) throw new IOException("Sp1ファイルの読み込みに失敗しました。" + Sp1Name);


            // The header is copied into a buffer of twice the struct size, filled by the DLL,
            // copied back to a managed struct, and the buffer is freed.
            int size = Marshal.SizeOf(typeof(Form1.SP1HDRD));

            IntPtr sp1hd_ptr = Marshal.AllocHGlobal(size * 2);

            // Copying the default struct in first gives the buffer defined contents before the DLL
            // writes to it.
            Marshal.StructureToPtr(sp1hd, sp1hd_ptr, false);
            Get_Sp1Hd_DLL((int*)lngSp1, sp1hd_ptr);
            sp1hd = (Form1.SP1HDRD)Marshal.PtrToStructure(sp1hd_ptr, typeof(Form1.SP1HDRD));
            // After PtrToStructure, sp1hd holds its own managed copy, so the unmanaged buffer can
            // be released at once.
            Marshal.FreeHGlobal(sp1hd_ptr);

            // The sp1 handle is passed along so the sheet writer can fetch strings referenced by
            // header ids.
            excelcontrol.Sp1HDSheetWrite(sheet,sp1hd,lngSp1, Path.GetFileName(Sp1Name));

        }

        /// <summary>
        /// Full sp1-to-workbook export: header and sp1 macros first, then one block of sheets per
        /// contained format, each appended at the end of the workbook in a fixed order.
        /// </summary>
        public unsafe void ReadSp1(ExcelControl excelcontrol,string TemplateDirPath,  String Sp1Name,Microsoft.Office.Interop.Excel._Workbook book, Microsoft.Office.Interop.Excel.Workbooks xlsBooks,
                            ExcelSheetOpe sheetOpe, bool comment_flag,BackgroundWorker worker)
        {
            // A failure is written to the console and passed on to the worker.
            try
            {
                int rc;
                int lngSp1, lngFmt;
                Microsoft.Office.Interop.Excel._Worksheet sheet = null;
                Sheets sheets = book.Worksheets;

                Form1.SP1HDRD sp1hd = new Form1.SP1HDRD();
                Form1.FMTHDRD fmthd = new Form1.FMTHDRD();


                // The same load-and-marshal sequence as ReadSp1Prop, kept inline so lngSp1 and
                // sp1hd stay available for the per-format loop.
                lngSp1 = Sp1Create_DLL();
                rc = Sp1Load_DLL((int*)lngSp1, Sp1Name, 1, 99999, null);
                if (rc == -1) throw new IOException("Sp1ファイルの読み込みに失敗しました。" + Sp1Name);
                int size = Marshal.SizeOf(typeof(Form1.SP1HDRD));
                IntPtr sp1hd_ptr = Marshal.AllocHGlobal(size * 2);
                Marshal.StructureToPtr(sp1hd, sp1hd_ptr, false);
                Get_Sp1Hd_DLL((int*)lngSp1, sp1hd_ptr);
                sp1hd = (Form1.SP1HDRD)Marshal.PtrToStructure(sp1hd_ptr, typeof(Form1.SP1HDRD));
                Marshal.FreeHGlobal(sp1hd_ptr);

                /* sp1プロパティ書出 */
                sheet = (Microsoft.Office.Interop.Excel._Worksheet)sheets["sp1.プロパティ"];
                sheet.Delete();
                sheets.Add(Type.Missing, sheets[sheets.Count], 1);
                sheet = (Microsoft.Office.Interop.Excel._Worksheet)sheets[sheets.Count];
                sheet.Name = "sp1.プロパティ";
                excelcontrol.Sp1HDSheetWrite(sheet, sp1hd, lngSp1, Path.GetFileName(Sp1Name));

                // Scans all sheets by name; if several match, the last one found is used.
                foreach (Microsoft.Office.Interop.Excel._Worksheet sheet1 in book.Worksheets)
                {
                    if (sheet1.Name.Equals("sp1.マクロ"))
                    {
                        sheet = sheet1;
                    }
                }

                // Macro texts are collected before the progress message so the writer receives the
                // complete array.
                string[] Sp1Macro = ReadSp1Macro(lngSp1, sp1hd);
                worker.ReportProgress(0, "Sp1マクロ書出");
                excelcontrol.Sp1MacroWrite(sheet, Sp1Macro, worker);

                // fcount formats are processed; id is zero-based here, and the DLL is given id +
                // 1.
                for (int id = 0; id < sp1hd.fcount; id++)
                {
                    Microsoft.Office.Interop.Excel._Worksheet fmtSheetTable = null;
                    Microsoft.Office.Interop.Excel._Worksheet fmtSheetMacro = null;
                    Microsoft.Office.Interop.Excel._Worksheet fmtSheetProp = null;
                    Microsoft.Office.Interop.Excel._Worksheet checkSheet = null;


                    lngFmt = Get_pFmtNo_DLL((int*)lngSp1, id + 1);
                    // The macro sheet is added before the header is read but named only
                    // afterwards, because its name comes from fmthd.name.
                    sheets.Add(Type.Missing, sheets[sheets.Count], 1);
                    
                    fmtSheetMacro = (Microsoft.Office.Interop.Excel._Worksheet)sheets[sheets.Count];

                    // A fresh reader is used per format because ReadFormatHeader stores this
                    // format's header macro HTML in the instance. ReadFormatRecord then merges the
                    // field macros into that same HTML.
                    ReadRelation fmtReader = new ReadRelation(TemplateComboText);
                    worker.ReportProgress(0, "FMTマクロ書出");
                    fmthd = fmtReader.ReadFormatHeader(fmthd, lngFmt, sheets,fmtSheetMacro,worker);

                    fmtSheetMacro.Name = fmthd.name + ".マクロ";
                    // When a "_fmt.check_" template exists, it is copied after the current last
                    // sheet, which is the macro sheet just added. The copy is named after the
                    // format name without extension and made visible.
                    foreach (Microsoft.Office.Interop.Excel._Worksheet sheet1 in book.Worksheets)
                    {
                        if (sheet1.Name.Equals("_fmt.check_"))
                        {
                            Microsoft.Office.Interop.Excel._Worksheet sh = (Microsoft.Office.Interop.Excel._Worksheet)sheets[sheets.Count];
                            sheet1.Copy(Type.Missing, sh);
                            checkSheet = (Microsoft.Office.Interop.Excel._Worksheet)sheets[sheets.Count];
                            checkSheet.Name = Path.GetFileNameWithoutExtension(fmthd.name) + ".check";
                            checkSheet.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                        }
                    }


                    // The table sheet comes from TableSheetSet and receives the records below.
                    fmtSheetTable = sheetOpe.TableSheetSet(id, fmthd.name, TemplateDirPath, book, xlsBooks);
                    worker.ReportProgress(0, "フィールドマクロ書出");
                    // Runs on fmtReader so the header HTML stored by ReadFormatHeader is reused.
                    // When checkSheet stayed null, the HTML import step inside is skipped.
                    fmtReader.ReadFormatRecord(excelcontrol,fmthd.rec_cnt, lngFmt, comment_flag, fmtSheetMacro, fmtSheetTable,worker, checkSheet);
                    

                    // プロパティシートを最後に追加する(FMTファイルの時と同じ)
                    sheets.Add(Type.Missing, sheets[sheets.Count], 1);
                    fmtSheetProp = (Microsoft.Office.Interop.Excel._Worksheet)sheets[sheets.Count];
                    fmtSheetProp.Name = fmthd.name + ".プロパティ";
                    excelcontrol.FmtPropWrite(fmtSheetProp, lngFmt, fmthd);

                    {
                        // Error columns are located from the table header, and the log path is the
                        // sp1 directory plus the format name. For dir\a.sp1 and name "B", the log
                        // is for dir\B.fmt.
                        var columns = XlsFormats.GetXlsColumnsT4( excelcontrol.ExcelFile_T4_GetHeader(fmtSheetTable));
                        var fmtpath = Path.GetDirectoryName(Sp1Name);
                        var fmtname = fmthd.name + ".fmt";
                        var fmtfile = Path.Combine( fmtpath, fmtname );
                        var errorlog = new FmtErrorLog( fmtfile );
                        excelcontrol.ExcelFile_T4_WriteError(fmtSheetTable, columns, errorlog);
                    }
                }
            }
            catch(Exception e )
            {
                Console.WriteLine(e);
                // A bare throw rethrows with the original stack trace after the console output.
                throw;
            }
            return;

        }

        /// <summary>
        /// Loads a format file and returns its handle, or 0 after showing a message for the known
        /// failures. Any exception from the native call, such as a missing DLL, is treated as -3.
        /// Results other than -1, -2 and -3 are returned unchanged.
        /// </summary>
        public int ReadFormatFile(String FmtName)
        {
            int rc;
            string title = "フォーマット書出";
            try
            {
                rc = FmtLoad_DLL(FmtName);
            }
            catch
            {
                rc = -3;
            }

            switch (rc)
            {
                case -3:
                    {
                        MessageBox.Show("プロテクタのチェックに失敗しました。" + "\n" + "正しくセットアップされているか確認してください。", title);
                        return 0;
                    }

                case -2:
                    {
                        MessageBox.Show("プロテクタのチェックに失敗しました。" + "\n" + "プロテクタの有無を確認してください。", title);
                        return 0;
                    }
                case -1:
                    {
                        MessageBox.Show("ファイルの読み込みに失敗しました。" + "\n" + "ファイルを確認してください。", title);
                        return 0;
                    }
                default:
                    break;
            }
            return rc;
        }

        // マージしたマクロHTMLを開き、マクロシートとしてチェックシートの後ろへ取り込む
        void CreateFmtMacroSheet(string excelPath, string macroSheetName, string htmlFile, string checkSheetName)
        {
            // A separate Excel instance is started; DisplayAlerts is turned off so deleting a
            // sheet does not raise a confirmation prompt.
            Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.Application();
            app.DisplayAlerts = false;
            // The target workbook is opened from disk, so its contents at excelPath, not any
            // unsaved in-memory state, are what this step sees.
            Microsoft.Office.Interop.Excel._Workbook book = app.Workbooks.Open(excelPath);
            Microsoft.Office.Interop.Excel._Workbook html = app.Workbooks.Open(htmlFile);
            Microsoft.Office.Interop.Excel._Worksheet htmlSheet = (Microsoft.Office.Interop.Excel._Worksheet)html.Worksheets[1];
            // The name is remembered because the copied sheet keeps it in the target book and is
            // found by it afterwards.
            string htmlSheetName = htmlSheet.Name;

            // An existing sheet with the target name is deleted first so the rename below does not
            // collide.
            Microsoft.Office.Interop.Excel._Worksheet old = ExcelUtil.FindSheet(book, macroSheetName);
            if (old != null)
            {
                old.Delete();
            }
            // Copy with After set to the check sheet places the imported macros directly behind
            // it.
            htmlSheet.Copy(Type.Missing, ExcelUtil.FindSheet(book, checkSheetName));
            ExcelUtil.FindSheet(book, htmlSheetName).Name = macroSheetName;
            // The HTML workbook is closed without saving.
            html.Close(false, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Substitutes the "{fielddatas}" placeholder in MacroHtmlText with the collected field
        /// macros and overwrites the file in Shift_JIS. MacroHtmlText must first be set by
        /// ReadFormatHeader.
        /// </summary>
        void MakeHtmlFile(StringBuilder macros, String HtmlFilePath)
        {

            string html = MacroHtmlText.Replace("{fielddatas}", macros.ToString());

            StreamWriter sw =
                new StreamWriter(HtmlFilePath, false, Encoding.GetEncoding("shift_jis"));
            sw.Write(html);
            sw.Close();
        }

        /// <summary>
        /// Header macro HTML produced by ReadFormatHeader in "フォーマットエディタ互換" mode; it stays null in
        /// other modes.
        /// </summary>
        private string MacroHtmlText;

        /// <summary>
        /// These file names are combined with the executable's directory wherever they are used.
        /// </summary>
        const string FmtMacroHtmlFile = "FmtMacro.html";
        const string FrecMacroHtmlFile = "FrecMacro.html";
        const string ImportHtmlFile = "_ImportHtmlFmtMacro.html";


        /// <summary>
        /// Writes each native record of the format to the table sheet and, in "フォーマットエディタ互換" mode,
        /// accumulates per-field macro HTML that is imported as a sheet at the end.
        /// </summary>
        public unsafe void ReadFormatRecord(ExcelControl e, int rec_cnt, int hFmt, bool Comment_Flag,
                                        Microsoft.Office.Interop.Excel._Worksheet FmtMacroSheet,
                                        Microsoft.Office.Interop.Excel._Worksheet sheet,
                                        BackgroundWorker worker,
                                        Microsoft.Office.Interop.Excel._Worksheet checkSheet)
        {
            int i, j;
            // One 64-character builder is reused for all five field strings; each successful fetch
            // overwrites it before it is copied out.
            StringBuilder StringBuff = new StringBuilder("", 64);
            StringBuilder sbFmtMacro = new StringBuilder();
            string Dir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            int excelrecno = 0;

            // Column indexes are resolved only for the two named modes; in the default mode this
            // stays null.
            int[] columns = null;

            if (TemplateComboText.Equals("フォーマットエディタ互換"))
            {
                var columnsT4 = e.ExcelFile_T4_GetHeader(sheet);
                columns = XlsFormats.GetXlsColumnsT4(columnsT4);
            }
            if (TemplateComboText.Equals("拡張シート(デザイン補助)"))
            {
                columns = XlsFormats.GetXlsColumnsT2();
            }

          

            // The total count is sent as the state object first; after each record, including
            // skipped ones, i + 1 is reported.
            worker.ReportProgress(0, rec_cnt);

            for (i = 0; i < rec_cnt; i++)
            {
                Form1.FRECD rec = new Form1.FRECD();

                int size = Marshal.SizeOf(typeof(Form1.FRECD));
                // A fresh unmanaged buffer per record is freed on both exits of the loop body, the
                // skip path and the normal path.
                IntPtr frec_ptr = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(rec, frec_ptr, false);
                Get_FmtRec_DLL((int*)hFmt, i, frec_ptr);
                rec = (Form1.FRECD)Marshal.PtrToStructure(frec_ptr, typeof(Form1.FRECD));
                // The id is replaced by the zero-based DLL index, truncated to short, so an index
                // above 32767 would wrap.
                rec.id = (short)i;

                string value = "";
                string range = "";
                string regular = "";
                string modulo = "";
                string keisan = "";

               


                
                // A field keeps "" unless its fetch returns 0.
                if (get_fmt_fstr_DLL((int*)hFmt, rec.value_id, StringBuff) == 0) value = StringBuff.ToString();
                if (get_fmt_fstr_DLL((int*)hFmt, rec.range_id, StringBuff) == 0) range = StringBuff.ToString();
                if (get_fmt_fstr_DLL((int*)hFmt, rec.regular_exp_id, StringBuff) == 0) regular = StringBuff.ToString();
                if (get_fmt_fstr_DLL((int*)hFmt, rec.modulo_id, StringBuff) == 0) modulo = StringBuff.ToString();
                if (get_fmt_fstr_DLL((int*)hFmt, rec.keisan_id, StringBuff) == 0) keisan = StringBuff.ToString();

                // Twenty macro slots; a zero id or a failed fetch leaves the slot null.
                string[] macro = new string[20];
                for (j = 0; j < 20; j++)
                {
                    if(rec.macro_id[j] != 0)
                    {
                        int macrosize = get_fmt_macro_size_DLL((int*)hFmt, rec.macro_id[j]);
                        StringBuilder macrobuff = new StringBuilder("", macrosize);
                        if (get_fmt_fstr_DLL((int*)hFmt, rec.macro_id[j], macrobuff) == 0) macro[j] = macrobuff.ToString();
                    }
                }

                // With Comment_Flag, records whose dkind is 1 are skipped without advancing
                // excelrecno, so rows stay packed. DLL records 0, 1 (comment) and 2 land in Excel
                // rows 0 and 1.
                if ( Comment_Flag && (1 == rec.dkind ) ) {
                    Marshal.FreeHGlobal(frec_ptr);
                    worker.ReportProgress(i+1);
                    continue;
                }
             


                // The writer is chosen by mode; any mode text other than the two named ones uses
                // ExcelFile_Write.
                if (TemplateComboText.Equals("フォーマットエディタ互換"))
                {
                    e.ExcelFile_T4_Write(sheet,rec, excelrecno, value, range, regular, modulo, keisan,columns);
                }
                else if (TemplateComboText.Equals("拡張シート(デザイン補助)"))
                {
                    e.ExcelFile_T3_Write(sheet, rec, excelrecno, value, range);
                }
                else
                {
                    e.ExcelFile_Write(sheet,rec, excelrecno, value, range);
                }
                

                // Only records actually written can raise the shared page maximum.
                if (MaxPageNumber < rec.page)
                {
                    MaxPageNumber = rec.page;
                }

                // The field template is reread for every record, and the DLL index i, not the
                // Excel row, is passed to the replacement.
                if (TemplateComboText.Equals("フォーマットエディタ互換"))
                {
                    /*フィールドのマクロマージ用html読込*/
                    FmtMacroWrite fmtmacrowrite = new FmtMacroWrite();
                    fmtmacrowrite.TemplateHtmlFileRead(Path.Combine(Dir, FrecMacroHtmlFile));

                    sbFmtMacro.Append(fmtmacrowrite.FmtFieldMacroReplace(i, macro, rec.name));
                }
                Marshal.FreeHGlobal(frec_ptr);

                excelrecno++;
                worker.ReportProgress(i + 1);
            }

            // The HTML is written and imported only when a check sheet exists, because the macro
            // sheet is positioned after it. The import uses the path in e.args.writeExcelPath.
            if (checkSheet != null)
            {
                var htmlfile = Path.Combine(Dir, ImportHtmlFile);
                MakeHtmlFile(sbFmtMacro, htmlfile);
                CreateFmtMacroSheet(e.args.writeExcelPath, FmtMacroSheet.Name, htmlfile, checkSheet.Name);
            }
        }


      


       /// <summary>
       /// Reads the header of format hFmt and returns it. In "フォーマットエディタ互換" mode, it also fetches
       /// the header and extended macros and stores the merged HTML in MacroHtmlText for a later
       /// ReadFormatRecord call.
       /// </summary>
       public unsafe Form1.FMTHDRD ReadFormatHeader(Form1.FMTHDRD fmthd, int hFmt, Sheets sheets
                                                , Microsoft.Office.Interop.Excel._Worksheet FmtMacroSheet, BackgroundWorker worker)
        {

            int size = Marshal.SizeOf(typeof(Form1.FMTHDRD));
            // The buffer is released in the finally block, so it is freed whether marshalling or
            // macro reading throws.
            IntPtr fmthd_ptr = Marshal.AllocHGlobal(size * 2);
            try
            {
                // Macro slots of 15 entries; entries whose header id is 0 or whose fetch fails
                // stay null.
                string[] macro = new string[15];
                string[] macro_ext = new string[15];

                Marshal.StructureToPtr(fmthd, fmthd_ptr, false);
                Get_FmtHd_DLL((int*)hFmt, fmthd_ptr);
                fmthd = (Form1.FMTHDRD)Marshal.PtrToStructure(fmthd_ptr, typeof(Form1.FMTHDRD));

                
                if (TemplateComboText.Equals("フォーマットエディタ互換"))
                {
                    for (int i = 0; i < fmthd.macro.Length; i++)
                    {
                        if(fmthd.macro[i] != 0)
                        {
                            int macrosize = get_fmt_macro_size_DLL((int*)hFmt, fmthd.macro[i]);
                            StringBuilder macrobuff = new StringBuilder("", macrosize);
                            if (get_fmt_fstr_DLL((int*)hFmt, fmthd.macro[i], macrobuff) == 0) macro[i] = macrobuff.ToString();

                        }
                    }
                    for (int i = 0; i < fmthd.macro_ext.Length; i++)
                    {
                        if (fmthd.macro_ext[i] != 0)
                        {
                           
                            int macrosize = get_fmt_macro_size_DLL((int*)hFmt, fmthd.macro_ext[i]);
                            StringBuilder macrobuff = new StringBuilder("", macrosize);
                            if (get_fmt_fstr_DLL((int*)hFmt, fmthd.macro_ext[i], macrobuff) == 0) macro_ext[i] = macrobuff.ToString();

                        }
                    }

                    /*ヘッダーマクロのmergeフィールド置き換え*/
                    FmtMacroWrite fmt = new FmtMacroWrite();

                    string Dir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    fmt.TemplateHtmlFileRead(Path.Combine(Dir, FmtMacroHtmlFile));
                    // The replaced template is kept on the instance rather than returned, which
                    // ties this call to ReadFormatRecord on the same object.
                    MacroHtmlText = fmt.FmtHdMacroReplace(macro, macro_ext);
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
            finally
            {
                Marshal.FreeHGlobal(fmthd_ptr);
            }

            // The incoming fmthd only initialises the buffer; the returned value is what the DLL
            // wrote.
            return fmthd;
        }
        
        /// <summary>
        /// Fills fmtadd through ref by looking up each value under its key name in the property
        /// sheet.
        /// </summary>
        public static void FmtPropSheetRead(Microsoft.Office.Interop.Excel._Worksheet sheet, ref Form1.FMT_ADD fmtadd)
        {
            StringBuilder StringBuff = new StringBuilder("", 256);

            fmtadd.sub_format_flag = ExcelUtil.GetExlPropReadValue( sheet,"sub_format_flag");
            fmtadd.name = ExcelUtil.GetExlPropReadString( sheet,"name_id");
            fmtadd.commnet = ExcelUtil.GetExlPropReadString( sheet,"commnet");
            fmtadd.attrnums = ExcelUtil.GetExlPropReadString( sheet, "attrnum.x");
            fmtadd.attrstrs = ExcelUtil.GetExlPropReadString( sheet, "attrstr.x");
        }


        /// <summary>
        /// Finds the row for macro id_start_zero by passing "0" and the one-based id to
        /// FindCellROWMulti and returns the text of column 4 in that row, or null when no row is
        /// positive.
        /// </summary>
        private string getSp1MacroStr(Microsoft.Office.Interop.Excel._Worksheet sheet, int id_start_zero)
        {
            int rowIndex = ExcelUtil.FindCellROWMulti(
                        sheet,
                        6, 2,
                        "0",
                        (id_start_zero + 1).ToString()
                        );

            if (rowIndex > 0)
            {
                // Text is the displayed cell string. "\n" becomes "\r\n", then "\r\r" becomes
                // "\r", so "a\nb" gives "a\r\nb" and "a\r\nb" first becomes "a\r\r\nb" and then
                // "a\r\nb" again.
                return Convert.ToString(sheet.Cells[rowIndex, 4].Text)
                    .Replace("\n", "\r\n")
                     .Replace("\r\r", "\r")
                    ;
            }
            return null;
        }

        

        /// <summary>
        /// Fills macro_0 through macro_31, 32 entries, from the macro sheet, reporting progress
        /// after about each third.
        /// </summary>
        public void Sp1MacroSheetRead(Microsoft.Office.Interop.Excel._Worksheet sheet,ref Form1.SP1_HD_WT sp1hd, BackgroundWorker worker)
        {
            sp1hd.macro_0 = getSp1MacroStr(sheet, 0);
            sp1hd.macro_1 = getSp1MacroStr(sheet, 1);
            sp1hd.macro_2 = getSp1MacroStr(sheet, 2);
            sp1hd.macro_3 = getSp1MacroStr(sheet, 3);
            sp1hd.macro_4 = getSp1MacroStr(sheet, 4);
            sp1hd.macro_5 = getSp1MacroStr(sheet, 5);
            sp1hd.macro_6 = getSp1MacroStr(sheet, 6);
            sp1hd.macro_7 = getSp1MacroStr(sheet, 7);
            sp1hd.macro_8 = getSp1MacroStr(sheet, 8);
            sp1hd.macro_9 = getSp1MacroStr(sheet, 9);
            sp1hd.macro_10 = getSp1MacroStr(sheet, 10);
            worker.ReportProgress(30);

            sp1hd.macro_11 = getSp1MacroStr(sheet, 11);
            sp1hd.macro_12 = getSp1MacroStr(sheet, 12);
            sp1hd.macro_13 = getSp1MacroStr(sheet, 13);
            sp1hd.macro_14 = getSp1MacroStr(sheet, 14);
            sp1hd.macro_15 = getSp1MacroStr(sheet, 15);
            sp1hd.macro_16 = getSp1MacroStr(sheet, 16);
            sp1hd.macro_17 = getSp1MacroStr(sheet, 17);
            sp1hd.macro_18 = getSp1MacroStr(sheet, 18);
            sp1hd.macro_19 = getSp1MacroStr(sheet, 19);
            sp1hd.macro_20 = getSp1MacroStr(sheet, 20);
            worker.ReportProgress(60);

            sp1hd.macro_21 = getSp1MacroStr(sheet, 21);
            sp1hd.macro_22 = getSp1MacroStr(sheet, 22);
            sp1hd.macro_23 = getSp1MacroStr(sheet, 23);
            sp1hd.macro_24 = getSp1MacroStr(sheet, 24);
            sp1hd.macro_25 = getSp1MacroStr(sheet, 25);
            sp1hd.macro_26 = getSp1MacroStr(sheet, 26);
            sp1hd.macro_27 = getSp1MacroStr(sheet, 27);
            sp1hd.macro_28 = getSp1MacroStr(sheet, 28);
            sp1hd.macro_29 = getSp1MacroStr(sheet, 29);
            sp1hd.macro_30 = getSp1MacroStr(sheet, 30);
            worker.ReportProgress(90);

            sp1hd.macro_31 = getSp1MacroStr(sheet, 31);
            worker.ReportProgress(100);

        }
        

        /// <summary>
        /// Rebuilds the sp1 file from the workbook: header and macros from the sp1 sheets, one
        /// format per ".表形式" sheet, saved to Sp1Name.
        /// </summary>
        public void WriteSp1(ExcelControl excelcontrol,  string excelPath, String Sp1Name, Microsoft.Office.Interop.Excel._Workbook book, ExcelSheetOpe u, BackgroundWorker worker)
        {
            try
            {
                int fileCount = 0;
                Form1.FREC_ADD_EX frec_add_ex = new Form1.FREC_ADD_EX();
                Sheets sheets = book.Worksheets;
                Form1.SP1_HD_WT sp1hd = new Form1.SP1_HD_WT();

                var inputSheetPath = new List<string>();
                var outputFilePath = new List<string>();
              
                /*---sp1.プロパティシート読込---*/
                worker.ReportProgress(0, "Sp1プロパティ読込");
                worker.ReportProgress(0, 100);

                // sp1hd is filled in two passes through ref, first from the property sheet and
                // then from the macro sheet.
                Sp1Info.Sp1HDSheetRead(ExcelUtil.FindSheet(book, "sp1.プロパティ"), ref sp1hd, worker);
                worker.ReportProgress(0, "Sp1マクロ読込");
                Sp1MacroSheetRead(ExcelUtil.FindSheet(book, "sp1.マクロ"), ref sp1hd, worker);

                worker.ReportProgress(0, "エクセルファイル読込");

                // Collects the names of sheets ending in ".表形式"; these are sheet names used with
                // FindSheet and Substring below.
                ExcelUtil.FindSheetEndsWith( book, ".表形式",inputSheetPath);

                // The format size limits come from the sp1 header read above.
                excelcontrol.args.FormatSize_X = sp1hd.MaxColum;
                excelcontrol.args.FormatSize_Y = sp1hd.MaxRow;

                //書出し用ディレクトリ指定
                excelcontrol.args.OutputFolder = Path.GetDirectoryName(Sp1Name); ;

                foreach (var inputSheet in inputSheetPath)
                {
                    fileCount++;
                    /*Excelシート作成*/
                    worker.ReportProgress(0,  inputSheet + "処理中");

                    // Stripping the suffix gives the related names; "A.表形式" yields "A.fmt",
                    // "A.マクロ" and "A.プロパティ".
                    var outputFormatName = inputSheet.Substring(0, (inputSheet.Length - ".表形式".Length) ) + ".fmt";
                    var inputFormatMacro = inputSheet.Substring(0, (inputSheet.Length - ".表形式".Length) ) + ".マクロ";
                    var inputFormatProp = inputSheet.Substring(0, (inputSheet.Length - ".表形式".Length)) + ".プロパティ";


                    Microsoft.Office.Interop.Excel._Worksheet excelsheet = ExcelUtil.FindSheet(book, inputSheet);
                    Microsoft.Office.Interop.Excel._Worksheet macrosheet = ExcelUtil.FindSheet(book, inputFormatMacro);
                    Microsoft.Office.Interop.Excel._Worksheet propsheet = ExcelUtil.FindSheet(book, inputFormatProp);
                    worker.ReportProgress(30);
                    var reccount = excelcontrol.ExcelFile_T4_ReadCount(excelsheet);
                    var xlsColumnIndex = XlsFormats.GetXlsColumnsT4( excelcontrol.ExcelFile_T4_GetHeader(excelsheet));
                    worker.ReportProgress(50);
                    

                    // If a sheet has more records than FMT_MAXCOLUMN, the workbook is closed and
                    // the method returns without raising and without building the sp1.
                    if (reccount > FMTProperty.FMT_MAXCOLUMN ) {
                        book.Close(Type.Missing, Type.Missing, Type.Missing);
                        return ;
                    }

                    worker.ReportProgress(70);
                    // Records are read from the table, macro and property sheets together, and
                    // errors are then written back into the table sheet next to each row.
                    excelcontrol.ExcelFile_T4_Read(excelsheet,macrosheet,propsheet,frec_add_ex,xlsColumnIndex);
                    excelcontrol.ExcelFile_T4_WriteError(excelsheet, xlsColumnIndex, new FmtErrorLog(Path.Combine( excelcontrol.args.OutputFolder, outputFormatName  ) ));

                    // Only the file name is stored; the output folder is combined with it again
                    // when formats are appended and deleted.
                    outputFilePath.Add(outputFormatName);
                    worker.ReportProgress(90);

                }
                worker.ReportProgress(100);

                // Formats are appended in sheet order before saving, and the Sp1Info object is
                // disposed before the intermediate files are removed.
                var sp1Info = new Sp1Info(Sp1Name, excelPath);
                sp1Info.setSp1Hdr(sp1hd);
                foreach (var outputFile in outputFilePath)
                {
                    var outpath = Path.Combine(excelcontrol.args.OutputFolder, outputFile);
                    sp1Info.AppendFormat(outpath);
                }
                sp1Info.saveAs(Sp1Name);
                sp1Info.Dispose();

                // The per-format .fmt files are deleted after saving, each one only if it exists.
                foreach(var outputFile in outputFilePath)
                {
                    /*フォーマットファイル削除*/
                    if (File.Exists(Path.Combine(excelcontrol.args.OutputFolder,outputFile)))
                    {
                        File.Delete(Path.Combine(excelcontrol.args.OutputFolder, outputFile));
                    }
                }


            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

            return;

        }        

    }
}
