/*
 * Fills the fifteen standard and fifteen extended event-string fields of a Form1.FMT_ADD from one
 * fixed column of a macro worksheet. Each cell's Value2 goes through GetFmtmacroStr before it is
 * stored, and the filled fmt is returned.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    partial class ExcelControl
    {
        /// <summary>
        /// The sheet layout is fixed: every value sits in column D (Cells is 1-based, row then
        /// column) and is found by position, so moving a row in the workbook shifts every later
        /// field.
        /// </summary>
        public Form1.FMT_ADD FmtMacroSheetRead(_Worksheet sheet, Form1.FMT_ADD fmt)
        {
            // Rows 3 through 17 map in order to sEvent_01 through sEvent_15, so the row is the
            // event number plus 2; for example, row 10 gives sEvent_08. Value2 yields the raw cell
            // value, and null for an empty cell, before conversion.
            fmt.sEvent_01 = GetFmtmacroStr(((Range)sheet.Cells[3, 4]).Value2);
            fmt.sEvent_02 = GetFmtmacroStr(((Range)sheet.Cells[4, 4]).Value2);
            fmt.sEvent_03 = GetFmtmacroStr(((Range)sheet.Cells[5, 4]).Value2);
            fmt.sEvent_04 = GetFmtmacroStr(((Range)sheet.Cells[6, 4]).Value2);
            fmt.sEvent_05 = GetFmtmacroStr(((Range)sheet.Cells[7, 4]).Value2);
            fmt.sEvent_06 = GetFmtmacroStr(((Range)sheet.Cells[8, 4]).Value2);
            fmt.sEvent_07 = GetFmtmacroStr(((Range)sheet.Cells[9, 4]).Value2);
            fmt.sEvent_08 = GetFmtmacroStr(((Range)sheet.Cells[10, 4]).Value2);
            fmt.sEvent_09 = GetFmtmacroStr(((Range)sheet.Cells[11, 4]).Value2);
            fmt.sEvent_10 = GetFmtmacroStr(((Range)sheet.Cells[12, 4]).Value2);
            fmt.sEvent_11 = GetFmtmacroStr(((Range)sheet.Cells[13, 4]).Value2);
            fmt.sEvent_12 = GetFmtmacroStr(((Range)sheet.Cells[14, 4]).Value2);
            fmt.sEvent_13 = GetFmtmacroStr(((Range)sheet.Cells[15, 4]).Value2);
            fmt.sEvent_14 = GetFmtmacroStr(((Range)sheet.Cells[16, 4]).Value2);
            fmt.sEvent_15 = GetFmtmacroStr(((Range)sheet.Cells[17, 4]).Value2);

            // Rows 18 through 32 continue straight on into the extended fields, so sEvent_ext_n
            // comes from row n plus 17; for example, row 25 gives sEvent_ext_08.
            fmt.sEvent_ext_01 = GetFmtmacroStr(((Range)sheet.Cells[18, 4]).Value2);
            fmt.sEvent_ext_02 = GetFmtmacroStr(((Range)sheet.Cells[19, 4]).Value2);
            fmt.sEvent_ext_03 = GetFmtmacroStr(((Range)sheet.Cells[20, 4]).Value2);
            fmt.sEvent_ext_04 = GetFmtmacroStr(((Range)sheet.Cells[21, 4]).Value2);
            fmt.sEvent_ext_05 = GetFmtmacroStr(((Range)sheet.Cells[22, 4]).Value2);
            fmt.sEvent_ext_06 = GetFmtmacroStr(((Range)sheet.Cells[23, 4]).Value2);
            fmt.sEvent_ext_07 = GetFmtmacroStr(((Range)sheet.Cells[24, 4]).Value2);
            fmt.sEvent_ext_08 = GetFmtmacroStr(((Range)sheet.Cells[25, 4]).Value2);
            fmt.sEvent_ext_09 = GetFmtmacroStr(((Range)sheet.Cells[26, 4]).Value2);
            fmt.sEvent_ext_10 = GetFmtmacroStr(((Range)sheet.Cells[27, 4]).Value2);
            fmt.sEvent_ext_11 = GetFmtmacroStr(((Range)sheet.Cells[28, 4]).Value2);
            fmt.sEvent_ext_12 = GetFmtmacroStr(((Range)sheet.Cells[29, 4]).Value2);
            fmt.sEvent_ext_13 = GetFmtmacroStr(((Range)sheet.Cells[30, 4]).Value2);
            fmt.sEvent_ext_14 = GetFmtmacroStr(((Range)sheet.Cells[31, 4]).Value2);
            fmt.sEvent_ext_15 = GetFmtmacroStr(((Range)sheet.Cells[32, 4]).Value2);

            // All thirty event fields have been reassigned; any other fields keep the values the
            // caller passed in.
            return fmt;
        }
    }
}
