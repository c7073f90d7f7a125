/*
 * Loads format settings from an Excel workbook into the form's controls. It reads first from a
 * sheet named after the format file plus FMTPROPSHEET, then from the SP1PROPSHEET sheet, always
 * reading column 2 at fixed rows.
 */
using System;

namespace excel2fmt
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void SetControlValue(string Fmtname, Microsoft.Office.Interop.Excel._Workbook book)
        {
            // A Fmtname of "C:\x\abc.fmt" gives "abc" followed by FMTPROPSHEET.
            string sheetName = System.IO.Path.GetFileNameWithoutExtension(Fmtname);
            sheetName += FMTPROPSHEET;
            Microsoft.Office.Interop.Excel._Worksheet sheet = book.Worksheets[sheetName];
            // Cells is 1-based [row, column], and Text returns the cell's displayed string.
            Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[8, 2]);
            FmtSizeLineText.Text = cell.Text.ToString();
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[7, 2]);
            FmtSizeColText.Text = cell.Text.ToString();

            sheet = book.Worksheets[SP1PROPSHEET];
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[2, 2]);
            FontSizeText.Text = cell.Text.ToString();
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[21, 2]);
            ImageFolderText.Text = cell.Text.ToString();
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[3, 2]);
            // int.Parse throws FormatException on empty or non-integer text, which stops the
            // remaining controls from being filled.
            this.SetImagePostYP(int.Parse(cell.Text.ToString()));
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[10, 2]);
            string text = cell.Text.ToString();
            int red = int.Parse(text);
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[11, 2]);
            text = cell.Text.ToString();
            int green = int.Parse(text);
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[12, 2]);
            text = cell.Text.ToString();
            int blue = int.Parse(text);
            // FromArgb throws ArgumentException if any component is outside 0–255.
            ColorText.BackColor = System.Drawing.Color.FromArgb(red, green, blue);
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[13, 2]);
            ThickText.Text = cell.Text.ToString();
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[23, 2]);
            ClarityText.Text = cell.Text.ToString();
            cell = (Microsoft.Office.Interop.Excel.Range)(sheet.Cells[14, 2]);
            text = cell.Text.ToString();
            // The cell holds a 1-based shape number, so a value of 3 selects index 2.
            ShapeCombo.SelectedIndex = int.Parse(text) - 1;
        }
    }
}
