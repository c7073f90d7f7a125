/*
 * Runs an Excel export on a background worker and writes image-viewer settings into a config file.
 * The worker method gets a workbook from ExcelSheetOpe. It then hands the work to an SP1 reader or
 * to ReadFmtList, depending on the first list entry's extension. Afterwards it either leaves Excel
 * open or saves and closes the workbook, releases its COM references and reports through e.Result.
 * ExecEwinCheck checks the image-setup controls and stops at the first failure, while
 * SetTmpCfgFile copies a config file next to the executable and stores those control values in the
 * copy.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using BaseV5;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;
using System.ComponentModel;

namespace excel2fmt
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private void backgroundWorker2_DoWorkSub(object sender, System.ComponentModel.DoWorkEventArgs e, Microsoft.Office.Interop.Excel.Application
			xlsApplication)
		{

			//BackgroundWorkerオブジェクト
			BackgroundWorker bw = (BackgroundWorker)sender;
			// The cast throws unless the worker was started with an FMTProperty argument;
			// ExcelControl carries that argument and the worker into the readers below.
			FMTProperty WorkerArg = (FMTProperty)e.Argument;
			ExcelControl xlsctl = new ExcelControl();
			xlsctl.args = WorkerArg;
			xlsctl.worker = bw;

			bool abortFlag = false;

			//実行しているアプリケーションのディレクトリパスを取得
			string appPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
			//エクセルファイルワークブック取得
			Workbooks xlsbooks = xlsApplication.Workbooks;
			Microsoft.Office.Interop.Excel._Workbook xlsbook;
			
			ExcelSheetOpe xlsSheetOpe = new ExcelSheetOpe(TemplateComboText);

			// A null workbook means the target file name already exists, so only the Workbooks
			// reference is released and e.Result holds the message instead of "OK".
			xlsbook = xlsSheetOpe.GetExcelbook(appPath, WorkerArg.writeExcelPath, xlsbooks);
			if (xlsbook == null) {
				e.Result = "入力されたファイル名は既に存在しています。新規ファイル名を入力してください。";
				if (System.Runtime.InteropServices.Marshal.IsComObject(xlsbooks)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsbooks);
				return;
			}
			// Marks the workbook as having no unsaved changes at this point.
			xlsbook.Saved = true;

			Sheets xlsSheets = xlsbook.Worksheets;

			xlsApplication.DisplayAlerts = false;//アラート非表示
			// Only the first list entry decides the path, so an empty list throws here; ToUpper
			// makes ".sp1" match as well.
			string extString = Path.GetExtension(FmtLoadList.Items[0].ToString()); 
			if (extString.ToUpper().Equals(".SP1"))
			{
				//IDだけのフォーマットリストの場合）
				ReadRelation SP1reader = new ReadRelation(TemplateComboText);
				SP1reader.ReadSp1(xlsctl, appPath, FmtLoadList.Items[0].ToString(),xlsbook,xlsbooks,xlsSheetOpe,Comment_Flag.Checked,bw);
			}
			else
			{
				//FMTファイルの場合
				ReadFmtList(xlsctl, FmtLoadList.Items.Count, appPath, xlsbook, xlsbooks, xlsSheetOpe,bw);
			}


			// For any template other than FMTEDITSHEET, Excel stays open and visible for the user
			// with alerts restored; otherwise the book is saved and closed without prompting.
			if (!TemplateComboText.Equals(FMTEDITSHEET)) {
				xlsApplication.DisplayAlerts = true;//アラート表示
				xlsApplication.Visible=true;
		}
        else {
				xlsbook.Save();
				xlsbook.Close(Type.Missing, Type.Missing,Type.Missing);
		}
		// References are released from sheets up to the application, so the caller's
		// xlsApplication reference must not be used after this method returns.
		if (System.Runtime.InteropServices.Marshal.IsComObject(xlsSheets)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsSheets);
		if (System.Runtime.InteropServices.Marshal.IsComObject(xlsbook)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsbook);
		if (System.Runtime.InteropServices.Marshal.IsComObject(xlsbooks)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsbooks);
		if (System.Runtime.InteropServices.Marshal.IsComObject(xlsApplication)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsApplication);

		if(abortFlag)
		{
			e.Result = "ERROR";
			return ;
		}

		e.Result = "OK";
		}
		

		private void buttonRefImageExcel_Click(object sender, System.EventArgs e)
		{
			openfileDialog_xlsm(textBoxExcelFilePathForImage);
		}

		private bool ExecEwinCheck()
		{
			if(textBoxExcelFilePathForImage.Text.Length==0)
			{
				MessageBox.Show(this,"イメージ関連付けを行うエクセルファイルを選択してください。");
				return false;
			}
			if(!File.Exists(textBoxExcelFilePathForImage.Text))
			{
				MessageBox.Show(this,"選択されているエクセルファイルを存在しません。");
				return false;
			}
			// Only ".XLS" is rejected; any other extension passes this check.
			if(Path.GetExtension(textBoxExcelFilePathForImage.Text).ToUpper().Equals(".XLS"))
			{
				MessageBox.Show(this,"選択するエクセルファイルはXLSMファイル形式を選択してください。。");
				return false;
			}
			if(comboBoxImageSheet.Text.Length==0)
			{
				MessageBox.Show(this,"イメージ関連付けを行うシートを選択してください。");
				return false;
			}
			// The chosen sheet's name must end with TABLESHEET.
			if(!comboBoxImageSheet.Text.EndsWith(TABLESHEET))
			{
				MessageBox.Show(this,"イメージ関連付けを行う表形式のシートを選択してください。");
				return false;
			}
			// Only the literal text "0" is rejected, so "00" passes.
			if(FmtSizeColText.Text.Length==0||FmtSizeColText.Text.Equals("0"))
			{
				MessageBox.Show(this,"横の画面サイズを設定してください。");
				return false;
			}
			if(FmtSizeLineText.Text.Length==0||FmtSizeLineText.Text.Equals("0"))
			{
				MessageBox.Show(this,"縦の画面サイズを設定してください。");
				return false;
			}
			if(FontSizeText.Text.Length==0||FontSizeText.Text.Equals("0"))
			{
				MessageBox.Show(this,"フォントサイズを設定してください。");
				return false;
			}
			if(ImageFolderText.Text.Length==0)
			{
				MessageBox.Show(this,"イメージフォルダのパスを設定してください。");
				return false;
			}
			if(!UpperSideRadio.Checked&&!LeftSideRadio.Checked&&!RightSideRadio.Checked&&!UnderSideRadio.Checked)
			{
				MessageBox.Show(this,"ビューアーの表示位置を設定してください。");
				return false;
			}
			if(ThickText.Text.Length==0)
			{
				MessageBox.Show(this,"注目線の太さを設定してください。");
				return false;
			}
			// Text that is not a number gets the range message.
			int LineValue;
			// Line thickness must parse as a whole number from 0 to 9.
			if(!int.TryParse(ThickText.Text, out LineValue)||LineValue<0||LineValue>9)
			{
				MessageBox.Show(this,"注目線の太さは０～９の値を設定してください。");
				return false;
			}
			if(ClarityText.Text.Length==0)
			{
				MessageBox.Show(this,"透明度の設定をしてください。");
				return false;
			}
			int ClarityValue;
			if(!int.TryParse(ClarityText.Text, out ClarityValue)||ClarityValue<0||ClarityValue>255)
			{
				MessageBox.Show(this,"透明度は０～２５５の値を設定してください。");
				return false;
			}
			return true;
		}

		private void SetTmpCfgFile()
		{
			string Original = GetEntryWinPath();
			// The third File.Copy argument overwrites an earlier copy, so each run starts from
			// GetEntryWinPath's file.
			string Copy = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath),CFGFILENAME);
			File.Copy(Original,Copy, true);
			Oedf oedf = new Oedf();
			oedf.Init(Copy, "(");
			oedf.Set("IMAGE_EWIN_COLUMN", FmtSizeColText.Text);
			oedf.Set("ENTRY_DISP_COLUMN", FmtSizeColText.Text);
			oedf.Set("IMAGE_EWIN_ROW", FmtSizeLineText.Text);
			oedf.Set("ENTRY_DISP_ROW", FmtSizeLineText.Text);		
			oedf.Set("EWIN_FONT_SZ", FontSizeText.Text);
			oedf.Set("PATH_IMAGE", ImageFolderText.Text);
			// Radio buttons are tested in order Left=1, Upper=2, Right=3, Under=4; if none is
			// checked, it falls back to 1.
			if(LeftSideRadio.Checked)
			{
				oedf.Set("IMAGE_POSTYP", 1);
			}
			else if(UpperSideRadio.Checked)
			{
				oedf.Set("IMAGE_POSTYP", 2);
			}
			else if(RightSideRadio.Checked)
			{
				oedf.Set("IMAGE_POSTYP", 3);
			}
			else if(UnderSideRadio.Checked)
			{
				oedf.Set("IMAGE_POSTYP", 4);
			}
			else
			{
				oedf.Set("IMAGE_POSTYP", 1);
			}
			int ColorR = ColorText.BackColor.R;
			int ColorB = ColorText.BackColor.B;
			int ColorG = ColorText.BackColor.G;
			// Packs the colour with red in the low byte, e.g. R=255, G=128, B=0 gives 255 +
			// 128*256 = 33023 (0x0080FF).
			int Color = ColorR + ColorG*0x100 + ColorB*0x100*0x100;
			oedf.Set("IMAGE_MARK_COLOR", Color);
			oedf.Set("IMAGE_MARK_SIZE",ThickText.Text);
			oedf.Set("IMAGE_MARK_ALPHA",ClarityText.Text);
			// Index 0 stores 1 and index 1 stores 2; any other index, including -1 for no
			// selection, stores 3.
			if(ShapeCombo.SelectedIndex==0)
			{
				oedf.Set("IMAGE_MARK_SHP",1);				
			}
			else if(ShapeCombo.SelectedIndex==1)
			{
				oedf.Set("IMAGE_MARK_SHP",2);				
			}
			else
			{
				oedf.Set("IMAGE_MARK_SHP",3);				
			}
			// The Set calls only take effect in the file once SaveEntryWin runs.
			oedf.SaveEntryWin();
		}
	}
}
