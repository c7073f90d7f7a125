/*
 * Fills the twenty event strings of a field record from one block of rows in a macro worksheet,
 * reading column 4 cell by cell and passing each raw cell value through GetFmtmacroStr before
 * storing it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    partial class ExcelControl
    {
        public Form1.FREC_ADD_EX FrecMacroSheetRead(_Worksheet sheet, Form1.FREC_ADD_EX frec, int cnt)
        {
            // The block for record cnt starts at row macro_line * (cnt - 3) + 1; with macro_line
            // 25 and cnt 5 that is row 51, so the events come from rows 51 to 70.
            int line = macro_line;
            line = line * (cnt - 3);
            line++;
            // Each post-increment reads one row and then advances, so sEvent_01 through sEvent_20
            // map to consecutive rows in exactly this order.
            frec.sEvent_01 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_02 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_03 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_04 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_05 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_06 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_07 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_08 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_09 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_10 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_11 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_12 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_13 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_14 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_15 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_16 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_17 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_18 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_19 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);
            frec.sEvent_20 = GetFmtmacroStr(((Range)sheet.Cells[line++, 4]).Value2);

            // The record comes back with its twenty event fields replaced and its other fields
            // untouched.
            return frec;
        }
    }
}
