/*
 * Dumps one header record onto a worksheet as a two-column table, with a fixed label in column 1
 * and its value in column 2, one field per row starting at row 1. Numeric and text fields of the
 * record are written directly. Fields held only as ids are first passed, with the handle lngSp1,
 * to Sp1GetFstr_DLL to get their text. Each row depends on the previous one through two counters
 * that advance in step.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text;

namespace excel2fmt
{
    internal partial class ExcelControl
    {
        /// <summary>
        /// Writes 23 label/value rows, rows 1 through 23, and nothing else on the sheet. It is
        /// marked unsafe only because the integer handle is cast to an int pointer for the DLL
        /// calls.
        /// </summary>
        public unsafe void Sp1HDSheetWrite(Excel._Worksheet sheet, Form1.SP1HDRD sp1hd, int lngSp1, string sp1name)
        {
            // One buffer is reused for every id lookup below, so whatever text it holds after a
            // call is what gets written for that field.
            StringBuilder buf = new StringBuilder("", 256);
            // Both counters start at 1 and each pair of writes increments both once, so a label
            // and its value always share a row; for example, "font_sz" and its value land on row
            // 2. Adding a label without a matching value, or the reverse, would shift every later
            // value one row away from its label.
            int lineSp1name = 1;
            int rowSp1name = 1;
            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "name";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1name;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "font_sz";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.font_sz;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "img_postyp";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.img_postyp;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "ent_rec_max";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.ent_rec_max;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.disp_line;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "column";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.disp_col;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "img_hand_chg";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.img_hand_chg;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "ocr_find_char";
            // A return of 0 is treated as success and the buffer text is written. Any other return
            // writes an empty string, which still advances the row so the layout stays fixed.
            if (0 == Sp1GetFstr_DLL((int*)lngSp1, sp1hd.ocr_find_char_id, buf))
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = buf.ToString();
            }
            else
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = "";
            }

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "sagyo_fpath";
            // Same lookup rule as above, applied to the field labelled "sagyo_fpath" (row 9).
            if (0 == Sp1GetFstr_DLL((int*)lngSp1, sp1hd.sagyo_fname_id, buf))
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = buf.ToString();
            }
            else
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = "";
            }

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line_color_r";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.line_color_r;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line_color_g";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.line_color_g;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line_color_b";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.line_color_b;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line_size";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.line_size;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line_type";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.line_type;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "jisx_type";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.jisx_type;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "attr_str";
            // Header attribute text by id, written to row 16; a failed lookup leaves the value
            // cell empty.
            if (0 == Sp1GetFstr_DLL((int*)lngSp1, sp1hd.hdr_attr_str_id, buf))
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = buf.ToString();
            }
            else
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = "";
            }

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "attr_num";
            // The "attr_num" value is also fetched as text through the id lookup and written as a
            // string, not as a number.
            if (0 == Sp1GetFstr_DLL((int*)lngSp1, sp1hd.hdr_attr_value_id, buf))
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = buf.ToString();
            }
            else
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = "";
            }

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "comment";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.comment;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "fcount";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.fcount;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "fmt_kubun_sitei";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.fmt_kubun_sitei;

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "image_path";
            // Image path by id, written to row 21; a nonzero return writes "".
            if (0 == Sp1GetFstr_DLL((int*)lngSp1, sp1hd.image_path_id, buf))
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = buf.ToString();
            }
            else
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = "";
            }

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "pgm";
            // The "pgm" lookup fills row 22, leaving "line_color_a" as the last row (23), apart
            // from the other line colour rows 10 to 12.
            if (0 == Sp1GetFstr_DLL((int*)lngSp1, sp1hd.pgm_id, buf))
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = buf.ToString();
            }
            else
            {
                ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = "";
            }

            ((Excel.Range)sheet.Cells[lineSp1name++, 1]).Value2 = "line_color_a";
            ((Excel.Range)sheet.Cells[rowSp1name++, 2]).Value2 = sp1hd.line_color_a;
        }
    }
}
