/*
 * Event handlers for the image-link, Excel and sp1 tabs of the main form, which drive Excel
 * through interop and run external tools. The image-link path goes from the click handler through
 * `backgroundWorker_ExecEwin_DoWork`: it builds fmt files, runs ewin.exe on each, then
 * `UpdateFmtSheet` writes image positions and config values back into the workbook and deletes the
 * temporary fmt file. The sp1 path has its worker write the sp1 file, and its completion handler
 * validates that file with macparser.exe. The Excel-tab buttons each open the workbook, run a VBA
 * macro or read sheet names, and close Excel in a `finally` block, so no call leaves Excel open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BaseV5;
using Excel = Microsoft.Office.Interop.Excel;

namespace excel2fmt {
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class Form1 : Form {
        #region イベント処理
        /// <summary>
        /// ewinキック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExecImageLink_Click(object sender, EventArgs e) {

            // `GetExcelProcessList` here is paired with `CompExcelProcessList` in
            // `backgroundWorker_ExecEwin_RunWorkerCompleted`, so the two bracket all the Excel
            // work of this run.
            ProcessCheck();

            GetExcelProcessList();

            AllOutputCheck.Checked = false;

            // `Form_GetAll` returns null when a setting is not numeric, but that is only reported
            // after the `ExecEwinCheck` gate below.
            FMTProperty fmt = Form_GetAll();            // fmtファイルの設定値取得

            ReadExcelSheetCombo.Text = comboBoxImageSheet.Text;

            // ewinキック
            if (ExecEwinCheck() == false) {             // 処理の成否を返す
                this.UseWaitCursor = false;
                return;
            }

            if (fmt == null) {
                MessageBox.Show(this, "設定値に数字以外が入力されています。\n" + "確認してください。", MsgCaption);
                return;
            }

            // This is the temporary fmt file that `UpdateFmtSheet` deletes in its `finally` block,
            // so the user must confirm before an existing file of the same name is lost.
            string fmtpath = Path.Combine(FormatFolderText.Text, MakeFmtName(comboBoxImageSheet.Text));

            // すでにファイルがある場合
            if (File.Exists(fmtpath)) {
                DialogResult res = MessageBox.Show(this, "イメージ関連付けに使用する一時ファイルを作成します。" + "\n" + fmtpath + "を削除してもよろしいでしょうか？", "確認", MessageBoxButtons.YesNo);
                if (DialogResult.No == res) return;
            }

            this.UseWaitCursor = true;

            // The same workbook is both read and written, so the image positions end up back in
            // the file the user picked.
            fmt.FmtName = comboBoxImageSheet.Text;
            fmt.readExcelPath = textBoxExcelFilePathForImage.Text;
            fmt.writeExcelPath = textBoxExcelFilePathForImage.Text;

            // Controls stay disabled until `backgroundWorker_ExecEwin_RunWorkerCompleted` calls
            // `Form_EnableAll(true)`, so a second run cannot start while the worker uses Excel.
            Form_EnableAll(false);

            SetTmpCfgFile();

            // `fmt` becomes `e.Argument` of the worker, and `UpdateFmtSheet` casts it back from
            // there.
            backgroundWorker_ExecEwin.RunWorkerAsync(fmt);

        }

        private void button1_Click(object sender, EventArgs e) {
            openfileDialog_xlsm(textBoxExcelPathForSp1);
        }

        /// <summary>
        /// Enables `b` only when the sender's text is non-empty and names an existing file, so a
        /// path that is typed but missing keeps the button disabled.
        /// </summary>
        private void textchangeAndFileTest(object sender, EventArgs e, Button b) {

            if(((TextBox)sender).Text.Length > 0 && System.IO.File.Exists(((TextBox)sender).Text)) {
                b.Enabled = true;
            }else {
                b.Enabled = false;
            }
        }

        private void ReadExcelPathText_TextChanged(object sender, EventArgs e) {

            textchangeAndFileTest(sender, e, xls_Read_button);
        }

        private void tabPageSp1Util_Enter(object sender, EventArgs e) {

            // This only ever enables the button, while the two TextChanged handlers further down
            // can also disable it.
            if(textBoxExcelPathForSp1.Text.Length > 0 && 
                textBoxSp1PathForSp1Tab.Text.Length > 0) {
                Sp1Makebutton.Enabled = true;
            }
        }

        private void tabPageSp1Util_Click(object sender, EventArgs e) {

        }

        #endregion

        private void buttonReadImageExcel_Click(object sender, EventArgs e) {

            ProcessCheck();

            string fname = textBoxExcelFilePathForImage.Text;
            xls_Read_fmtsheet(fname, comboBoxImageSheet, false);
        }

        /// <summary>
        /// Runs on the worker thread for one fmt file. It needs `fmtpath` to exist already
        /// (ewin.exe writes it just before), and it deletes that file when it finishes, whether or
        /// not it succeeded.
        /// </summary>
        private void UpdateFmtSheet(Object sender, DoWorkEventArgs e, string fmtpath) {

            ExcelControl ec = new ExcelControl();

            FMTProperty fmt = (FMTProperty)e.Argument;
            ec.args = fmt;
            ec.worker = (BackgroundWorker)sender;

            string fname = fmt.readExcelPath;
            Excel.Application excelApp = GetExcelApplication();
            Excel._Workbook workbook = excelApp.Workbooks.Open(fname, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            excelApp.DisplayAlerts = false;

            try {
                // The list is replaced with just this file, so `fmt` afterwards names only the
                // file that was processed last.
                fmt.FmtFileList = new List<string>();

                fmt.FmtFileList.Add(fmtpath);

                // fmtファイルを読む。
                FormatV4Obj fmtObj = new FormatV4Obj();
                LibraryStream stream = new LibraryStream(
                                        new FileStream(fmtpath, FileMode.Open, FileAccess.Read));
                // The stream is closed before any Excel writes, so the delete in the outer
                // `finally` is not blocked by this reader.
                try { fmtObj.Read(stream); }
                finally { stream.Close(); }

                Excel._Worksheet shForFmt = ExcelUtil.FindSheet(workbook, Path.GetFileNameWithoutExtension(fmtpath) + TABLESHEET);
                // Both lookups must return a positive index, otherwise the field loop is skipped
                // and no image strings are written.
                int imageCol = ExcelUtil.FindCellCOLUMN(shForFmt, 1, 1, "31");
                int firstItemRow = ExcelUtil.FindCellROW(shForFmt, 1, 4, "1");
                if (imageCol > 0 && firstItemRow > 0) {
                    int i = 0;
                    // Field i (counting from 1) maps to sheet row firstItemRow + i - 1, so the field
                    // order in the fmt file must match the row order on the sheet. Fields of dkind
                    // 1 or 2 are skipped but still advance i, so their rows are left untouched.
                    foreach (FieldV4 fld in fmtObj.Fields) {
                        ++i;
                        if (fld.dkind != 1 &&
                            fld.dkind != 2) {

                            ((Excel.Range)shForFmt.Cells[firstItemRow + (i - 1), imageCol]).Value2 = ec.GetImageString(
                                 fld.img_x,
                                 fld.img_y,
                                 fld.img_angle,
                                 fld.rel_img_rate,
                                 fld.img_width,
                                 fld.img_height,
                                 fld.img_point_x2,
                                 fld.img_point_y2);
                        }
                    }
                }

                // 設定ファイルから読む
                string cfgfile = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), CFGFILENAME);
                // This is the same config file passed to ewin.exe with `-c`, so the sheet receives
                // the values ewin.exe ran with. The second argument of each `Get` is the value
                // used when the key is absent.
                Oedf oedf = new Oedf();
                oedf.Init(cfgfile, "(");

                // シートにコピー
                Excel._Worksheet sp1PropSheet = ExcelUtil.FindSheet(workbook, SP1PROPSHEET);

                ((Excel.Range)sp1PropSheet.Cells[5, 2]).Value2 = oedf.Get("IMAGE_EWIN_ROW", 20).ToString();
                ((Excel.Range)sp1PropSheet.Cells[6, 2]).Value2 = oedf.Get("IMAGE_EWIN_COLUMN", 80).ToString();
                ((Excel.Range)sp1PropSheet.Cells[2, 2]).Value2 = oedf.Get("EWIN_FONT_SZ", 20).ToString();                // フォントサイズ(上下)
                ((Excel.Range)sp1PropSheet.Cells[21, 2]).Value2 = oedf.Get("PATH_IMAGE", @"C:\SuperEntry\Image").ToString();           // 作業フォルダ
                ((Excel.Range)sp1PropSheet.Cells[3, 2]).Value2 = oedf.Get("IMAGE_POSTYP", 2).ToString();                               // 配置モード(1から)
                // With the default 0x0000ff, red = 255, green = 0 and blue = 0, because red is
                // held in the low byte.
                int rgb = oedf.Get("IMAGE_MARK_COLOR", 0x0000ff);      // 色 RGB

                // R + G*256 + B*65536 (SetTmpCfgFile の保存形式)
                int red = rgb & 0xff;
                int green = (rgb >> 8) & 0xff;
                int blue = (rgb >> 16) & 0xff;
                ((Excel.Range)sp1PropSheet.Cells[10, 2]).Value2 = red.ToString();
                ((Excel.Range)sp1PropSheet.Cells[11, 2]).Value2 = green.ToString();
                ((Excel.Range)sp1PropSheet.Cells[12, 2]).Value2 = blue.ToString();
                ((Excel.Range)sp1PropSheet.Cells[13, 2]).Value2 = oedf.Get("IMAGE_MARK_SIZE", 2).ToString();            // 印太さ
                ((Excel.Range)sp1PropSheet.Cells[23, 2]).Value2 = oedf.Get("IMAGE_MARK_ALPHA", 55);              // 印透明度
                ((Excel.Range)sp1PropSheet.Cells[14, 2]).Value2 = oedf.Get("IMAGE_MARK_SHP", 1);                  // 印種類(1から)

                // fmt設定シートに書き込み
                Excel._Worksheet fmtPropSheet = ExcelUtil.FindSheet(workbook, Path.GetFileNameWithoutExtension(fmtpath) + FMTPROPSHEET);

                ((Excel.Range)fmtPropSheet.Cells[8, 2]).Value2 = oedf.Get("IMAGE_EWIN_ROW", 20);                   // 表示行(1から)
                ((Excel.Range)fmtPropSheet.Cells[7, 2]).Value2 = oedf.Get("IMAGE_EWIN_COLUMN", 80);              // 表示列

                // Saved before the `finally`, because `CloseExcelApplication` runs right after it
                // and `DisplayAlerts` is off, so no save prompt would appear.
                workbook.Save();
            } finally {
                CloseExcelApplication();
                // The temporary fmt file is removed even when reading or writing failed, which is
                // why the click handler asks before overwriting one.
                if (File.Exists(fmtpath)) {
                    File.Delete(fmtpath);
                }
            }
        }

        /// <summary>
        /// Reads `PATH_EXE` from the config file that `EnvV4` names and appends it to `sb`. It
        /// returns false and leaves `sb` untouched when the value is empty or missing.
        /// </summary>
        private bool getSuperEntryProgramPath(StringBuilder sb) {
            bool ret_sts = false;
            EnvV4 env = new EnvV4();
            env.init();
            CfgFile cfg = new CfgFile();
            cfg.LoadFile(env.CfgFileName);
            string pathExe = cfg.DefaultGetString("PATH_EXE", "");
            if (pathExe.Length > 0) {
                ret_sts = true;
                sb.Append(pathExe);
            }
            return ret_sts;
        }

        private void backgroundWorker_ExecEwin_DoWork(object sender, DoWorkEventArgs e) {

            FMTProperty fmt = (FMTProperty)e.Argument;

            StringBuilder sb = new StringBuilder();

            // Runs the shared fmt generation first. Only a result of "OK" or "ERROR" goes on to
            // ewin.exe; any other result is left as the final result for the completion handler to
            // show.
            backgroundWorker_DoWork(sender, e);
            // FMTが作れなかった(プロテクタ、項目数超過など)ときはその結果で終える
            if (!"OK".Equals(e.Result) && !"ERROR".Equals(e.Result)) return;

            if (!getSuperEntryProgramPath(sb)) {
                // "NG" is the one result that the completion handler reports as a missing
                // `PATH_EXE`.
                e.Result = "NG";
                return;
            }

            // This resolves to the same path that `UpdateFmtSheet` later reads through `Oedf`.
            string infpath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), CFGFILENAME);
            string ewinpath = Path.Combine(sb.ToString(), "ewin.exe");

            foreach (string s in fmt.FmtFileList) {

                StringBuilder cmdarg = new StringBuilder();
                string fmts = s;
                // For names ending with `TABLESHEET`, the last extension is removed before ".fmt"
                // is appended. Other names get ".fmt" appended as they are; for example, C:\f\abc
                // becomes C:\f\abc.fmt.
                if (s.EndsWith(TABLESHEET)) {
                    fmts = Path.Combine(Path.GetDirectoryName(s), Path.GetFileNameWithoutExtension(s));
                }
                fmts = fmts + ".fmt";
                
                // Paths are quoted so that spaces in them stay inside one argument.
                cmdarg.Append("-t -f:\"").Append(fmts).Append('"');

                cmdarg.Append(" -c \"").Append(infpath).Append('"');

                // The call blocks until ewin.exe exits, so the fmt file it writes is complete
                // before `UpdateFmtSheet` reads it.
                waitForExitProcess(ewinpath, cmdarg.ToString());

                UpdateFmtSheet(sender, e, fmts);

                // Set after each file. With an empty list, the result from
                // `backgroundWorker_DoWork` stays as it was.
                e.Result = "OK";
            }
        }

        private void backgroundWorker_ExecEwin_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            try {
                // A null `UserState` throws on `GetType` and is swallowed by the empty catch, so
                // it changes neither `Maximum` nor the message.
                if (e.UserState.GetType().Equals(typeof(int))) {
                    Progress_Bar.Maximum = (int)e.UserState;
                } else if (e.UserState.GetType().Equals(typeof(string))) {
                    lastMessage = string.Format("処理中：{0}：", (string)e.UserState);
                }
            } catch {
            }

            // `Maximum` is set above before `Value`, so a report that raises the maximum can carry
            // a value above the old one.
            Progress_Bar.Value = e.ProgressPercentage;
            Progress_Lbl.Text = "イメージ関連付けフォーマット作成中";
        }

        private void backgroundWorker_ExecEwin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            Progress_Lbl.Text = "待機中：";
            Form_EnableAll(true);
            this.UseWaitCursor = false;

            // Called here so that it runs on every outcome, including errors, before the messages
            // are shown.
            CompExcelProcessList();

            // 例外、PATH_EXEなし(NG)、FMT作成の失敗を知らせる
            if (e.Error != null) {
                MessageBox.Show(this, "イメージ関連付けに失敗しました。\n" + e.Error.Message, MsgCaption);
            } else if ("NG".Equals(e.Result)) {
                MessageBox.Show(this, "イメージ関連付けに失敗しました。\n環境設定ファイルにPATH_EXEがありません。", MsgCaption);
            } else if (!"OK".Equals(e.Result)) {
                MessageBox.Show(this, "イメージ関連付けに失敗しました。\n" + e.Result, MsgCaption);
            }
        }

        /// <summary>
        /// Builds the path of the environment config file from the `SYSDIR` and `SPCFG` values
        /// under the current user's registry key. It returns null, after a message, when the key is
        /// absent.
        /// </summary>
        private string GetEntryWinPath() {

            string fname;
            // レジストリから情報を取得
            Microsoft.Win32.RegistryKey regkey =
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\QuasaBex\SuperEntry", false);

            if (regkey == null) {
                MessageBox.Show(this, "レジストリの取得に失敗しました。SuperEntryがインストールされているか確認をしてください。");
                return null;
            }

            // 格納されている値（ディレクトリ名）を取得
            string result_sysdir = (string)regkey.GetValue("SYSDIR");
            string result_spcfg = (string)regkey.GetValue("SPCFG");
            regkey.Close();

            fname = Path.Combine(result_sysdir, result_spcfg);

            return fname;
        }

        private void ConfigReadButton_Click(object sender, EventArgs e) {

            if (MessageBox.Show(this, "環境設定ファイルからデータを読み込みますか？", "", MessageBoxButtons.YesNo) == DialogResult.No) return;
            ReadEntryWinConfig();
        }

        // 環境設定ファイルの値を画面に読み込む
        private void ReadEntryWinConfig() {
            string fname = GetEntryWinPath();
            if (fname == null) return;

            Oedf oedf = new Oedf();
            oedf.Init(fname, "(");

            FmtSizeColText.Text = oedf.Get("IMAGE_EWIN_COLUMN", 80).ToString();
            FmtSizeLineText.Text = oedf.Get("IMAGE_EWIN_ROW", 20).ToString();
            FontSizeText.Text = oedf.Get("EWIN_FONT_SZ", 20).ToString();
            ImageFolderText.Text = oedf.Get("PATH_IMAGE", @"C:\SuperEntry\Image");
            int s = oedf.Get("IMAGE_POSTYP", 2);
            SetImagePostYP(s);
            int rgb = oedf.Get("IMAGE_MARK_COLOR", 0x0000ff);      // 色 RGB
            
            // R + G*256 + B*65536 (SetTmpCfgFile の保存形式)
            int red = rgb & 0xff;
            int green = (rgb >> 8) & 0xff;
            int blue = (rgb >> 16) & 0xff;
            // The same low-byte-red split as in `UpdateFmtSheet`. For example, 0x00ff00 gives
            // green 255 and red and blue 0.
            ColorText.BackColor = Color.FromArgb(red, green, blue);
            ClarityText.Text = oedf.Get("IMAGE_MARK_ALPHA", 55).ToString();
            ThickText.Text = oedf.Get("IMAGE_MARK_SIZE", 2).ToString();

            // 印種類
            s = oedf.Get("IMAGE_MARK_SHP", 1);
            // `IMAGE_MARK_SHP` is 1-based while `SelectedIndex` is 0-based, so the default 1
            // selects the first shape.
            ShapeCombo.SelectedIndex = s - 1;
        }

        /// <summary>
        /// Opens the image workbook only long enough to load the chosen sheet's settings into the
        /// controls. The `finally` closes Excel and finishes the process-list comparison even when
        /// opening fails.
        /// </summary>
        private void comboBoxImageSheet_SelectionChangeCommitted(object sender, EventArgs e) {

            GetExcelProcessList();

            Excel._Workbook workbook = null;
            try {
                // ブックを開く
                Excel.Application excelApp = GetExcelApplication();
                workbook = excelApp.Workbooks.Open(textBoxExcelFilePathForImage.Text, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                  Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                SetControlValue(comboBoxImageSheet.Text, workbook);
            } catch (Exception ex) {
                Console.WriteLine(ex);
                MessageBox.Show(this, "エクセルファイルの読み込みに失敗しました。\n" + textBoxExcelFilePathForImage.Text, MsgCaption);
            } finally {
                CloseExcelApplication();
                CompExcelProcessList();
            }
        }

        private void ColorReferencebutton_Click(object sender, EventArgs e) {
            ColorDialog cdl = new ColorDialog();
            // Starts from the current color, and the swatch is changed only on OK, so cancelling
            // keeps the old color.
            cdl.Color = ColorText.BackColor;
            cdl.AllowFullOpen = true;
            cdl.SolidColorOnly = false;
            cdl.CustomColors = new int[]{
          0x33 ,0x66 ,0x99 ,0xCC,
     0x3300 ,0x3333 ,0x3366 ,0x3399,
     0x33CC ,0x6600 ,0x6633 ,0x6666,
     0x6699 ,0x66CC ,0x9900 ,0x9933,};

            if (DialogResult.OK == cdl.ShowDialog()) {
                ColorText.BackColor = cdl.Color;
            }
        }

        private void ImageFolderReferencebutton_Click(object sender, EventArgs e) {
            OpenFolderDialog(ImageFolderText);
        }

        /// <summary>
        /// Disables the Excel-tab buttons and sets the wait cursor around synchronous macro runs.
        /// It must be paired with `SetButton_Effective`.
        /// </summary>
        private void SetButton_Invalid() {

            this.UseWaitCursor = true;
            buttonReadExcel.Enabled = false;
            buttonEditSheet.Enabled = false;
            buttonUpdOrgSheet.Enabled = false;
            buttonLayoutToFrec.Enabled = false;
            buttonGenSp1OutSheet.Enabled = false;
            buttonMacEdit.Enabled = false;
            buttonMacroReflection.Enabled = false;
            buttonNotepadForOutMac.Enabled = false;
        }

        private void SetButton_Effective() {

            // Pending messages are processed while the buttons are still disabled, so clicks
            // queued during the macro run reach disabled buttons.
            System.Windows.Forms.Application.DoEvents();
            buttonReadExcel.Enabled = true;
            buttonEditSheet.Enabled = true;
            buttonUpdOrgSheet.Enabled = true;
            buttonLayoutToFrec.Enabled = true;
            buttonGenSp1OutSheet.Enabled = true;
            buttonMacEdit.Enabled = true;

            // These two need a macro path, so they are re-enabled only when that text box is
            // non-empty.
            buttonMacroReflection.Enabled = textBoxMacPathForSp1Mac.TextLength > 0;
            buttonNotepadForOutMac.Enabled = textBoxMacPathForSp1Mac.TextLength > 0;

            this.UseWaitCursor = false;
        }

        /// <summary>
        /// Returns true when the file cannot be opened exclusively for read and write. That covers
        /// a file locked by another process, a missing file or an invalid path, so true means "do
        /// not open".
        /// </summary>
        private Boolean CheckExcelFile() {
            FileStream fs = null;
            try {
                fs = new FileStream(textBoxExcelFile.Text, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            } catch {
                return true;
            } finally {
                if (fs != null) {
                    fs.Close();
                }
            }
            return false;
        }

        private void buttonRefExcel_Click(object sender, EventArgs e) {

            OpenFileDialog ofd = new OpenFileDialog();                  // OpenFileDialog クラスのインスタンスを作成

            ofd.Filter = "EXCELファイル(*.xlsm)|*.xlsm";                // [ファイルの種類] ボックスに表示される選択肢を指定する
            ofd.FilterIndex = 1;                                        // [ファイルの種類] ボックスで最初に表示される文字列を指定する
            ofd.Title = "開くファイルを選択してください";                // タイトルを設定する
            ofd.RestoreDirectory = true;                                // ダイアログボックスを閉じる前に現在のディレクトリを復元するようにする
            // A name that does not exist yet can be chosen. `CheckExcelFile` later reports such a
            // file as unopenable.
            ofd.CheckFileExists = false;                                 // 存在しないファイルの名前が指定されても警告を表示しない
            ofd.CheckPathExists = true;                                 // 存在しないパスが指定されたとき警告を表示する

            ofd.Multiselect = false;                                    // 複数ファイル不可

            if (ofd.ShowDialog() == DialogResult.OK) {

                textBoxExcelFile.Text = ofd.FileName;
            }
        }

        private void buttonEditSheet_Click(object sender, EventArgs e) {

            if (comboBoxSelFormat.Text.Length == 0) {
                MessageBox.Show(this, "編集するシートを選択してください。");
                return;
            }
            // The method opens its own workbook, so no earlier read is needed here.
            ActiveSheetChange();
        }

        private void buttonUpdOrgSheet_Click(object sender, EventArgs e) {
            SetButton_Invalid();
            ExecVBAMacro("描画", comboBoxSelFormat.Text);
            SetButton_Effective();
        }

        private void buttonLayoutToFrec_Click(object sender, EventArgs e) {

            if (MessageBox.Show(this, "表形式を更新しますか？", "", MessageBoxButtons.YesNo) == DialogResult.No) return;

            // Each `ExecVBAMacro` call opens the workbook, runs, saves and closes Excel, so these
            // two macros run in separate sessions and the second sees the saved result of the
            // first.
            SetButton_Invalid();
            ExecVBAMacro("更新", comboBoxSelFormat.Text);
            ExecVBAMacro("TestCellStyleChangeForMacEditorSheet", "");
            SetButton_Effective();
        }

        private void buttonMacroReflection_Click(object sender, EventArgs e) {
            SetButton_Invalid();
            ExecVBAMacro("入力マクロの反映", textBoxMacPathForSp1Mac.Text);
            SetButton_Effective();
       }

        private void buttonGenSp1OutSheet_Click(object sender, EventArgs e) {
            SetButton_Invalid();
            ExecVBAMacro("UpdateOutputEditorSheetAll", "");
            SetButton_Effective();
        }

        private void textBoxSp1PathForSp1Tab_TextChanged(object sender, EventArgs e) {

            // Both buttons depend on the sp1 path alone, while `Sp1Makebutton` also needs the
            // Excel path.
            if (sender is Control) {
                Sp1Makebutton.Enabled = (((Control)sender).Text.Length > 0 && textBoxExcelPathForSp1.Text.Length > 0);
                buttonSp1Prop.Enabled = (((Control)sender).Text.Length > 0);
                buttonSp1Macro.Enabled = (((Control)sender).Text.Length > 0);
            }

        }

        private void textBoxExcelPathForSp1_TextChanged(object sender, EventArgs e) {

            if (sender is Control) {
                Sp1Makebutton.Enabled = (((Control)sender).Text.Length > 0 && textBoxSp1PathForSp1Tab.Text.Length > 0);
            }
        }

        private void backgroundWorker_Sp1Make_DoWork(object sender, DoWorkEventArgs e) {
            Excel._Workbook workbook = null;

            try {
                BackgroundWorker bgw = (BackgroundWorker)sender;

                // Form_SetAll touches form controls, so it runs on the UI thread; the paths come
                // from the argument.
                Invoke((MethodInvoker)delegate { Form_SetAll((FMTProperty)e.Argument); });

                ReadRelation rr = new ReadRelation("");
                ExcelControl excc = new ExcelControl();
                excc.args = (FMTProperty)e.Argument;
                Excel.Application excelApp = GetExcelApplication();
                workbook = excelApp.Workbooks.Open(excc.args.textBoxExcelPathForSp1, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                  Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // Rethrown so that `e.Error` is set and the completion handler reports failure.
                ExcelSheetOpe eso = new ExcelSheetOpe(null);

                rr.WriteSp1(excc, excc.args.textBoxExcelPathForSp1, excc.args.textBoxSp1PathForSp1Tab, workbook, eso, bgw);
            } catch (Exception ex) {
                Console.WriteLine(ex);
                throw;
            } finally {
                // Excel is closed in every case. The completion handler takes an error or a
                // missing sp1 file as failure.
                CloseExcelApplication();
            }
        }

        private void backgroundWorker_Sp1Make_ProgressChanged(object sender, ProgressChangedEventArgs e) {

            try {
                if (e.UserState.GetType().Equals(typeof(int))) {
                    Progress_Bar.Maximum = (int)e.UserState;
                } else if (e.UserState.GetType().Equals(typeof(string))) {
                    lastMessage = (string)e.UserState;
                }
            } catch {
            }

            Progress_Bar.Value = e.ProgressPercentage;
            Progress_Lbl.Text = lastMessage;
        }

        private void backgroundWorker_Sp1Make_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            Progress_Lbl.Text = "待機中：";
            Form_EnableAll(true);
            this.UseWaitCursor = false;

            // Success needs both no worker error and an existing sp1 file. macparser.exe must then
            // exit with 0, otherwise the sp1 file is deleted.
            if (e.Error == null && File.Exists(textBoxSp1PathForSp1Tab.Text)) {
                string macTestPath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "macparser.exe");
                if (waitForExitProcess(macTestPath, "\"" + textBoxSp1PathForSp1Tab.Text + "\"") == 0) {
                    // 未定義関数のファイルがあったら表示
                    string errfile = textBoxSp1PathForSp1Tab.Text;
                    // The error file name is the sp1 path with its last extension replaced. For
                    // example, C:\w\a.sp1 becomes C:\w\a.txt, and the file lists undefined
                    // function names when it exists.
                    errfile = errfile.Substring(0, errfile.ToLower().LastIndexOf(@"."));
                    errfile += ".txt";
                    if (File.Exists(errfile)) {
                        if (MessageBox.Show("定義されていない関数名を含むSp1ファイルを作成しました。\n削除しますか?", "sp1ファイル", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                            File.Delete(textBoxSp1PathForSp1Tab.Text);
                            MessageBox.Show(this, "作成したSP1ファイルを削除しました。");
                        }
                    } else {
                        MessageBox.Show(this, "SP1ファイルを作成しました。");
                    }
                } else {
                    // Deletion failures are ignored so that the invalid-macro message is still
                    // shown.
                    try {
                        File.Delete(textBoxSp1PathForSp1Tab.Text);
                    } catch (Exception) {
                    }
                    MessageBox.Show(this, "Sp1ファイルのマクロが正しくありません。");
                }
            } else {
                MessageBox.Show(this, "Sp1ファイルの作成に失敗しました。");
            }
        }

        // Excelタブのブックを開く(使用中ならメッセージを出して null)
        private Excel._Workbook OpenExcelTabBook() {
            // Checked before asking Excel to open the file, so a locked or missing workbook gives
            // a message and null instead of an exception.
            if (CheckExcelFile()) {
                MessageBox.Show(this, "Excelファイルを開けません。使用中でないか確認してください。");
                return null;
            }
            return GetExcelApplication().Workbooks.Open(textBoxExcelFile.Text);
        }

        // Excelタブ: ブックのVBAマクロを実行して保存する
        private void ExecVBAMacro(string macro, string arg) {
            try {
                Excel._Workbook workbook = OpenExcelTabBook();
                if (workbook == null) return;
                // The macro runs in whatever workbook the Excel instance has open. `arg` is passed
                // as its single argument, and an empty string is passed when the macro needs none.
                GetExcelApplication().Run(macro, arg);
                workbook.Save();
            } catch (Exception ex) {
                Console.WriteLine(ex);
                MessageBox.Show(this, "マクロの実行に失敗しました。\n" + macro);
            } finally {
                CloseExcelApplication();
            }
        }

        // Excelタブ: ブックの表形式シートからフォーマット名の一覧を作る
        private void buttonReadExcel_Click(object sender, EventArgs e) {
            try {
                Excel._Workbook workbook = OpenExcelTabBook();
                if (workbook == null) return;
                List<string> names = new List<string>();
                ExcelUtil.FindSheetEndsWith(workbook, TABLESHEET, names);
                comboBoxSelFormat.Items.Clear();
                foreach (string name in names) {
                    // Each sheet name has the `TABLESHEET` suffix cut off, so "abc" followed by
                    // that suffix is listed as "abc". The first entry is selected when there is
                    // one.
                    comboBoxSelFormat.Items.Add(name.Substring(0, name.Length - TABLESHEET.Length));
                }
                if (comboBoxSelFormat.Items.Count > 0) comboBoxSelFormat.SelectedIndex = 0;
            } catch (Exception ex) {
                Console.WriteLine(ex);
            } finally {
                CloseExcelApplication();
            }
        }

        // Excelタブ: 選んだフォーマットの表形式シートをアクティブにする
        private void ActiveSheetChange() {
            try {
                Excel._Workbook workbook = OpenExcelTabBook();
                if (workbook == null) return;
                Excel._Worksheet sheet = ExcelUtil.FindSheet(workbook, comboBoxSelFormat.Text + TABLESHEET);
                if (sheet == null) {
                    MessageBox.Show(this, "シートがありません。\n" + comboBoxSelFormat.Text + TABLESHEET);
                    return;
                }
                sheet.Activate();
                // Saved so that the activated sheet is stored in the file, since the Excel session
                // is closed right afterwards.
                workbook.Save();
            } catch (Exception ex) {
                Console.WriteLine(ex);
            } finally {
                CloseExcelApplication();
            }
        }
    }
}
