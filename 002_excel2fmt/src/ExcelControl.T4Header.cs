/*
 * Reads the layout of a worksheet through Excel interop. One method turns the header rows into an
 * integer key for each column, and the other counts consecutive data rows. Both read cell Text
 * from a fixed start and stop at the first empty cell, so a gap ends the scan early.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace excel2fmt
{
    partial class ExcelControl
    {
        // ==============================================================
        // 读取头
        // ==============================================================
        public int[] ExcelFile_T4_GetHeader(Microsoft.Office.Interop.Excel._Worksheet sheet)
        {

            // 1. 表头
            int col = 2;
            Microsoft.Office.Interop.Excel.Range range1;
            Microsoft.Office.Interop.Excel.Range range2;
            ArrayList headArray = new ArrayList();
            // The scan moves right from column 2. A column counts while row 1 or row 2 has text,
            // so a column with only a row-2 label still gets an entry.
            while (true)
            {
                #region << BODY >>
                range1 = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[1, col]);
                range2 = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, col]);
                if (!((string.IsNullOrEmpty(range1.Text.ToString()) == false) || (string.IsNullOrEmpty(range2.Text.ToString()) == false)))
                {
                    break;
                }

                int l_head_key;



                // Non-numeric or blank row-1 text gives key 0. For example, row-1 texts "10",
                // "name" and "" (with row 2 filled) give 10, 0, 0.
                if (Int32.TryParse(range1.Text.ToString(), out l_head_key) == false)
                {
                    l_head_key = 0;
                }
                headArray.Add(l_head_key);
                col++;
                #endregion
            }

            // The ArrayList holds boxed ints, so ToArray(typeof(int)) yields an int[] whose index
            // i maps to sheet column i + 2. The array is empty when column 2 is blank in both
            // rows.
            return (int[])headArray.ToArray(typeof(int));
        }

        // ==============================================================
        // 读取list数量
        // ==============================================================
        public int ExcelFile_T4_ReadCount(Microsoft.Office.Interop.Excel._Worksheet sheet)
        {
            // Data rows start at row 4 and are counted while column 1 has text. The first blank
            // cell ends the count, so rows after a gap are not counted.
            int row = 4;
            Microsoft.Office.Interop.Excel.Range range;
            int l_cnt = 0;
            while (true)
            {
                range = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[row, 1]);

                if (string.IsNullOrEmpty(range.Text.ToString()) == true)
                {
                    break;
                }

                l_cnt++;
                row++;
            }

            return l_cnt;
        }
    }
}
