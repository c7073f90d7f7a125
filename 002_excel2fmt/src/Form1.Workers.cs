/*
 * Runs the Excel-to-format conversion on background workers and handles the form's settings
 * buttons. backgroundWorker_DoWork opens the chosen workbook through Excel interop and classifies
 * each target sheet with CheckSheetType. It reads each sheet into records through one
 * ExcelControl, writes error marks back and leaves a status string in e.Result.
 * backgroundWorker_ProgressChanged turns string reports into a label prefix and int reports into
 * the bar maximum. The completion handler maps the status to a message and, when the xlsm option
 * is checked, lists the produced format files and runs backgroundWorker2, waiting on the UI
 * thread. ReadFmtList rebuilds sheets in a given workbook from each format file in FmtLoadList.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
	public partial class Form1 : Form
	{

		/// <summary>
		/// Status goes out through e.Result: "OK", "ERROR", or a message for the first failing
		/// sheet. An exception is not caught here and escapes to the worker, while the finally
		/// still runs the Excel cleanup.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{

			try
			{
				// このメソッドで処理を実行します
				BackgroundWorker bgWorker = (BackgroundWorker)sender;
				// e.Argument must be an FMTProperty, and this method changes it (sheet and file
				// lists, size and flag fields), so the caller's object carries the results.
				FMTProperty fmtProp = (FMTProperty)e.Argument;
				ExcelControl ctrl = new ExcelControl();
				ctrl.args = fmtProp;
				// ExcelControl gets both the settings and this worker before any read call.
				ctrl.worker = bgWorker;
				// One record collector is shared by every sheet read in this run.
				FREC_ADD_EX recordAdd = new FREC_ADD_EX();
				// ngflag decides whether the workbook is saved at the end. It becomes true once a
				// type 3 or 4 sheet is processed, or when the error writer for other types returns
				// true.
				bool ngflag = false;

				// Taken before Excel is obtained, and paired with the CompExcelProcessList call in
				// the finally.
				GetExcelProcessList();
				string xlsFile = fmtProp.readExcelPath;
				Microsoft.Office.Interop.Excel.Application objExApp = GetExcelApplication();
				Workbooks objWks = objExApp.Workbooks;
				_Workbook book = objWks.Open(xlsFile);
				// Marking the freshly opened book as saved means a Close before any edits finds no
				// pending changes.
				book.Saved = true;

				// Only the single-sheet branch assigns it; in the all-sheets branch, error-writer
				// results reach ngflag only.
				bool errFlag = false;                           // 出力処理中にエラーが有ったら出力エラー
				if (fmtProp.AllOutputCheck == true)
				{
					foreach (Worksheet sheet in book.Worksheets)
					{
						string sheetName = sheet.Name;
						// A sheet is skipped unless Check_FmtMakeSheetName accepts its name
						// against makeFmtList and IsSelect accepts its type.
						if (Check_FmtMakeSheetName(fmtProp.makeFmtList, sheetName) == false) continue;
						// retValue starts at 1, meaning failure. A sheet that passes both filters
						// but has type 0 or below keeps that value and ends the run with the
						// generic failure message.
						int retValue = 1;
						int sheetType = CheckSheetType(sheet);
						if (fmtProp.IsSelect(sheetType) == false) continue;
						string fmtName = Path.Combine(fmtProp.OutputFolder, sheetName);
						if (sheetType > 0)
						{
							int titleCount = 0;
							// The string report sets the label prefix; the int report that follows
							// sets the bar maximum.
							bgWorker.ReportProgress(0, sheet.Name);
							// Fetched for every typed sheet, though only the type 4 read uses it.
							_Worksheet mcrSheet = GetMacroSheet(book, sheetName);
							if (sheetType == 4)
							{
								titleCount = ctrl.ExcelFile_T4_ReadCount(sheet);
								int[] columns = XlsFormats.GetXlsColumnsT4(ctrl.ExcelFile_T4_GetHeader(sheet));
								// Limit is FMT_MAXCOLUMN (2000) items counting comment rows; the book is closed
								// without saving and the run stops at the first sheet over it.
								if (titleCount > FMTProperty.FMT_MAXCOLUMN)
								{
									book.Close(Type.Missing, Type.Missing, Type.Missing);
									e.Result = string.Format("コメントを含めた項目数が{0}を超えています。\nシート名:{1}", FMTProperty.FMT_MAXCOLUMN, sheetName);
									return;
								}
								_Worksheet fmt = null;
								if (fmtProp.UseFmtPropSize == true)
								{
									// Height is read from B8 and width from B7 of the property
									// sheet. int.Parse throws on blank or non-numeric text, which
									// ends the worker with e.Error set.
									fmt = GetPropSheet(book, sheetName);
									Range rng = (Range)fmt.Cells[8, 2];
									fmtProp.FormatSize_Y = int.Parse((string)(rng.Text));
									rng = (Range)fmt.Cells[7, 2];
									fmtProp.FormatSize_X = int.Parse((string)(rng.Text));
								}
								bgWorker.ReportProgress(0, titleCount);
								// A return of 0 is success; the checks after the type branches
								// handle every other value.
								retValue = ctrl.ExcelFile_T4_Read(sheet, mcrSheet, null, recordAdd, columns);
								fmtProp.Sheetnamelist.Add(sheetName);
								fmtProp.FmtFileList.Add(fmtName);
								ctrl.ExcelFile_T4_WriteError(sheet, columns, new FmtErrorLog(fmtName));
								ngflag = true;
							}
							else if (sheetType == 3)
							{
								titleCount = ctrl.ExcelFile_T3_ReadCount(sheet, true);
								// Type 3 sheets use the T2 column table when marking errors.
								int[] rstColumns = XlsFormats.GetXlsColumnsT2();
								if (titleCount > FMTProperty.FMT_MAXCOLUMN)
								{
									book.Close(Type.Missing, Type.Missing, Type.Missing);
									e.Result = string.Format("コメントを含めた項目数が{0}を超えています。\nシート名:{1}", FMTProperty.FMT_MAXCOLUMN, sheetName);
									return;
								}
								// The limit check uses the count with true, while the bar maximum
								// uses a second count with false.
								bgWorker.ReportProgress(0, ctrl.ExcelFile_T3_ReadCount(sheet, false));
								retValue = ctrl.ExcelFile_T3_Read(sheet, recordAdd);
								fmtProp.Sheetnamelist.Add(sheetName);
								fmtProp.FmtFileList.Add(fmtName);
								ctrl.ExcelFile_T3_WriteError(sheet, rstColumns, new FmtErrorLog(fmtName));
								ngflag = true;
							}
							else
							{
								titleCount = ctrl.ExcelFile_ReadCount(sheet, true);
								if (titleCount > FMTProperty.FMT_MAXCOLUMN)
								{
									book.Close(Type.Missing, Type.Missing, Type.Missing);
									e.Result = string.Format("コメントを含めた項目数が{0}を超えています。\nシート名:{1}", FMTProperty.FMT_MAXCOLUMN, sheetName);
									return;
								}
								bgWorker.ReportProgress(0, ctrl.ExcelFile_ReadCount(sheet, false));
								retValue = ctrl.ExcelFile_Read(sheet, recordAdd);
								fmtProp.Sheetnamelist.Add(sheetName);
								fmtProp.FmtFileList.Add(fmtName);
								// The OR keeps ngflag true once any earlier sheet has set it.
								ngflag |= ctrl.ExcelFile_N_WriteError(sheet, new FmtErrorLog(fmtName));
							}
						}
						// Any failure closes the book and stops the loop. Values 2 and 3 give the
						// two protector-check messages and any other positive value the generic
						// one. For example, 3 on the second sheet returns before the save step, so
						// Save is never called even though the first sheet was processed.
						if (retValue > 0)
						{
							book.Close(Type.Missing, Type.Missing, Type.Missing);
							if (retValue == 2)
							{
								e.Result = "プロテクタのチェックに失敗しました。\nプロテクタの有無を確認してください。";
								return;
							}
							if (retValue == 3)
							{
								e.Result = "プロテクタのチェックに失敗しました。\n正しくセットアップされているか確認してください。";
								return;
							}
							e.Result = "出力に失敗しました。";
							return;
						}
					}
				}
				else
				{
					// Only the sheet whose name equals FmtName is processed. If none matches, both
					// flags stay false and the run closes the book and returns "OK".
					string fmtName2 = fmtProp.FmtName;
					foreach (Worksheet sheet in book.Worksheets)
					{
						//シート単体で出力する場合は、フォーマット名に一致するシートが出力対象
						// 同一ファイルにフォーマットが存在する場合
						if ((string)sheet.Name == fmtName2)
						{
							string sheetName = sheet.Name;
							int retValue = 1;
							int sheetType = CheckSheetType(sheet);
							string fmtName = Path.Combine(fmtProp.OutputFolder, sheetName);
							if (sheetType > 0)
							{
								int titleCount = 0;
								bgWorker.ReportProgress(0, sheet.Name);
								if (sheetType == 4)
								{
									titleCount = ctrl.ExcelFile_T4_ReadCount(sheet);
									int[] columns = XlsFormats.GetXlsColumnsT4(ctrl.ExcelFile_T4_GetHeader(sheet));
									if (titleCount > FMTProperty.FMT_MAXCOLUMN)
									{
										book.Close(Type.Missing, Type.Missing, Type.Missing);
										e.Result = string.Format("コメントを含めた項目数が{0}を超えています。\nシート名:{1}", FMTProperty.FMT_MAXCOLUMN, sheetName);
										return;
									}
									bgWorker.ReportProgress(0, titleCount);
									// The macro sheet is looked up by FmtName, which equals this
									// sheet's name here.
									_Worksheet mcrSheet = GetMacroSheet(book, fmtName2);
									retValue = ctrl.ExcelFile_T4_Read(sheet, mcrSheet, null, recordAdd, columns);
									fmtProp.Sheetnamelist.Add(sheetName);
									fmtProp.FmtFileList.Add(fmtName);
									errFlag = ctrl.ExcelFile_T4_WriteError(sheet, columns, new FmtErrorLog(fmtName));
									ngflag = true;
								}
								else if (sheetType == 3)
								{
									titleCount = ctrl.ExcelFile_T3_ReadCount(sheet, true);
									int[] rstColumns = XlsFormats.GetXlsColumnsT2();
									if (titleCount > FMTProperty.FMT_MAXCOLUMN)
									{
										book.Close(Type.Missing, Type.Missing, Type.Missing);
										e.Result = string.Format("コメントを含めた項目数が{0}を超えています。\nシート名:{1}", FMTProperty.FMT_MAXCOLUMN, sheetName);
										return;
									}
									// If either flag is 1, both are cleared to 0 before a type 3
									// read; other values are left alone. For example, ColumnFlag 1
									// with RowFlag 2 becomes 0 and 0.
									if (fmtProp.ColumnFlag == 1 || fmtProp.RowFlag == 1)
									{
										fmtProp.ColumnFlag = 0;
										fmtProp.RowFlag = 0;
									}
									bgWorker.ReportProgress(0, ctrl.ExcelFile_T3_ReadCount(sheet, false));
									retValue = ctrl.ExcelFile_T3_Read(sheet, recordAdd);
									fmtProp.Sheetnamelist.Add(sheetName);
									fmtProp.FmtFileList.Add(fmtName);
									errFlag = ctrl.ExcelFile_T3_WriteError(sheet, rstColumns, new FmtErrorLog(fmtName));
									ngflag = true;
								}
								else
								{
									titleCount = ctrl.ExcelFile_ReadCount(sheet, true);
									if (titleCount > FMTProperty.FMT_MAXCOLUMN)
									{
										book.Close(Type.Missing, Type.Missing, Type.Missing);
										e.Result = string.Format("コメントを含めた項目数が{0}を超えています。\nシート名:{1}", FMTProperty.FMT_MAXCOLUMN, sheetName);
										return;
									}
									bgWorker.ReportProgress(0, ctrl.ExcelFile_ReadCount(sheet, false));
									retValue = ctrl.ExcelFile_Read(sheet, recordAdd);
									fmtProp.Sheetnamelist.Add(sheetName);
									fmtProp.FmtFileList.Add(fmtName);
									// Plain assignment is enough, since only one sheet name can
									// match in a workbook.
									errFlag = ngflag = ctrl.ExcelFile_N_WriteError(sheet, new FmtErrorLog(fmtName));
								}

							}
							else
							{
								// In this branch, a matching sheet with no recognised type is
								// reported by name rather than with the generic message.
								book.Close(Type.Missing, Type.Missing, Type.Missing);
								e.Result = string.Format("出力に失敗しました。定義がありません。\nシート名:{0}", fmtName2);
								return;
							}
							if (retValue > 0)
							{
								book.Close(Type.Missing, Type.Missing, Type.Missing);
								if (retValue == 2)
								{
									e.Result = "プロテクタのチェックに失敗しました。\nプロテクタの有無を確認してください。";
									return;
								}
								if (retValue == 3)
								{
									e.Result = "プロテクタのチェックに失敗しました。\n正しくセットアップされているか確認してください。";
									return;
								}
								e.Result = "出力に失敗しました。";
								return;
							}
						}
					}
				}
				// A failing save is swallowed so the status below still gets set.
				if (ngflag == true)
				{
					try { book.Save(); }
					catch { }
				}
				// On reported errors the book is left open and Excel made visible, in line with
				// the completion message asking the user to check the sheet. The finally still
				// calls CloseExcelApplication.
				if (errFlag == true)
				{
					objExApp.Visible = true;
					e.Result = "ERROR";
					return;
				}
				book.Close(Type.Missing, Type.Missing, Type.Missing);
				e.Result = "OK";
			}
			finally
			{
				CloseExcelApplication();
				CompExcelProcessList();
			}
		}

		// 処理経過状況を取得して、画面に反映します
		private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			try
			{
				// A null UserState makes GetType throw; the catch swallows it, leaving the maximum
				// and prefix unchanged.
				if (e.UserState.GetType().Equals(typeof(int)) == true)
				{
					Progress_Bar.Maximum = (int)e.UserState;
				}
				else if (e.UserState.GetType().Equals(typeof(string)) == true)
				{
					lastMessage = string.Format("処理中：{0}：", (string)e.UserState);

				}
			}
			catch { }
			// The label is the last prefix plus the value as a row number: for sheet A at value
			// 120 it reads 処理中：A：120行目.
			Progress_Bar.Value = e.ProgressPercentage;
			Progress_Lbl.Text = lastMessage + Progress_Bar.Value.ToString() + "行目";
		}

		//非同期処理終了後の処理を記述します
		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{

			// A worker that threw has no Result to read
			if (e.Error == null && e.Result != null && e.Result.GetType().Equals(typeof(string)))
			{
				// The two worker status words are translated here; any other string is shown as it
				// stands.
				string message = (string)e.Result;
				if (message.Equals("ERROR"))
				{
					message = "出力時にエラーが報告されました。シートを確認してください。";
				}
				else if (message.Equals("OK"))
				{
					message = "出力しました。";
				}
				if (XlsmMaked == true)        // xlsmで作成した場合はメッセージボックスを表示する
				{
					MessageBox.Show(this, message, MsgCaption);
				}
				// xlsmを作成するチェックの場合
				if (this.CheckXlsmMake.Checked == true && message == "出力しました。" && XlsmMaked == false)
				{
					// This follow-up needs success, the checkbox, and XlsmMaked false. It sets
					// XlsmMaked true below, and nothing in this handler clears it again.
					FMTProperty fmtProp = Form_GetAll();
					fmtProp.writeExcelPath = TxtXlsmDir.Text.ToString();
					TemplateComboText = Form1.FMTEDITSHEET;		// フォーマットエディタ互換で作る
					// An empty reference path makes ReadFmtList skip registering extension-sheet
					// relations.
					Sp1FileForReferences = "";
					Form_EnableAll(false);
					this.UseWaitCursor = true;
					FmtLoadList.Items.Clear();
					if (AllOutputCheck.Checked == true)
					{
						// Each combo entry becomes one expected output path. For example, sheet A
						// with output folder D gives Path.Combine(D, MakeFmtName("A")).
						int sheetCnts = ReadExcelSheetCombo.Items.Count;
						for (int ii = 0; ii < sheetCnts; ++ii)
						{
							string fmtName = MakeFmtName(ReadExcelSheetCombo.Items[ii].ToString());
							FmtLoadList.Items.Add(Path.Combine(fmtProp.OutputFolder, fmtName));
						}
					}
					else
					{
						string fmtName = MakeFmtName(ReadExcelSheetCombo.SelectedItem.ToString());
						FmtLoadList.Items.Add(Path.Combine(fmtProp.OutputFolder, fmtName));
					}
					//fmtListにエクセル選択の情報入れ込む
					foreach (object itemList in FmtLoadList.Items)
					{
						fmtProp.FmtFileList.Add(itemList.ToString());
					}
					ProcessCheck();
					textBoxExcelFile.Text = ExcelFilePath_Text.Text = textBoxExcelFilePathForImage.Text = textBoxExcelPathForSp1.Text = TxtXlsmDir.Text;
					XlsmMaked = true;
					// The handler spins on DoEvents until IsBusy is false, so the UI thread keeps
					// handling that worker's events while it waits. The re-enabling code after the
					// loop runs only then.
					backgroundWorker2.RunWorkerAsync(fmtProp);
					// 処理終了まで待機
					while (backgroundWorker2.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}
			else
			{
				// Reached when the worker threw, or when its result is null or not a string.
				MessageBox.Show(this, "出力に失敗しました。", MsgCaption);
			}
			//ProgressをReady状態にする
			Progress_Lbl.Text = "待機中：";
			Form_EnableAll(true);
			this.UseWaitCursor = false;
		}

		//Excel出力の設定を読み込む
		private void SettingRead_Button_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofileD = new OpenFileDialog();
			ofileD.Filter = "設定ファイル(*.fini)|*.fini";
			ofileD.Title = "開くファイルを選択してください";
			ofileD.RestoreDirectory = true;
			ofileD.CheckFileExists = true;
			ofileD.CheckPathExists = true;
			if (ofileD.ShowDialog() == DialogResult.OK)
			{
				FMTProperty prop = new FMTProperty();
				SettingFile = ofileD.FileName;
				// Settings load into a fresh FMTProperty and are pushed to the controls.
				// SettingFile keeps the path as the default for the next save.
				prop.ReadPropertyFromFile(ofileD.FileName);
				Setting_Label.Text = string.Format("{0}", System.IO.Path.GetFileName(SettingFile));
				Form_SetAll(prop);
			}
		}

		// Excel出力の設定を書き出す/////////////////////////////////////////////////////////////

		private void SettingWrite_Button_Click(object sender, EventArgs e)
		{
			FMTProperty prop = Form_GetAll();
			// A null here means the form values could not be collected; the message reports
			// non-numeric input.
			if (prop == null)
			{
				MessageBox.Show(this, "設定値に数字以外が入力されています。\n確認してください。", MsgCaption);
				return;
			}
			// An earlier loaded or saved path is offered as the default file name.
			if (SettingFile.Length > 0)
			{
				saveFileDialog.FileName = SettingFile;
			}
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				SettingFile = saveFileDialog.FileName;
				prop.WritePropertyToFile(SettingFile);
				Setting_Label.Text = string.Format("{0}", System.IO.Path.GetFileName(SettingFile));
			}
		}


		//-------------------------------------------------------------------------
		//フォーマットエディタ互換でExcelに出力する・・・・DoWork
		//-------------------------------------------------------------------------
		private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
		{
			// Taken before this worker creates its own Excel instance. The matching
			// CompExcelProcessList runs only for the format-editor template.
			GetExcelProcessList();
			//オブジェクトを作成する
			Microsoft.Office.Interop.Excel.Application xlsApp = new Microsoft.Office.Interop.Excel.Application();
			//必ずfinallyでリリースすること
			try
			{
				// Any exception is swallowed, leaving e.Result unset.
				backgroundWorker2_DoWorkSub(sender, e, xlsApp);
			}
			catch (System.Exception)
			{
				return;
			}
			finally
			{
				if (System.Runtime.InteropServices.Marshal.IsComObject(xlsApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlsApp);
				if (TemplateComboText.Equals(Form1.FMTEDITSHEET))
				{
					CompExcelProcessList();
				}
			}
		}

		/// <summary>
		/// Here e is an ExcelSheetOpe, not event args. The first FmtCnt entries of FmtLoadList are
		/// processed in order, so FmtCnt must not exceed that list's count. The fmthd field is
		/// passed in and replaced on each pass, so each header read starts from the previous file's
		/// header.
		/// </summary>
		private void ReadFmtList(ExcelControl excelcontrol, int FmtCnt, string TemplateDirPath, _Workbook book, Workbooks xlsBooks, ExcelSheetOpe e, BackgroundWorker worker)
		{
			ReadRelation readRelation = new ReadRelation(TemplateComboText);
			// 参考にする拡張シートがあったら、オブジェクトフィールドの関連を登録
			if (Sp1FileForReferences.Length > 0) readRelation.ReadSp1Prop(excelcontrol, Sp1FileForReferences, book);

			for (int i = 0; i < FmtCnt; i++)
			{
				string readFmtName = FmtLoadList.Items[i].ToString();
				int ret;

				//テーブル読込用シートをパスを指定してコピー
				Sheets sheets;
				sheets = book.Worksheets;
				_Worksheet fmtSheetTable = null;
				_Worksheet fmtSheetMacro = null;
				_Worksheet fmtSheetProp = null;
				_Worksheet fmtSheetCheck = null;
				// Copies the table sheet for entry i into the book. The format file is then read,
				// and ret is passed to every later read call.
				fmtSheetTable = e.TableSheetSet(i, readFmtName, TemplateDirPath, book, xlsBooks);

				ret = readRelation.ReadFormatFile(readFmtName);

				// 新規拡張マクロシート作成
				if (TemplateComboText.Equals(Form1.FMTEDITSHEET))
				{
					// Add with After set to the current last sheet puts the new sheet at the end,
					// so the item at sheets.Count is the one just added. The property sheet below
					// relies on the same rule.
					sheets.Add(System.Type.Missing, sheets.get_Item(sheets.Count));
					fmtSheetMacro = (_Worksheet)sheets.get_Item(sheets.Count);
					fmtSheetMacro.Name = Path.GetFileNameWithoutExtension(readFmtName) + Form1.MACROSHEET;
					sheets.Add(System.Type.Missing, sheets.get_Item(sheets.Count));
					fmtSheetProp = (_Worksheet)sheets.get_Item(sheets.Count);
					fmtSheetProp.Name = Path.GetFileNameWithoutExtension(readFmtName) + Form1.FMTPROPSHEET;

					//テンプレートファイルのCHECKシートを子ファイルに追加する
					foreach (_Worksheet sheet in book.Worksheets)
					{
						// The CHECK template is copied after the last sheet, and the copy at the
						// end is renamed per format, so it no longer matches FMTCHECK. Without a
						// CHECK sheet, fmtSheetCheck stays null.
						if (sheet.Name.Equals(Form1.FMTCHECK))
						{
							fmtSheetCheck = (_Worksheet)sheets[sheets.Count];
							sheet.Copy(Type.Missing, fmtSheetCheck);
							fmtSheetCheck = (_Worksheet)sheets[sheets.Count];
							fmtSheetCheck.Name = Path.GetFileNameWithoutExtension(readFmtName) + Form1.CHECKSHEET;
							fmtSheetCheck.Visible = XlSheetVisibility.xlSheetVisible;
						}
					}
					worker.ReportProgress(0, "FMTマクロ書出");
					fmthd = readRelation.ReadFormatHeader(fmthd, ret, sheets, fmtSheetMacro, worker);
					worker.ReportProgress(0, "フィールドマクロ書出");
					excelcontrol.FmtPropWrite(fmtSheetProp, ret, fmthd);
					readRelation.ReadFormatRecord(excelcontrol, fmthd.rec_cnt, ret, Comment_Flag.Checked, fmtSheetMacro, fmtSheetTable, worker, fmtSheetCheck);
					int[] columns = XlsFormats.GetXlsColumnsT4(excelcontrol.ExcelFile_T4_GetHeader(fmtSheetTable));
					excelcontrol.ExcelFile_T4_WriteError(fmtSheetTable, columns, new FmtErrorLog(readFmtName));
				}
				else
				{
					// Other templates get no macro, property or check sheet, so those stay null in
					// the calls below.
					worker.ReportProgress(0, "表形式に書出");
					fmthd = readRelation.ReadFormatHeader(fmthd, ret, sheets, fmtSheetMacro, worker);
					readRelation.ReadFormatRecord(excelcontrol, fmthd.rec_cnt, ret, Comment_Flag.Checked, fmtSheetMacro, fmtSheetTable, worker, fmtSheetCheck);
					// The error writer follows the template. Extension sheets use the type 3
					// writer with T2 columns and all others the plain writer, while the
					// format-editor branch above uses the type 4 writer.
					if (TemplateComboText.Equals(Form1.EXPANSIONSHEET) == true)
					{
						int[] rstColumns = XlsFormats.GetXlsColumnsT2();
						excelcontrol.ExcelFile_T3_WriteError(fmtSheetTable, rstColumns, new FmtErrorLog(readFmtName));
					}
					else
					{
						excelcontrol.ExcelFile_N_WriteError(fmtSheetTable, new FmtErrorLog(readFmtName));
					}
				}
			}
		}
	}
}
