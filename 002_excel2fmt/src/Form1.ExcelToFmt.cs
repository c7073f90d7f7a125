/*
 * These are the form's handlers for choosing an Excel workbook and an output folder, and for
 * starting the build of format files from that workbook. File and folder pickers fill text boxes,
 * and a drag-and-drop list accepts .fmt and .sp1 paths. Reading a workbook opens it through Excel
 * interop to fill a sheet combo. It also sets FmtCompatibilityFlag, which later decides whether
 * the make step asks about using the workbook's stored size. The make handler validates the
 * controls and builds an FMTProperty, then checks existing files and the xlsm folder before
 * passing the FMTProperty to backgroundWorker.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using BaseV5;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace excel2fmt
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        //フォーマット情報取得テキストボックス
        private void FmtInfo_Reference_button_Click(object sender, System.EventArgs e)
        {
            // CheckFileExists is false here, so ExcelFilePath_Text can receive a path to a file
            // that does not exist yet; on cancel the box keeps its old text.
            System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new OpenFileDialog();

            // ファイルの種類
            OpenFileDialog1.Filter = "EXCELファイル(*.xls;*.xlsm)|*.xls;*.xlsm";
            // FilterIndex is 1-based, so 1 selects the only filter entry.
            OpenFileDialog1.FilterIndex = 1;
            // タイトル
            OpenFileDialog1.Title = "開くファイルを選択してください";
            // ダイアログボックスを閉じる前に現在のディレクトリを復元するようにします。
            OpenFileDialog1.RestoreDirectory = true;
            // 存在しないファイルの名前も指定できるようにします。
            OpenFileDialog1.CheckFileExists = false;
            // 存在しないパスが指定されたとき警告を表示する
            OpenFileDialog1.CheckPathExists = true;
            // 複数選択は不可
            OpenFileDialog1.Multiselect = false;

            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
                ExcelFilePath_Text.Text = OpenFileDialog1.FileName;
        }

        /// <summary>
        /// Only the list entries are removed; no file on disk is touched.
        /// </summary>
        private void FmtListClearBotton_Click(object sender, System.EventArgs e)
        {
            FmtLoadList.Items.Clear();
        }

        #region フォーマットリストのドラッグ＆ドロップ処理
        /// <summary>
        /// Each dropped path is kept only if its extension matches case-insensitively, so "A.FMT"
        /// and "b.Sp1" are both added and other files are skipped without a message. Duplicates are
        /// not checked, so dropping the same file twice gives two entries.
        /// </summary>
        private void FmtLoadList_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The cast relies on FileDrop data, which DragEnter ensures by allowing the Copy
            // effect only when that format is present.
            foreach (string p in (System.String[])e.Data.GetData(DataFormats.FileDrop, false))
            {
                // GetExtension includes the leading dot, which is why the comparisons use ".fmt"
                // and ".sp1"; a path without an extension matches neither.
                string ext = System.IO.Path.GetExtension(p);
                if (string.Compare(ext, ".fmt", true) == 0 ||
                    string.Compare(ext, ".sp1", true) == 0)
                {
                    FmtLoadList.Items.Add(p);
                }
            }
        }
        private void FmtLoadList_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // コピーの制限
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }
        #endregion

        #region エクセルファイル指定テキストボックス

        /// <summary>
        /// Reading runs only when the user confirms the dialog, so picking a file lists its sheets
        /// at once; cancel leaves both the path box and the sheet combo unchanged.
        /// </summary>
        private void xlsInfo_Reference_button_Click(object sender, System.EventArgs e)
        {
            if (openfileDialog(ReadExcelPathText) == DialogResult.OK)
                xls_Read_button_Click(sender, e);
        }

        /// <summary>
        /// Shared picker that writes the chosen path into the given box only on OK and returns the
        /// dialog result so the caller can decide whether to continue. Unlike the format picker it
        /// requires an existing file and also offers .csv.
        /// </summary>
        private DialogResult openfileDialog(System.Windows.Forms.TextBox t)
        {
            System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new OpenFileDialog();


            // ファイルの種類
            OpenFileDialog1.Filter = "EXCELファイル(*.xls;*.xlsm;*.csv)|*.xls;*.xlsm;*.csv";
            // タイトル
            OpenFileDialog1.Title = "開くファイルを選択してください";
            // ダイアログボックスを閉じる前に現在のディレクトリを復元するようにします。
            OpenFileDialog1.RestoreDirectory = true;
            // 存在しないファイルの名前が指定されたとき警告を表示します。
            OpenFileDialog1.CheckFileExists = true;
            // 存在しないパスが指定されたとき警告を表示する
            OpenFileDialog1.CheckPathExists = true;

            DialogResult s = OpenFileDialog1.ShowDialog();
            if (s == DialogResult.OK)
                t.Text = OpenFileDialog1.FileName;

            return s;

        }
        /// <summary>
        /// Same as openfileDialog, but the filter offers only .xlsm files.
        /// </summary>
        private DialogResult openfileDialog_xlsm(System.Windows.Forms.TextBox t)
        {
            System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new OpenFileDialog();


            // ファイルの種類
            OpenFileDialog1.Filter = "EXCELファイル(*.xlsm)|*.xlsm";
            // タイトル
            OpenFileDialog1.Title = "開くファイルを選択してください";
            // ダイアログボックスを閉じる前に現在のディレクトリを復元するようにします。
            OpenFileDialog1.RestoreDirectory = true;
            // 存在しないファイルの名前が指定されたとき警告を表示します。
            OpenFileDialog1.CheckFileExists = true;
            // 存在しないパスが指定されたとき警告を表示する
            OpenFileDialog1.CheckPathExists = true;

            DialogResult s = OpenFileDialog1.ShowDialog();
            if (s == DialogResult.OK)
                t.Text = OpenFileDialog1.FileName;

            return s;

        }
        //フォルダ指定テキストボックス(Format)
        private DialogResult OpenFolderDialog(System.Windows.Forms.TextBox t)
        {
            //FolderBrowserDialogクラスのインスタンスを作成
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            //上部に表示する説明テキストを指定する
            fbd.Description = "フォルダを指定してください。";
            //ルートフォルダを指定する
            //デフォルトでDesktop
            fbd.RootFolder = Environment.SpecialFolder.Desktop;
            //ユーザーが新しいフォルダを作成できるようにする
            //デフォルトでTrue
            fbd.ShowNewFolderButton = true;
            //ダイアログを表示する
            DialogResult s = fbd.ShowDialog(this);
            // SelectedPath is copied only on OK, so a cancelled dialog keeps the old folder text.
            if (s == DialogResult.OK)
                t.Text = fbd.SelectedPath;

            return s;
        }


        //Excel読込処理(xlsmの場合は、出力対象全シートを読む)
        private void xls_Read_button_Click(object sender, System.EventArgs e)
        {
            ProcessCheck();
            string excelPath = ReadExcelPathText.Text;
            // Passing true lets a compatible workbook also fill the two size boxes from its
            // property sheet.
            xls_Read_fmtsheet(excelPath, this.ReadExcelSheetCombo, true);
        }

        //Excel読込処理
        private void xls_Read_fmtsheet(string excelPath, System.Windows.Forms.ComboBox fmtselcombo,bool FmtMakeTab)
        {
            // GetExcelProcessList before opening and CompExcelProcessList in finally bracket the
            // Excel work; the early return for a missing file also passes through finally, so both
            // cleanup calls still run.
            GetExcelProcessList();
            _Workbook workbook = null;
            try
            {

                //ファイルが存在しない場合はメッセージ出力して終了
                if (!System.IO.File.Exists(excelPath))
                {
                    MessageBox.Show(this, "指定されたファイルは存在しません。", MsgCaption );
                    return;
                }
                // The combo is cleared only after the file check, so a missing file keeps the
                // previous sheet list and flag.
                fmtselcombo.Items.Clear();
                Microsoft.Office.Interop.Excel.Application eapp = GetExcelApplication();
                Workbooks ebooks = eapp.Workbooks;
                workbook = ebooks.Open(excelPath);
                foreach (Worksheet sh1 in workbook.Worksheets)
                {
                    // Only sheets whose type is 4 are listed, and any such sheet marks the
                    // workbook compatible. For sheets A (type 4) and B (other), only A is listed
                    // and the flag is true.
                    if (CheckSheetType(sh1) == 4)
                    {
                        fmtselcombo.Items.Add(sh1.Name);
                        FmtCompatibilityFlag = true;
                    }
                }
                // With no type-4 sheet every sheet is listed instead and the flag is cleared; for
                // sheets A and B of other types, both appear and the flag is false.
                if (fmtselcombo.Items.Count == 0)
                {
                    foreach (Worksheet sh1 in workbook.Worksheets)
                    {
                        fmtselcombo.Items.Add(sh1.Name);
                    }
                    FmtCompatibilityFlag = false;
                }
                // The list is still empty only if the workbook has no worksheets; then nothing is
                // selected and the combo text stays empty.
                if (fmtselcombo.Items.Count != 0)
                {
                    fmtselcombo.SelectedIndex = 0;
                }
                if (FmtCompatibilityFlag && FmtMakeTab)
                {
                    // GetFileNameWithoutExtension strips the part after the last dot, so a first
                    // sheet named "Form.v2" looks for "Form" followed by FMTPROPSHEET.
                    string FmtName = System.IO.Path.GetFileNameWithoutExtension(fmtselcombo.Text);
                    FmtName += FMTPROPSHEET;
                    // Indexing Worksheets by a name that does not exist throws, and the catch below
                    // tells the user.
                    _Worksheet sh = workbook.Worksheets[FmtName];   //出力フォーマットへの読込み
                    // Cells is 1-based: row 8, column 2 (B8) holds the length and B7 the side.
                    // Range.Text is the displayed text, so cell formatting shapes the value put in
                    // the boxes.
                    Range rg = (Range)sh.Cells[8, 2];
                    LengthSize_Text.Text = rg.Text.ToString() ;
                    rg = (Range)sh.Cells[7, 2];
                    SideSize_Text.Text = rg.Text.ToString();
                }
                else
                {
                    // Reached when the workbook has no compatible sheet or the caller passed
                    // false; the values come from the selected sheet through SetControlValue.
                    SetControlValue(fmtselcombo.Text, workbook);
                }
            }
            catch (Exception err)
            {
                // The error goes to the console while the user sees the path; finally still closes
                // Excel.
                Console.WriteLine(err);
                MessageBox.Show(this, "エクセルファイルの読み込みに失敗しました。\n" + excelPath, MsgCaption);
            }
            finally
            {
                //「Excel操作終了」
                CloseExcelApplication();
                CompExcelProcessList();
            }
        }
        #endregion

        #region フォーマット出力情報取得テキストボックス

        private void Format_Reference_button_Click(object sender, System.EventArgs e)
        {
            // The result is ignored; the folder box changes only when the user confirms.
            OpenFolderDialog(FormatFolderText);
        }
        #endregion

        #region フォーマット作成

        /// <summary>
        /// The rules run in a fixed order and the first failure shows its message and returns 1, so
        /// only one problem is reported per click. With both size boxes empty, only one message
        /// appears.
        /// </summary>
        private int FormatMake_Check()
        {
            if (string.IsNullOrEmpty(SideSize_Text.Text))
            {
                MessageBox.Show(this, "フォーマットのサイズが指定されていません。", MsgCaption);
                return 1;
            }
            if (string.IsNullOrEmpty(LengthSize_Text.Text))
            {
                MessageBox.Show(this, "フォーマットのサイズが指定されていません。", MsgCaption);
                return 1;
            }
            // Text that is not a number passes here; Form_GetAll then reports it.
            int size;
            // Zero is refused only when the text parses, so "0" and "00" are refused.
            if (int.TryParse(SideSize_Text.Text, out size) && size == 0)
            {
                MessageBox.Show(this, "フォーマットのサイズに０が指定されています。", MsgCaption);
                return 1;
            }
            if (int.TryParse(LengthSize_Text.Text, out size) && size == 0)
            {
                MessageBox.Show(this, "フォーマットのサイズに０が指定されています。", MsgCaption);
                return 1;
            }
            if (string.IsNullOrEmpty(ReadExcelPathText.Text))
            {
                MessageBox.Show(this, "エクセルファイルが指定されていません。", MsgCaption);
                return 1;
            }
            if (!File.Exists(ReadExcelPathText.Text))
            {
                MessageBox.Show(this, "エクセルファイルが見つかりません。", MsgCaption);
                return 1;
            }
            if (string.IsNullOrEmpty(FormatFolderText.Text))
            {
                MessageBox.Show(this, "フォーマットの出力先フォルダが指定されていません。", MsgCaption);
                return 1;
            }
            if (!Directory.Exists(FormatFolderText.Text))
            {
                MessageBox.Show(this, "フォーマットの出力先フォルダが見つかりません。", MsgCaption);
                return 1;
            }
            // The image size is required only while Image1 is unchecked, the same state in which
            // Image_CheckedChanged enables ImageSizeText.
            if (!Image1.Checked && string.IsNullOrEmpty(ImageSizeText.Text))
            {
                MessageBox.Show(this, "イメージフィールドのサイズが指定されていません。", MsgCaption);
                return 1;
            }
            // A selected sheet is needed only when not every sheet is output.
            if (!AllOutputCheck.Checked && string.IsNullOrEmpty(ReadExcelSheetCombo.Text))
            {
                MessageBox.Show(this, "出力するシートが選択されていません。", MsgCaption);
                return 1;
            }
            if (CheckXlsmMake.Checked && string.IsNullOrEmpty(TxtXlsmDir.Text))
            {
                MessageBox.Show(this, "出力先のエクセルファイル名が指定されていません。", MsgCaption);
                return 1;
            }
            // Only when the xlsm is made. The comparison is case-insensitive because both sides
            // are lowered, so a name ending in TEMP_XLS in any case is refused.
            if (CheckXlsmMake.Checked && TxtXlsmDir.Text.ToLower().EndsWith(TEMP_XLS.ToLower()))
            {
                MessageBox.Show(this, $"出力先のエクセルファイル名に、{TEMP_XLS}は指定できません。", MsgCaption2);
                return 1;
            }
            return 0;
        }

        //帳票フォーマット作成処理
        private void Format_Make_button_Click(object sender, System.EventArgs e)
        {
            // FormatMake_Check returns 1 on the first failed rule, after it has already shown its
            // own message, so this handler only has to stop. Non-numeric size text is left to
            // Form_GetAll below.
            if (this.FormatMake_Check() == 1) return;

            //フォーマットを作成すべき情報を集める
            FMTProperty p = Form_GetAll();

            //チェック
            
            if (p == null)
            {
                // A null property object from Form_GetAll is reported as a non-numeric setting.
                MessageBox.Show(this, "設定値に数字以外が入力されています。\n確認してください。", MsgCaption );
                return;
            }

            //チェック
            if (CheckXlsmMake.Checked && File.Exists(TxtXlsmDir.Text))
            {
                // An existing xlsm is never overwritten, while existing format files can be
                // overwritten after a prompt below.
                MessageBox.Show("指定されたxlsmファイルは既に存在します。\n新規ファイルを指定してください。", MsgCaption);
                return;
            }
            {
                // Every combo entry is added to makeFmtList, even when only the selected sheet is
                // output.
                for (int i = 0; i < ReadExcelSheetCombo.Items.Count; i++)
                {
                    p.makeFmtList.Add(ReadExcelSheetCombo.Items[i]);
                }
                if (AllOutputCheck.Checked)
                {
                    if (FmtCompatibilityFlag)
                    {
                        // The question is asked only when all sheets are output from a compatible
                        // workbook; otherwise UseFmtPropSize is not set here.
                        if (MessageBox.Show(this, "フォーマット互換形式のエクセルファイルが指定されています。エクセルファイルに設定しているフォーマットサイズを使用しますか？",
                                                MsgCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            p.UseFmtPropSize = true;
                        }
                        else
                        {
                            p.UseFmtPropSize = false;
                        }
                    }
                    // Each sheet's target file is checked in list order, and the first "No"
                    // cancels the whole run, so no file is made even after earlier "Yes" answers.
                    foreach (string txtexcelsheet in p.makeFmtList)
                    {
                        string makePath = MakeFmtName(txtexcelsheet);
                        if (File.Exists(Path.Combine(FormatFolderText.Text, makePath)))
                        {
                            if (MessageBox.Show(this, (makePath) + "ファイルは既に存在しています。上書きしますか？", "", MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // In single-sheet mode only the selected sheet's target file is checked.
                    string makePath = MakeFmtName(ReadExcelSheetCombo.Text);
                    if (File.Exists(Path.Combine(FormatFolderText.Text, makePath)))
                    {
                        if (MessageBox.Show(this, (makePath) + "ファイルは既に存在しています。上書きしますか？", "", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }
            }
            // This runs after the overwrite prompts, so the user may answer them and still be
            // stopped here. The check ignores case, so "Out.XLSM" is accepted.
            if (CheckXlsmMake.Checked && !TxtXlsmDir.Text.ToLower().EndsWith(".xlsm".ToLower()))
            {
                MessageBox.Show(this, "編集用xlsmファイルのパスがxlsmファイルを指定していません。");
                return;
            }

            if (CheckXlsmMake.Checked && TxtXlsmDir.Text.ToLower().EndsWith(".xlsm".ToLower()))
            {
                // The last '\' or '/' ends the folder, for example "C:\out\a.xlsm" gives maketop
                // "C:\out"; a bare file name is in the current folder.
                var tonarino = TxtXlsmDir.Text.LastIndexOfAny(new[] { '\\', '/' });
                var maketop = tonarino < 0 ? "." : TxtXlsmDir.Text.Substring(0, tonarino);
                // A bare file name gives ".", the current folder, which exists, so no prompt
                // appears.
                if (!Directory.Exists(maketop))
                {
                    if (MessageBox.Show(this, "保存するxlsmファイルのディレクトリは存在しません。\n作成しますか?", "フォルダ作成", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Directory.CreateDirectory(maketop);
                    }
                    else
                    {
                        // Declining to create the folder cancels the run before any work starts.
                        return;
                    }
                }
            }
            // XlsmMaked is reset only when the xlsm option is on; otherwise it keeps its earlier
            // value.
            if (CheckXlsmMake.Checked) this.XlsmMaked = false;  //処理開始時は未作成

            //フォーマット作成処理開始
            Form_EnableAll(false);
            this.UseWaitCursor = true;
            // The property object reaches the worker's DoWork handler as its argument; the form
            // stays disabled with a wait cursor after this handler returns.
            backgroundWorker.RunWorkerAsync(p);//	指定したイベントを開始します。
        }

        #endregion

        #region チェックボックス　イベント
        private void Column_Check_CheckedChanged(object sender, EventArgs e)
        {
            // The column and spacing boxes accept input only while the column option is checked.
            Column_Text.Enabled = Column_Check.Checked;
            Space_Text.Enabled = Column_Check.Checked;
        }

        private void Row_Check_CheckedChanged(object sender, EventArgs e)
        {
            // The row box follows the row option the same way.
            Row_Text.Enabled = Row_Check.Checked;
        }

        private void TopLeft_Check_CheckedChanged(object sender, EventArgs e)
        {
            Top_Text.Enabled = TopLeft_Check.Checked;
            // The top and left boxes follow the top-left option together.
            Left_Text.Enabled = TopLeft_Check.Checked;
        }

        private void Image_CheckedChanged(object sender, EventArgs e)
        {
            // This is the reverse of the other handlers: the image size can be typed only while
            // Image1 is unchecked, which matches the rule in FormatMake_Check.
            ImageSizeText.Enabled = !Image1.Checked;
        }
        #endregion
    }
}
