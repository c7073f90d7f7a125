/*
 * Builds format records for ComDll.dll and sizes the record lists of sheets read through Excel
 * interop. Both add methods fill a Form1.FREC_ADD_EX, copy it to unmanaged memory, pass it with a
 * format handle and item number to FRECD_AddRec_Ex_DLL, then free the memory. The counting methods
 * walk column 1 until a blank cell and reserve extra slots for comment and image records according
 * to args.CommentCheck and args.ImageCheck. ImageField_Add reads the shared column, incRowBefore
 * and maxline fields and can advance page, so those fields must be set before it runs.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace excel2fmt
{
    internal partial class ExcelControl
    {
        private int maxcolumn;
        private int maxline;
        private const int macro_line = 25;
        private int line;
        private int column;
        private int page;
        private int recLen;
        private int incRow;
        private int incRowBefore;
        /// <summary>
        /// Settings read here: ImageSize for image fields, and CommentCheck and ImageCheck for the
        /// counts.
        /// </summary>
        public FMTProperty args;
        public System.ComponentModel.BackgroundWorker worker;

        /// <summary>
        /// Pointer parameters take the format handle and the item number by address, so callers
        /// need an unsafe context.
        /// </summary>
        [DllImport("ComDll.dll")]
        public static extern int FmtCreate_DLL();
        [DllImport("ComDll.dll")]
        public static extern unsafe int FRECD_AddRec_Ex_DLL(int* lngFmt, IntPtr typFRAD_EX_Ptr, int* lngIMTP);
        [DllImport("ComDll.dll")]
        public static extern unsafe int FmtSave_Ex_log_DLL(int* lngFmt, String pFile_NM, IntPtr fa, String pLog_NM);
        [DllImport("ComDll.dll")]
        public static extern unsafe int Sp1GetFstr_DLL(int* lngSp1, int id, System.Text.StringBuilder sVal);
        [DllImport("ComDll.dll")]
        public static extern unsafe int Sp1NewFstr_DLL(int* lngSp1, String pStr);
        [DllImport("ComDll.dll")]
        public static extern unsafe int get_fmt_fstr_DLL(int* lngFmt, int id, System.Text.StringBuilder sVal);
        [DllImport("ComDll.dll")]
        public static extern int Read_Item_type_DLL();
        [DllImport("ComDll.dll")]
        public static extern unsafe int FRECD_AddRec_Test_Ex_DLL(int* lngFmt, IntPtr typFRAD_EX_Ptr, int* lngIMTP);
        [DllImport("ComDll.dll")]
        public static extern unsafe int FmtSave_Ex_log_Test_DLL(int* lngFmt, String pFile_NM, IntPtr fa, String pLog_NM);

        #region excel2fmt_2.0
        public unsafe void CommentField_Add(int hFMT, int item, Form1.FREC_ADD_EX frec)
        {
            Form1.FREC_ADD_EX frad_ex = new Form1.FREC_ADD_EX();
            // Nothing is added for an empty name, or when the source record already has dkind 1,
            // the kind written below.
            if (string.IsNullOrEmpty(frec.sFName) || frec.dkind == 1)
                return;
            // The length is the Shift_JIS byte count, not the character count, so a two-character
            // double-byte name gets FLen 4.
            frad_ex.FLen = Encoding.GetEncoding("SHIFT_JIS").GetByteCount(frec.sFName);
            frad_ex.FPos_X = frec.FPos_X;
            frad_ex.FPos_Y = frec.FPos_Y;
            frad_ex.Page_No = frec.Page_No;
            frad_ex.attr_1 = 1;
            frad_ex.attr_2 = 1;
            frad_ex.attr_3 = 1;
            frad_ex.attr_4 = 1;
            frad_ex.dkind = 1;
            // The field name becomes the initial value, placed at the source record's position and
            // page.
            frad_ex.sShoki = frec.sFName;
            frad_ex.Hiki_Jun = 0;

            // The DLL takes a pointer, so the struct is marshalled into HGlobal memory. That block
            // lives only until FreeHGlobal after the call.
            IntPtr frad = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FREC_ADD_EX)));
            Marshal.StructureToPtr(frad_ex, frad, false);
            // The int handle is reinterpreted as a pointer, and item is passed as the address of
            // this method's local copy.
            FRECD_AddRec_Ex_DLL((int*)hFMT, frad, (int*)&item);
            Marshal.FreeHGlobal(frad);
        }

        public unsafe void ImageField_Add(int hFMT, int item, Form1.FREC_ADD_EX frec, int flag)
        {
            Form1.FREC_ADD_EX frad_ex = new Form1.FREC_ADD_EX();
            // The image length comes from the settings rather than from text, and dkind 7 marks
            // the record as an image.
            frad_ex.FLen = args.ImageSize;
            frad_ex.FPos_X = frec.FPos_X;
            frad_ex.Page_No = frec.Page_No;
            frad_ex.attr_1 = 0;
            frad_ex.attr_2 = 1;
            frad_ex.attr_3 = 1;
            frad_ex.attr_4 = 0;
            frad_ex.dkind = 7;
            frad_ex.sShoki = "";

            // Flag 1 puts the image at row 1 with draw order 1. Any other flag places it after the
            // source record.
            if (flag == 1)
            {
                frad_ex.FPos_Y = 1;
                frad_ex.Hiki_Jun = 1;
            }
            else
            {
                // If the image would pass maxline, it moves to row 1 of the next page and the
                // shared page counter rises. For example, column 20, incRowBefore 10 and maxline
                // 28 give 29 > 28.
                if (column + incRowBefore - 1 > maxline)
                {
                    frad_ex.FPos_Y = 1;
                    page = page + 1;
                    frad_ex.Page_No = (byte)page;
                }
                else
                {
                    // The row is the source row shifted by incRowBefore - 1. For example, FPos_Y 5
                    // with incRowBefore 3 gives row 7. The byte cast wraps values above 255.
                    int pos_Y = frec.FPos_Y + incRowBefore - 1;
                    frad_ex.FPos_Y = (byte)pos_Y;
                }
                // The draw order comes one after the source record's.
                frad_ex.Hiki_Jun = frec.Hiki_Jun + 1;
            }

            IntPtr frad = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Form1.FREC_ADD_EX)));
            Marshal.StructureToPtr(frad_ex, frad, false);
            FRECD_AddRec_Ex_DLL((int*)hFMT, frad, (int*)&item);
            Marshal.FreeHGlobal(frad);
        }


        private int GetCommentLen(string comment)
        {
            // Counts the same Shift_JIS bytes as GetByteCount in CommentField_Add.
            return Encoding.GetEncoding("SHIFT_JIS").GetBytes(comment).Length;
        }

        public int ExcelFile_ReadCount(Microsoft.Office.Interop.Excel._Worksheet sheet, bool countComment)
        {
            // Rows start at 3 and are counted while column 1 has text. With countComment and
            // CommentCheck 1, each row takes a second slot for its comment.
            int index = 3;
            Microsoft.Office.Interop.Excel.Range range;
            int count = 0;
            while (true)
            {
                range = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[index, 1];
                if (!string.IsNullOrEmpty(range.Text.ToString()))
                {
                    count++;
                    if (countComment && args.CommentCheck == 1)
                        count++;
                    index++;
                }
                else
                {
                    break;
                }
            }
            // One slot is added for the image when rows exist and images are on. For example, 3
            // rows with comments and an image give 3*2+1 = 7.
            if (countComment && (count > 0) && (args.ImageCheck != 0))
                count++;
            return count;
        }

        public int ExcelFile_T3_ReadCount(Microsoft.Office.Interop.Excel._Worksheet sheet, bool countComment)
        {
            // This variant starts at row 4 and reads a second column per row, taken from index 27
            // of the T2 column table.
            int index = 4;
            Microsoft.Office.Interop.Excel.Range range;
            int count = 0;
            int[] columns = XlsFormats.GetXlsColumnsT2();
            while (true)
            {
                range = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[index, 1];
                if (!string.IsNullOrEmpty(range.Text.ToString()))
                {
                    count++;
                }
                else
                {
                    break;
                }
                range = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[index, columns[27]];
                // A row's comment slot is counted when comments are on for the whole sheet, or
                // when designCommentCnv returns 1 for that row's cell, so comments can also come
                // from single rows.
                if (countComment && (args.CommentCheck == 1 || designCommentCnv(range.Text.ToString()) == 1))
                    count++;
                index++;
            }
            // The image slot is added under the same rule as in ExcelFile_ReadCount.
            if (countComment && (count > 0) && (args.ImageCheck != 0))
                count++;
            return count;
        }

        #endregion

    }
}
