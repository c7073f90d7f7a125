/*
 * Creates an Excel output workbook from a template file and adds one renamed worksheet per format
 * through Excel COM interop. A caller builds ExcelSheetOpe with a template choice string, then
 * calls GetExcelbook to copy the matching template to the output path and open it. It then calls
 * TableSheetSet for each format with a running count. A count of zero renames the template's own
 * sheet, and higher counts copy that sheet from the template file to the end of the workbook and
 * rename the copy.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using System.IO;

namespace excel2fmt
{
    class ExcelSheetOpe
    {
        /// <summary>
        /// The template choice, which picks both the template file and the sheet name used below.
        /// </summary>
        public string TemplateComboText;
        public ExcelSheetOpe(string str)
        {
            TemplateComboText = str;
        }

        public Microsoft.Office.Interop.Excel._Workbook GetExcelbook(string Template_Path,string Output_Path,Microsoft.Office.Interop.Excel.Workbooks xlsBooks)
        {
            try
            {
                // An existing output file is never overwritten: null is returned instead, and any
                // exception is also turned into null after being written to the console.
                if (!File.Exists(Output_Path))
                {
                    // A choice matching none of the three cases copies nothing, so Open is asked
                    // for a file just found missing.
                    switch (TemplateComboText)
                    {
                        case "標準のシート":
                            File.Copy(Path.Combine(Template_Path, "standard_template.xls"), Output_Path);
                            break;
                        case "拡張シート(デザイン補助)":
                            File.Copy(Path.Combine(Template_Path, "expansion_template.xls"), Output_Path);
                            break;
                        case "フォーマットエディタ互換":
                            File.Copy(Path.Combine(Template_Path, "template.xlsm"), Output_Path);
                            break;
                    }
                    return xlsBooks.Open(Output_Path);
                }
                else
                {
                    return null;
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                return null;
            }

        }

        private void CopyExcelSheet(Microsoft.Office.Interop.Excel._Worksheet targetSheet, Microsoft.Office.Interop.Excel.Workbooks xlsBooks,string xlsPath,string templateName)
        {                
                //テンプレートのブック
                if (File.Exists(xlsPath))
                {
                    Microsoft.Office.Interop.Excel._Workbook tempBook = xlsBooks.Open(xlsPath);

                    //指定したシートのコピー
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in tempBook.Worksheets)
                    {
                        if (sheet.Name.Equals(templateName))
                        {
                            // Before is missing and After is targetSheet, so the copy lands right
                            // after targetSheet; only the first sheet with a matching name is
                            // copied, and none is added if no name matches.
                            sheet.Copy(Type.Missing, targetSheet);
                            break;
                        }
                    }
                    tempBook.Close();
                    // Releasing the COM reference lets Excel drop its handle to the closed
                    // template workbook.
                    if (Marshal.IsComObject(tempBook)) Marshal.ReleaseComObject(tempBook);
                    tempBook = null;
                }
        }

        public Microsoft.Office.Interop.Excel._Worksheet TableSheetSet(int LCnt,string FmtName,
            string TemplateDirPath, Microsoft.Office.Interop.Excel._Workbook book, Microsoft.Office.Interop.Excel.Workbooks xlsBooks)
        {
            Microsoft.Office.Interop.Excel.Sheets workbookSheets = book.Worksheets;
            string TemplateXlsPath;
            string TemplateName;
            string TmpFileName;
            // Any other choice falls to the expansion template. The compatible mode names the
            // sheet from the format name without its extension plus a suffix, so "a.fmt" gives
            // "a.表形式"; the other modes keep the full file name.
            if (TemplateComboText.Equals("フォーマットエディタ互換"))
            {
                TemplateXlsPath = Path.Combine(TemplateDirPath, "template.xlsm");
                TemplateName = "フォーマットエディタ互換";
                TmpFileName = Path.GetFileNameWithoutExtension(FmtName) + ".表形式";
            }
            else if (TemplateComboText.Equals("標準のシート"))
            {
                TemplateXlsPath = Path.Combine(TemplateDirPath, "standard_template.xls");
                TemplateName = "標準のシート";
                TmpFileName = Path.GetFileName(FmtName);
            }
            else
            {
                TemplateXlsPath = Path.Combine(TemplateDirPath, "expansion_template.xls");
                TemplateName = "拡張シート(デザイン補助)";
                TmpFileName = Path.GetFileName(FmtName);
            }

            Microsoft.Office.Interop.Excel._Worksheet TableWorksheet;

            if (LCnt >= 1)
            {
                TableWorksheet = workbookSheets[workbookSheets.Count] as Microsoft.Office.Interop.Excel._Worksheet;
                CopyExcelSheet(TableWorksheet, xlsBooks, TemplateXlsPath, TemplateName);
                // The last sheet is read again because it is now the copy inserted after the old
                // last sheet.
                TableWorksheet = workbookSheets[workbookSheets.Count] as Microsoft.Office.Interop.Excel._Worksheet;
            }
            else
            {
                // For a count of 0 or less, the template's own sheet is found by its template
                // name.
                TableWorksheet = workbookSheets[TemplateName] as Microsoft.Office.Interop.Excel._Worksheet;
            }
            // After this rename, the template name no longer finds this sheet.
            TableWorksheet.Name = TmpFileName;

            return TableWorksheet;

        }
    }
}
