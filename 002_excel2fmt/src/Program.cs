/*
 * Merges several format files named on the command line into one saved format file through a
 * native library, or opens the main form when there are no arguments. CombineFMT creates an empty
 * output format, loads each input from args[1] onward and hands each handle to CombineFMTSub,
 * which reads that input's header and records and adds each record to the output with its page and
 * input-order numbers shifted past those already combined. The static fields hold running totals
 * and maxima across these calls; they supply the offsets for the next file and the sizes for the
 * final save. The inputs' error logs are merged along the way and written after the output has
 * been saved.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace excel2fmt
{
    static class Program
    {
        /// <summary>
        /// Native format-library entry points; integer handles returned by the create and load
        /// calls are passed back through the int* parameters.
        /// </summary>
        [DllImport("ComDll.dll")]
        public static extern int FmtCreate_DLL();

        [DllImport("ComDll.dll")]
        unsafe public static extern int FRECD_AddRec_Ex_DLL(int* lngFmt, IntPtr typFRAD_EX_Ptr, int* lngIMTP);

        [DllImport("ComDll.dll")]
        unsafe public static extern int FmtSave_Ex_log_DLL(int* lngFmt, string pFile_NM, IntPtr fa, string pLog_NM);

        [DllImport("ComDll.dll")]
        public static extern int FmtLoad_DLL(string pFileName);

        [DllImport("ComDll.dll")]
        unsafe public static extern int Get_FmtHd_DLL(int* lngFmt, IntPtr fmthd_ptr);

        [DllImport("ComDll.dll")]
        unsafe public static extern int Get_FmtRec_DLL(int* lngFmt, int count, IntPtr frec_ptr);

        [DllImport("ComDll.dll")]
        unsafe public static extern int get_fmt_fstr_DLL(int* lngFmt, int id, System.Text.StringBuilder sVal);

        [DllImport("Com_Dll.dll")]
        public static extern int FmtFree_DLL(long lngFmt);

        /// <summary>
        /// Running values shared by CombineFMT and CombineFMTSub: total record count, largest
        /// column and line, and highest input-order and page numbers written so far. They start at
        /// zero and are never reset, so they cover one combine run per process.
        /// </summary>
        static int maxRec;
        static int maxColumn;
        static int maxLine;
        static int maxSeq;
        static int maxPage;
        
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any argument switches to batch mode: args[0] is the output file and the remaining
            // arguments are the input files; no form is shown in this mode.
            if (args.Length > 0)
            {
                CombineFMT(args);
            }
            else
            {
                Application.Run(new Form1());
            }
        }
        /// <summary>
        /// Copies every record of the loaded format hReadFMT into hWriteFMT, adding pageBase to
        /// each page number and seqBase to each nonzero input-order number, and returns the highest
        /// page seen so far. It returns -1 only when reading the header throws.
        /// </summary>
        static unsafe Int32 CombineFMTSub( int hWriteFMT, Int32 hReadFMT, Int32 pageBase, Int32 seqBase )
        {
            Form1.FMTHDRD fmthd = new Form1.FMTHDRD();

            Form1.FREC_ADD_EX add_ex = new Form1.FREC_ADD_EX();

            Form1.FRECD inp_rec = new Form1.FRECD();

            Int32 ret = 0;
            Int32 rec_cnt;

            try
            {
                // The header travels through unmanaged memory: allocate, copy the empty structure
                // in, let the native call fill it, then copy it back out. The buffer is twice the
                // structure's marshalled size.
                IntPtr fmthd_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                    System.Runtime.InteropServices.Marshal.SizeOf(typeof(Form1.FMTHDRD)) * 2);
                System.Runtime.InteropServices.Marshal.StructureToPtr(fmthd, fmthd_ptr, false);

                ret = Get_FmtHd_DLL((int*)hReadFMT, fmthd_ptr);

                fmthd = (Form1.FMTHDRD)System.Runtime.InteropServices.Marshal.PtrToStructure(fmthd_ptr, typeof(Form1.FMTHDRD));
                // rec_cnt bounds the record loop below, and adding it to maxRec keeps the total
                // record count that CombineFMT passes when merging the next file's error log.
                rec_cnt = fmthd.rec_cnt;
                maxRec += rec_cnt;
                if (maxColumn < fmthd.max_col)
                {
                    maxColumn = fmthd.max_col;
                }
                if (maxLine < fmthd.max_line)
                {
                    maxLine = fmthd.max_line;
                }

                System.Runtime.InteropServices.Marshal.FreeHGlobal(fmthd_ptr);
            }
            catch (Exception ex)
            {
                String sErrMsg = ex.ToString();

                MessageBox.Show("エラーが発生しました。\n\nエラー：" + sErrMsg,
                    Application.ProductName,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return -1;
            }

            // One 256-character buffer is reused for every string lookup, so each result is copied
            // out with ToString right after a successful call.
            System.Text.StringBuilder sStr = new System.Text.StringBuilder("", 256);

            // Each record is read by index into unmanaged memory, and its string ids are resolved
            // to text before the record is rebuilt as an add structure.
            for (Int32 i = 0; i < rec_cnt; i++)
            {

                Int32 cnt = 0;

                IntPtr frec_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Form1.FRECD)));
                System.Runtime.InteropServices.Marshal.StructureToPtr(inp_rec, frec_ptr, false);
                Get_FmtRec_DLL((int*)hReadFMT, i, frec_ptr);

                inp_rec = (Form1.FRECD)System.Runtime.InteropServices.Marshal.PtrToStructure(frec_ptr, typeof(Form1.FRECD));
                inp_rec.id = (short)i;

                // A string id whose lookup returns nonzero leaves the matching field as an empty
                // string rather than the buffer's previous contents.
                String str_ed = "";
                //入力値
                if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.value_id, sStr) == 0)
                {
                    str_ed = sStr.ToString();
                }

                String str_fa = "";
                //範囲チェックマスク
                if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.range_id, sStr) == 0)
                {
                    str_fa = sStr.ToString();
                }

                String str_hd = "";
                //モジュラスチェック
                if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.modulo_id, sStr) == 0)
                {
                    str_hd = sStr.ToString();
                }

                String str_id = "";
                //計算式
                if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.keisan_id, sStr) == 0)
                {
                    str_id = sStr.ToString();
                }

                // All fifteen event strings are cleared first because add_ex is reused across
                // records; without this, a record with no macro would inherit the previous
                // record's events.
                String blank = "";
                add_ex.sEvent_01 = blank;
                add_ex.sEvent_02 = blank;
                add_ex.sEvent_03 = blank;
                add_ex.sEvent_04 = blank;
                add_ex.sEvent_05 = blank;
                add_ex.sEvent_06 = blank;
                add_ex.sEvent_07 = blank;
                add_ex.sEvent_08 = blank;
                add_ex.sEvent_09 = blank;
                add_ex.sEvent_10 = blank;
                add_ex.sEvent_11 = blank;
                add_ex.sEvent_12 = blank;
                add_ex.sEvent_13 = blank;
                add_ex.sEvent_14 = blank;
                add_ex.sEvent_15 = blank;
                // Macro slot k fills event k+1, and only ids greater than zero are looked up.
                if (inp_rec.macro_id[0] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[0], sStr) == 0)
                    {
                        add_ex.sEvent_01 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[1] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[1], sStr) == 0)
                    {
                        add_ex.sEvent_02 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[2] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[2], sStr) == 0)
                    {
                        add_ex.sEvent_03 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[3] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[3], sStr) == 0)
                    {
                        add_ex.sEvent_04 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[4] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[4], sStr) == 0)
                    {
                        add_ex.sEvent_05 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[5] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[5], sStr) == 0)
                    {
                        add_ex.sEvent_06 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[6] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[6], sStr) == 0)
                    {
                        add_ex.sEvent_07 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[7] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[7], sStr) == 0)
                    {
                        add_ex.sEvent_08 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[8] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[8], sStr) == 0)
                    {
                        add_ex.sEvent_09 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[9] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[9], sStr) == 0)
                    {
                        add_ex.sEvent_10 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[10] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[10], sStr) == 0)
                    {
                        add_ex.sEvent_11 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[11] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[11], sStr) == 0)
                    {
                        add_ex.sEvent_12 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[12] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[12], sStr) == 0)
                    {
                        add_ex.sEvent_13 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[13] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[13], sStr) == 0)
                    {
                        add_ex.sEvent_14 = sStr.ToString();
                    }
                }
                if (inp_rec.macro_id[14] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, inp_rec.macro_id[14], sStr) == 0)
                    {
                        add_ex.sEvent_15 = sStr.ToString();
                    }
                }

                // Pages are offset by the highest page from earlier files: if the first file ends
                // on page 2, page 1 of the second file becomes page 3. The sum is cast to byte, so
                // any total above 255 wraps around.
                add_ex.Page_No = (byte)(inp_rec.page + pageBase);

                add_ex.FPos_X = inp_rec.column;
                add_ex.FPos_Y = inp_rec.line;
                add_ex.FLen = inp_rec.len;

                add_ex.sFName = inp_rec.name;
                // Zero input order stays zero and is not offset; for a positive value, seqBase 5
                // turns order 1 into 6.
                if (inp_rec.seq > 0)
                {
                    add_ex.Hiki_Jun = inp_rec.seq + seqBase;
                }
                else
                {
                    add_ex.Hiki_Jun = 0;
                }
                add_ex.sShoki = str_ed;

                add_ex.img_x = inp_rec.img_x;
                add_ex.img_y = inp_rec.img_y;
                add_ex.img_point_x1 = inp_rec.img_point_x1;
                add_ex.img_point_y1 = inp_rec.img_point_y1;
                add_ex.img_point_x2 = inp_rec.img_point_x2;
                add_ex.img_point_y2 = inp_rec.img_point_y2;
                add_ex.img_rate = inp_rec.img_rate;
                add_ex.img_angle = inp_rec.img_angle;
                add_ex.InputSeq = inp_rec.input_seq;
                add_ex.attr_1 = inp_rec.attr[0];
                add_ex.attr_2 = inp_rec.attr[1];
                add_ex.attr_3 = inp_rec.attr[2];
                add_ex.attr_4 = inp_rec.attr[3];
                add_ex.sign = inp_rec.sign;
                add_ex.point = inp_rec.point;
                add_ex.veri = inp_rec.veri;
                add_ex.pad = inp_rec.pad;
                add_ex.dkind = inp_rec.dkind;
                add_ex.tab = inp_rec.tab;
                add_ex.jmp = inp_rec.jmp;
                add_ex.bound = inp_rec.bound;
                add_ex.dup = inp_rec.dup;
                add_ex.modulo = inp_rec.modulo;
                add_ex.modulo_str = str_hd;
                add_ex.range_check = inp_rec.range_check;
                add_ex.range_str = str_fa;
                add_ex.keisan_mode = inp_rec.keisan_mode;
                add_ex.keisan_str = str_id;

                // The maxima are taken from the offset values, so when CombineFMT passes them back
                // in as pageBase and seqBase, the next file is placed after everything already
                // written.
                if (maxPage < add_ex.Page_No)
                {
                    maxPage = add_ex.Page_No;
                }
                if (maxSeq < add_ex.Hiki_Jun)
                {
                    maxSeq = add_ex.Hiki_Jun;
                }

                // The rebuilt record is marshalled into its own buffer for the add call; that
                // buffer and the read buffer are both freed before the next iteration.
                IntPtr add_ex_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Form1.FREC_ADD_EX)));
                System.Runtime.InteropServices.Marshal.StructureToPtr(add_ex, add_ex_ptr, false);
                FRECD_AddRec_Ex_DLL((int*)hWriteFMT, add_ex_ptr, &cnt);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(add_ex_ptr);

                System.Runtime.InteropServices.Marshal.FreeHGlobal(frec_ptr);
            }
            // maxPage is cumulative over all calls, so for later files this is the highest page of
            // the whole combined output, not of this file alone.
            return maxPage;
        }
        /// <summary>
        /// Runs the whole merge. It creates the output handle, loads and appends each input in
        /// argument order, saves to args[0] with the largest column and line counts, and then
        /// writes the merged error log.
        /// </summary>
        static unsafe void CombineFMT(string[] args)
        {
            String msg = "";
            Int32 fmt_handle;

            try
            {
                // A thrown exception is folded into the same -3 code as a native failure, so one
                // switch handles both.
                fmt_handle = FmtCreate_DLL();
            }
            catch (Exception e)
            {
                fmt_handle = -3;
                msg = e.Message;
            }

            // -3 and -2 show different error messages and end the run without saving; any other
            // value is used as the output handle.
            switch (fmt_handle)
            {
                case -3:
                    {
                        MessageBox.Show(
                            "プロテクタのチェックに失敗しました。" + "\n" +
                            "正しくセットアップされているか確認してください。" + "\n\n" + 
                            "エラー：" + msg,
                            Application.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                case -2:
                    {
                        MessageBox.Show(
                            "プロテクタのチェックに失敗しました。" + "\n" +
                            "プロテクタの有無を確認してください。",
                            Application.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                default:
                    {
                    }
                    break;
            }

            MessageBox.Show("フォーマットの結合を行います。",
            Application.ProductName,
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);

            // Accumulates the error logs of all input files.
            FmtErrorLog errLog = new FmtErrorLog(null);

            for (Int32 i = 1; i < args.Length; i++)
            {
                Int32 fmt_handle2;
                try
                {
                    // The input's log is merged before the file is loaded, offset by maxRec, which
                    // at this point is the number of records already combined from earlier inputs.
                    // For example, after a first file with 10 records the second file's log is
                    // added with 10.
                    FmtErrorLog errLogWork = new FmtErrorLog(args[i]);
                    errLog.AddErrorLog(errLogWork, maxRec);
                    // A failed load ends the whole run, including the output built so far, which
                    // is never saved.
                    fmt_handle2 = FmtLoad_DLL(args[i]);
                }
                catch (Exception e)
                {
                    fmt_handle2 = -3;
                    msg = e.Message;
                }

                switch (fmt_handle2)
                {
                    case -3:
                        {
                            MessageBox.Show(
                                "プロテクタのチェックに失敗しました。" + "\n" +
                                "正しくセットアップされているか確認してください。" + "\n\n" +
                                "エラー：" + msg,
                                Application.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                    case -1:
                        {
                            MessageBox.Show(
                                "ファイルの読み込みに失敗しました。" + "\n" +
                                "ファイルを確認してください。" + "\n" +
                                args[i],
                                Application.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                    default:
                        {
                        }
                        break;
                }

                // The current maxima become the offsets for this file, so input order decides
                // where each file's pages and input-order numbers land.
                CombineFMTSub(fmt_handle, fmt_handle2, maxPage, maxSeq);
            }

            // The saved format is sized from the largest column and line counts found in any input
            // header.
            Form1.FMT_ADD add = new Form1.FMT_ADD();
            add.MaxColum = maxColumn;
            add.maxRow = maxLine;

            String file_name = args[0];
            if( file_name.ToLower().EndsWith( ".fmt" ) == false )
            {
                file_name += ".fmt";
            }
            else
            {
                // For an output named "out.fmt", the log name becomes "out.log" by replacing the
                // last three characters.
                file_name = file_name.Substring(0, file_name.Length - 3) + "log";
            }

            IntPtr fmt_ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Form1.FMT_ADD)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(add, fmt_ptr, false);
            // Saves the combined format to args[0]; file_name is passed as the log name.
            FmtSave_Ex_log_DLL((int*)fmt_handle, args[0], fmt_ptr, file_name);
            // Reads the log of the file just saved; the merged input log is written to args[0]
            // only when that log's first id is 0.
            FmtErrorLog errLogchk = new FmtErrorLog(args[0]);
            if (errLogchk.GetID(0) == 0)
            {
                errLog.WriteLog(args[0]);
            }
            else
            {
                Int32 tmp = errLog.GetID(0);
            }

            MessageBox.Show(
                "フォーマットの結合が終わりました。" + "\n\n" +
                args[0],
                Application.ProductName,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
}
