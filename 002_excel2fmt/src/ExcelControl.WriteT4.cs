/*
 * Writes one field-definition record per call into one row of an Excel worksheet through Office
 * interop, and converts coded record values into short display labels. The caller passes a columns
 * array that maps each attribute slot to a sheet column, where 0 means the slot is skipped.
 * ExcelFile_T4_Write turns most codes into text through the Get*String helpers. It then inserts a
 * row below the one it filled, so successive calls with increasing i fill consecutive rows.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace excel2fmt {
	partial class ExcelControl {

		/// <summary>
		/// The caller must pass at least 34 entries in columns, because indexes up to 33 are read
		/// without a length check. Index 0 is never read. The method returns 0 on every path.
		/// </summary>
		public int ExcelFile_T4_Write(Excel._Worksheet sheet, Form1.FRECD frec, int i, string value, string checkValue, string regexpValue, string moduloValue, string keisanValue, int[] columns) {
			// Record index i is placed at sheet row i + 4 and numbered i + 1. For example, i = 0
			// writes row 4 with number 1.
			int row = i + 4;
			sheet.Cells[row, columns[1]].Value2 = i + 1;
			if (columns[23] != 0)sheet.Cells[row, columns[23]].Value2 = frec.page.ToString();			//1.1 P
			if (columns[24] != 0)sheet.Cells[row, columns[24]].Value2 = frec.line.ToString();			//1.1 L
			if (columns[25] != 0)sheet.Cells[row, columns[25]].Value2 = frec.column.ToString();			//1.1 Col
			if (columns[2] != 0)sheet.Cells[row, columns[2]].Value2 = frec.len.ToString();
			//1.1
			if (columns[3] != 0 && frec.dkind != 1) {
				if (frec.name.Length == 0) {
					// 名称無し
					int id = frec.id + 1;
					sheet.Cells[row, columns[3]].Value2 = "ﾌｨｰﾙﾄﾞ" + id.ToString();
				}
				else {
					// 名称有れば、名称を設定する。
					sheet.Cells[row, columns[3]].Value2 = frec.name.ToString();
				}
			}
			// The attr slots are read in the order 0, 3, 2, 1 for columns 4 to 7.
			if (columns[4] != 0)sheet.Cells[row, columns[4]].Value2 = GetAttrString(frec.attr[0]);
			if (columns[5] != 0)sheet.Cells[row, columns[5]].Value2 = GetAttrString(frec.attr[3]);
			if (columns[6] != 0)sheet.Cells[row, columns[6]].Value2 = GetAlphaString(frec.attr[2]);
			if (columns[7] != 0)sheet.Cells[row, columns[7]].Value2 = GetNumString(frec.attr[1]);
			if (columns[8] != 0)sheet.Cells[row, columns[8]].Value2 = GetSignString(frec.sign);
			if (columns[9] != 0)sheet.Cells[row, columns[9]].Value2 = GetPointString(frec.point);
			if (columns[10] != 0)sheet.Cells[row, columns[10]].Value2 = GetPadString(frec.pad);
			if (columns[11] != 0)sheet.Cells[row, columns[11]].Value2 = GetModulusStringT4(frec.modulo, moduloValue);
			if (columns[12] != 0)sheet.Cells[row, columns[12]].Value2 = GetKeisanStringT4(frec.keisan_mode, keisanValue);
			if (columns[13] != 0)sheet.Cells[row, columns[13]].Value2 = GetVerifyString(frec.veri);
			if (columns[14] != 0)sheet.Cells[row, columns[14]].Value2 = GetItemTypeString(frec.dkind);			//2005/04/02
			if (columns[15] != 0)sheet.Cells[row, columns[15]].Value2 = frec.seq;				//2005/04/02
			// This reads the same pad flags as column 10, but it tests different bits.
			if (columns[16] != 0)sheet.Cells[row, columns[16]].Value2 = GetTumeString(frec.pad);				//2011/07/07 ﾂﾒ NR
			if (columns[26] != 0)sheet.Cells[row, columns[26]].Value2 = frec.input_seq.ToString();
			if (columns[27] != 0)sheet.Cells[row, columns[27]].Value2 = frec.pallet_no.ToString();
			if (columns[28] != 0)sheet.Cells[row, columns[28]].Value2 = frec.sub_seq.ToString();
			if (columns[17] != 0)sheet.Cells[row, columns[17]].Value2 = GetTabStopString(frec.tab);
			if (columns[18] != 0)sheet.Cells[row, columns[18]].Value2 = GetAutoReleaseString(frec.jmp);		//2011/07/07 自動ﾘﾘｰｽ
			if (columns[19] != 0)sheet.Cells[row, columns[19]].Value2 = GetDupeString(frec.dup);				//2011/07/07 Dupe NR
			if (columns[20] != 0)sheet.Cells[row, columns[20]].Value2 = GetBoundString(frec.bound);			//2011/07/07 境界 NR
			if (columns[21] != 0)sheet.Cells[row, columns[21]].Value2 = value;				//2005/04/02 値  
			//2002/10/05
			string rg = GetRangeCheckstring(frec.range_check);
			if (columns[22] != 0) {
				// The range cell is written only when checkValue is non-empty. Colons in
				// checkValue become ～, so only the joining colon stays. For example, "1:9" becomes
				// rg + ":1～9".
				if (checkValue.Length > 0) {
					string rg2 = checkValue;
					rg2 = rg2.Replace(':', '～');
					sheet.Cells[row, columns[22]].Value2 = rg + ":" + rg2;				//2005/09/09 範囲
				}
			}
			// A zero ID leaves the cell empty rather than showing 0.
			if (columns[29] != 0)sheet.Cells[row, columns[29]].Value2 = frec.db_ID == 0 ? "" : frec.db_ID.ToString();
			if (columns[30] != 0)sheet.Cells[row, columns[30]].Value2 = frec.db_fld == 0 ? "" : frec.db_fld.ToString();
			if (columns[31] != 0)sheet.Cells[row, columns[31]].Value2 = GetImageString(
																		  frec.img_x, frec.img_y,
																		  frec.img_angle, frec.rel_img_rate,
																		  frec.img_point_x1, frec.img_point_y1,
																		  frec.img_point_x2, frec.img_point_y2);

			if (columns[32] != 0)sheet.Cells[row, columns[32]].Value2 = regexpValue;

			// 2012.6.12
			if (columns[33] != 0)sheet.Cells[row, columns[33]].Value2 = frec.id + 1;
			// Shorter columns arrays skip the PartID and SrcRecID slots.
			if (columns.Length >= 35) {
				if (columns[34] != 0)sheet.Cells[row, columns[34]].Value2 = frec.partID.ToString();	// PartID
			}
			if (columns.Length >= 36) {
				if (columns[35] != 0)sheet.Cells[row, columns[35]].Value2 = frec.srcRecID.ToString();	// SrcRecID
			}

			// This shifts the rows below down, so there is an empty row beneath the one just
			// written before the next call.
			sheet.Rows[row + 1].Insert(Excel.XlInsertShiftDirection.xlShiftDown);
			return 0;
		}

		// 属性
		public string GetAttrString(int attr) {
			// Any code other than 1 or 2 gives an empty string.
			string tmp = "";
			if (attr == 1) tmp = "可";
			else if (attr == 2) tmp = "優";
			return tmp;
		}

		// 属性数字
		public string GetNumString(int attr) {
			// Any code other than 1, 2 or 3 gives an empty string.
			string tmp = "";
			if (attr == 1) tmp = "可";
			else if (attr == 2) tmp = "優";
			else if (attr == 3) tmp = "NS";
			return tmp;
		}

		public string GetAlphaString(int attr) {
			// This works like GetNumString, except that code 3 gives a different label.
			string tmp = "";
			if (attr == 1) tmp = "可";
			else if (attr == 2) tmp = "優";
			else if (attr == 3) tmp = "az";
			return tmp;
		}

		// 符号
		public string GetSignString(int sign) {
			// Only 1 and 2 map to labels, and any other code gives an empty string.
			string tmp = "";
			if (sign == 1) tmp = "前";
			else if (sign == 2) tmp = "後";
			return tmp;
		}

		// 小数点
		public string GetPointString(int point) {
			string tmp = "";
			// Zero gives an empty cell, and any other count is printed as is. For example, 2 gives
			// "2".
			if (point != 0) {
				tmp = point.ToString();
			}
			return tmp;
		}

		//　フィル
		public string GetPadString(int pad) {
			string tmp = "";
			// Bit 16 is tested before bit 2, so pad 18 gives the bit-16 label. When neither bit is
			// set, the third label is used.
			if ((pad & 16) != 0) {
				tmp = "数0";
			}
			else if ((pad & 2) != 0) {
				tmp = "0";
			}
			else {
				tmp = "ｽﾍﾟ";
			}
			return tmp;
		}

		//2011/07/07 詰め追加
		public string GetTumeString(int pad) {
			string tmp = "";

			// The bits are tested in the order 4, 8, 1. For example, pad 12 gives the bit-4 label.
			// When none of these bits is set, the last label is used.
			if ((pad & 4) != 0) {
				tmp = "無";
			}
			else if ((pad & 8) != 0) {
				tmp = "NR";
			}
			else if ((pad & 1) != 0) {
				tmp = "右";
			}
			else {
				tmp = "左";
			}
			return tmp;
		}

		// モジュラス
		public string GetModulusString(int module) {
			string tmp = "";
			// Every nonzero value gives the same label, and zero gives an empty string.
			if (module != 0) {
				tmp = "有";
			}
			return tmp;
		}
	}
}
