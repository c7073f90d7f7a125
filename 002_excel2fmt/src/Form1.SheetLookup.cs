/*
 * Classifies the worksheets of an Excel workbook opened through Interop, finds a format's helper
 * sheets and derives .fmt names from sheet names. A sheet's kind comes from the displayed text of
 * its top-left cell. Helper sheets are found by an exact name: the format name without its
 * extension plus a fixed suffix. The name helpers only work on strings and never touch the
 * workbook.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
namespace excel2fmt
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Returns 4 or 3 when cell A1 starts with the matching marker prefix, 1 for any other
        /// non-empty text, and 0 when A1 is empty.
        /// </summary>
        private int CheckSheetType(_Worksheet sheet)
        {
            
            Range r = sheet.Cells[1, 1];

            if (!String.IsNullOrEmpty(r.Text.ToString()) == true)
            {
                if (r.Text.ToString().StartsWith("xls2fmt:temp4:"))
                {
                    return 4; //パターン4
                }

                else if (r.Text.ToString().StartsWith("xls2fmt:temp3:"))
                {
                    return 3; //パターン3
                }
                else
                {
                    return 1; //パターン1
                }

            }

            return 0; //パターン2; 
        }
      


        //fmtプロパティを含むシートを取得
        private _Worksheet GetPropSheet(_Workbook book, string fmtname)
        {
            _Worksheet propsheet = null;

            // For "report.fmt" the sought name is "report" plus FMTPROPSHEET; the match is
            // case-sensitive, and null comes back when no sheet matches.
            String propname = Path.GetFileNameWithoutExtension(fmtname) + FMTPROPSHEET;

            foreach (Worksheet ws in book.Worksheets)
            {
                if (ws.Name.Equals(propname))
                {
                    propsheet = ws;
                    break;
                }
            }
            return propsheet;
        }
        //マクロのシートを取得
        private _Worksheet GetMacroSheet(_Workbook book, string fmtname)
        {
            _Worksheet macrosheet = null;

            // Same lookup as GetPropSheet but with the MACROSHEET suffix.
            string macroname = Path.GetFileNameWithoutExtension(fmtname) + MACROSHEET;

            foreach (Worksheet ws in book.Worksheets)
            {
                if (ws.Name.Equals(macroname))
                {
                    macrosheet = ws;
                    break;
                }
            }

            return macrosheet;
        }


        private Boolean Check_FmtMakeSheetName(ArrayList list, string sheetName)
        {
            Boolean ret = false;
            // Each element is cast to string, so the list must hold only strings; the match is
            // exact and case-sensitive.
            foreach (string shtname in list)
            {
                if (sheetName.Equals(shtname))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        //combine extladaion .fmt
        private string MakeFmtName(string sheetname)
        {
            string fmt = "";
            string ext = Path.GetExtension(sheetname);
            // GetExtension gives "" when there is no dot, so "sheet1" becomes "sheet1.fmt".
            if (ext.Length == 0)
            {
                fmt = sheetname + ".fmt";
            }
            else if (ext.ToLower().Equals(".fmt"))
            {
                // An existing .fmt extension in any letter case is kept as is.
                return sheetname;
            }
            else
            {
                // A TABLESHEET-suffixed name has its extension replaced by .fmt; otherwise .fmt is
                // appended, so "a.txt" becomes "a.txt.fmt".
                if (sheetname.EndsWith(TABLESHEET))
                {
                    fmt = Path.ChangeExtension(sheetname, ".fmt");
                }
                else
                {
                    fmt = sheetname + ".fmt";
                }
            }
            return fmt;
        }
    }
}
