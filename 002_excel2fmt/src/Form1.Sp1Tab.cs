/*
 * Runs the SP1 tab of the form. It checks the Excel and SP1 paths, gathers the settings into an
 * FMTProperty, disables the form and hands the settings to a background worker. Other handlers
 * start helper programs (sp1prop.exe, sp1macro.exe, notepad) through waitForExitProcess, which
 * blocks until the program exits. The rest switch controls on or off from a text box or checkbox.
 */
using System;
using System.Resources;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace excel2fmt
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The checks run in a fixed order, and the first one that fails shows a message and
		/// returns. Only when all pass are the settings read, the form disabled and the worker
		/// started.
		/// </summary>
		private void Sp1Makebutton_Click(object sender, System.EventArgs e)
		{
			if (this.textBoxExcelPathForSp1.Text.Length == 0)
			{
				MessageBox.Show(this, "エクセルファイルのパスが入力されていません。");
				return;
			}
			if (!File.Exists(this.textBoxExcelPathForSp1.Text))
			{
				MessageBox.Show(this, "指定されたエクセルファイルが存在していません。");
				return;
			}
			
			//XLSの場合は受け付けさせない。
			if (System.IO.Path.GetExtension(this.textBoxExcelPathForSp1.Text).ToUpper().Equals(".XLS")) {
				// ToUpper makes the test ignore case, so "a.Xls" is rejected. Any other extension,
				// such as ".xlsx", gets past this check.
				MessageBox.Show(this, "選択するエクセルファイルはXLSMファイル形式を選択してください。。");
				return;
			}

			if (this.textBoxSp1PathForSp1Tab.Text.Length == 0)
			{
				MessageBox.Show(this, "SP1ファイルのパスが入力されていません。");
				return;
			}
			// Lowercasing the path makes "DATA.SP1" pass as well as "data.sp1".
			if (!this.textBoxSp1PathForSp1Tab.Text.ToLower().EndsWith(".sp1".ToLower()))
			{
				MessageBox.Show(this, "SP1ファイルのパスがSP1ファイルを指定していません。");
				return;
			}

			if (this.textBoxSp1PathForSp1Tab.Text.ToLower().EndsWith(".sp1".ToLower()))
			{
				
				// A path with no '\' or '/' is a file in the current folder.
				int lastPos = this.textBoxSp1PathForSp1Tab.Text.LastIndexOfAny(new[] { '\\', '/' });
				// For "C:\out\a.sp1", lastPos is 6 and dirpath is "C:\out".
				string dirpath = lastPos < 0 ? "." : this.textBoxSp1PathForSp1Tab.Text.Substring(0, lastPos);
				if (!Directory.Exists(dirpath))
				{
					// Answering No cancels the whole run. Yes creates the folder, along with any
					// missing parent folders.
					if (MessageBox.Show(this, "保存するSP1ファイルのディレクトリは存在しません。\n作成しますか?", "フォルダ作成", MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						System.IO.Directory.CreateDirectory(dirpath);
					}
					else {
						return;
					}
				}
			}

			FMTProperty fp = Form_GetAll();
			// Form_GetAll returns null when a setting is not numeric.
			if (fp == null)
			{
				MessageBox.Show(this, "設定値に数字以外が入力されています。\n確認してください。", MsgCaption);
				return;
			}
			// The Excel path is set after Form_GetAll, so it travels to the worker inside fp with
			// the other settings.
			fp.readExcelPath = this.textBoxExcelPathForSp1.Text;

			// Disabling the form before the worker starts keeps the inputs from changing and stops
			// a second click during the run. RunWorkerAsync throws if the worker is already busy.
			Form_EnableAll(false);

			this.backgroundWorker_Sp1Make.RunWorkerAsync(fp);

		}

		private void Sp1ExcelReferencebutton_Click(object sender, System.EventArgs e)
		{
			openfileDialog_xlsm(this.textBoxExcelPathForSp1);
		}

		private void Sp1FileReferencebutton_Click(object sender, System.EventArgs e)
		{
			
			OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.Filter = "SP1ファイル(*.SP1)|*.sp1";
			openFileDialog1.FilterIndex = 0;
			openFileDialog1.Title = "開くファイルを選択してください";
			openFileDialog1.RestoreDirectory = true;

			// The file need not exist, so the user can name a new SP1 file to create. Its folder
			// must still exist.
			openFileDialog1.CheckFileExists = false;
			openFileDialog1.CheckPathExists = true;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.textBoxSp1PathForSp1Tab.Text = openFileDialog1.FileName;
			}
		}
		
		/// <summary>
		/// Returns the program's exit code, or -10 when a path with a folder part points to a
		/// missing file. It returns -7 when starting or waiting throws. A bare name such as
		/// "notepad" has an empty folder part, so it skips the file check and is left to
		/// Process.Start to find. The call blocks the UI thread until the program exits.
		/// </summary>
		private int waitForExitProcess(string modpath,string paramsStr) {
			int Result = -7;
			if (Path.GetDirectoryName(modpath).Length >0 && !File.Exists(modpath))
			{
				MessageBox.Show(this, "動作環境が不正です。必要なプログラムが見つかりませんでした。[" + modpath + "]", "確認");
				return -10;
			}
			try
			{
				System.Diagnostics.Process myProcess = new System.Diagnostics.Process();
				myProcess.StartInfo.WindowStyle =  System.Diagnostics.ProcessWindowStyle.Normal;
				myProcess.StartInfo.FileName = modpath;
				myProcess.StartInfo.Arguments = paramsStr ;
				
				myProcess.Start();
				myProcess.WaitForExit();

				Result = myProcess.ExitCode;
				myProcess.Dispose();
				
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, ex.Message + ex.StackTrace + "," + (modpath ?? "") + ", " + (paramsStr ?? "") , "エラー");
			}
			return Result;
		}
		
		void buttonSp1Prop_Click(object sender, EventArgs e)
		{
			
			System.Text.StringBuilder programDir = new System.Text.StringBuilder();
			getSuperEntryProgramPath(programDir);

			//Sp1を処理するプログラムのファイルパス:共通
			string modPath = Path.Combine(programDir.ToString(),"sp1prop.exe");
			// The helper program is checked before the SP1 file, so a missing helper is reported
			// first.
			if(!File.Exists(modPath)){
					MessageBox.Show(this, "プロパティ表示のプログラムが見つかりませんでした。(sp1prop.exe)", "確認");
					return ;
			}
			//SP1ファイルの存在チェック
			if (!File.Exists(this.textBoxSp1PathForSp1Tab.Text))
			{
					MessageBox.Show(this, "Sp1ファイルが見つかりませんでした。:" + this.textBoxSp1PathForSp1Tab.Text, "確認");
					return ;
			}
			// The path is quoted so a path with spaces reaches the helper as one argument.
			this.waitForExitProcess(modPath, "\"" + this.textBoxSp1PathForSp1Tab.Text + "\"") ;
		}
		
		void Setting_Label_Click(object sender, EventArgs e)
		{
			
		}
		
		void Button_ver_Click(object sender, EventArgs e)
		{
			ForVersion ver = new ForVersion();
			ver.ShowDialog();
			ver.Dispose();
		}
		
		void buttonSp1Macro_Click(object sender, EventArgs e)
		{
			
			System.Text.StringBuilder programDir = new System.Text.StringBuilder();
			getSuperEntryProgramPath(programDir);

			//Sp1を処理するプログラムのファイルパス:共通
			string modPath = Path.Combine(programDir.ToString(),"sp1macro.exe");
			if(!File.Exists(modPath)){
					MessageBox.Show(this, "マクロ編集のプログラムが見つかりませんでした。(sp1macro.exe)", "確認");
					return ;
			}
			//SP1ファイルの存在チェック
			if (!File.Exists(this.textBoxSp1PathForSp1Tab.Text))
			{
					MessageBox.Show(this, "Sp1ファイルが見つかりませんでした。:" + this.textBoxSp1PathForSp1Tab.Text, "確認");
					return ;
			}
			// The exit code is ignored. The form does not respond until sp1macro.exe closes.
			this.waitForExitProcess(modPath, "\"" + this.textBoxSp1PathForSp1Tab.Text + "\"") ;
		}
		
		void buttonNotepadForOutMac_Click(object sender, EventArgs e)
		{
			// Nothing happens when the path is empty or names no existing file.
			if(this.textBoxMacPathForSp1Mac.TextLength>0){
				if (System.IO.File.Exists(this.textBoxMacPathForSp1Mac.Text)) {
					System.Text.StringBuilder modpath = new System.Text.StringBuilder();
					modpath.Append('"').Append(this.textBoxMacPathForSp1Mac.Text).Append('"');
					this.waitForExitProcess("notepad" , modpath.ToString());
				}
			}
		}
		/// <summary>
		/// Both buttons depend only on the path text being non-empty, not on the file existing. The
		/// notepad handler checks existence itself.
		/// </summary>
		void textBoxMacPathForSp1Mac_TextChanged(object sender, EventArgs e)
		{
			//アドレスの文字列有無を確認
			this.buttonMacroReflection.Enabled = (this.textBoxMacPathForSp1Mac.TextLength>0)? true : false ;
			this.buttonNotepadForOutMac.Enabled = (this.textBoxMacPathForSp1Mac.TextLength>0)? true : false ;
		}
		void CheckXlsmMake_CheckedChanged(object sender, EventArgs e)
		{
			// The destination box, its browse button and the delete-comment option are usable only
			// while XLSM output is checked.
			this.TxtXlsmDir.Enabled = this.CheckXlsmMake.Checked;
			this.CheckXlsmDelComment.Enabled = this.CheckXlsmMake.Checked;
			this.ButtonXlsmDestSelect.Enabled = this.CheckXlsmMake.Checked;
		}
		void ButtonXlsmDestSelect_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialogXlsm = new OpenFileDialog();

			openFileDialogXlsm.Filter = "XLSMファイル(*.xlsm)|*.xlsm";
			openFileDialogXlsm.FilterIndex = 0;
			openFileDialogXlsm.Title = "開くファイルを選択してください";
			openFileDialogXlsm.RestoreDirectory = true;

			openFileDialogXlsm.CheckFileExists = false;
			openFileDialogXlsm.CheckPathExists = true;


			if (openFileDialogXlsm.ShowDialog() == DialogResult.OK)
			{
					this.TxtXlsmDir.Text = openFileDialogXlsm.FileName;
			}
		}
		
		void CheckXlsmDelComment_CheckedChanged(object sender, EventArgs e)
		{
			// The copy goes one way only: changing Comment_Flag does not update
			// CheckXlsmDelComment.
			this.Comment_Flag.Checked = this.CheckXlsmDelComment.Checked;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components can be null when the form holds no designer components, so it is disposed
			// only when present.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
