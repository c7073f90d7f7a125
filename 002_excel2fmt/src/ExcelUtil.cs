/*
 * Reads an Excel workbook through Office Interop. It finds cells by their displayed text, scanning
 * down a column or across a row, reads the value in column B beside a key found in column A, and
 * picks worksheets by exact name or by name ending. The property readers search from cell A1, so a
 * key is found only if no blank cell sits above it in column A.
 */
using System;
using System.Collections.Generic;

namespace excel2fmt
{
    using Microsoft.Office.Interop.Excel;

    static class ExcelUtil
    {
        /// <summary>
        /// Scans down column x from row y, comparing each cell's displayed Text, and stops at the
        /// first empty cell. A blank cell before the match therefore ends the search with -1.
        /// </summary>
        public static int FindCellROW(_Worksheet s, int x, int y, string findstr)
        {
            while (s.Cells[y, x].Text != "")
            {
                if (findstr == s.Cells[y, x].Text)
                {
                    return y;
                }
                y++;
            }
            return -1;
        }
        /// <summary>
        /// Works like FindCellROW but moves right along row y, returning the column index.
        /// </summary>
        public static int FindCellCOLUMN(_Worksheet s, int x, int y, string findstr)
        {
            int rt = -1;
            while (s.Cells[y, x].Text != "")
            {
                if (findstr == s.Cells[y, x].Text)
                {
                    rt = x;
                    break;
                }
                x++;
            }
            return rt;
        }
        /// <summary>
        /// Matches a row where column x equals find1st and column x+1 equals find2nd. Empty cells
        /// are skipped rather than ending the scan, and the search gives up after 100 empty cells
        /// counted in total, not in a row.
        /// </summary>
        public static int FindCellROWMulti(_Worksheet s, int x, int y, string find1st, string find2nd)
        {
            int empty = 0;
            while (empty < 100)
            {
                if (s.Cells[y, x].Text != "")
                {
                    if (find1st == s.Cells[y, x].Text && find2nd == s.Cells[y, x + 1].Text)
                    {
                        return y;
                    }
                }
                else
                {
                    empty++;
                }
                y++;
            }
            return -1;
        }
        /// <summary>
        /// Returns column B of the key's row cast to int, so 3.7 becomes 3. A missing key, or a
        /// value that can't be cast such as an empty or text cell, gives 0.
        /// </summary>
        public static int GetExlPropReadValue(_Worksheet sheet, string key)
        {
            int row = 0;
            int rt = 0;
            try
            {
                row = FindCellROW(sheet, 1, 1, key);
                if (row == -1)
                {
                    return 0;
                }
                rt = (int)sheet.Cells[row, 2].Value2;
            }
            catch (Exception)
            {
            }
            return rt;
        }

        public static string GetExlPropReadString(_Worksheet sheet, string key)
        {
            int row = 0;
            string rt = null;
            try
            {
                row = FindCellROW(sheet, 1, 1, key);
                if (row == -1)
                {
                    return "";
                }
                rt = sheet.Cells[row, 2].Text;
            }
            catch (Exception)
            {
            }
            if (rt != null)
            {
                return rt;
            }
            return "";
        }
        public static _Worksheet FindSheet(_Workbook book, string name)
        {
            _Worksheet rt = null;
            foreach (_Worksheet sheet in book.Worksheets)
            {
                if (sheet.Name.Equals(name))
                {
                    rt = sheet;
                    break;
                }
            }
            return rt;
        }
        /// <summary>
        /// Adds matching names to the caller's list without clearing it, so true can also come from
        /// names already in the list.
        /// </summary>
        public static bool FindSheetEndsWith(_Workbook book, string namepat, List<string> names)
        {
            foreach (_Worksheet sheet in book.Worksheets)
            {
                if (sheet.Name.EndsWith(namepat))
                {
                    names.Add(sheet.Name);
                }
            }
            if (names.Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
