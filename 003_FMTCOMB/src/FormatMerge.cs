/*
 * A Windows Forms tool that merges between two and ten format (.fmt) files into one new format
 * file through native calls into ComDll.dll. The user builds an ordered list of source files by
 * browsing or dropping them, reorders or sorts it, picks an output path, and can set right and
 * down increments, either typed in or read from a sample image's size. The Run button checks these
 * inputs and calls CombineFMT. CombineFMT creates an empty format and makes two passes over the
 * list: ReadFMTSub notes every TIFF image item, then CombineFMTSub copies records into the new
 * format with pages, input order and image positions shifted per file. The running maxima live in
 * static fields, which are reset at the start of each merge, so the read pass must finish before
 * the combine pass begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FMTCOMB
{
    public partial class FormatMerge : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the handle of a new, empty format. CombineFMT treats -2 and -3 as failures and
        /// uses any other value as the handle that the records are added to and that is then saved.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static extern int FmtCreate_DLL();

        [DllImport(@"ComDll.dll")]
        public static unsafe extern int FRECD_AddRec_Ex_DLL(int* lngFmt, IntPtr typFRAD_EX_Ptr, int* lngIMTP);

        /// <summary>
        /// CombineFMTSub uses this variant to append one field record to the format being written.
        /// The second argument points to an unmanaged copy of a FREC_ADD_EX, and the third receives
        /// a status that the caller does not read.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static unsafe extern int FRECD_AddRec_Test_Ex_DLL(int* lngFmt, IntPtr typFRAD_EX_Ptr, int* lngIMTP);

        /// <summary>
        /// Writes the built format to pFile_NM and takes the header extras from a marshalled
        /// FMT_ADD. CombineFMT treats a return value of -1 as a write failure.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static unsafe extern int FmtSave_Ex_log_DLL(int* lngFmt, string pFile_NM, IntPtr fa, string pLog_NM);

        /// <summary>
        /// Opens an existing format file and returns its handle. CombineFMT reports -1 as a read
        /// failure.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static extern int FmtLoad_DLL(string pFileName);

        /// <summary>
        /// Handles are passed around as plain ints and cast to int* only to match these signatures,
        /// so the managed side never dereferences them.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static unsafe extern int Get_FmtHd_DLL(int* lngFmt, IntPtr fmthd_ptr);

        /// <summary>
        /// Fills the buffer with the record at the given zero-based index of the loaded format.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static unsafe extern int Get_FmtRec_DLL(int* lngFmt, int count, IntPtr frec_ptr);

        /// <summary>
        /// Copies the string record with the given id into sVal. The callers use the text only when
        /// the call returns 0, and keep an empty string otherwise.
        /// </summary>
        [DllImport(@"ComDll.dll")]
        public static unsafe extern int get_fmt_fstr_DLL(int* lngFmt, int id, StringBuilder sVal);

        [DllImport ("Com_Dll.dll")]
        public static extern int FmtFree_DLL(long lngFmt);


        /// <summary>
        /// The maxima are static and are shared by ReadFMTSub, CombineFMTSub and CombineFMT across
        /// one merge. maxRec adds up rec_cnt from every header read, and maxColumn and maxLine end
        /// up as the largest values in any header and are written into the saved header.
        /// </summary>
        private static int maxRec = 0;
        private static int maxColumn = 0;
        private static int maxLine = 0;

        /// <summary>
        /// These are running maxima of the page numbers and input-order numbers already written.
        /// CombineFMT passes them as the base offsets for the next file, so each file's pages and
        /// order numbers continue after the previous one's.
        /// </summary>
        private static int maxSeq = 0;
        private static int maxPage = 0; 
        /// <summary>
        /// These are the per-file image offsets set by RunButton_Click, and they stay 0 when their
        /// checkbox is off. CombineFMTSub multiplies them by the file's zero-based index.
        /// </summary>
        private static int stepWidth = 0;
        private static int stepHeight = 0;

        /// <summary>
        /// Maps a key of the form "fileIndex/recordIndex" to the name of each TIFF image item found
        /// by ReadFMTSub. tiffLastKey holds the last such key seen across all files; CombineFMTSub
        /// drops every TIFF item except that one.
        /// </summary>
        private static Hashtable tiffTable = new Hashtable();
        private static string tiffLastKey = "";

        /// <summary>
        /// These are values of the input condition field (dkind) of a record. In this code only
        /// TIFF_NAME and TIFF_NAME2 are compared, in ReadFMTSub, to find the image items.
        /// </summary>
        private const byte ITEM = 0x00;
        private const byte COMMENT = 0x01;
        private const byte FILLER = 0x02;		// Ｆ番号番号項目
        private const byte FIX_VALUE = 0x03;		// 固定値項目
        private const byte REC_NO = 0x04;		// レコード番号項目
        private const byte MULTI_P = 0x05;	
        private const byte NO_PUT =	0x06;   	// マクロ印刷なし項目
        private const byte TIFF_NAME = 0x07;	// TIFF画像データ項目
        private const byte FMT_NAME = 0x08;	    // フォーマット名項目
        private const byte KUBUN = 0x09;
        private const byte SDATE = 0x0A;

        /* 簡易フォーマット作成時に使用するコード	*/
        private const byte TIFF_NAME2 = 0x0B;	    // TIFF画像データ項目
        private const byte FMT_NAMEKB = 0x0C;

        /* ＴＯＭ入力項目	*/
        private const byte TOM_EN = 0x0D;		// TOM 英字入力項目	
        private const byte TOM_VN = 0x0E;		// TOM 数字入力項目


        /// <summary>
        /// The designer leaves both increment text boxes disabled. Assigning true to a checkbox in
        /// FormatMerge_SetAll fires its CheckedChanged handler, which enables the matching box.
        /// </summary>
        public FormatMerge()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();

            this.AllowDrop = true;
            FmtLoadList.AllowDrop = true;

            // Saved settings are loaded before the form is shown, and CloseButton_Click writes
            // them back.
            Property property = new Property();

            //設定ファイルから設定値の取得
            property.ReadPropertyFromFile();

            //画面設定
            FormatMerge_SetAll(property);
        }

        /// <summary>
        /// 画面設定
        /// </summary>
        /// <param name="work"></param>
        private void FormatMerge_SetAll(Property work)
        {

            // Only the value 1 counts as enabled, so any other stored number leaves the checkbox
            // cleared.
            if (work.enableWidth == 1)
            {
                this.chkWidth.Checked = true;
            }
            else
            {
                this.chkWidth.Checked = false;
            }
            if (work.enableHeight == 1)
            {
                this.chkHeight.Checked = true;
            }
            else
            {
                this.chkHeight.Checked = false;
            }
            // The increments are shown even when their checkbox is off, so they are remembered for
            // the next time it is turned on.
            this.txtValueWidth.Text = work.valueWidth.ToString();
            this.txtValueHeight.Text = work.valueHeight.ToString();
            this.textBoxMergedFmtPath.Text = work.outputFolder;
            // Puts the caret at the end so the file name part of a long path stays in view.
            this.textBoxMergedFmtPath.SelectionStart = textBoxMergedFmtPath.Text.Length;
        }

        /// <summary>
        /// Reads the form back into a new Property and returns null if anything throws. Example: an
        /// empty or non-numeric increment box makes int.Parse throw, so RunButton_Click refuses to
        /// run and CloseButton_Click skips saving, even when that box is disabled.
        /// </summary>
        private Property FormatMerge_GetAll()
        {

            Property property = new Property();

            try
            {
                if (this.chkWidth.Checked)
                {
                    property.enableWidth = 1;
                }
                else
                {
                    property.enableWidth = 0;
                }

                if (this.chkHeight.Checked)
                {
                    property.enableHeight = 1;
                }
                else
                {
                    property.enableHeight = 0;
                }

                // int.Parse also accepts negative values, which would move the images left or up.
                property.valueWidth = int.Parse(this.txtValueWidth.Text);

                property.valueHeight = int.Parse(this.txtValueHeight.Text);

                // An existing directory is stored as it is. Anything else, whether an existing
                // file or a path not yet created, is stored as its parent directory, so
                // "D:\out\a.fmt" is saved as "D:\out".
                if (Directory.Exists(this.textBoxMergedFmtPath.Text))
                {
                    property.outputFolder = this.textBoxMergedFmtPath.Text;
                }
                else if (File.Exists(this.textBoxMergedFmtPath.Text))
                {
                    property.outputFolder = Path.GetDirectoryName(this.textBoxMergedFmtPath.Text);
                }
                else
                {
                    property.outputFolder = Path.GetDirectoryName(this.textBoxMergedFmtPath.Text);
                }
            }
            catch
            {
                // GetDirectoryName throws on a malformed path, which also lands here.
                return null;
            }

            return property;

        }

        /// <summary>
        /// 出力ディレクト設定
        /// </summary>
        private void FormatMerge_SetOutput()
        {
            // Suggests an output name: the nearest existing folder of the current output text,
            // joined with a name taken from the first listed file.
            string folder = this.textBoxMergedFmtPath.Text;
            // GetDirectoryName gives null above a root
            while (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                folder = Path.GetDirectoryName(folder);
            }
            // The path is left alone when no existing folder is found or the list is empty.
            if (!string.IsNullOrEmpty(folder) && this.FmtLoadList.Items.Count > 0)
            {
                try
                {
                    string fmtName = this.FmtLoadList.Items[0].ToString();
                    fmtName = Path.GetFileNameWithoutExtension(fmtName);
                    // Only the part of the name before the first underscore is kept. Example: a
                    // first item "D:\fmt\order_01.fmt" with an output folder of "D:\out" gives
                    // "D:\out\order.fmt", and a name with no underscore is used whole.
                    string[] nameParts = fmtName.Split(new char[]
                    {
                        '_'
                    });
                    this.textBoxMergedFmtPath.Text = Path.Combine(folder, nameParts[0] + ".fmt");
                    this.textBoxMergedFmtPath.SelectionStart = this.textBoxMergedFmtPath.Text.Length;
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Copies every record of one loaded format (hReadFMT) into the format being built
        /// (hWriteFMT). Pages are offset by pageBase, input order by seqBase, and image positions
        /// by count steps, where count is the zero-based position of the file in the list. It also
        /// raises the shared maxima and returns the new maxPage, or -1 when the header cannot be
        /// read.
        /// </summary>
        static unsafe int CombineFMTSub(int hWriteFMT, int hReadFMT, int pageBase, int seqBase, int count)
        {
            int rec_cnt = 0;

            FRECD recd = new FRECD();
            FMTHDRD work = new FMTHDRD();
            FREC_ADD_EX frecd_ex = new FREC_ADD_EX();
            try
            {
                // The header buffer is allocated at twice the marshalled size of FMTHDRD, and a
                // default header is written into it before the native call fills it.
                IntPtr pHeader = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FMTHDRD)) * 2);
                Marshal.StructureToPtr(work, pHeader, false);
                Get_FmtHd_DLL((int*)hReadFMT, pHeader);
                work = (FMTHDRD)Marshal.PtrToStructure(pHeader, typeof(FMTHDRD));
                // rec_cnt sets how many records the loop below asks for, and a count of 0 or less
                // copies nothing.
                rec_cnt = work.rec_cnt;
                maxRec += rec_cnt;
                if (maxColumn < work.max_col)
                {
                    maxColumn = work.max_col;
                }
                if (maxLine < work.max_line)
                {
                    maxLine = work.max_line;
                }

                Marshal.FreeHGlobal(pHeader);
            }
            catch (Exception e)
            {
                string msg = e.ToString();
                MessageBox.Show("エラーが発生しました。" + "\n\n" + "エラー：" + msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            // One large buffer is reused for every string lookup, and each successful call
            // overwrites its contents.
            StringBuilder sVal = new StringBuilder("", 1000000);
            for (int i = 0; i < rec_cnt; i++)
            {
                int ret = 0;
                // A fresh unmanaged buffer is allocated for each record, and both it and the write
                // buffer are freed at the end of the iteration.
                IntPtr pRecord = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FRECD)));
                Marshal.StructureToPtr(recd, pRecord, false);
                Get_FmtRec_DLL((int*)hReadFMT, i, pRecord);
                recd = (FRECD)Marshal.PtrToStructure(pRecord, typeof(FRECD));
                recd.id = (short)i;

                // The key is built exactly as ReadFMTSub builds it, so both passes must number
                // files and records the same way.
                string key = count.ToString() + "/" + i.ToString();
                // Drops every TIFF item but the last one found across all files. Example: if files
                // 0 and 1 both have an image item at index 3, the keys are "0/3" and "1/3" and
                // tiffLastKey is "1/3". Record 3 of file 0 is skipped and record 3 of file 1 is
                // kept, so the merged format has a single image item.
                if (tiffTable.ContainsKey(key) && !key.Equals(tiffLastKey))
                {
                    Marshal.FreeHGlobal(pRecord);
                    continue;
                }
                string shokiStr = "";
                string rangeStr = "";
                string moduloStr = "";
                string keisanStr = "";
                // The four lookups share sVal, so each result is copied out with ToString before
                // the next call overwrites it.
                if (get_fmt_fstr_DLL((int*)hReadFMT, recd.value_id, sVal) == 0)
                {		// 初期値
                    shokiStr = sVal.ToString();
                }
                if (get_fmt_fstr_DLL((int*)hReadFMT, recd.range_id, sVal) == 0)
                {	//ﾚﾝｼﾞﾁｪｯｸ
                    rangeStr = sVal.ToString();
                }
                if (get_fmt_fstr_DLL((int*)hReadFMT, recd.modulo_id, sVal) == 0)
                {	// ﾓｼﾞｭﾛ
                    moduloStr = sVal.ToString();
                }
                if (get_fmt_fstr_DLL((int*)hReadFMT, recd.keisan_id, sVal) == 0)
                {	// 計算
                    keisanStr = sVal.ToString();
                }



                // 拡張ﾏｸﾛ
                // 20041220
                frecd_ex.sEvent_01 = "";
                frecd_ex.sEvent_02 = "";
                frecd_ex.sEvent_03 = "";
                frecd_ex.sEvent_04 = "";
                frecd_ex.sEvent_05 = "";
                frecd_ex.sEvent_06 = "";
                frecd_ex.sEvent_07 = "";
                frecd_ex.sEvent_08 = "";
                frecd_ex.sEvent_09 = "";
                frecd_ex.sEvent_10 = "";
                frecd_ex.sEvent_11 = "";
                frecd_ex.sEvent_12 = "";
                frecd_ex.sEvent_13 = "";
                frecd_ex.sEvent_14 = "";
                frecd_ex.sEvent_15 = "";
                frecd_ex.sEvent_16 = "";
                frecd_ex.sEvent_17 = "";
                frecd_ex.sEvent_18 = "";
                frecd_ex.sEvent_19 = "";
                frecd_ex.sEvent_20 = "";

                // Only macro ids greater than 0 are looked up. The fields are cleared above for
                // every record, so a macro is never carried over from the previous record.
                if (recd.macro_id[0] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[0], sVal) == 0)
                    {	// マクロ01
                        frecd_ex.sEvent_01 = sVal.ToString();
                    }
                }
                if (recd.macro_id[1] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[1], sVal) == 0)
                    {	// マクロ02
                        frecd_ex.sEvent_02 = sVal.ToString();
                    }
                }
                if (recd.macro_id[2] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[2], sVal) == 0)
                    {	// マクロ03							
                        frecd_ex.sEvent_03 = sVal.ToString();
                    }
                }
                if (recd.macro_id[3] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[3], sVal) == 0)
                    {	// マクロ04
                        frecd_ex.sEvent_04 = sVal.ToString();
                    }
                }
                if (recd.macro_id[4] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[4], sVal) == 0)
                    {	// マクロ05
                        frecd_ex.sEvent_05 = sVal.ToString();
                    }
                }
                if (recd.macro_id[5] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[5], sVal) == 0)
                    {	// マクロ06
                        frecd_ex.sEvent_06 = sVal.ToString();
                    }
                }
                if (recd.macro_id[6] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[6], sVal) == 0)
                    {	// マクロ07
                        frecd_ex.sEvent_07 = sVal.ToString();
                    }
                }
                if (recd.macro_id[7] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[7], sVal) == 0)
                    {	// マクロ08
                        frecd_ex.sEvent_08 = sVal.ToString();
                    }
                }
                if (recd.macro_id[8] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[8], sVal) == 0)
                    {	// マクロ09
                        frecd_ex.sEvent_09 = sVal.ToString();
                    }
                }
                if (recd.macro_id[9] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[9], sVal) == 0)
                    {	// マクロ10
                        frecd_ex.sEvent_10 = sVal.ToString();
                    }
                }
                if (recd.macro_id[10] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[10], sVal) == 0)
                    {	// マクロ11
                        frecd_ex.sEvent_11 = sVal.ToString();
                    }
                }
                if (recd.macro_id[11] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[11], sVal) == 0)
                    {	// マクロ12
                        frecd_ex.sEvent_12 = sVal.ToString();
                    }
                }
                if (recd.macro_id[12] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[12], sVal) == 0)
                    {	// マクロ13
                        frecd_ex.sEvent_13 = sVal.ToString();
                    }
                }
                if (recd.macro_id[13] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[13], sVal) == 0)
                    {	// マクロ14
                        frecd_ex.sEvent_14 = sVal.ToString();
                    }
                }
                if (recd.macro_id[14] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[14], sVal) == 0)
                    {	// マクロ15
                        frecd_ex.sEvent_15 = sVal.ToString();
                    }
                }

                // macro_id has twenty entries, and entries 15 to 19 fill sEvent_16 to sEvent_20.
                if (recd.macro_id[15] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[15], sVal) == 0)
                    {	
                        frecd_ex.sEvent_16 = sVal.ToString();
                    }
                }
                if (recd.macro_id[16] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[16], sVal) == 0)
                    {	
                        frecd_ex.sEvent_17 = sVal.ToString();
                    }
                }
                if (recd.macro_id[17] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[17], sVal) == 0)
                    {	
                        frecd_ex.sEvent_18 = sVal.ToString();
                    }
                }
                if (recd.macro_id[18] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[18], sVal) == 0)
                    {	
                        frecd_ex.sEvent_19 = sVal.ToString();
                    }
                }
                if (recd.macro_id[19] > 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.macro_id[19], sVal) == 0)
                    {	
                        frecd_ex.sEvent_20 = sVal.ToString();
                    }
                }

                // Example: if the previous files reached page 2, a page 1 record here becomes page
                // 3. The cast to byte keeps only the low 8 bits, so a sum above 255 wraps around.
                frecd_ex.Page_No = (byte)(recd.page + pageBase);
                frecd_ex.FPos_X = recd.column;
                frecd_ex.FPos_Y = recd.line;
                frecd_ex.FLen = recd.len;
                frecd_ex.sFName = recd.name;
                // Fields with an input order of 0 keep 0, and the others continue after the
                // previous files. Example: with seqBase 5, an order of 1 becomes 6.
                if (recd.seq > 0)
                {
                    frecd_ex.Hiki_Jun = recd.seq + seqBase;
                }
                else
                {
                    frecd_ex.Hiki_Jun = 0;
                }
                frecd_ex.sShoki = shokiStr;
                // Shifts the image position once per earlier file. Example: with stepWidth 2100,
                // the third file in the list (count 2) has 4200 added to every img_x.
                frecd_ex.img_x = recd.img_x + stepWidth * count; //0.1mm
                frecd_ex.img_y = recd.img_y + stepHeight * count; //0.1mm
                frecd_ex.img_point_x1 = recd.img_point_x1;
                frecd_ex.img_point_y1 = recd.img_point_y1;
                frecd_ex.img_point_x2 = recd.img_point_x2;
                frecd_ex.img_point_y2 = recd.img_point_y2;
                frecd_ex.img_rate = recd.img_rate;
                frecd_ex.img_angle = recd.img_angle;
                frecd_ex.InputSeq = recd.input_seq;
                frecd_ex.attr_1 = recd.attr[0];
                frecd_ex.attr_2 = recd.attr[1];
                frecd_ex.attr_3 = recd.attr[2];
                frecd_ex.attr_4 = recd.attr[3];
                frecd_ex.sign = recd.sign;
                frecd_ex.point = recd.point;
                frecd_ex.veri = recd.veri;
                frecd_ex.pad = recd.pad;
                frecd_ex.dkind = recd.dkind;
                frecd_ex.tab = recd.tab;
                frecd_ex.jmp = recd.jmp;
                frecd_ex.bound = recd.bound;
                frecd_ex.dup = recd.dup;
                frecd_ex.modulo = recd.modulo;
                frecd_ex.modulo_str = moduloStr;
                frecd_ex.range_check = recd.range_check;
                frecd_ex.range_str = rangeStr;
                frecd_ex.keisan_mode = recd.keisan_mode;
                frecd_ex.keisan_str = keisanStr;
                frecd_ex.regular_exp_str = "";
                // A regular expression id of 0 means none, and the field stays empty.
                if (recd.regular_exp_id != 0)
                {
                    if (get_fmt_fstr_DLL((int*)hReadFMT, recd.regular_exp_id, sVal) == 0)  // 正規表現
                    {	
                        frecd_ex.regular_exp_str = sVal.ToString();
                    }
                }
                // The maxima are raised from the values after shifting, so the next call's base
                // already includes this file's offset.
                if (maxPage < frecd_ex.Page_No)
                {
                    maxPage = frecd_ex.Page_No;
                }
                if (maxSeq < frecd_ex.Hiki_Jun)
                {
                    maxSeq = frecd_ex.Hiki_Jun;
                }
                
                IntPtr iptrWriteRecd = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FREC_ADD_EX)));
                Marshal.StructureToPtr(frecd_ex, iptrWriteRecd, false);
                // The record is marshalled into unmanaged memory, and the native side reads it
                // from there during the call.
                FRECD_AddRec_Test_Ex_DLL((int*)hWriteFMT, iptrWriteRecd, (int*)&ret);

                Marshal.FreeHGlobal(iptrWriteRecd);
                Marshal.FreeHGlobal(pRecord);
            }

            // Returns the highest page number written so far across all files, not only this
            // file's.
            return maxPage;
        }

        /// <summary>
        /// The first pass of a merge. It reads every record of one loaded format and stores each
        /// TIFF image item under "count/recordIndex" in tiffTable, and updates tiffLastKey so that
        /// it ends on the last such item in list order. It also adds to maxRec and raises maxColumn
        /// and maxLine from the header.
        /// </summary>
        static unsafe int ReadFMTSub(int hReadFMT, int count)
        {
            int rec_cnt = 0;
            FRECD recd = new FRECD();
            FMTHDRD work = new FMTHDRD();
            try
            {
                IntPtr pHeader = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FMTHDRD)) * 2);
                Marshal.StructureToPtr(work, pHeader, false);
                Get_FmtHd_DLL((int*)hReadFMT, pHeader);
                work = (FMTHDRD)Marshal.PtrToStructure(pHeader, typeof(FMTHDRD));
                rec_cnt = work.rec_cnt;
                maxRec += rec_cnt;
                if (maxColumn < work.max_col)
                {
                    maxColumn = work.max_col;
                }
                if (maxLine < work.max_line)
                {
                    maxLine = work.max_line;
                }

                Marshal.FreeHGlobal(pHeader);
            }
            catch (Exception e)
            {
                string msg = e.ToString();
                MessageBox.Show("エラーが発生しました。" + "\n\n" + "エラー：" + msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            StringBuilder sVal = new StringBuilder("", 1000000);
            for (int i = 0; i < rec_cnt; i++)
            {
                IntPtr pRecord = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FRECD)));
                Marshal.StructureToPtr(recd, pRecord, false);
                Get_FmtRec_DLL((int*)hReadFMT, i, pRecord);
                recd = (FRECD)Marshal.PtrToStructure(pRecord, typeof(FRECD));
                recd.id = (short)i;
                // Both TIFF item codes count as image items.
                if (recd.dkind == TIFF_NAME || recd.dkind == TIFF_NAME2)
                {
                    tiffLastKey = count.ToString() + "/" + i.ToString();
                    tiffTable[tiffLastKey] = recd.name;
                }
                Marshal.FreeHGlobal(pRecord);
            }
            return maxPage;
        }

        /// <summary>
        /// Runs a whole merge. args[0] is the output path and args[1..] are the source files in
        /// list order. It creates the new format, runs ReadFMTSub over every file and then
        /// CombineFMTSub over every file, and saves the result with a log file. Each failure shows
        /// a message box and returns early, and nothing is saved in that case.
        /// </summary>
        static unsafe void CombineFMT(string[] args)
        {
            string comment = "";
            int temp;

            // FMTファイルの作成
            try
            {
                // An exception from the native call, such as the DLL failing to load, is turned
                // into -3 so that it gets the setup message together with its text. A return of -2
                // gets the missing-protector message, and any other value is used as the handle of
                // the new format.
                temp = FmtCreate_DLL();
            }
            catch (Exception ex)
            {
                temp = -3;
                comment = ex.Message;
            }
            if (temp == -3)
            {
                MessageBox.Show("プロテクタのチェックに失敗しました。" + "\n" + "正しくセットアップされているか確認してください。" + "\n\n" + "エラー：" + comment, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (temp == -2)
            { // ドングルなし
                MessageBox.Show("プロテクタのチェックに失敗しました。" + "\n" + "プロテクタの有無を確認してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("フォーマットの結合を行います。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Clears the state left by a previous run before the first pass reads any file.
            tiffTable = new Hashtable();
            maxPage = 0;
            maxSeq = 0;
            maxColumn = 0;
            maxLine = 0;
            // The loop starts at 1 to skip the output path, and each file's index is i - 1, which
            // is the count used in the tiffTable keys.
            for (int i = 1; i < args.Length; i++)
            {
                int hReadFMT;
                // FMTﾌｧｲﾙの読込
                try
                {
                    hReadFMT = FmtLoad_DLL(args[i]);
                }
                catch (Exception ex)
                {
                    hReadFMT = -3;
                    comment = ex.Message;
                }
                // The same return-code checks are repeated in the second pass because every file
                // is loaded again.
                if (hReadFMT == -3)
                {
                    MessageBox.Show("プロテクタのチェックに失敗しました。" + "\n" + "正しくセットアップされているか確認してください。" + "\n\n" + "エラー：" + comment, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (hReadFMT == -1)
                {
                    MessageBox.Show("ファイルの読み込みに失敗しました。" + "\n" + "ファイルを確認してください。" + "\n" + args[i], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The returned value is not used. This pass only fills tiffTable, tiffLastKey and
                // the header maxima.
                ReadFMTSub(hReadFMT, i - 1);
            }
            // The combine pass cannot start until the read pass is complete, because tiffLastKey
            // must already point at the last image item in the whole list.
            for (int i = 1; i < args.Length; i++)
            {
                int hReadFMT;
                // FMTﾌｧｲﾙの読込
                try
                {
                    hReadFMT = FmtLoad_DLL(args[i]);
                }
                catch (Exception ex)
                {
                    hReadFMT = -3;
                    comment = ex.Message;
                }
                if (hReadFMT == -3)
                {
                    MessageBox.Show("プロテクタのチェックに失敗しました。" + "\n" + "正しくセットアップされているか確認してください。" + "\n\n" + "エラー：" + comment, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else if (hReadFMT == -1)
                {
                    MessageBox.Show("ファイルの読み込みに失敗しました。" + "\n" + "ファイルを確認してください。" + "\n" + args[i], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // maxPage and maxSeq are read at the time of each call, so each file is offset by
                // the highest page and order number of all the files before it.
                CombineFMTSub(temp, hReadFMT, maxPage, maxSeq, i - 1);
            }
            // FMTﾌｧｲﾙの出力
            FMT_ADD FMAD;
            FMAD = new FMT_ADD();
            // The merged header takes the largest column and line counts found in any source file.
            FMAD.MaxColum = maxColumn;
            FMAD.maxRow = maxLine;

            // Builds the log path from the output path. Example: "D:\out\a.fmt" gives
            // "D:\out\a.log". The extension test ignores case, so ".FMT" also becomes ".log", and
            // a path without ".fmt" gets ".fmt" added instead.
            string fileLogName = args[0];
            if (!fileLogName.ToLower().EndsWith(".fmt"))
            {
                fileLogName += ".fmt";
            }
            else
            {
                fileLogName = fileLogName.Substring(0, fileLogName.Length - 3) + "log";
            }
            IntPtr pFmtAdd = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FMT_ADD)));
            Marshal.StructureToPtr(FMAD, pFmtAdd, false);
            int saved = FmtSave_Ex_log_DLL((int*)temp, args[0], pFmtAdd, fileLogName);
            // Frees any unmanaged strings that StructureToPtr made for the LPStr fields before the
            // block itself is freed.
            Marshal.DestroyStructure(pFmtAdd, typeof(FMT_ADD));
            Marshal.FreeHGlobal(pFmtAdd);

            // The page and order maxima are cleared after saving. The column and line maxima and
            // the increments are reset at the start of the next run instead.
            temp = 0;
            maxPage = 0;
            maxSeq = 0;
            if (saved == -1)
            {
                MessageBox.Show("ファイルの書き込みに失敗しました。" + "\n" + "出力先を確認してください。" + "\n" + args[0], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show("フォーマットの結合が終わりました。" + "\n\n" + args[0], Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Checks the list and the output path in a fixed order, and stops at the first problem. It
        /// then builds the argument array for CombineFMT, with the output path at index 0 followed
        /// by the listed files in display order. The increments apply only when their checkbox is
        /// on.
        /// </summary>
        private void RunButton_Click(object sender, EventArgs e)
        {
            if (FmtLoadList.Items.Count <= 0)//リストボックスの要素が0個が1個なら結合しない
            {
                MessageBox.Show(this, "出力処理を行うフォーマットファイルを選択してください。");
                return;
            }
            if (FmtLoadList.Items.Count == 1)
            {
                MessageBox.Show(this, "結合を行うフォーマットファイルは2つ以上です。");
                return;
            }
            // The list can hold more than ten entries, because several can be added at once or
            // dropped, so the limit is checked here again.
            if (FmtLoadList.Items.Count > 10)
            {
                MessageBox.Show(this, "結合できるフォーマットファイルは10個までです。");
                return;
            }
            if (String.IsNullOrEmpty(this.textBoxMergedFmtPath.Text))
            {
                MessageBox.Show(this, "出力先のフォーマットファイル名が指定されていません。");
                return;
            }
            // A path ending in a backslash names a folder, not a file.
            if (this.textBoxMergedFmtPath.Text.EndsWith(@"\"))
            {
                MessageBox.Show(this, "出力先のフォーマットファイル名がファイルを指定していません。");
                return;
            }
            // If the user agrees, ".fmt" is added to the text box, so the added extension is also
            // what gets saved and shown.
            if (!this.textBoxMergedFmtPath.Text.ToLower().EndsWith(".fmt"))
            {
                if (MessageBox.Show("出力先がフォーマットファイルではありません。\n拡張子.fmtを付加しますか？", "出力先変更", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                this.textBoxMergedFmtPath.Text += ".fmt";
            }
            // The overwrite question is asked only for an existing file, and answering No cancels
            // the merge.
            if (File.Exists(this.textBoxMergedFmtPath.Text) && MessageBox.Show("指定されたファイルは既に存在します。\n上書きしますか?", "上書き確認", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            string[] args = new string[this.FmtLoadList.Items.Count + 1];
            args[0] = this.textBoxMergedFmtPath.Text;
            for (int i = 0; i < this.FmtLoadList.Items.Count; i++)
            {
                args[i + 1] = this.FmtLoadList.Items[i].ToString();
            }
            // FMTﾌｧｲﾙの結合
            Property work = FormatMerge_GetAll();
            // A null result means an increment could not be parsed or the output path is
            // malformed.
            if (work == null)
            {
                MessageBox.Show(this, "増分の値を正しく指定してください。");
                return;
            }
            // Both steps are cleared first so that a checkbox turned off since the last run gives
            // no shift.
            stepWidth = 0;
            stepHeight = 0;
            if (work.enableWidth == 1)
            {
                stepWidth = work.valueWidth;
            }
            if (work.enableHeight == 1)
            {
                stepHeight = work.valueHeight;
            }
            CombineFMT(args);
        }

        /// <summary>
        /// Settings are saved only when the form values can be read back, and the form closes
        /// either way.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Property work = FormatMerge_GetAll();
            if (work != null)
            {
                work.WritePropertyToFile();
            }
            Close();
        }

        /// <summary>
        /// New files are blocked only when ten are already listed. A multi-select can still push
        /// the count past ten, which is warned about below and rejected again at Run.
        /// </summary>
        private void GetFmtButton_Click(object sender, EventArgs e)
        {
            if (this.FmtLoadList.Items.Count >= 10)
            {
                MessageBox.Show(this, "結合できるフォーマットファイルは10個までです。");
                return;
            }
            var dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Filter = "FMTファイル(*.fmt)|*.fmt";
            dialog.Title = "開くファイルを選択してください";
            dialog.RestoreDirectory = true;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string path in dialog.FileNames)
                {
                    this.FmtLoadList.Items.Add(path);
                }

                if (this.FmtLoadList.Items.Count > 10)
                {
                    MessageBox.Show(this, "結合できるフォーマットファイルは10個までです。");
                }
                // Suggests an output path from the first listed file after each addition.
                FormatMerge_SetOutput();
            }
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("リスト内のファイルを全消去しますか？", "確認", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            this.FmtLoadList.Items.Clear();
        }

        /// <summary>
        /// Lets the user choose a new or existing output file, since CheckFileExists is false.
        /// </summary>
        private void FmtDestSelect_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();

            dialog.Filter = "FMTファイル(*.fmt)|*.fmt";
            dialog.FilterIndex = 0;
            dialog.Title = "開くファイルを選択してください";
            dialog.RestoreDirectory = true;
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxMergedFmtPath.Text = dialog.FileName;
            }
            // This runs whether or not the dialog was confirmed, so cancelling still adds ".fmt"
            // to whatever text is in the box, and an empty box becomes ".fmt".
            if (!this.textBoxMergedFmtPath.Text.ToLower().EndsWith(".fmt"))
            {
                this.textBoxMergedFmtPath.Text += ".fmt";
            }
        }

        /// <summary>
        /// Removes the selected entry, and the position of each remaining file sets its merge
        /// order.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            this.FmtLoadList.Items.Remove(this.FmtLoadList.SelectedItem);
        }

        /// <summary>
        /// Moving an entry down changes its zero-based index. That index scales its image offset
        /// and decides which TIFF item is kept.
        /// </summary>
        private void DownItemButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = FmtLoadList.SelectedIndex;

            // Nothing happens when no entry is selected or the last one is selected.
            if (selectedIndex < 0 || selectedIndex == this.FmtLoadList.Items.Count - 1)
            {
                return;
            }
            string temp = FmtLoadList.SelectedItem.ToString();
            this.FmtLoadList.Items.RemoveAt(selectedIndex);
            this.FmtLoadList.Items.Insert(selectedIndex + 1, temp);
            this.FmtLoadList.SelectedIndex = selectedIndex + 1;
        }

        /// <summary>
        /// Nothing happens when no entry is selected or the first one is selected.
        /// </summary>
        private void UpItemButton_Click(object sender, EventArgs e)
        {
            int selectedIndex = this.FmtLoadList.SelectedIndex;

            if (selectedIndex <= 0)
            {
                return;
            }
            string temp = this.FmtLoadList.SelectedItem.ToString();
            this.FmtLoadList.Items.RemoveAt(selectedIndex);
            this.FmtLoadList.Items.Insert(selectedIndex - 1, temp);
            this.FmtLoadList.SelectedIndex = selectedIndex - 1;
        }

        private void textBoxMergedFmtPath_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only dropped files with a .fmt extension, in any letter case, are added. Other files are
        /// ignored silently, and there is no check on the count of ten here.
        /// </summary>
        private void FmtLoadList_DragDrop(object sender, DragEventArgs e)
        {
            //ドロップされたすべてのファイル名を取得する
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            //リストボックスに追加する
            foreach (string one in files)
            {
                if (string.Compare(Path.GetExtension(one), ".fmt", true) == 0)
                {
                    FmtLoadList.Items.Add(one);
                }
            }
            FormatMerge_SetOutput();
        }

        /// <summary>
        /// Shows the copy cursor for file drags only, and anything else cannot be dropped.
        /// </summary>
        private void FmtLoadList_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //ドラッグされたデータ形式を調べ、ファイルの場合はコピーとする
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                //それ以外はドロップ不可とする
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Turning Sorted on sorts the current entries alphabetically by full path. Turning it off
        /// again keeps that order but stops later additions and moves from being re-sorted.
        /// </summary>
        private void ButtonSort_Click(object sender, EventArgs e)
        {
            this.FmtLoadList.Sorted = true;
            this.FmtLoadList.Sorted = false;
        }

        /// <summary>
        /// Shared by the sample image box and the increment group and its controls, so a dropped
        /// image works anywhere in that area. The first dropped .bmp, .jpg or .tif that loads as a
        /// Bitmap sets both increments to its pixel width and height.
        /// </summary>
        private void textBoxImage_DragDrop(object sender, DragEventArgs e)
        {
            //ドロップされたすべてのファイル名を取得する
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            foreach (string one in files)
            {
                string extension = Path.GetExtension(one);
                // The extension check ignores case. Other file types are skipped, and a file that
                // fails to load clears the path and the next one is tried.
                if (string.Compare(extension, ".bmp", true) == 0
                    || string.Compare(extension, ".jpg", true) == 0
                    || string.Compare(extension, ".tif", true) == 0)
                {
                    try
                    {
                        Bitmap img = new Bitmap(one);
                        int width = img.Size.Width;
                        int height = img.Size.Height;
                        img.Dispose();
                        this.txtValueWidth.Text = width.ToString();
                        this.txtValueHeight.Text = height.ToString();
                        this.txtSampleImage.Text = one;
                        this.txtSampleImage.SelectionStart = txtSampleImage.Text.Length;
                        //一つ読み込めたら終了
                        break;
                    }
                    catch
                    {
                        this.txtSampleImage.Text = "";
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the copy cursor for file drags only, and anything else cannot be dropped.
        /// </summary>
        private void textBoxImage_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                //ドラッグされたデータ形式を調べ、ファイルの場合はコピーとする
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                //それ以外はドロップ不可とする
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Runs on every change to the path, including each typed character and the assignments
        /// made by the drop and browse handlers. Once the text names an image that loads, both
        /// increments are overwritten with its pixel size.
        /// </summary>
        private void txtSampleImage_TextChanged(object sender, EventArgs e)
        {
            string extension = Path.GetExtension(txtSampleImage.Text);
            if (string.Compare(extension, ".bmp", true) == 0
            || string.Compare(extension, ".jpg", true) == 0
            || string.Compare(extension, ".tif", true) == 0)
            {
                // Paths that do not load yet, such as partly typed ones, are ignored and leave the
                // increments as they were.
                try
                {
                    Bitmap img = new Bitmap(txtSampleImage.Text);
                    int width = img.Size.Width;
                    int height = img.Size.Height;
                    img.Dispose();
                    this.txtValueWidth.Text = width.ToString();
                    this.txtValueHeight.Text = height.ToString();

                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Same as a dropped image: a chosen file that loads sets both increments to its pixel size
        /// and is shown as the sample path. A file that does not load clears the path and leaves
        /// the increments unchanged.
        /// </summary>
        private void btnSampleImage_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();

            dialog.Filter = "画像ファイル(*.bmp;*.jpg;*.tif)|*.bmp;*.jpg;*.tif";
            dialog.FilterIndex = 0;
            dialog.Title = "開くファイルを選択してください";
            dialog.RestoreDirectory = true;
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Bitmap img = new Bitmap(dialog.FileName);
                    int width = img.Size.Width;
                    int height = img.Size.Height;
                    img.Dispose();
                    this.txtValueWidth.Text = width.ToString();
                    this.txtValueHeight.Text = height.ToString();
                    this.txtSampleImage.Text = dialog.FileName;
                    this.txtSampleImage.SelectionStart = txtSampleImage.Text.Length;
                }
                catch
                {
                    this.txtSampleImage.Text = "";
                }
            }
        }

        /// <summary>
        /// The width box is editable only while its checkbox is on, and RunButton_Click also uses
        /// the width only in that case.
        /// </summary>
        private void chkWidth_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkWidth.Checked)
            {
                this.txtValueWidth.Enabled = true;
            }
            else
            {
                this.txtValueWidth.Enabled = false;
            }
        }

        /// <summary>
        /// The height box is editable only while its checkbox is on, and RunButton_Click also uses
        /// the height only in that case.
        /// </summary>
        private void chkHeight_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkHeight.Checked)
            {
                this.txtValueHeight.Enabled = true;
            }
            else
            {
                this.txtValueHeight.Enabled = false;
            }
        }
    }
}
