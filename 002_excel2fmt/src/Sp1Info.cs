/*
 * Turns a spreadsheet's header settings into an SP1 header record. Sp1HDSheetRead reads named
 * values from a worksheet through ExcelUtil into a Form1.SP1_HD_WT and reports progress to a
 * BackgroundWorker. setSp1Hdr then copies that structure into sp1hdr, storing strings through
 * AddNewSp1Str and keeping the values it returns as ids. The two-argument constructor starts an
 * Excel Application COM instance, which Dispose releases along with any workbook, so callers
 * should dispose each instance they build that way.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

using ExcelAP = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;
using BaseV5;

namespace excel2fmt
{
    public class Sp1Info : Sp1Manage, IDisposable
    {
        /// <summary>
        /// Paths given to the two-argument constructor; the default constructor leaves both null.
        /// </summary>
        private string sp1path = null;
        private string excelpath = null;
        /// <summary>
        /// COM references that only Dispose(true) releases.
        /// </summary>
        private Excel._Workbook book = null;
        private ExcelAP xlsApplication = null;
        private List<string> msglist = new List<string>();
        /// <summary>
        /// Starts no Excel instance, so Dispose finds nothing to release.
        /// </summary>
        public Sp1Info()
        {

        }
        public Sp1Info(string sp1filepath, string xlspath)
        {
            sp1path = sp1filepath;
            excelpath = xlspath;
            // Creating the Application starts an Excel COM server at construction time, and it
            // stays referenced until Dispose releases it.
            xlsApplication = new ExcelAP();

        }
        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The workbook is released before the application. It is nulled afterwards so that
                // a second Dispose call skips it.
                if (book != null)
                {
                    if (Marshal.IsComObject(book)) Marshal.ReleaseComObject(book);
                    book = null;
                }
                // Dispose managed resources.
                if (xlsApplication != null)
                {
                    if (Marshal.IsComObject(xlsApplication)) Marshal.ReleaseComObject(xlsApplication);
                }
            }

        }


        /// <summary>
        /// Passes false, so the disposing branch is skipped and no COM reference is released from
        /// the finalizer; only an explicit Dispose frees Excel.
        /// </summary>
        ~Sp1Info() { Dispose(false); }


        public void setSp1Hdr(Form1.SP1_HD_WT hd)
        {
            // Casts run in C#'s default unchecked context, so a MaxColum or MaxRow above 255
            // wraps, e.g. 300 becomes 44.
            sp1hdr.Disp_col = (byte)hd.MaxColum;
            sp1hdr.Disp_line = (byte)hd.MaxRow;
            sp1hdr.Font_sz = hd.cFont_Sz;
            sp1hdr.Img_postyp = hd.img_postyp;			/* 0: FAX 1: FAX+OCR 2:OCR 4:10000dpiOCR 8:会社名で引き当て 16:特定ドット間OCR */
            sp1hdr.Fmt_kubun_sitei = hd.fmt_kubun_sitei;	/* 1 : 個別定義 2 :  10000dpi */
            sp1hdr.Ent_rec_max = hd.ent_rec_max;
            sp1hdr.Img_hand_chg = (byte)hd.img_hand_chg;
            sp1hdr.Image_chg_cnt = hd.image_chg_cnt;
            sp1hdr.Line_color_r = (byte)hd.line_color_r;	/* 線引き色 	Red		*/
            sp1hdr.Line_color_g = (byte)hd.line_color_g;	/* 線引き色 	Green		*/
            sp1hdr.Line_color_b = (byte)hd.line_color_b;	/* 線引き色 	Blue		*/
            sp1hdr.Line_color_a = (byte)hd.line_color_a;	/* 線引き色 	A		*/
            sp1hdr.Line_size = (byte)hd.line_size;		/* 線太さ */
            sp1hdr.Line_type = (byte)hd.line_type;		/* 線引き方法 1:行 2:列 3:行と列 */
            sp1hdr.Jisx_type = (byte)hd.jisx_type;		/* 0:不要 1:JISのみ 2:JISと外JIS */
            // Unlike the fields below, the image folder is registered even when sImg_Fol is null
            // or empty. Whatever AddNewSp1Str returns for that input becomes Image_path_id.
            sp1hdr.Image_path_id = AddNewSp1Str(hd.sImg_Fol); //(image path)ID
            if (hd.comment != null && hd.comment.Length > 0)
            {
                // Encodes the comment with code page 932 (Shift JIS), so each Japanese character
                // takes two bytes of the fixed buffer.
                byte[] byTemp = System.Text.Encoding.GetEncoding(932).GetBytes(hd.comment);	//ＳＪＩＳ
                // At most Comment.Length - 1 bytes are copied, so the last byte is never written
                // and bytes past the copied length keep their earlier values. For example, a
                // 10-byte buffer and a 14-byte encoding copy 9 bytes.
                int len = Math.Min((sp1hdr.Comment.Length - 1), byTemp.Length);
                for (int i = 0; i < len; i++)
                {
                    sp1hdr.Comment[i] = byTemp[i];
                }
            }
            // Each of the 32 macro slots, indexes 0 to 31, is filled only when its string is
            // non-empty. A null or empty macro leaves that slot at whatever sp1hdr already held.
            if (hd.macro_0 != null && hd.macro_0.Length > 0)
            {
                sp1hdr.Macro[0] = AddNewSp1Str(hd.macro_0);
            }
            if (hd.macro_1 != null && hd.macro_1.Length > 0)
            {
                sp1hdr.Macro[1] = AddNewSp1Str(hd.macro_1);
            }
            if (hd.macro_2 != null && hd.macro_2.Length > 0)
            {
                sp1hdr.Macro[2] = AddNewSp1Str(hd.macro_2);
            }
            if (hd.macro_3 != null && hd.macro_3.Length > 0)
            {
                sp1hdr.Macro[3] = AddNewSp1Str(hd.macro_3);
            }
            if (hd.macro_4 != null && hd.macro_4.Length > 0)
            {
                sp1hdr.Macro[4] = AddNewSp1Str(hd.macro_4);
            }
            if (hd.macro_5 != null && hd.macro_5.Length > 0)
            {
                sp1hdr.Macro[5] = AddNewSp1Str(hd.macro_5);
            }
            if (hd.macro_6 != null && hd.macro_6.Length > 0)
            {
                sp1hdr.Macro[6] = AddNewSp1Str(hd.macro_6);
            }
            if (hd.macro_7 != null && hd.macro_7.Length > 0)
            {
                sp1hdr.Macro[7] = AddNewSp1Str(hd.macro_7);
            }
            if (hd.macro_8 != null && hd.macro_8.Length > 0)
            {
                sp1hdr.Macro[8] = AddNewSp1Str(hd.macro_8);
            }
            if (hd.macro_9 != null && hd.macro_9.Length > 0)
            {
                sp1hdr.Macro[9] = AddNewSp1Str(hd.macro_9);
            }
            if (hd.macro_10 != null && hd.macro_10.Length > 0)
            {
                sp1hdr.Macro[10] = AddNewSp1Str(hd.macro_10);
            }
            if (hd.macro_11 != null && hd.macro_11.Length > 0)
            {
                sp1hdr.Macro[11] = AddNewSp1Str(hd.macro_11);
            }
            if (hd.macro_12 != null && hd.macro_12.Length > 0)
            {
                sp1hdr.Macro[12] = AddNewSp1Str(hd.macro_12);
            }
            if (hd.macro_13 != null && hd.macro_13.Length > 0)
            {
                sp1hdr.Macro[13] = AddNewSp1Str(hd.macro_13);
            }
            if (hd.macro_14 != null && hd.macro_14.Length > 0)
            {
                sp1hdr.Macro[14] = AddNewSp1Str(hd.macro_14);
            }
            if (hd.macro_15 != null && hd.macro_15.Length > 0)
            {
                sp1hdr.Macro[15] = AddNewSp1Str(hd.macro_15);
            }
            if (hd.macro_16 != null && hd.macro_16.Length > 0)
            {
                sp1hdr.Macro[16] = AddNewSp1Str(hd.macro_16);
            }
            if (hd.macro_17 != null && hd.macro_17.Length > 0)
            {
                sp1hdr.Macro[17] = AddNewSp1Str(hd.macro_17);
            }
            if (hd.macro_18 != null && hd.macro_18.Length > 0)
            {
                sp1hdr.Macro[18] = AddNewSp1Str(hd.macro_18);
            }
            if (hd.macro_19 != null && hd.macro_19.Length > 0)
            {
                sp1hdr.Macro[19] = AddNewSp1Str(hd.macro_19);
            }
            if (hd.macro_20 != null && hd.macro_20.Length > 0)
            {
                sp1hdr.Macro[20] = AddNewSp1Str(hd.macro_20);
            }
            if (hd.macro_21 != null && hd.macro_21.Length > 0)
            {
                sp1hdr.Macro[21] = AddNewSp1Str(hd.macro_21);
            }
            if (hd.macro_22 != null && hd.macro_22.Length > 0)
            {
                sp1hdr.Macro[22] = AddNewSp1Str(hd.macro_22);
            }
            if (hd.macro_23 != null && hd.macro_23.Length > 0)
            {
                sp1hdr.Macro[23] = AddNewSp1Str(hd.macro_23);
            }
            if (hd.macro_24 != null && hd.macro_24.Length > 0)
            {
                sp1hdr.Macro[24] = AddNewSp1Str(hd.macro_24);
            }
            if (hd.macro_25 != null && hd.macro_25.Length > 0)
            {
                sp1hdr.Macro[25] = AddNewSp1Str(hd.macro_25);
            }
            if (hd.macro_26 != null && hd.macro_26.Length > 0)
            {
                sp1hdr.Macro[26] = AddNewSp1Str(hd.macro_26);
            }
            if (hd.macro_27 != null && hd.macro_27.Length > 0)
            {
                sp1hdr.Macro[27] = AddNewSp1Str(hd.macro_27);
            }
            if (hd.macro_28 != null && hd.macro_28.Length > 0)
            {
                sp1hdr.Macro[28] = AddNewSp1Str(hd.macro_28);
            }
            if (hd.macro_29 != null && hd.macro_29.Length > 0)
            {
                sp1hdr.Macro[29] = AddNewSp1Str(hd.macro_29);
            }
            if (hd.macro_30 != null && hd.macro_30.Length > 0)
            {
                sp1hdr.Macro[30] = AddNewSp1Str(hd.macro_30);
            }
            if (hd.macro_31 != null && hd.macro_31.Length > 0)
            {
                sp1hdr.Macro[31] = AddNewSp1Str(hd.macro_31);
            }
            // The OCR search characters and the two secondary-recognition attribute strings follow
            // the same rule: empty input leaves the existing id untouched.
            if (hd.ocr_find_chars != null && hd.ocr_find_chars.Length > 0)
            {
                sp1hdr.Ocr_find_char_id = AddNewSp1Str(hd.ocr_find_chars);
            }
            if (hd.attr_str != null && hd.attr_str.Length > 0)
            {
                sp1hdr.Hdr_attr_str_id = AddNewSp1Str(hd.attr_str);	//２次認識属性文字列
            }
            if (hd.attr_value != null && hd.attr_value.Length > 0)
            {
                sp1hdr.Hdr_attr_value_id = AddNewSp1Str(hd.attr_value);	//２次認識属性データ
            }

        }

        /// <summary>
        /// Reads each header setting by its property name on the sheet, and the name does not
        /// always match the field. For example, "line" fills MaxRow, "column" fills MaxColum and
        /// "attr_num" fills attr_value. sp1hd is passed by ref so the caller's variable receives
        /// the values before it is handed to setSp1Hdr.
        /// </summary>
        public static void Sp1HDSheetRead(Excel._Worksheet sheet, ref Form1.SP1_HD_WT sp1hd,
                BackgroundWorker worker)
        {
            // Byte fields take the numeric result cast to byte, so values outside 0 to 255 wrap.
            // ent_rec_max and fmt_kubun_sitei keep the full value.
            sp1hd.cFont_Sz = (byte)ExcelUtil.GetExlPropReadValue(sheet, "font_sz");
            sp1hd.img_postyp = (byte)ExcelUtil.GetExlPropReadValue(sheet, "img_postyp");
            sp1hd.ent_rec_max = ExcelUtil.GetExlPropReadValue(sheet, "ent_rec_max");
            sp1hd.MaxRow = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line");
            sp1hd.MaxColum = (byte)ExcelUtil.GetExlPropReadValue(sheet, "column");
            sp1hd.img_hand_chg = (byte)ExcelUtil.GetExlPropReadValue(sheet, "img_hand_chg");
            sp1hd.ocr_find_chars = ExcelUtil.GetExlPropReadString(sheet, "ocr_find_char");
            sp1hd.sagyo_fname = ExcelUtil.GetExlPropReadString(sheet, "sagyo_fpath");
            sp1hd.line_color_r = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line_color_r");
            sp1hd.line_color_g = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line_color_g");
            // Progress is reported at 50 partway through the reads and at 100 at the end. The
            // worker needs WorkerReportsProgress set, or ReportProgress throws
            // InvalidOperationException.
            worker.ReportProgress(50);
            sp1hd.line_color_b = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line_color_b");
            sp1hd.line_size = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line_size");
            sp1hd.line_color_a = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line_color_a");
            sp1hd.line_type = (byte)ExcelUtil.GetExlPropReadValue(sheet, "line_type");
            sp1hd.jisx_type = (byte)ExcelUtil.GetExlPropReadValue(sheet, "jisx_type");
            sp1hd.attr_str = ExcelUtil.GetExlPropReadString(sheet, "attr_str");
            sp1hd.attr_value = ExcelUtil.GetExlPropReadString(sheet, "attr_num");
            sp1hd.comment = ExcelUtil.GetExlPropReadString(sheet, "comment");
            sp1hd.fmt_kubun_sitei = ExcelUtil.GetExlPropReadValue(sheet, "fmt_kubun_sitei");
            sp1hd.sImg_Fol = ExcelUtil.GetExlPropReadString(sheet, "image_path");
            sp1hd.pgm = ExcelUtil.GetExlPropReadString(sheet, "pgm");
            worker.ReportProgress(100);

        }




    }
}
