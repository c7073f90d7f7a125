/*
 * Collects settings for writing format (.fmt) files, or one reference Sp1 file, into an Excel
 * workbook, and stores those settings through FMTProperty. The constructor fills default values,
 * then overwrites them from the saved property file with Form_SetAll and applies the dependent
 * enable states with Form_EnableAll. Form_GetAll reads the controls back into a new FMTProperty,
 * and the close and output buttons both use it. The output button checks the file list, the
 * destination path and the template choice, fixes the extension to .xls or .xlsm, and disables the
 * form. It then closes or kills leftover Excel processes and passes the property object to
 * backgroundWorker2. One Excel Application instance is created lazily, shared through
 * GetExcelApplication and torn down by CloseExcelApplication, and the native ComDll entry points
 * are declared for reading format and Sp1 data.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;

namespace excel2fmt {
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form {
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button FmtLoad_Output_button;
		private System.Windows.Forms.Button FmtLoad_Reference_button;
		private System.Windows.Forms.ListBox FmtLoadList;
		private System.Windows.Forms.Button FmtInfo_Reference_button;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox ExcelFilePath_Text;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox FormatFolderText;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox ReadExcelPathText;
		private System.Windows.Forms.Button xls_Read_button;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox ReadExcelSheetCombo;
		private System.Windows.Forms.Button xlsInfo_Reference_button;
		private System.Windows.Forms.Button Format_Make_button;
		private System.Windows.Forms.Button Format_Reference_button;
		private System.Windows.Forms.CheckBox AllOutputCheck;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox SideSize_Text;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox LengthSize_Text;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton Image3;
		private System.Windows.Forms.RadioButton Image2;
		private System.Windows.Forms.RadioButton Image1;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox ImageSizeText;
		private System.Windows.Forms.CheckBox Comment_Check;
		private System.Windows.Forms.CheckBox Comment_Flag;
		private System.Windows.Forms.TextBox Space_Text;
		private System.Windows.Forms.TextBox Column_Text;
		private System.Windows.Forms.CheckBox Row_Check;
		private System.Windows.Forms.CheckBox Column_Check;
		private System.Windows.Forms.Button FmtLoad_Close_button;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox Row_Text;
		private System.Windows.Forms.Label Space_Lbl;
		private System.Windows.Forms.Label Column_Lbl;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox Top_Text;
		private System.Windows.Forms.TextBox Left_Text;
		private System.Windows.Forms.CheckBox TopLeft_Check;
		private System.Windows.Forms.ProgressBar Progress_Bar;
		private System.Windows.Forms.Label Progress_Lbl;
		private System.ComponentModel.BackgroundWorker backgroundWorker;
		private System.Windows.Forms.Button SettingWrite_Button;
		private System.Windows.Forms.Button SettingRead_Button;
		private System.Windows.Forms.Label Setting_Label;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.ComponentModel.BackgroundWorker backgroundWorker2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox TemplateCombo;
		private System.Windows.Forms.TabPage tabPageImgVw;
		private System.Windows.Forms.TabPage tabPageSp1Util;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonExecImageLink;
		private System.Windows.Forms.Button buttonReadImageExcel;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox comboBoxImageSheet;
		private System.Windows.Forms.Button buttonRefImageExcel;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textBoxExcelFilePathForImage;
		private System.Windows.Forms.Button Sp1Makebutton;
		private System.Windows.Forms.Button Sp1FileReferencebutton;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox textBoxSp1PathForSp1Tab;
		private System.Windows.Forms.Button Sp1ExcelReferencebutton;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox textBoxExcelPathForSp1;
		private System.Windows.Forms.Button buttonSp1Macro;
		private System.Windows.Forms.Button buttonSp1Prop;
		private System.Windows.Forms.TabPage tabPageExcel;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.ComboBox comboBoxSelFormat;
		private System.Windows.Forms.Button buttonRefExcel;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox textBoxExcelFile;
		private System.Windows.Forms.Button buttonMacEdit;
		private System.Windows.Forms.Button buttonLayoutToFrec;
		private System.Windows.Forms.Button buttonUpdOrgSheet;
		private System.Windows.Forms.Button buttonEditSheet;
		private System.Windows.Forms.TextBox SP1FilePathText;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Button Sp1FilePath_Reference_button;
		private System.Windows.Forms.Button buttonMacroReflection;
		private System.ComponentModel.BackgroundWorker backgroundWorker_ExecEwin;
		private System.Windows.Forms.Button buttonReadExcel;
		private System.ComponentModel.BackgroundWorker backgroundWorker_Sp1Make;
		private System.Windows.Forms.Button buttonGenSp1OutSheet;
		private System.Windows.Forms.Button buttonNotepadForOutMac;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox textBoxMacPathForSp1Mac;
		private System.Windows.Forms.Button FmtListClearBotton;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.ComboBox ShapeCombo;
		private System.Windows.Forms.Button ColorReferencebutton;
		private System.Windows.Forms.TextBox ColorText;
		private System.Windows.Forms.TextBox ClarityText;
		private System.Windows.Forms.TextBox ThickText;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton UnderSideRadio;
		private System.Windows.Forms.RadioButton RightSideRadio;
		private System.Windows.Forms.RadioButton LeftSideRadio;
		private System.Windows.Forms.RadioButton UpperSideRadio;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Button ImageFolderReferencebutton;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox ImageFolderText;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.TextBox FontSizeText;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TextBox FmtSizeLineText;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.TextBox FmtSizeColText;
		private System.Windows.Forms.Button ConfigReadButton;
		private System.Windows.Forms.TextBox TxtXlsmDir;
		private System.Windows.Forms.CheckBox CheckXlsmMake;
		private System.Windows.Forms.Button ButtonXlsmDestSelect;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.CheckBox CheckXlsmDelComment;
		private System.Windows.Forms.Button Button_ver;
		private System.Windows.Forms.Label Setting_Label_title;

		/// <summary>
		/// Static, so it is shared by every Form1 instance and readable without one; Form_GetAll
		/// sets it to 1 or 0 from Comment_Flag only after every numeric field has parsed, so a
		/// failed parse leaves the previous value in place.
		/// </summary>
		public static int CommentFlag;						// 読込時コメント転送フラグ
		public string MsgCaption = "フォーマット作成";		// メッセージキャプション
		public string MsgCaption2 = "フォーマット書出";		// メッセージキャプション
		/// <summary>
		/// Holds the ids of Excel processes found by GetExcelProcessList; CompExcelProcessList
		/// kills every Excel process whose id is not in this list, so the snapshot must be taken
		/// before Excel is started.
		/// </summary>
		private ArrayList ExcelProcessID = new ArrayList();
		private Form1.FMTHDRD fmthd;
		public bool XlsmMaked = true;
		private bool FmtCompatibilityFlag;
		/// <summary>
		/// The output button compares the end of the destination path with this name, ignoring
		/// case, and refuses to write over the template.
		/// </summary>
		public const string TEMP_XLS = "template.xlsm";		// テンプレートファイル名
		public const string STANDARD_TEMP_XLS = "standard_template.xls";		// テンプレートファイル名
		public const string EXPANSION_TEMP_XLS = "expansion_template.xls";	// テンプレートファイル名
		/// <summary>
		/// These three names fill TemplateCombo; choosing FMTEDITSHEET makes the output an .xlsm
		/// file, and that choice is required whenever a reference Sp1 file is given.
		/// </summary>
		public const string STANDARDSHEET = "標準のシート";
		public const string EXPANSIONSHEET = "拡張シート(デザイン補助)";
		public const string FMTEDITSHEET = "フォーマットエディタ互換";
		public const string SETTINGSHEET = "設定用";
		public const string TABLESHEET = ".表形式";
		public const string DRAWINGSHEET = ".画面";
		public const string MACROSHEET = ".マクロ";
		public const string SP1PROPSHEET = "sp1.プロパティ";
		public const string SP1MACROSHEET = "sp1.マクロ";
		public const string FMTPROPSHEET = ".プロパティ";
		public const string CHECKSHEET = ".check";
		public const string FMTCHECK = "_fmt.check_";
		public const string CFGFILENAME = "EntryWin.Cfg";
		/// <summary>
		/// Snapshot of TemplateCombo.Text, taken on the UI thread just before backgroundWorker2
		/// starts, rather than read from the control later.
		/// </summary>
		public string TemplateComboText;
		/// <summary>
		/// Snapshot of SP1FilePathText.Text taken at the same moment; an empty string means no
		/// reference Sp1 file was set.
		/// </summary>
		public string Sp1FileForReferences;

		private string lastMessage = "";
		private string SettingFile = "";
		#region Excelアプリケーション の取得＆解放
		/// <summary>
		/// Null means no Excel instance exists yet; GetExcelApplication creates it and
		/// CloseExcelApplication sets it back to null.
		/// </summary>
		private Microsoft.Office.Interop.Excel.Application xlsAppORG = null;

		/// <summary>
		/// The first call starts Excel with DisplayAlerts off, so Excel's confirmation prompts do
		/// not stop automated saves and closes; later calls return the same instance until
		/// CloseExcelApplication runs.
		/// </summary>
		public Microsoft.Office.Interop.Excel.Application GetExcelApplication() {
			if (xlsAppORG == null) {
				xlsAppORG = new Microsoft.Office.Interop.Excel.Application ();
				xlsAppORG.DisplayAlerts = false;
				}
			return xlsAppORG;
			}

		/// <summary>
		/// Does nothing when no instance exists. Otherwise each open workbook is marked as saved,
		/// so Close discards its changes without asking. Excel is then quit, its COM reference is
		/// released, and the field is cleared so the next GetExcelApplication starts a fresh
		/// instance. GC.Collect finalizes any runtime wrappers still holding Excel objects.
		/// </summary>
		public void CloseExcelApplication() {
			if (xlsAppORG != null) {
				foreach (Microsoft.Office.Interop.Excel._Workbook Workbook in xlsAppORG.Workbooks) {
					Workbook.Saved = true;
					Workbook.Close (Type.Missing, Type.Missing, Type.Missing);
					}
				xlsAppORG.Quit ();
				releaseComObject (xlsAppORG);
				xlsAppORG = null;
				GC.Collect ();
				}
			}

		/// <summary>
		/// Takes a snapshot of every running process named Excel, replacing any earlier list.
		/// </summary>
		private void GetExcelProcessList() {
			System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName ("Excel");
			ExcelProcessID.Clear ();
			foreach (System.Diagnostics.Process p in ps) {
				ExcelProcessID.Add (p.Id);
				}
			}

		/// <summary>
		/// Kills Excel processes that started after the snapshot: with ids {100} recorded and {100,
		/// 240} running now, only 240 is killed.
		/// </summary>
		private void CompExcelProcessList() {
			System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName ("Excel");
			foreach (System.Diagnostics.Process p in ps) {
				if (ExcelProcessID.IndexOf (p.Id) == -1) p.Kill ();
				}
			}

		/// <summary>
		/// Called before the background output starts. It closes this form's own Excel instance
		/// first, then waits half a second and pumps messages to give the process time to exit, and
		/// returns at once if no Excel process is left.
		/// </summary>
		private void ProcessCheck() {
			CloseExcelApplication ();
			Thread.Sleep (500);
			System.Windows.Forms.Application.DoEvents ();
			if (Process.GetProcessesByName ("Excel").Length == 0)
				return;
			if (Process.GetProcessesByName ("Excel").Length >= 1) {
				if (MessageBox.Show (this, "まだ Excel.EXE が起動しています。強制終了しますか？", "確認", MessageBoxButtons.YesNo) == DialogResult.Yes) {
					// タイトルバー名が空白のものだけ終了
					System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcessesByName ("Excel");
					foreach (System.Diagnostics.Process p in ps) {
						// Only processes with an empty main window title are killed, which leaves
						// Excel windows that show a title, such as workbooks the user has open,
						// running.
						if (string.Compare (p.MainWindowTitle, "", true) == 0) p.Kill ();
						}
					}
				}
			}
		#endregion

		#region 未使用メモリーの解放
		/// <summary>
		/// ReleaseComObject returns the remaining reference count, so the loop calls it until the
		/// count reaches zero; the IsComObject test stops it at once for an object that is not a
		/// COM wrapper.
		/// </summary>
		private void releaseComObject(Object objInput) {
			//doublereleaseする可能性があるので念のため二重にループ
			do {
				} while (System.Runtime.InteropServices.Marshal.IsComObject (objInput) && System.Runtime.InteropServices.Marshal.ReleaseComObject (objInput) > 0) ;
			objInput = null;
			}
		#endregion

		#region DLL宣言部
		/// <summary>
		/// Native entry points in ComDll.dll, bound by P/Invoke. The Int32* parameters take the
		/// address of a handle value, which is why those declarations need the unsafe keyword.
		/// Strings use the default ANSI marshaling, and get_fmt_fstr_DLL writes into the
		/// StringBuilder it receives, so the caller must give it enough capacity.
		/// </summary>
		[DllImport ("ComDll.dll")]
		public static extern int FmtLoad_DLL(string pFileName);
		[DllImport ("ComDll.dll")]
		public static unsafe extern int Get_FmtHd_DLL(Int32* lngFmt, IntPtr fmthd_ptr);
		[DllImport ("ComDll.dll")]
		public static unsafe extern int Get_FmtRec_DLL(Int32* lngFmt, Int32 count, IntPtr frec_ptr);
		[DllImport ("ComDll.dll")]
		public unsafe static extern int get_fmt_fstr_DLL(Int32* lngFmt, Int32 id, System.Text.StringBuilder sVal);
		[DllImport ("ComDll.dll")]
		public unsafe static extern Int32 get_fmt_macro_size_DLL(Int32* lngFmt, Int32 id);
		[DllImport ("ComDll.dll", EntryPoint = "Sp1Create_DLL")]
		public static extern int Sp1Create_DLL();
		[DllImport ("ComDll.dll")]
		public static unsafe extern int Sp1Load_DLL(Int32* lngSp1, string pFileName, Int32 st, Int32 ed, Int32* pError);
		[DllImport ("ComDll.dll")]
		public unsafe static extern int Get_Sp1Hd_DLL(Int32* lngSp1, IntPtr sp1hd_ptr);
		[DllImport ("ComDll.dll")]
		public unsafe static extern int Get_pFmtNo_DLL(Int32* lngSp1, Int32 fmt_no);
		#endregion

		#region 公通で使われている実測定義
		/// <summary>
		/// Declared against Com_Dll.dll, and it takes the handle by value as a 64-bit integer
		/// instead of through an Int32 pointer like the functions above.
		/// </summary>
		[DllImport ("Com_Dll.dll")]
		public static extern int FmtFree_DLL(Int64 lngFmt);
		#endregion


		/// <summary>
		/// Field order matters here: the hard-coded defaults below are written first, and
		/// Form_SetAll then overwrites only the fields the property file supplies.
		/// </summary>
		public Form1() {
			InitializeComponent ();

			// フォームをドラッグ可能にします
			this.AllowDrop = true;
			// A child control accepts a drop only when its own AllowDrop is true, so the tab
			// control, both pages and the format list are each enabled, not just the form.
			tabControl1.AllowDrop = true;
			tabPage1.AllowDrop = true;
			tabPage2.AllowDrop = true;
			FmtLoadList.AllowDrop = true;

			// コンボボックスに初期値をセット
			LengthSize_Text.Text = "25";
			// These stay in place only where Form_SetAll skips a control; with ColumnFlag not
			// equal to 1, for example, Column_Text keeps "1" and Space_Text keeps "1".
			SideSize_Text.Text = "80";
			Image1.Checked = true;
			ImageSizeText.Text = "12";
			Comment_Check.Checked = false;
			Comment_Flag.Checked = true;

			FormatFolderText.Text = @"C:\SuperEntry\Format";
			ReadExcelPathText.Text = "";
			ExcelFilePath_Text.Text = "";
			Column_Text.Text = "1";
			Space_Text.Text = "1";
			Left_Text.Text = "1";
			Top_Text.Text = "1";

			// Items are added in a fixed order; Form_SetAll selects one by setting Text to the
			// saved TemplateSheet name.
			TemplateCombo.Items.Add (STANDARDSHEET);
			TemplateCombo.Items.Add (EXPANSIONSHEET);
			TemplateCombo.Items.Add (FMTEDITSHEET);

			// Three drawing styles, with the first selected until something else changes it.
			ShapeCombo.Items.Add ("矩形の外形");
			ShapeCombo.Items.Add ("矩形内部を塗り潰し");
			ShapeCombo.Items.Add ("矩形内部を塗り潰し、外形も描画");
			ShapeCombo.SelectedIndex = 0;
			ClarityText.Text = "55";

			// Loads the saved settings into the controls, then Form_EnableAll(true) enables the
			// text boxes that depend on the checkboxes and radio buttons just restored.
			FMTProperty ConfigInfo = new FMTProperty();
			ConfigInfo.ReadPropertyFromFile();
			Form_SetAll(ConfigInfo);
			Form_EnableAll(true);
		}

		//-------------------------------------------
		// コントロールの使用可能/不可能の設定
		//-------------------------------------------
		private void Form_EnableAll(bool isEnable) {
			// Only direct children of the form are covered here, so the nested controls are also
			// set one by one below.
			foreach (Control c in Controls) {
				c.Enabled = isEnable;
				}
			ReadExcelPathText.Enabled = isEnable;
			xlsInfo_Reference_button.Enabled = isEnable;
			xls_Read_button.Enabled = isEnable;
			ReadExcelSheetCombo.Enabled = isEnable;
			AllOutputCheck.Enabled = isEnable;
			SideSize_Text.Enabled = isEnable;
			LengthSize_Text.Enabled = isEnable;
			Image1.Enabled = isEnable;
			Image2.Enabled = isEnable;
			Image3.Enabled = isEnable;
			ImageSizeText.Enabled = isEnable;
			Comment_Check.Enabled = isEnable;
			TopLeft_Check.Enabled = isEnable;
			Left_Text.Enabled = isEnable;
			Top_Text.Enabled = isEnable;
			Column_Check.Enabled = isEnable;
			Column_Text.Enabled = isEnable;
			Space_Text.Enabled = isEnable;
			Row_Check.Enabled = isEnable;
			Row_Text.Enabled = isEnable;
			FormatFolderText.Enabled = isEnable;
			Format_Reference_button.Enabled = isEnable;
			Format_Make_button.Enabled = isEnable;
			FmtLoadList.Enabled = isEnable;
			FmtLoad_Reference_button.Enabled = isEnable;
			Comment_Flag.Enabled = isEnable;
			TemplateCombo.Enabled = isEnable;
			ExcelFilePath_Text.Enabled = isEnable;
			FmtInfo_Reference_button.Enabled = isEnable;
			FmtLoad_Output_button.Enabled = isEnable;
			// When enabling, each text box follows its option: Image1 checked disables
			// ImageSizeText, and an unchecked Column_Check disables both Column_Text and
			// Space_Text. When disabling, all of them stay off.
			if (isEnable == true) {
				ImageSizeText.Enabled = !Image1.Checked;
				Column_Text.Enabled = Column_Check.Checked;
				Space_Text.Enabled = Column_Check.Checked;
				Row_Text.Enabled = Row_Check.Checked;
				Top_Text.Enabled = TopLeft_Check.Checked;
				Left_Text.Enabled = TopLeft_Check.Checked;
				}
			// These two buttons depend only on whether textBoxMacPathForSp1Mac has text, whatever
			// the value of isEnable.
			buttonMacroReflection.Enabled = (textBoxMacPathForSp1Mac.TextLength > 0) ? true : false;
			buttonNotepadForOutMac.Enabled = (textBoxMacPathForSp1Mac.TextLength > 0) ? true : false;
		}

		//-------------------------------------------
		// コントロールにプロパティ情報をセット
		//-------------------------------------------
		private void Form_SetAll(FMTProperty work) {
			String str;
			float h, w;
			// A read path already in the box is kept; the saved one is used only when the box is
			// empty.
			if (ReadExcelPathText.Text.Length == 0)
				ReadExcelPathText.Text = work.readExcelPath;	// リード元ファイル
			TemplateCombo.Text = work.TemplateSheet;			// 作成シート形式
			ExcelFilePath_Text.Text = work.writeExcelPath;		// ライトエクセルファイル
			textBoxExcelFile.Text = work.BoxExcelFile;			// 通常コピー用、
			textBoxExcelFilePathForImage.Text = work.BoxExcelFilePathForImage;	// 画像ビューコピー用、
			textBoxExcelPathForSp1.Text = work.textBoxExcelPathForSp1;	// Sp1UtilCtコピー用、
			textBoxSp1PathForSp1Tab.Text = work.textBoxSp1PathForSp1Tab;	// Sp1UtilCtコピー用、
			textBoxMacPathForSp1Mac.Text = work.textBoxMacPathForSp1Mac;	// Sp1コピー用、編集マクロコピー用　兼用と言うことでご勘弁を…
			h = work.FormatSize_Y;								// Ｙ方向の大きさ
			w = work.FormatSize_X;								// Ｘ方向の大きさ
			SideSize_Text.Text = w.ToString ();
			LengthSize_Text.Text = h.ToString ();
			str = work.OutputFolder;							// 出力先フォルダー
			FormatFolderText.Text = str;
			str = work.ImageSize.ToString ();
			// ImageCheck 1 selects Image2 and 2 selects Image3, and both show the saved size; any
			// other value selects Image1 and leaves ImageSizeText as it was.
			switch (work.ImageCheck) {
				case 1:
					Image2.Checked = true;
					ImageSizeText.Text = str;
					break;
				case 2:
					Image3.Checked = true;
					ImageSizeText.Text = str;
					break;
				default:
					Image1.Checked = true;
					break;
				}
			if (work.CommentCheck == 1) {
				Comment_Check.Checked = true;
				}
			else {
				Comment_Check.Checked = false;
				}
			// Each flag turns its checkbox on only when it is exactly 1, and the related numbers
			// are copied only in that case, so the boxes keep their earlier text otherwise.
			str = work.ColumnTimes.ToString ();
			if (work.ColumnFlag == 1) {
				Column_Check.Checked = true;
				Column_Text.Text = str;
				Space_Text.Text = work.SpaceSize.ToString ();
				}
			else {
				Column_Check.Checked = false;
				}
			if (work.RowFlag == 1) {
				Row_Check.Checked = true;
				Row_Text.Text = work.RowSize.ToString ();
				}
			else {
				Row_Check.Checked = false;
				}
			if (work.TopLeftFlag == 1) {
				TopLeft_Check.Checked = true;
				Top_Text.Text = work.TopPos.ToString ();
				Left_Text.Text = work.LeftPos.ToString ();
				}
			else {
				TopLeft_Check.Checked = false;
				}
			if (work.ComWriteCheck == 1) {
				Comment_Flag.Checked = true;
				}
			else {
				Comment_Flag.Checked = false;
				}
			}

		//-------------------------------------------
		// コントロールからプロパティ情報を取り出し
		//-------------------------------------------
		private FMTProperty Form_GetAll() {
			// Every Int32.Parse runs inside the try, so an empty, non-numeric or out-of-range
			// entry in any enabled numeric field makes the method return null instead of a partly
			// filled object; callers treat null as a validation failure.
			FMTProperty work;

			work = new FMTProperty();
			try {
				work.readExcelPath = ReadExcelPathText.Text;	// リード元ファイル

				work.TemplateSheet = TemplateCombo.Text;		// 作成シート形式
				work.writeExcelPath = ExcelFilePath_Text.Text;	// ライトエクセルファイル

				work.AllOutputCheck = AllOutputCheck.Checked;	// 全シートリードチェック
				work.FmtName = ReadExcelSheetCombo.Text;

				work.BoxExcelFile = this.textBoxExcelFile.Text;		// 通常、コピー用
				work.BoxExcelFilePathForImage = this.textBoxExcelFilePathForImage.Text;	// 画像ビュー、コピー用
				work.textBoxExcelPathForSp1 = this.textBoxExcelPathForSp1.Text;	// Sp1UtilCtコピー用
				work.textBoxSp1PathForSp1Tab = this.textBoxSp1PathForSp1Tab.Text;	// Sp1UtilCtコピー用
				work.textBoxMacPathForSp1Mac = this.textBoxMacPathForSp1Mac.Text;	// Sp1コピー用

				work.FormatSize_X = Int32.Parse (SideSize_Text.Text);		// Ｘ方向の大きさ
				work.FormatSize_Y = Int32.Parse (LengthSize_Text.Text);		// Ｙ方向の大きさ
				work.OutputFolder = FormatFolderText.Text;					// 出力先フォルダー
				// This mirrors Form_SetAll: Image2 gives ImageCheck 1 and Image3 gives 2, and
				// either way the size is parsed. Image1 stores 0 for both values and never parses
				// ImageSizeText.
				if (Image1.Checked == false) {
					work.ImageSize = Int32.Parse (ImageSizeText.Text);		// ビットマップファイル数
					if (Image2.Checked) {
						work.ImageCheck = 1;
						}
					else {
						work.ImageCheck = 2;
						}
					}
				else {
					work.ImageCheck = 0;
					work.ImageSize = 0;
					}
				if (Comment_Check.Checked) {
					work.CommentCheck = 1;								// コメント出力
					}
				else {
					work.CommentCheck = 0;								// コメント出力しない
					}
				// The column count and spacing are parsed only when this box is checked, so
				// invalid text in those boxes is ignored while it is off.
				if (Column_Check.Checked) {								// フォームが並んで二つ以上ある場合
					work.ColumnFlag = 1;
					work.ColumnTimes = Int32.Parse (Column_Text.Text);	// 列の倍数
					work.SpaceSize = Int32.Parse (Space_Text.Text);		// 列間のセルの列数
					}
				else {													// フォームが横に並んでいない
					work.ColumnFlag = 0;
					}
				if (Row_Check.Checked) {								// 一つのフォーマットが指定以上の列数のセルがある場合
					work.RowFlag = 1;
					work.RowSize = Int32.Parse (Row_Text.Text);			// 横の整数位置から行を変える位置
					}
				else {
					work.RowFlag = 0;
					}
				if (TopLeft_Check.Checked) {							// テンプレートシートの位置情報をフォーマットの形状を転記するシートに合わせる
					work.TopLeftFlag = 1;
					work.TopPos = Int32.Parse (Top_Text.Text);			// フォーマットの位置をテンプレートシートの上から何行開けるか
					work.LeftPos = Int32.Parse (Left_Text.Text);		// フォーマットの位置をテンプレートシートの左から何列開けるか
					}
				else {
					// With the option off, both positions are stored as 1 whatever the text boxes
					// contain.
					work.TopLeftFlag = 0;
					work.TopPos = 1;
					work.LeftPos = 1;
					}
				if (Comment_Flag.Checked) {
					CommentFlag = 1;									// 読込時コメント転送する
					}
				else {
					CommentFlag = 0;									// 読込時コメント転送しない
					}
				// The property object stores the same 1 or 0 that was just placed in the static
				// CommentFlag.
				work.ComWriteCheck = CommentFlag;
				}
				catch {
				return null;
				}
			return work;
		}

		/// <summary>
		/// Settings are saved only if Form_GetAll succeeds, so invalid numeric input skips the save
		/// without a message; the Excel instance is released before the form closes either way.
		/// </summary>
		private void FmtLoad_Close_button_Click(object sender, System.EventArgs e) {
			FMTProperty work = Form_GetAll ();
			if (work != null) work.WritePropertyToFile ();
			CloseExcelApplication ();
			Close ();
			}

		/// <summary>
		/// Maps a saved position code to exactly one checked radio button: 1 is left, 2 is upper, 3
		/// is right and 4 is under, and any other value falls back to left.
		/// </summary>
		private void SetImagePostYP(int value){
			switch(value){
			case 1:
				UpperSideRadio.Checked = false;
				LeftSideRadio.Checked = true;
				RightSideRadio.Checked = false;
				UnderSideRadio.Checked= false;
				break;
			case 2:
				UpperSideRadio.Checked = true;
				LeftSideRadio.Checked = false;
				RightSideRadio.Checked = false;
				UnderSideRadio.Checked= false;
				break;
			case 3:
				UpperSideRadio.Checked = false;
				LeftSideRadio.Checked = false;
				RightSideRadio.Checked = true;
				UnderSideRadio.Checked= false;
				break;
			case 4:
				UpperSideRadio.Checked = false;
				LeftSideRadio.Checked = false;
				RightSideRadio.Checked = false;
				UnderSideRadio.Checked= true;
				break;
			default:
				UpperSideRadio.Checked = false;
				LeftSideRadio.Checked = true;
				RightSideRadio.Checked = false;
				UnderSideRadio.Checked= false;
				break;
			}
		}

		/// <summary>
		/// A non-empty SP1FilePathText later forces the output button to require a .fmt file as the
		/// first list item and the FMTEDITSHEET template.
		/// </summary>
		private void Sp1FilePath_Reference_button_Click(object sender, EventArgs e) {
			OpenFileDialog OpenFileDialogWin = new OpenFileDialog ();
			OpenFileDialogWin.Multiselect = false;							// 複数選択不可能
			OpenFileDialogWin.Filter = "Sp1ファイル(*.sp1)|*.sp1";				// 絞込値
			OpenFileDialogWin.Title = "開くファイルを選択してください";				// ダイアログのタイトル
			OpenFileDialogWin.RestoreDirectory = true;						// ダイアログを閉じるとき、現在のディレクトリを元に戻すかどうか
			OpenFileDialogWin.CheckFileExists = true;							// 存在しないファイルを表示する場合
			OpenFileDialogWin.CheckPathExists = true;							// 存在しないパスを指定された場合
			if (OpenFileDialogWin.ShowDialog () == DialogResult.OK) {
				SP1FilePathText.Text = OpenFileDialogWin.FileName;
				}
			} // 参照ボタンのクリック終了

		/// <summary>
		/// The selected files are appended to the list without removing paths that are already
		/// there; the filter offers .fmt and .sp1 files.
		/// </summary>
		private void FmtLoad_Reference_button_Click(object sender, System.EventArgs e) {
			OpenFileDialog OpenFileDialogWin = new OpenFileDialog ();
			OpenFileDialogWin.Multiselect = true;								// 複数選択可能
			OpenFileDialogWin.Filter = "FMTファイル(*.fmt)|*.fmt|Sp1ファイル(*.sp1)|*.sp1";	// 絞込値
			OpenFileDialogWin.Title = "開くファイルを選択してください";					// ダイアログのタイトル
			OpenFileDialogWin.RestoreDirectory = true;							// ダイアログを閉じるとき、現在のディレクトリを元に戻すかどうか
			OpenFileDialogWin.CheckFileExists = true;							// 存在しないファイルを表示する場合
			OpenFileDialogWin.CheckPathExists = true;							// 存在しないパスを指定された場合
			if (OpenFileDialogWin.ShowDialog () == DialogResult.OK) {
				foreach (string fileName in OpenFileDialogWin.FileNames) {
					FmtLoadList.Items.Add (fileName);
					}
				}
			} // 参照ボタンのクリック終了

		private void FmtLoad_Output_button_Click(object sender, System.EventArgs e) {
			// フォーマットの出力
			if (FmtLoadList.Items.Count == 0) {
				MessageBox.Show (this, "出力処理を行うフォーマットファイルまたはＳＰ１ファイルを選択してください。", MsgCaption2);
				return;
				}
			// With two or more items, any .sp1 file (compared in upper case, so ".Sp1" matches
			// too) stops the output; a single .sp1 item passes this check.
			if (1 < FmtLoadList.Items.Count) {
				for (Int32 i = 0; i < FmtLoadList.Items.Count; i++) {
					if (Path.GetExtension ((string)FmtLoadList.Items[i]).ToUpper ().Equals (".SP1")) {
					   MessageBox.Show (this, "SP1ファイルを出力する場合は、複数ファイルを選択出来ません。", MsgCaption2);
					   return;
					   }
					}
				}
			if (string.IsNullOrEmpty (ExcelFilePath_Text.Text)) {				// 出力先ファイルの指定が無い場合
				MessageBox.Show (this, "出力先のエクセルファイル名が指定されていません。", MsgCaption2);
				return;
				}
			// Compared in lower case, so "C:\work\Template.XLSM" is rejected, and so is
			// "mytemplate.xlsm", because it ends with the template name.
			if (ExcelFilePath_Text.Text.ToLower ().EndsWith (Form1.TEMP_XLS.ToLower ())) {	// 出力先ファイルがテンプレートの場合
				MessageBox.Show (this, string.Format ("出力先のエクセルファイル名に、{0}は指定できません。", Form1.TEMP_XLS), MsgCaption2);
				return;
				}
			FMTProperty work;
			// Settings are read and validated before any path text is rewritten, so a parse
			// failure leaves the destination box unchanged.
			work = Form_GetAll ();											// 画面定義の取得
			if (work == null) {
				MessageBox.Show (this, "設定値に数字以外が入力されています。\n確認してください。", MsgCaption2);
				return;
				}

			// Only the first list item is checked for the .fmt extension; the file must also
			// exist, which matters when the path was typed in by hand.
			if (SP1FilePathText.Text.Length > 0) {								// Sp1ファイルがあった場合の処理
				if (Path.GetExtension ((String)FmtLoadList.Items[0]).ToUpper ().Equals (".FMT") == false) {
				MessageBox.Show (this, "参照用Sp1ファイルが設定されています。\n" +
									   "フォーマットファイルが選択されているか確認してください。", MsgCaption2);	// フォーマットファイル以外が選択されている場合
					return;
					}
				if (TemplateCombo.Text.Equals (FMTEDITSHEET) == false) {
				MessageBox.Show (this, "参照用Sp1ファイルが設定されています。\n" +
									   "シートのひな形をフォーマットエディタ互換にしてください。", MsgCaption2);
					return;
					}
				if (File.Exists (SP1FilePathText.Text) == false) {
					MessageBox.Show (this, "入力されているSp1ファイルは存在しません。\n確認してください。", MsgCaption2);	// referenceで、参照ファイルを入力すると必成り存在しているファイルが入るので、手入力したときのみ発生するエラー
					return;
					}
				}

			// Any template other than FMTEDITSHEET produces an .xls workbook, and an .sp1 first
			// item is refused here.
			if (TemplateCombo.Text.Equals (FMTEDITSHEET) == false) {			// フォーマットエディタ互換以外の場合
				string tmp;

				tmp = Path.GetExtension ((String)FmtLoadList.Items[0]);
				if (tmp.ToUpper ().Equals (".SP1")) {						// SP1ファイルだったら
					MessageBox.Show (this, "SP1ファイルが選択されています。" +
										   "フォーマットエディタ互換形式を選択してください。", MsgCaption2);	// SP1ファイルが選択されている場合
					return;
					}
				tmp = Path.GetExtension (ExcelFilePath_Text.Text);
				// Path.GetExtension returns an empty string both for "out" and for "out.", so the
				// name becomes "out.xls" either way, without doubling the period.
				if (tmp == "") {											// 拡張子がない場合は、指定アプリケーションを尋ねる
					if (MessageBox.Show (this, "保存するエクセルファイルに拡張子がありません。" +
												"\n拡張子xlsを付加しますか?", MsgCaption, MessageBoxButtons.YesNo) == DialogResult.Yes) {
						if (ExcelFilePath_Text.Text.ToLower ().EndsWith (".")) {
							ExcelFilePath_Text.Text += "xls";
							}
						else {
							ExcelFilePath_Text.Text += ".xls";
							}
						work.writeExcelPath = ExcelFilePath_Text.Text;		// ライトエクセルファイル
						if (File.Exists (ExcelFilePath_Text.Text)) {		// 同じエクセルファイルが無いか確認。
							MessageBox.Show ("出力先のエクセルファイルは既に存在します。\n新規ファイルを指定してください。");
							return;
							}

						}
					else
						return;
					}
				// tmp still holds the old extension, so this block also runs after the Yes branch
				// above: it cuts at the last period and adds ".xls" again, which leaves the name
				// unchanged and repeats the existence check. "book.xlsx" becomes "book.xls". A
				// path that already ends in .xls, in any case, skips this block and is not tested
				// for existence here.
				if (tmp.ToLower ().Equals (".xls") == false) {				// 拡張子がxls以外の場合、加工しないと、excelを呼び出した時点でエラーになる。
					ExcelFilePath_Text.Text = ExcelFilePath_Text.Text.Substring (0, ExcelFilePath_Text.Text.ToLower ().LastIndexOf ("."));
					ExcelFilePath_Text.Text += ".xls";
					work.writeExcelPath = ExcelFilePath_Text.Text;			// ライトエクセルファイル
					if (File.Exists (ExcelFilePath_Text.Text)) {			// 同じエクセルファイルが無いか確認。
						MessageBox.Show ("出力先のエクセルファイルは既に存在します。\n新規ファイルを指定してください。");
						return;
						}
					}
				}
			else {
				string tmp;

				// Same steps as the .xls branch, but they produce ".xlsm": "out" or "out." becomes
				// "out.xlsm", and "book.xls" becomes "book.xlsm" before the existence check.
				tmp = Path.GetExtension (ExcelFilePath_Text.Text);
				if (tmp == "") {											// 拡張子がない場合は、指定アプリケーションを尋ねる
					if (MessageBox.Show (this, "保存するエクセルファイルに拡張子がありません。" +
												"\n拡張子.xlsmを付加しますか?", MsgCaption, MessageBoxButtons.YesNo) == DialogResult.Yes) {
						if (ExcelFilePath_Text.Text.ToLower ().EndsWith (".")) {
							ExcelFilePath_Text.Text += "xlsm";
							}
						else {
							ExcelFilePath_Text.Text += ".xlsm";
							}
						work.writeExcelPath = ExcelFilePath_Text.Text;		// ライトエクセルファイル
						if (File.Exists (ExcelFilePath_Text.Text)) {		// 同じエクセルファイルが無いか確認。
							MessageBox.Show ("出力先のエクセルファイルは既に存在します。\n新規ファイルを指定してください。");
							return;
							}
						}
					else
						return;
					}
				if (tmp.ToLower ().Equals (".xlsm") == false) {				// 拡張子がxlsm以外の場合、加工しないと、excelを呼び出した時点でエラーになる。
					ExcelFilePath_Text.Text = ExcelFilePath_Text.Text.Substring (0, ExcelFilePath_Text.Text.ToLower ().LastIndexOf ("."));
					ExcelFilePath_Text.Text += ".xlsm";
					work.writeExcelPath = ExcelFilePath_Text.Text;			// ライトエクセルファイル
					if (File.Exists (ExcelFilePath_Text.Text)) {			// 同じエクセルファイルが無いか確認。
						MessageBox.Show ("出力先のエクセルファイルは既に存在します。\n新規ファイルを指定してください。");
						return;
						}
					}
				}
			// Both values are copied from the controls after every check has passed and just
			// before the worker starts.
			TemplateComboText = TemplateCombo.Text;
			Sp1FileForReferences = SP1FilePathText.Text;
			// Disabling the form includes FmtLoad_Output_button, which keeps RunWorkerAsync from
			// being called again while backgroundWorker2 is busy; a second call while busy would
			// throw.
			Form_EnableAll (false);
			UseWaitCursor = true;
			// The list items are copied into the property object, so the worker gets the file
			// names with the other settings in one argument.
			foreach (object o in FmtLoadList.Items) {
				work.FmtFileList.Add (o.ToString ());
				}
			// Releases this form's Excel instance and offers to kill windowless Excel processes
			// before the export starts its own work.
			ProcessCheck ();
			// ここからBGW実行処理
			textBoxExcelFile.Text = textBoxExcelFilePathForImage.Text = textBoxExcelPathForSp1.Text = ExcelFilePath_Text.Text;
			// The FMTProperty object reaches the worker's DoWork handler as e.Argument.
			backgroundWorker2.RunWorkerAsync (work);
			} // 出力ボタンのクリック終了
		}
	}
