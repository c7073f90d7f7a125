namespace excel2fmt
{
	partial class Form1
	{
		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.FmtLoad_Output_button = new System.Windows.Forms.Button();
			this.FmtLoad_Reference_button = new System.Windows.Forms.Button();
			this.FmtLoadList = new System.Windows.Forms.ListBox();
			this.FmtInfo_Reference_button = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ExcelFilePath_Text = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.FormatFolderText = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ReadExcelPathText = new System.Windows.Forms.TextBox();
			this.xls_Read_button = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.ReadExcelSheetCombo = new System.Windows.Forms.ComboBox();
			this.xlsInfo_Reference_button = new System.Windows.Forms.Button();
			this.Format_Make_button = new System.Windows.Forms.Button();
			this.Format_Reference_button = new System.Windows.Forms.Button();
			this.AllOutputCheck = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SideSize_Text = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.LengthSize_Text = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Image3 = new System.Windows.Forms.RadioButton();
			this.Image2 = new System.Windows.Forms.RadioButton();
			this.Image1 = new System.Windows.Forms.RadioButton();
			this.label9 = new System.Windows.Forms.Label();
			this.ImageSizeText = new System.Windows.Forms.TextBox();
			this.Comment_Check = new System.Windows.Forms.CheckBox();
			this.Comment_Flag = new System.Windows.Forms.CheckBox();
			this.Space_Text = new System.Windows.Forms.TextBox();
			this.Column_Text = new System.Windows.Forms.TextBox();
			this.Row_Check = new System.Windows.Forms.CheckBox();
			this.Column_Check = new System.Windows.Forms.CheckBox();
			this.FmtLoad_Close_button = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.Row_Text = new System.Windows.Forms.TextBox();
			this.Space_Lbl = new System.Windows.Forms.Label();
			this.Column_Lbl = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.Top_Text = new System.Windows.Forms.TextBox();
			this.Left_Text = new System.Windows.Forms.TextBox();
			this.TopLeft_Check = new System.Windows.Forms.CheckBox();
			this.Progress_Bar = new System.Windows.Forms.ProgressBar();
			this.Progress_Lbl = new System.Windows.Forms.Label();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.SettingWrite_Button = new System.Windows.Forms.Button();
			this.SettingRead_Button = new System.Windows.Forms.Button();
			this.Setting_Label = new System.Windows.Forms.Label();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
			this.label13 = new System.Windows.Forms.Label();
			this.TemplateCombo = new System.Windows.Forms.ComboBox();
			this.tabPageImgVw = new System.Windows.Forms.TabPage();
			this.tabPageSp1Util = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonExecImageLink = new System.Windows.Forms.Button();
			this.buttonReadImageExcel = new System.Windows.Forms.Button();
			this.label14 = new System.Windows.Forms.Label();
			this.comboBoxImageSheet = new System.Windows.Forms.ComboBox();
			this.buttonRefImageExcel = new System.Windows.Forms.Button();
			this.label15 = new System.Windows.Forms.Label();
			this.textBoxExcelFilePathForImage = new System.Windows.Forms.TextBox();
			this.Sp1Makebutton = new System.Windows.Forms.Button();
			this.Sp1FileReferencebutton = new System.Windows.Forms.Button();
			this.label16 = new System.Windows.Forms.Label();
			this.textBoxSp1PathForSp1Tab = new System.Windows.Forms.TextBox();
			this.Sp1ExcelReferencebutton = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.textBoxExcelPathForSp1 = new System.Windows.Forms.TextBox();
			this.buttonSp1Macro = new System.Windows.Forms.Button();
			this.buttonSp1Prop = new System.Windows.Forms.Button();
			this.tabPageExcel = new System.Windows.Forms.TabPage();
			this.label18 = new System.Windows.Forms.Label();
			this.comboBoxSelFormat = new System.Windows.Forms.ComboBox();
			this.buttonRefExcel = new System.Windows.Forms.Button();
			this.label19 = new System.Windows.Forms.Label();
			this.textBoxExcelFile = new System.Windows.Forms.TextBox();
			this.buttonMacEdit = new System.Windows.Forms.Button();
			this.buttonLayoutToFrec = new System.Windows.Forms.Button();
			this.buttonUpdOrgSheet = new System.Windows.Forms.Button();
			this.buttonEditSheet = new System.Windows.Forms.Button();
			this.SP1FilePathText = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.Sp1FilePath_Reference_button = new System.Windows.Forms.Button();
			this.buttonMacroReflection = new System.Windows.Forms.Button();
			this.backgroundWorker_ExecEwin = new System.ComponentModel.BackgroundWorker();
			this.buttonReadExcel = new System.Windows.Forms.Button();
			this.backgroundWorker_Sp1Make = new System.ComponentModel.BackgroundWorker();
			this.buttonGenSp1OutSheet = new System.Windows.Forms.Button();
			this.buttonNotepadForOutMac = new System.Windows.Forms.Button();
			this.label21 = new System.Windows.Forms.Label();
			this.textBoxMacPathForSp1Mac = new System.Windows.Forms.TextBox();
			this.FmtListClearBotton = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.ShapeCombo = new System.Windows.Forms.ComboBox();
			this.ColorReferencebutton = new System.Windows.Forms.Button();
			this.ColorText = new System.Windows.Forms.TextBox();
			this.ClarityText = new System.Windows.Forms.TextBox();
			this.ThickText = new System.Windows.Forms.TextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.UnderSideRadio = new System.Windows.Forms.RadioButton();
			this.RightSideRadio = new System.Windows.Forms.RadioButton();
			this.LeftSideRadio = new System.Windows.Forms.RadioButton();
			this.UpperSideRadio = new System.Windows.Forms.RadioButton();
			this.label26 = new System.Windows.Forms.Label();
			this.ImageFolderReferencebutton = new System.Windows.Forms.Button();
			this.label25 = new System.Windows.Forms.Label();
			this.ImageFolderText = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.FontSizeText = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.FmtSizeLineText = new System.Windows.Forms.TextBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.FmtSizeColText = new System.Windows.Forms.TextBox();
			this.ConfigReadButton = new System.Windows.Forms.Button();
			this.TxtXlsmDir = new System.Windows.Forms.TextBox();
			this.CheckXlsmMake = new System.Windows.Forms.CheckBox();
			this.ButtonXlsmDestSelect = new System.Windows.Forms.Button();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.CheckXlsmDelComment = new System.Windows.Forms.CheckBox();
			this.Button_ver = new System.Windows.Forms.Button();
			this.Setting_Label_title = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPageImgVw.SuspendLayout();
			this.tabPageSp1Util.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPageExcel.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPageImgVw);
			this.tabControl1.Controls.Add(this.tabPageSp1Util);
			this.tabControl1.Controls.Add(this.tabPageExcel);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(624, 430);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.CheckXlsmDelComment);
			this.tabPage1.Controls.Add(this.label33);
			this.tabPage1.Controls.Add(this.label32);
			this.tabPage1.Controls.Add(this.label31);
			this.tabPage1.Controls.Add(this.ButtonXlsmDestSelect);
			this.tabPage1.Controls.Add(this.CheckXlsmMake);
			this.tabPage1.Controls.Add(this.TxtXlsmDir);
			this.tabPage1.Controls.Add(this.TopLeft_Check);
			this.tabPage1.Controls.Add(this.Left_Text);
			this.tabPage1.Controls.Add(this.Top_Text);
			this.tabPage1.Controls.Add(this.label12);
			this.tabPage1.Controls.Add(this.label11);
			this.tabPage1.Controls.Add(this.Column_Lbl);
			this.tabPage1.Controls.Add(this.Space_Lbl);
			this.tabPage1.Controls.Add(this.Row_Text);
			this.tabPage1.Controls.Add(this.label10);
			this.tabPage1.Controls.Add(this.Column_Check);
			this.tabPage1.Controls.Add(this.Row_Check);
			this.tabPage1.Controls.Add(this.Column_Text);
			this.tabPage1.Controls.Add(this.Space_Text);
			this.tabPage1.Controls.Add(this.Comment_Check);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.LengthSize_Text);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.label8);
			this.tabPage1.Controls.Add(this.SideSize_Text);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.AllOutputCheck);
			this.tabPage1.Controls.Add(this.Format_Reference_button);
			this.tabPage1.Controls.Add(this.Format_Make_button);
			this.tabPage1.Controls.Add(this.xlsInfo_Reference_button);
			this.tabPage1.Controls.Add(this.ReadExcelSheetCombo);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.xls_Read_button);
			this.tabPage1.Controls.Add(this.ReadExcelPathText);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.FormatFolderText);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Text = "Excel→FMT";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.FmtListClearBotton);
			this.tabPage2.Controls.Add(this.Sp1FilePath_Reference_button);
			this.tabPage2.Controls.Add(this.label20);
			this.tabPage2.Controls.Add(this.SP1FilePathText);
			this.tabPage2.Controls.Add(this.TemplateCombo);
			this.tabPage2.Controls.Add(this.label13);
			this.tabPage2.Controls.Add(this.Comment_Flag);
			this.tabPage2.Controls.Add(this.ExcelFilePath_Text);
			this.tabPage2.Controls.Add(this.label1);
			this.tabPage2.Controls.Add(this.label2);
			this.tabPage2.Controls.Add(this.FmtInfo_Reference_button);
			this.tabPage2.Controls.Add(this.FmtLoadList);
			this.tabPage2.Controls.Add(this.FmtLoad_Reference_button);
			this.tabPage2.Controls.Add(this.FmtLoad_Output_button);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.UseVisualStyleBackColor = true;
			this.tabPage2.Text = "FMT→Excel";
			// 
			// FmtLoad_Output_button
			// 
			this.FmtLoad_Output_button.Location = new System.Drawing.Point(490, 360);
			this.FmtLoad_Output_button.Name = "FmtLoad_Output_button";
			this.FmtLoad_Output_button.Size = new System.Drawing.Size(85, 28);
			this.FmtLoad_Output_button.Text = "出力";
			this.FmtLoad_Output_button.UseVisualStyleBackColor = true;
			this.FmtLoad_Output_button.Click += new System.EventHandler(this.FmtLoad_Output_button_Click);
			// 
			// FmtLoad_Reference_button
			// 
			this.FmtLoad_Reference_button.Location = new System.Drawing.Point(490, 32);
			this.FmtLoad_Reference_button.Name = "FmtLoad_Reference_button";
			this.FmtLoad_Reference_button.Size = new System.Drawing.Size(70, 24);
			this.FmtLoad_Reference_button.Text = "参照";
			this.FmtLoad_Reference_button.UseVisualStyleBackColor = true;
			this.FmtLoad_Reference_button.Click += new System.EventHandler(this.FmtLoad_Reference_button_Click);
			// 
			// FmtLoadList
			// 
			this.FmtLoadList.Location = new System.Drawing.Point(10, 32);
			this.FmtLoadList.Name = "FmtLoadList";
			this.FmtLoadList.Size = new System.Drawing.Size(470, 160);
			this.FmtLoadList.HorizontalScrollbar = true;
			this.FmtLoadList.DragDrop += new System.Windows.Forms.DragEventHandler(this.FmtLoadList_DragDrop);
			this.FmtLoadList.DragEnter += new System.Windows.Forms.DragEventHandler(this.FmtLoadList_DragEnter);
			// 
			// FmtInfo_Reference_button
			// 
			this.FmtInfo_Reference_button.Location = new System.Drawing.Point(490, 260);
			this.FmtInfo_Reference_button.Name = "FmtInfo_Reference_button";
			this.FmtInfo_Reference_button.Size = new System.Drawing.Size(70, 24);
			this.FmtInfo_Reference_button.Text = "参照";
			this.FmtInfo_Reference_button.UseVisualStyleBackColor = true;
			this.FmtInfo_Reference_button.Click += new System.EventHandler(this.FmtInfo_Reference_button_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 264);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 20);
			this.label2.Text = "出力Excel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 20);
			this.label1.Text = "FMTファイル";
			// 
			// ExcelFilePath_Text
			// 
			this.ExcelFilePath_Text.Location = new System.Drawing.Point(105, 262);
			this.ExcelFilePath_Text.Name = "ExcelFilePath_Text";
			this.ExcelFilePath_Text.Size = new System.Drawing.Size(375, 20);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(10, 70);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(90, 20);
			this.label4.Text = "出力フォルダ";
			// 
			// FormatFolderText
			// 
			this.FormatFolderText.Location = new System.Drawing.Point(105, 68);
			this.FormatFolderText.Name = "FormatFolderText";
			this.FormatFolderText.Size = new System.Drawing.Size(380, 20);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(90, 20);
			this.label3.Text = "Excelファイル";
			// 
			// ReadExcelPathText
			// 
			this.ReadExcelPathText.Location = new System.Drawing.Point(105, 12);
			this.ReadExcelPathText.Name = "ReadExcelPathText";
			this.ReadExcelPathText.Size = new System.Drawing.Size(380, 20);
			this.ReadExcelPathText.TextChanged += new System.EventHandler(this.ReadExcelPathText_TextChanged);
			// 
			// xls_Read_button
			// 
			this.xls_Read_button.Location = new System.Drawing.Point(550, 10);
			this.xls_Read_button.Name = "xls_Read_button";
			this.xls_Read_button.Size = new System.Drawing.Size(55, 24);
			this.xls_Read_button.Text = "読込";
			this.xls_Read_button.UseVisualStyleBackColor = true;
			this.xls_Read_button.Click += new System.EventHandler(this.xls_Read_button_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(10, 42);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(90, 20);
			this.label5.Text = "シート";
			// 
			// ReadExcelSheetCombo
			// 
			this.ReadExcelSheetCombo.Location = new System.Drawing.Point(105, 40);
			this.ReadExcelSheetCombo.Name = "ReadExcelSheetCombo";
			this.ReadExcelSheetCombo.Size = new System.Drawing.Size(240, 20);
			// 
			// xlsInfo_Reference_button
			// 
			this.xlsInfo_Reference_button.Location = new System.Drawing.Point(490, 10);
			this.xlsInfo_Reference_button.Name = "xlsInfo_Reference_button";
			this.xlsInfo_Reference_button.Size = new System.Drawing.Size(55, 24);
			this.xlsInfo_Reference_button.Text = "参照";
			this.xlsInfo_Reference_button.UseVisualStyleBackColor = true;
			this.xlsInfo_Reference_button.Click += new System.EventHandler(this.xlsInfo_Reference_button_Click);
			// 
			// Format_Make_button
			// 
			this.Format_Make_button.Location = new System.Drawing.Point(520, 370);
			this.Format_Make_button.Name = "Format_Make_button";
			this.Format_Make_button.Size = new System.Drawing.Size(85, 28);
			this.Format_Make_button.Text = "作成";
			this.Format_Make_button.UseVisualStyleBackColor = true;
			this.Format_Make_button.Click += new System.EventHandler(this.Format_Make_button_Click);
			// 
			// Format_Reference_button
			// 
			this.Format_Reference_button.Location = new System.Drawing.Point(490, 66);
			this.Format_Reference_button.Name = "Format_Reference_button";
			this.Format_Reference_button.Size = new System.Drawing.Size(55, 24);
			this.Format_Reference_button.Text = "参照";
			this.Format_Reference_button.UseVisualStyleBackColor = true;
			this.Format_Reference_button.Click += new System.EventHandler(this.Format_Reference_button_Click);
			// 
			// AllOutputCheck
			// 
			this.AllOutputCheck.Location = new System.Drawing.Point(355, 40);
			this.AllOutputCheck.Name = "AllOutputCheck";
			this.AllOutputCheck.Size = new System.Drawing.Size(150, 22);
			this.AllOutputCheck.Text = "全シートを出力";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 100);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(90, 20);
			this.label6.Text = "フォーマット";
			// 
			// SideSize_Text
			// 
			this.SideSize_Text.Location = new System.Drawing.Point(145, 98);
			this.SideSize_Text.Name = "SideSize_Text";
			this.SideSize_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(105, 100);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(40, 20);
			this.label8.Text = "桁数";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(205, 100);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 20);
			this.label7.Text = "行数";
			// 
			// LengthSize_Text
			// 
			this.LengthSize_Text.Location = new System.Drawing.Point(245, 98);
			this.LengthSize_Text.Name = "LengthSize_Text";
			this.LengthSize_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ImageSizeText);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.Image1);
			this.groupBox1.Controls.Add(this.Image2);
			this.groupBox1.Controls.Add(this.Image3);
			this.groupBox1.Location = new System.Drawing.Point(10, 128);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(290, 80);
			this.groupBox1.Text = "画像欄";
			// 
			// Image3
			// 
			this.Image3.Location = new System.Drawing.Point(180, 20);
			this.Image3.Name = "Image3";
			this.Image3.Size = new System.Drawing.Size(80, 22);
			this.Image3.Text = "下";
			this.Image3.CheckedChanged += new System.EventHandler(this.Image_CheckedChanged);
			// 
			// Image2
			// 
			this.Image2.Location = new System.Drawing.Point(95, 20);
			this.Image2.Name = "Image2";
			this.Image2.Size = new System.Drawing.Size(80, 22);
			this.Image2.Text = "右";
			this.Image2.CheckedChanged += new System.EventHandler(this.Image_CheckedChanged);
			// 
			// Image1
			// 
			this.Image1.Location = new System.Drawing.Point(10, 20);
			this.Image1.Name = "Image1";
			this.Image1.Size = new System.Drawing.Size(80, 22);
			this.Image1.Text = "なし";
			this.Image1.CheckedChanged += new System.EventHandler(this.Image_CheckedChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 50);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 20);
			this.label9.Text = "画像サイズ";
			// 
			// ImageSizeText
			// 
			this.ImageSizeText.Location = new System.Drawing.Point(95, 48);
			this.ImageSizeText.Name = "ImageSizeText";
			this.ImageSizeText.Size = new System.Drawing.Size(50, 20);
			// 
			// Comment_Check
			// 
			this.Comment_Check.Location = new System.Drawing.Point(310, 130);
			this.Comment_Check.Name = "Comment_Check";
			this.Comment_Check.Size = new System.Drawing.Size(200, 22);
			this.Comment_Check.Text = "コメント欄を挿入";
			// 
			// Comment_Flag
			// 
			this.Comment_Flag.Location = new System.Drawing.Point(355, 232);
			this.Comment_Flag.Name = "Comment_Flag";
			this.Comment_Flag.Size = new System.Drawing.Size(200, 22);
			this.Comment_Flag.Visible = false;
			// 
			// Space_Text
			// 
			this.Space_Text.Location = new System.Drawing.Point(265, 218);
			this.Space_Text.Name = "Space_Text";
			this.Space_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// Column_Text
			// 
			this.Column_Text.Location = new System.Drawing.Point(165, 218);
			this.Column_Text.Name = "Column_Text";
			this.Column_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// Row_Check
			// 
			this.Row_Check.Location = new System.Drawing.Point(10, 246);
			this.Row_Check.Name = "Row_Check";
			this.Row_Check.Size = new System.Drawing.Size(110, 22);
			this.Row_Check.Text = "縦に並べる";
			this.Row_Check.CheckedChanged += new System.EventHandler(this.Row_Check_CheckedChanged);
			// 
			// Column_Check
			// 
			this.Column_Check.Location = new System.Drawing.Point(10, 218);
			this.Column_Check.Name = "Column_Check";
			this.Column_Check.Size = new System.Drawing.Size(110, 22);
			this.Column_Check.Text = "横に並べる";
			this.Column_Check.CheckedChanged += new System.EventHandler(this.Column_Check_CheckedChanged);
			// 
			// FmtLoad_Close_button
			// 
			this.FmtLoad_Close_button.Location = new System.Drawing.Point(542, 474);
			this.FmtLoad_Close_button.Name = "FmtLoad_Close_button";
			this.FmtLoad_Close_button.Size = new System.Drawing.Size(90, 28);
			this.FmtLoad_Close_button.Text = "閉じる";
			this.FmtLoad_Close_button.UseVisualStyleBackColor = true;
			this.FmtLoad_Close_button.Click += new System.EventHandler(this.FmtLoad_Close_button_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(125, 248);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(40, 20);
			this.label10.Text = "間隔";
			// 
			// Row_Text
			// 
			this.Row_Text.Location = new System.Drawing.Point(165, 246);
			this.Row_Text.Name = "Row_Text";
			this.Row_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// Space_Lbl
			// 
			this.Space_Lbl.Location = new System.Drawing.Point(225, 220);
			this.Space_Lbl.Name = "Space_Lbl";
			this.Space_Lbl.Size = new System.Drawing.Size(40, 20);
			this.Space_Lbl.Text = "間隔";
			// 
			// Column_Lbl
			// 
			this.Column_Lbl.Location = new System.Drawing.Point(125, 220);
			this.Column_Lbl.Name = "Column_Lbl";
			this.Column_Lbl.Size = new System.Drawing.Size(40, 20);
			this.Column_Lbl.Text = "個数";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(125, 276);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 20);
			this.label11.Text = "上";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(225, 276);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(40, 20);
			this.label12.Text = "左";
			// 
			// Top_Text
			// 
			this.Top_Text.Location = new System.Drawing.Point(165, 274);
			this.Top_Text.Name = "Top_Text";
			this.Top_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// Left_Text
			// 
			this.Left_Text.Location = new System.Drawing.Point(265, 274);
			this.Left_Text.Name = "Left_Text";
			this.Left_Text.Size = new System.Drawing.Size(50, 20);
			// 
			// TopLeft_Check
			// 
			this.TopLeft_Check.Location = new System.Drawing.Point(10, 274);
			this.TopLeft_Check.Name = "TopLeft_Check";
			this.TopLeft_Check.Size = new System.Drawing.Size(110, 22);
			this.TopLeft_Check.Text = "位置を固定";
			this.TopLeft_Check.CheckedChanged += new System.EventHandler(this.TopLeft_Check_CheckedChanged);
			// 
			// Progress_Bar
			// 
			this.Progress_Bar.Location = new System.Drawing.Point(8, 446);
			this.Progress_Bar.Name = "Progress_Bar";
			this.Progress_Bar.Size = new System.Drawing.Size(420, 18);
			// 
			// Progress_Lbl
			// 
			this.Progress_Lbl.Location = new System.Drawing.Point(436, 447);
			this.Progress_Lbl.Name = "Progress_Lbl";
			this.Progress_Lbl.Size = new System.Drawing.Size(196, 18);
			this.Progress_Lbl.Text = "待機中：";
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// SettingWrite_Button
			// 
			this.SettingWrite_Button.Location = new System.Drawing.Point(104, 474);
			this.SettingWrite_Button.Name = "SettingWrite_Button";
			this.SettingWrite_Button.Size = new System.Drawing.Size(90, 28);
			this.SettingWrite_Button.Text = "設定保存";
			this.SettingWrite_Button.UseVisualStyleBackColor = true;
			this.SettingWrite_Button.Click += new System.EventHandler(this.SettingWrite_Button_Click);
			// 
			// SettingRead_Button
			// 
			this.SettingRead_Button.Location = new System.Drawing.Point(8, 474);
			this.SettingRead_Button.Name = "SettingRead_Button";
			this.SettingRead_Button.Size = new System.Drawing.Size(90, 28);
			this.SettingRead_Button.Text = "設定読込";
			this.SettingRead_Button.UseVisualStyleBackColor = true;
			this.SettingRead_Button.Click += new System.EventHandler(this.SettingRead_Button_Click);
			// 
			// Setting_Label
			// 
			this.Setting_Label.Location = new System.Drawing.Point(260, 480);
			this.Setting_Label.Name = "Setting_Label";
			this.Setting_Label.Size = new System.Drawing.Size(180, 18);
			this.Setting_Label.Text = "";
			this.Setting_Label.Click += new System.EventHandler(this.Setting_Label_Click);
			// 
			// saveFileDialog
			// 
			// 
			// backgroundWorker2
			// 
			this.backgroundWorker2.WorkerReportsProgress = true;
			this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
			this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(10, 234);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(90, 20);
			this.label13.Text = "テンプレート";
			// 
			// TemplateCombo
			// 
			this.TemplateCombo.Location = new System.Drawing.Point(105, 232);
			this.TemplateCombo.Name = "TemplateCombo";
			this.TemplateCombo.Size = new System.Drawing.Size(240, 20);
			this.TemplateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// tabPageImgVw
			// 
			this.tabPageImgVw.Controls.Add(this.groupBox3);
			this.tabPageImgVw.Controls.Add(this.groupBox4);
			this.tabPageImgVw.Controls.Add(this.groupBox5);
			this.tabPageImgVw.Controls.Add(this.textBoxExcelFilePathForImage);
			this.tabPageImgVw.Controls.Add(this.label15);
			this.tabPageImgVw.Controls.Add(this.buttonRefImageExcel);
			this.tabPageImgVw.Controls.Add(this.comboBoxImageSheet);
			this.tabPageImgVw.Controls.Add(this.label14);
			this.tabPageImgVw.Controls.Add(this.buttonReadImageExcel);
			this.tabPageImgVw.Controls.Add(this.groupBox2);
			this.tabPageImgVw.Name = "tabPageImgVw";
			this.tabPageImgVw.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageImgVw.UseVisualStyleBackColor = true;
			this.tabPageImgVw.Text = "画像関連付け";
			// 
			// tabPageSp1Util
			// 
			this.tabPageSp1Util.Controls.Add(this.buttonSp1Prop);
			this.tabPageSp1Util.Controls.Add(this.buttonSp1Macro);
			this.tabPageSp1Util.Controls.Add(this.textBoxExcelPathForSp1);
			this.tabPageSp1Util.Controls.Add(this.label17);
			this.tabPageSp1Util.Controls.Add(this.Sp1ExcelReferencebutton);
			this.tabPageSp1Util.Controls.Add(this.textBoxSp1PathForSp1Tab);
			this.tabPageSp1Util.Controls.Add(this.label16);
			this.tabPageSp1Util.Controls.Add(this.Sp1FileReferencebutton);
			this.tabPageSp1Util.Controls.Add(this.Sp1Makebutton);
			this.tabPageSp1Util.Name = "tabPageSp1Util";
			this.tabPageSp1Util.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSp1Util.UseVisualStyleBackColor = true;
			this.tabPageSp1Util.Text = "SP1";
			this.tabPageSp1Util.Click += new System.EventHandler(this.tabPageSp1Util_Click);
			this.tabPageSp1Util.Enter += new System.EventHandler(this.tabPageSp1Util_Enter);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonExecImageLink);
			this.groupBox2.Location = new System.Drawing.Point(10, 300);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(590, 60);
			this.groupBox2.Text = "関連付け";
			// 
			// buttonExecImageLink
			// 
			this.buttonExecImageLink.Location = new System.Drawing.Point(10, 20);
			this.buttonExecImageLink.Name = "buttonExecImageLink";
			this.buttonExecImageLink.Size = new System.Drawing.Size(150, 28);
			this.buttonExecImageLink.Text = "関連付け実行";
			this.buttonExecImageLink.UseVisualStyleBackColor = true;
			this.buttonExecImageLink.Click += new System.EventHandler(this.buttonExecImageLink_Click);
			// 
			// buttonReadImageExcel
			// 
			this.buttonReadImageExcel.Location = new System.Drawing.Point(550, 10);
			this.buttonReadImageExcel.Name = "buttonReadImageExcel";
			this.buttonReadImageExcel.Size = new System.Drawing.Size(55, 24);
			this.buttonReadImageExcel.Text = "読込";
			this.buttonReadImageExcel.UseVisualStyleBackColor = true;
			this.buttonReadImageExcel.Click += new System.EventHandler(this.buttonReadImageExcel_Click);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(10, 42);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(90, 20);
			this.label14.Text = "シート";
			// 
			// comboBoxImageSheet
			// 
			this.comboBoxImageSheet.Location = new System.Drawing.Point(105, 40);
			this.comboBoxImageSheet.Name = "comboBoxImageSheet";
			this.comboBoxImageSheet.Size = new System.Drawing.Size(240, 20);
			this.comboBoxImageSheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxImageSheet.SelectionChangeCommitted += new System.EventHandler(this.comboBoxImageSheet_SelectionChangeCommitted);
			// 
			// buttonRefImageExcel
			// 
			this.buttonRefImageExcel.Location = new System.Drawing.Point(490, 10);
			this.buttonRefImageExcel.Name = "buttonRefImageExcel";
			this.buttonRefImageExcel.Size = new System.Drawing.Size(55, 24);
			this.buttonRefImageExcel.Text = "参照";
			this.buttonRefImageExcel.UseVisualStyleBackColor = true;
			this.buttonRefImageExcel.Click += new System.EventHandler(this.buttonRefImageExcel_Click);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(10, 14);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(90, 20);
			this.label15.Text = "Excelファイル";
			// 
			// textBoxExcelFilePathForImage
			// 
			this.textBoxExcelFilePathForImage.Location = new System.Drawing.Point(105, 12);
			this.textBoxExcelFilePathForImage.Name = "textBoxExcelFilePathForImage";
			this.textBoxExcelFilePathForImage.Size = new System.Drawing.Size(380, 20);
			// 
			// Sp1Makebutton
			// 
			this.Sp1Makebutton.Location = new System.Drawing.Point(105, 74);
			this.Sp1Makebutton.Name = "Sp1Makebutton";
			this.Sp1Makebutton.Size = new System.Drawing.Size(120, 28);
			this.Sp1Makebutton.Text = "SP1作成";
			this.Sp1Makebutton.UseVisualStyleBackColor = true;
			this.Sp1Makebutton.Click += new System.EventHandler(this.Sp1Makebutton_Click);
			// 
			// Sp1FileReferencebutton
			// 
			this.Sp1FileReferencebutton.Location = new System.Drawing.Point(490, 38);
			this.Sp1FileReferencebutton.Name = "Sp1FileReferencebutton";
			this.Sp1FileReferencebutton.Size = new System.Drawing.Size(55, 24);
			this.Sp1FileReferencebutton.Text = "参照";
			this.Sp1FileReferencebutton.UseVisualStyleBackColor = true;
			this.Sp1FileReferencebutton.Click += new System.EventHandler(this.Sp1FileReferencebutton_Click);
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(10, 42);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(90, 20);
			this.label16.Text = "SP1ファイル";
			// 
			// textBoxSp1PathForSp1Tab
			// 
			this.textBoxSp1PathForSp1Tab.Location = new System.Drawing.Point(105, 40);
			this.textBoxSp1PathForSp1Tab.Name = "textBoxSp1PathForSp1Tab";
			this.textBoxSp1PathForSp1Tab.Size = new System.Drawing.Size(380, 20);
			this.textBoxSp1PathForSp1Tab.TextChanged += new System.EventHandler(this.textBoxSp1PathForSp1Tab_TextChanged);
			// 
			// Sp1ExcelReferencebutton
			// 
			this.Sp1ExcelReferencebutton.Location = new System.Drawing.Point(490, 10);
			this.Sp1ExcelReferencebutton.Name = "Sp1ExcelReferencebutton";
			this.Sp1ExcelReferencebutton.Size = new System.Drawing.Size(55, 24);
			this.Sp1ExcelReferencebutton.Text = "参照";
			this.Sp1ExcelReferencebutton.UseVisualStyleBackColor = true;
			this.Sp1ExcelReferencebutton.Click += new System.EventHandler(this.Sp1ExcelReferencebutton_Click);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(10, 14);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(90, 20);
			this.label17.Text = "Excelファイル";
			// 
			// textBoxExcelPathForSp1
			// 
			this.textBoxExcelPathForSp1.Location = new System.Drawing.Point(105, 12);
			this.textBoxExcelPathForSp1.Name = "textBoxExcelPathForSp1";
			this.textBoxExcelPathForSp1.Size = new System.Drawing.Size(380, 20);
			this.textBoxExcelPathForSp1.TextChanged += new System.EventHandler(this.textBoxExcelPathForSp1_TextChanged);
			// 
			// buttonSp1Macro
			// 
			this.buttonSp1Macro.Location = new System.Drawing.Point(365, 74);
			this.buttonSp1Macro.Name = "buttonSp1Macro";
			this.buttonSp1Macro.Size = new System.Drawing.Size(120, 28);
			this.buttonSp1Macro.Text = "マクロ";
			this.buttonSp1Macro.UseVisualStyleBackColor = true;
			this.buttonSp1Macro.Click += new System.EventHandler(this.buttonSp1Macro_Click);
			// 
			// buttonSp1Prop
			// 
			this.buttonSp1Prop.Location = new System.Drawing.Point(235, 74);
			this.buttonSp1Prop.Name = "buttonSp1Prop";
			this.buttonSp1Prop.Size = new System.Drawing.Size(120, 28);
			this.buttonSp1Prop.Text = "プロパティ";
			this.buttonSp1Prop.UseVisualStyleBackColor = true;
			this.buttonSp1Prop.Click += new System.EventHandler(this.buttonSp1Prop_Click);
			// 
			// tabPageExcel
			// 
			this.tabPageExcel.Controls.Add(this.textBoxMacPathForSp1Mac);
			this.tabPageExcel.Controls.Add(this.label21);
			this.tabPageExcel.Controls.Add(this.buttonNotepadForOutMac);
			this.tabPageExcel.Controls.Add(this.buttonGenSp1OutSheet);
			this.tabPageExcel.Controls.Add(this.buttonReadExcel);
			this.tabPageExcel.Controls.Add(this.buttonMacroReflection);
			this.tabPageExcel.Controls.Add(this.buttonEditSheet);
			this.tabPageExcel.Controls.Add(this.buttonUpdOrgSheet);
			this.tabPageExcel.Controls.Add(this.buttonLayoutToFrec);
			this.tabPageExcel.Controls.Add(this.buttonMacEdit);
			this.tabPageExcel.Controls.Add(this.textBoxExcelFile);
			this.tabPageExcel.Controls.Add(this.label19);
			this.tabPageExcel.Controls.Add(this.buttonRefExcel);
			this.tabPageExcel.Controls.Add(this.comboBoxSelFormat);
			this.tabPageExcel.Controls.Add(this.label18);
			this.tabPageExcel.Name = "tabPageExcel";
			this.tabPageExcel.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageExcel.UseVisualStyleBackColor = true;
			this.tabPageExcel.Text = "Excel";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(10, 42);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(90, 20);
			this.label18.Text = "フォーマット";
			// 
			// comboBoxSelFormat
			// 
			this.comboBoxSelFormat.Location = new System.Drawing.Point(105, 40);
			this.comboBoxSelFormat.Name = "comboBoxSelFormat";
			this.comboBoxSelFormat.Size = new System.Drawing.Size(240, 20);
			// 
			// buttonRefExcel
			// 
			this.buttonRefExcel.Location = new System.Drawing.Point(490, 10);
			this.buttonRefExcel.Name = "buttonRefExcel";
			this.buttonRefExcel.Size = new System.Drawing.Size(55, 24);
			this.buttonRefExcel.Text = "参照";
			this.buttonRefExcel.UseVisualStyleBackColor = true;
			this.buttonRefExcel.Click += new System.EventHandler(this.buttonRefExcel_Click);
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(10, 14);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(90, 20);
			this.label19.Text = "Excelファイル";
			// 
			// textBoxExcelFile
			// 
			this.textBoxExcelFile.Location = new System.Drawing.Point(105, 12);
			this.textBoxExcelFile.Name = "textBoxExcelFile";
			this.textBoxExcelFile.Size = new System.Drawing.Size(380, 20);
			// 
			// buttonMacEdit
			// 
			this.buttonMacEdit.Location = new System.Drawing.Point(460, 74);
			this.buttonMacEdit.Name = "buttonMacEdit";
			this.buttonMacEdit.Size = new System.Drawing.Size(140, 28);
			this.buttonMacEdit.Text = "マクロ編集";
			this.buttonMacEdit.UseVisualStyleBackColor = true;
			// 
			// buttonLayoutToFrec
			// 
			this.buttonLayoutToFrec.Location = new System.Drawing.Point(310, 74);
			this.buttonLayoutToFrec.Name = "buttonLayoutToFrec";
			this.buttonLayoutToFrec.Size = new System.Drawing.Size(140, 28);
			this.buttonLayoutToFrec.Text = "表形式を更新";
			this.buttonLayoutToFrec.UseVisualStyleBackColor = true;
			this.buttonLayoutToFrec.Click += new System.EventHandler(this.buttonLayoutToFrec_Click);
			// 
			// buttonUpdOrgSheet
			// 
			this.buttonUpdOrgSheet.Location = new System.Drawing.Point(160, 74);
			this.buttonUpdOrgSheet.Name = "buttonUpdOrgSheet";
			this.buttonUpdOrgSheet.Size = new System.Drawing.Size(140, 28);
			this.buttonUpdOrgSheet.Text = "描画";
			this.buttonUpdOrgSheet.UseVisualStyleBackColor = true;
			this.buttonUpdOrgSheet.Click += new System.EventHandler(this.buttonUpdOrgSheet_Click);
			// 
			// buttonEditSheet
			// 
			this.buttonEditSheet.Location = new System.Drawing.Point(10, 74);
			this.buttonEditSheet.Name = "buttonEditSheet";
			this.buttonEditSheet.Size = new System.Drawing.Size(140, 28);
			this.buttonEditSheet.Text = "シート編集";
			this.buttonEditSheet.UseVisualStyleBackColor = true;
			this.buttonEditSheet.Click += new System.EventHandler(this.buttonEditSheet_Click);
			// 
			// SP1FilePathText
			// 
			this.SP1FilePathText.Location = new System.Drawing.Point(105, 202);
			this.SP1FilePathText.Name = "SP1FilePathText";
			this.SP1FilePathText.Size = new System.Drawing.Size(375, 20);
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(10, 204);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(90, 20);
			this.label20.Text = "SP1ファイル";
			// 
			// Sp1FilePath_Reference_button
			// 
			this.Sp1FilePath_Reference_button.Location = new System.Drawing.Point(490, 200);
			this.Sp1FilePath_Reference_button.Name = "Sp1FilePath_Reference_button";
			this.Sp1FilePath_Reference_button.Size = new System.Drawing.Size(70, 24);
			this.Sp1FilePath_Reference_button.Text = "参照";
			this.Sp1FilePath_Reference_button.UseVisualStyleBackColor = true;
			this.Sp1FilePath_Reference_button.Click += new System.EventHandler(this.Sp1FilePath_Reference_button_Click);
			// 
			// buttonMacroReflection
			// 
			this.buttonMacroReflection.Location = new System.Drawing.Point(10, 146);
			this.buttonMacroReflection.Name = "buttonMacroReflection";
			this.buttonMacroReflection.Size = new System.Drawing.Size(140, 28);
			this.buttonMacroReflection.Text = "マクロ反映";
			this.buttonMacroReflection.UseVisualStyleBackColor = true;
			this.buttonMacroReflection.Click += new System.EventHandler(this.buttonMacroReflection_Click);
			// 
			// backgroundWorker_ExecEwin
			// 
			this.backgroundWorker_ExecEwin.WorkerReportsProgress = true;
			this.backgroundWorker_ExecEwin.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_ExecEwin_DoWork);
			this.backgroundWorker_ExecEwin.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ExecEwin_ProgressChanged);
			this.backgroundWorker_ExecEwin.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_ExecEwin_RunWorkerCompleted);
			// 
			// buttonReadExcel
			// 
			this.buttonReadExcel.Location = new System.Drawing.Point(550, 10);
			this.buttonReadExcel.Name = "buttonReadExcel";
			this.buttonReadExcel.Size = new System.Drawing.Size(55, 24);
			this.buttonReadExcel.Text = "読込";
			this.buttonReadExcel.UseVisualStyleBackColor = true;
			this.buttonReadExcel.Click += new System.EventHandler(this.buttonReadExcel_Click);
			// 
			// backgroundWorker_Sp1Make
			// 
			this.backgroundWorker_Sp1Make.WorkerReportsProgress = true;
			this.backgroundWorker_Sp1Make.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Sp1Make_DoWork);
			this.backgroundWorker_Sp1Make.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Sp1Make_ProgressChanged);
			this.backgroundWorker_Sp1Make.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Sp1Make_RunWorkerCompleted);
			// 
			// buttonGenSp1OutSheet
			// 
			this.buttonGenSp1OutSheet.Location = new System.Drawing.Point(160, 146);
			this.buttonGenSp1OutSheet.Name = "buttonGenSp1OutSheet";
			this.buttonGenSp1OutSheet.Size = new System.Drawing.Size(140, 28);
			this.buttonGenSp1OutSheet.Text = "出力シート作成";
			this.buttonGenSp1OutSheet.UseVisualStyleBackColor = true;
			this.buttonGenSp1OutSheet.Click += new System.EventHandler(this.buttonGenSp1OutSheet_Click);
			// 
			// buttonNotepadForOutMac
			// 
			this.buttonNotepadForOutMac.Location = new System.Drawing.Point(490, 112);
			this.buttonNotepadForOutMac.Name = "buttonNotepadForOutMac";
			this.buttonNotepadForOutMac.Size = new System.Drawing.Size(90, 24);
			this.buttonNotepadForOutMac.Text = "メモ帳";
			this.buttonNotepadForOutMac.UseVisualStyleBackColor = true;
			this.buttonNotepadForOutMac.Click += new System.EventHandler(this.buttonNotepadForOutMac_Click);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(10, 116);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(90, 20);
			this.label21.Text = "出力マクロ";
			// 
			// textBoxMacPathForSp1Mac
			// 
			this.textBoxMacPathForSp1Mac.Location = new System.Drawing.Point(105, 114);
			this.textBoxMacPathForSp1Mac.Name = "textBoxMacPathForSp1Mac";
			this.textBoxMacPathForSp1Mac.Size = new System.Drawing.Size(380, 20);
			this.textBoxMacPathForSp1Mac.TextChanged += new System.EventHandler(this.textBoxMacPathForSp1Mac_TextChanged);
			// 
			// FmtListClearBotton
			// 
			this.FmtListClearBotton.Location = new System.Drawing.Point(490, 62);
			this.FmtListClearBotton.Name = "FmtListClearBotton";
			this.FmtListClearBotton.Size = new System.Drawing.Size(70, 24);
			this.FmtListClearBotton.Text = "クリア";
			this.FmtListClearBotton.UseVisualStyleBackColor = true;
			this.FmtListClearBotton.Click += new System.EventHandler(this.FmtListClearBotton_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label27);
			this.groupBox5.Controls.Add(this.label28);
			this.groupBox5.Controls.Add(this.label29);
			this.groupBox5.Controls.Add(this.label30);
			this.groupBox5.Controls.Add(this.ThickText);
			this.groupBox5.Controls.Add(this.ClarityText);
			this.groupBox5.Controls.Add(this.ColorText);
			this.groupBox5.Controls.Add(this.ColorReferencebutton);
			this.groupBox5.Controls.Add(this.ShapeCombo);
			this.groupBox5.Location = new System.Drawing.Point(310, 186);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(290, 110);
			this.groupBox5.Text = "印";
			// 
			// ShapeCombo
			// 
			this.ShapeCombo.Location = new System.Drawing.Point(65, 20);
			this.ShapeCombo.Name = "ShapeCombo";
			this.ShapeCombo.Size = new System.Drawing.Size(100, 20);
			this.ShapeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 
			// ColorReferencebutton
			// 
			this.ColorReferencebutton.Location = new System.Drawing.Point(170, 46);
			this.ColorReferencebutton.Name = "ColorReferencebutton";
			this.ColorReferencebutton.Size = new System.Drawing.Size(55, 24);
			this.ColorReferencebutton.Text = "参照";
			this.ColorReferencebutton.UseVisualStyleBackColor = true;
			this.ColorReferencebutton.Click += new System.EventHandler(this.ColorReferencebutton_Click);
			// 
			// ColorText
			// 
			this.ColorText.Location = new System.Drawing.Point(65, 48);
			this.ColorText.Name = "ColorText";
			this.ColorText.Size = new System.Drawing.Size(100, 20);
			// 
			// ClarityText
			// 
			this.ClarityText.Location = new System.Drawing.Point(175, 76);
			this.ClarityText.Name = "ClarityText";
			this.ClarityText.Size = new System.Drawing.Size(50, 20);
			// 
			// ThickText
			// 
			this.ThickText.Location = new System.Drawing.Point(65, 76);
			this.ThickText.Name = "ThickText";
			this.ThickText.Size = new System.Drawing.Size(50, 20);
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(125, 78);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(50, 20);
			this.label30.Text = "透明度";
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(10, 78);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(50, 20);
			this.label29.Text = "太さ";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(10, 50);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(50, 20);
			this.label28.Text = "色";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(10, 22);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(50, 20);
			this.label27.Text = "形";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label26);
			this.groupBox4.Controls.Add(this.UpperSideRadio);
			this.groupBox4.Controls.Add(this.LeftSideRadio);
			this.groupBox4.Controls.Add(this.RightSideRadio);
			this.groupBox4.Controls.Add(this.UnderSideRadio);
			this.groupBox4.Location = new System.Drawing.Point(10, 186);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(290, 80);
			this.groupBox4.Text = "画像の位置";
			// 
			// UnderSideRadio
			// 
			this.UnderSideRadio.Location = new System.Drawing.Point(75, 20);
			this.UnderSideRadio.Name = "UnderSideRadio";
			this.UnderSideRadio.Size = new System.Drawing.Size(60, 22);
			this.UnderSideRadio.Text = "下";
			// 
			// RightSideRadio
			// 
			this.RightSideRadio.Location = new System.Drawing.Point(205, 20);
			this.RightSideRadio.Name = "RightSideRadio";
			this.RightSideRadio.Size = new System.Drawing.Size(60, 22);
			this.RightSideRadio.Text = "右";
			// 
			// LeftSideRadio
			// 
			this.LeftSideRadio.Location = new System.Drawing.Point(140, 20);
			this.LeftSideRadio.Name = "LeftSideRadio";
			this.LeftSideRadio.Size = new System.Drawing.Size(60, 22);
			this.LeftSideRadio.Text = "左";
			// 
			// UpperSideRadio
			// 
			this.UpperSideRadio.Location = new System.Drawing.Point(10, 20);
			this.UpperSideRadio.Name = "UpperSideRadio";
			this.UpperSideRadio.Size = new System.Drawing.Size(60, 22);
			this.UpperSideRadio.Text = "上";
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(10, 50);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(270, 20);
			this.label26.Text = "入力画面に対する画像の位置";
			// 
			// ImageFolderReferencebutton
			// 
			this.ImageFolderReferencebutton.Location = new System.Drawing.Point(480, 46);
			this.ImageFolderReferencebutton.Name = "ImageFolderReferencebutton";
			this.ImageFolderReferencebutton.Size = new System.Drawing.Size(55, 24);
			this.ImageFolderReferencebutton.Text = "参照";
			this.ImageFolderReferencebutton.UseVisualStyleBackColor = true;
			this.ImageFolderReferencebutton.Click += new System.EventHandler(this.ImageFolderReferencebutton_Click);
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(10, 50);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(60, 20);
			this.label25.Text = "画像フォルダ";
			// 
			// ImageFolderText
			// 
			this.ImageFolderText.Location = new System.Drawing.Point(75, 48);
			this.ImageFolderText.Name = "ImageFolderText";
			this.ImageFolderText.Size = new System.Drawing.Size(400, 20);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ConfigReadButton);
			this.groupBox3.Controls.Add(this.FmtSizeColText);
			this.groupBox3.Controls.Add(this.label22);
			this.groupBox3.Controls.Add(this.label23);
			this.groupBox3.Controls.Add(this.FmtSizeLineText);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.FontSizeText);
			this.groupBox3.Controls.Add(this.ImageFolderText);
			this.groupBox3.Controls.Add(this.label25);
			this.groupBox3.Controls.Add(this.ImageFolderReferencebutton);
			this.groupBox3.Location = new System.Drawing.Point(10, 70);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(590, 110);
			this.groupBox3.Text = "エントリ設定";
			// 
			// FontSizeText
			// 
			this.FontSizeText.Location = new System.Drawing.Point(355, 20);
			this.FontSizeText.Name = "FontSizeText";
			this.FontSizeText.Size = new System.Drawing.Size(50, 20);
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(270, 22);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(80, 20);
			this.label24.Text = "文字サイズ";
			// 
			// FmtSizeLineText
			// 
			this.FmtSizeLineText.Location = new System.Drawing.Point(205, 20);
			this.FmtSizeLineText.Name = "FmtSizeLineText";
			this.FmtSizeLineText.Size = new System.Drawing.Size(50, 20);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(140, 22);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(60, 20);
			this.label23.Text = "行数";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(10, 22);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(60, 20);
			this.label22.Text = "桁数";
			// 
			// FmtSizeColText
			// 
			this.FmtSizeColText.Location = new System.Drawing.Point(75, 20);
			this.FmtSizeColText.Name = "FmtSizeColText";
			this.FmtSizeColText.Size = new System.Drawing.Size(50, 20);
			// 
			// ConfigReadButton
			// 
			this.ConfigReadButton.Location = new System.Drawing.Point(10, 76);
			this.ConfigReadButton.Name = "ConfigReadButton";
			this.ConfigReadButton.Size = new System.Drawing.Size(120, 26);
			this.ConfigReadButton.Text = "設定読込";
			this.ConfigReadButton.UseVisualStyleBackColor = true;
			this.ConfigReadButton.Click += new System.EventHandler(this.ConfigReadButton_Click);
			// 
			// TxtXlsmDir
			// 
			this.TxtXlsmDir.Location = new System.Drawing.Point(105, 334);
			this.TxtXlsmDir.Name = "TxtXlsmDir";
			this.TxtXlsmDir.Size = new System.Drawing.Size(380, 20);
			// 
			// CheckXlsmMake
			// 
			this.CheckXlsmMake.Location = new System.Drawing.Point(10, 306);
			this.CheckXlsmMake.Name = "CheckXlsmMake";
			this.CheckXlsmMake.Size = new System.Drawing.Size(200, 22);
			this.CheckXlsmMake.Text = "互換Excelも作成";
			this.CheckXlsmMake.CheckedChanged += new System.EventHandler(this.CheckXlsmMake_CheckedChanged);
			// 
			// ButtonXlsmDestSelect
			// 
			this.ButtonXlsmDestSelect.Location = new System.Drawing.Point(490, 332);
			this.ButtonXlsmDestSelect.Name = "ButtonXlsmDestSelect";
			this.ButtonXlsmDestSelect.Size = new System.Drawing.Size(55, 24);
			this.ButtonXlsmDestSelect.Text = "参照";
			this.ButtonXlsmDestSelect.UseVisualStyleBackColor = true;
			this.ButtonXlsmDestSelect.Click += new System.EventHandler(this.ButtonXlsmDestSelect_Click);
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(10, 336);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(90, 20);
			this.label31.Text = "互換Excel出力先";
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(10, 362);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(300, 20);
			this.label32.Text = "※互換Excelはフォーマット名で作成します";
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(10, 382);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(300, 20);
			this.label33.Text = "※エラーはシートに書き戻します";
			// 
			// CheckXlsmDelComment
			// 
			this.CheckXlsmDelComment.Location = new System.Drawing.Point(220, 306);
			this.CheckXlsmDelComment.Name = "CheckXlsmDelComment";
			this.CheckXlsmDelComment.Size = new System.Drawing.Size(200, 22);
			this.CheckXlsmDelComment.Text = "コメントを削除";
			this.CheckXlsmDelComment.CheckedChanged += new System.EventHandler(this.CheckXlsmDelComment_CheckedChanged);
			// 
			// Button_ver
			// 
			this.Button_ver.Location = new System.Drawing.Point(446, 474);
			this.Button_ver.Name = "Button_ver";
			this.Button_ver.Size = new System.Drawing.Size(90, 28);
			this.Button_ver.Text = "バージョン";
			this.Button_ver.UseVisualStyleBackColor = true;
			this.Button_ver.Click += new System.EventHandler(this.Button_ver_Click);
			// 
			// Setting_Label_title
			// 
			this.Setting_Label_title.Location = new System.Drawing.Point(200, 480);
			this.Setting_Label_title.Name = "Setting_Label_title";
			this.Setting_Label_title.Size = new System.Drawing.Size(60, 18);
			this.Setting_Label_title.Text = "設定：";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 510);
			this.Controls.Add(this.Setting_Label_title);
			this.Controls.Add(this.Button_ver);
			this.Controls.Add(this.Setting_Label);
			this.Controls.Add(this.SettingRead_Button);
			this.Controls.Add(this.SettingWrite_Button);
			this.Controls.Add(this.Progress_Lbl);
			this.Controls.Add(this.Progress_Bar);
			this.Controls.Add(this.FmtLoad_Close_button);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "excel2fmt";
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabPageExcel.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPageSp1Util.ResumeLayout(false);
			this.tabPageImgVw.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
