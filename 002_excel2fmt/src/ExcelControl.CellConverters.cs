/*
 * Turns the text of spreadsheet cells into the numeric codes and normalized strings of a field
 * definition, and writes the two-row column header of the input sheet. Each converter is a
 * stateless lookup that matches the exact cell text, often accepting both ASCII and full-width
 * forms, and falls back to 0, an empty string or null when nothing matches. Compound cells are
 * split on a separator and read by a pair of methods over the same text: one returns the leading
 * code, the other the remaining parameters (frecModIdCnv with frecModStrCnv, frecKeisanModeCnv
 * with frecKeisanStrCnv, frecRegionIdCnv with frecRegionStrCnv). The header writer takes an open
 * worksheet and touches only rows 1 and 2, columns A to W.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    partial class ExcelControl
    {
        /// <summary>
        /// Returns 1 only for the exact text 有. Every other value gives 0, including empty text and
        /// null, because a null string matches no case label.
        /// </summary>
        public System.Byte designCommentCnv(System.String attr)
        {
            byte attr_conv;

            attr_conv = 0;

            switch (attr)
            {
                case "有":
                    attr_conv = 1;
                    break;
            }

            return attr_conv;
        }

        /// <summary>
        /// Three-level code: 可, 有 and ○ give 1, 優 and ◎ give 2, and anything else gives 0. Matching
        /// is exact, so a value with surrounding spaces falls to 0.
        /// </summary>
        public System.Byte frecAttrCnv(System.String attr)
        {
            byte attr_conv;

            attr_conv = 0;

            switch (attr)
            {
                case "可":
                case "有":
                case "○":
                    attr_conv = 1;
                    break;

                case "優":
                case "◎":
                    attr_conv = 2;
                    break;
            }

            return attr_conv;
        }

        /// <summary>
        /// Uses the same first two levels as frecAttrCnv and adds 3 for NS, written in either ASCII
        /// or full-width letters.
        /// </summary>
        public System.Byte frecNumCnv(System.String attr)
        {
            byte attr_conv;

            attr_conv = 0;

            switch (attr)
            {
                case "可":
                case "有":
                case "○":
                    attr_conv = 1;
                    break;

                case "優":
                case "◎":
                    attr_conv = 2;
                    break;

                case "NS":
                case "ＮＳ":
                    attr_conv = 3;
                    break;
            }

            return attr_conv;
        }

        /// <summary>
        /// Uses the same levels as frecAttrCnv, except that upper-case AZ also gives 2 and
        /// lower-case az gives 3, each in either ASCII or full-width form.
        /// </summary>
        public System.Byte frecAlphaCnv(System.String attr)
        {

            byte attr_conv;

            attr_conv = 0;

            switch (attr)
            {

                case "可":
                case "有":
                case "○":
                    attr_conv = 1;
                    break;

                case "優":
                case "◎":
                case "AZ":
                case "ＡＺ":
                    attr_conv = 2;
                    break;

                case "az":
                case "ａｚ":
                    attr_conv = 3;
                    break;
            }

            return attr_conv;
        }

        /// <summary>
        /// 前 or 有 gives 1, 後 gives 2, and any other text gives 0.
        /// </summary>
        public System.Byte frecSignCnv(System.String sign)
        {

            byte sign_conv;

            sign_conv = 0;

            switch (sign)
            {
                case "前":
                case "有":
                    sign_conv = 1;
                    break;

                case "後":
                    sign_conv = 2;
                    break;
            }

            return sign_conv;
        }

        /// <summary>
        /// 要 or 有 gives 1, 空 gives 2, and any other text gives 0.
        /// </summary>
        public System.Byte frecVeriCnv(System.String veri)
        {
            byte veri_conv;

            veri_conv = 0;

            switch (veri)
            {
                case "要":
                case "有":
                    veri_conv = 1;
                    break;
                case "空":
                    veri_conv = 2;
                    break;
            }

            return veri_conv;
        }

        /// <summary>
        /// Flag is 1 only when the cell holds a single asterisk, in either ASCII or full-width
        /// form.
        /// </summary>
        public System.Byte frecTabCnv(System.String tab)
        {
            byte tab_conv;

            tab_conv = 0;

            switch (tab)
            {
                case "*":
                case "＊":
                    tab_conv = 1;
                    break;
            }

            return tab_conv;
        }

        /// <summary>
        /// Combines the padding cell and the justification cell into one code. The values add up as
        /// sums: the pad text gives a base of 0 (other text), 2 ("0") or 16 ("数0"), then 右 adds 1
        /// and NR adds 8. For example, ("0", "右") gives 3 and ("数0", "NR") gives 24.
        /// </summary>
        public System.Byte frecPadCnv(System.String pad, System.String tume)
        {
            byte pad_conv;

            switch (pad)
            {
                case "0":
                case "０":
                    switch (tume)
                    {
                        case "右":
                            pad_conv = 3;
                            break;
                        case "NR":
                        case "ＮＲ":
                            pad_conv = 10;
                            break;
                        default:
                            pad_conv = 2;
                            break;
                    }
                    break;

                case "数0":
                case "数０":
                    switch (tume)
                    {
                        case "右":
                            pad_conv = 17;
                            break;
                        case "NR":
                        case "ＮＲ":
                            pad_conv = 24;
                            break;
                        default:
                            pad_conv = 16;
                            break;
                    }
                    break;

                default:
                    if (tume == "右")
                    {
                        pad_conv = 1;
                    }
                    else if (tume == "NR" || tume == "ＮＲ")
                    {
                        pad_conv = 8;
                    }
                    else
                    {
                        pad_conv = 0;
                    }
                    break;
            }

            // This check runs after the switch, so 無 replaces whatever the pad text produced. For
            // example, ("数0", "無") gives 4, not 16.
            if (tume == "無")
            {
                pad_conv = 4;
            }
            return pad_conv;
        }

        public System.Byte frecModIdCnv(System.String Modul)
        {
            byte modId_conv;
            // Empty text returns 0 before any split. A null argument would throw on Length, so
            // callers must pass a non-null string.
            if (Modul.Length == 0)
            {
                return 0;
            }

            // Only the first comma field chooses the code. For example, "10,分割,補数" gives str[0] =
            // "10" and so 2; the later fields are read by frecModStrCnv.
            string[] str = Modul.Split(new char[] { ',' });
            modId_conv = 0;

            switch (str[0])
            {
                case "9":
                    modId_conv = 1;
                    break;


                case "10":
                    modId_conv = 2;
                    break;


                case "11":
                    modId_conv = 3;
                    break;


                case "A":
                    modId_conv = 4;
                    break;

            }
            return modId_conv;
        }

        /// <summary>
        /// Rebuilds the fields after the first comma as a normalized comma list. Trace for
        /// "10,分割集計,非補数,3,7": field 1 gives "1", field 2 appends ",1", and fields 3 and 4 append
        /// ",3" and ",7", for a result of "1,1,3,7".
        /// </summary>
        public System.String frecModStrCnv(System.String Modul)
        {
            string modStr_conv;
            if (Modul.Length == 0)
            {
                return "";
            }


            string[] str = Modul.Split(new char[] { ',' });
            modStr_conv = "";

            for (int i = 0; i < str.Length; i++)
            {
                // Field 0 is skipped because it is the code that frecModIdCnv reads.
                if (i != 0)
                {
                    if (i == 1)
                    {
                        // An unrecognized second field leaves the result unchanged, which is still
                        // "" at this point.
                        switch (str[i])
                        {
                            case "一括":
                            case "一括集計":
                            case "0":
                                modStr_conv = "0";
                                break;

                            case "分割":
                            case "分割集計":
                            case "1":
                                modStr_conv = "1";
                                break;

                        }
                    }

                    // Appends ",0" or ",1" to whatever the second field produced. An unrecognized
                    // third field appends nothing.
                    if (i == 2)
                    {
                        switch (str[i])
                        {
                            case "補数":
                            case "0":
                                modStr_conv = modStr_conv + ",0";
                                break;

                            case "非補数":
                            case "1":
                                modStr_conv = modStr_conv + ",1";
                                break;
                        }
                    }
                    // Fields after the third are copied verbatim, without any mapping.
                    if (i > 2)
                    {
                        modStr_conv = modStr_conv + "," + str[i];
                    }
                }
            }
            return modStr_conv;
        }

        /// <summary>
        /// Expects exactly one ':' in the text. For example, "表:A+B" gives 1, while text with no
        /// colon or with two colons gives 0 before the prefix is looked at.
        /// </summary>
        public System.Byte frecKeisanModeCnv(System.String keisanValue)
        {
            System.Byte keisanMode_conv;

            string[] str;
            str = keisanValue.Split(new char[] { ':' });
            if (str.Length != 2)
            {
                return 0;
            }
            switch (str[0])
            {
                case "表":
                    keisanMode_conv = 1;
                    break;
                case "非":
                    keisanMode_conv = 2;
                    break;
                default:
                    keisanMode_conv = 0;
                    break;
            }

            return keisanMode_conv;
        }

        /// <summary>
        /// Returns the text after the colon under the same exactly-two-parts rule. For example,
        /// "表:A+B" gives "A+B". Unlike the mode method, an unknown prefix such as "X:A+B" still
        /// yields "A+B".
        /// </summary>
        public System.String frecKeisanStrCnv(System.String keisanValue)
        {
            System.String keisanStr_conv;

            string[] str;
            str = keisanValue.Split(new char[] { ':' });
            if (str.Length != 2)
            {
                return "";
            }

            keisanStr_conv = str[1];

            return keisanStr_conv;
        }

        /// <summary>
        /// 全 gives 2, 部 gives 1, and ME in either width gives 4; any other text gives 0.
        /// </summary>
        public System.Byte frecBoundCnv(System.String Bound)
        {
            byte bound_conv;

            bound_conv = 0;

            switch (Bound)
            {
                case "全":
                    bound_conv = 2;
                    break;


                case "部":
                    bound_conv = 1;
                    break;

                case "ME":
                case "ＭＥ":
                    bound_conv = 4;
                    break;
            }
            return bound_conv;
        }

        /// <summary>
        /// D1 gives 1, D2 gives 2, and SK gives 4, each accepted in ASCII or full-width form; any
        /// other text gives 0.
        /// </summary>
        public System.Byte frecDupeCnv(System.String dup)
        {
            byte dup_conv;

            dup_conv = 0;

            switch (dup)
            {

                case "D1":
                case "Ｄ１":
                    dup_conv = 1;
                    break;

                case "D2":
                case "Ｄ２":
                    dup_conv = 2;
                    break;

                case "SK":
                case "ＳＫ":
                    dup_conv = 4;
                    break;

            }

            return dup_conv;
        }

        /// <summary>
        /// Matches katakana in both full-width and half-width forms. Two-character codes are
        /// grouped, so ｲ1, ｲN, イ１ and イＮ all give 7. Both 改ページ and the short form 改 give 99, and
        /// unknown text gives 0.
        /// </summary>
        public System.Byte frecDkindCnv(System.String dkind)
        {
            byte dkind_conv;

            dkind_conv = 0;

            switch (dkind)
            {
                case "コ":
                case "ｺ":
                    dkind_conv = 1;
                    break;

                case "フ":
                case "ﾌ":
                    dkind_conv = 2;
                    break;

                case "固":
                    dkind_conv = 3;
                    break;

                case "レ":
                case "ﾚ":
                    dkind_conv = 4;
                    break;

                case "ｲ1":
                case "ｲN":
                case "イ１":
                case "イＮ":
                    dkind_conv = 7;
                    break;


                case "ﾌ1":
                case "ﾌA":
                case "フ１":
                case "フＡ":
                    dkind_conv = 8;
                    break;

                case "区":
                    dkind_conv = 9;
                    break;

                case "ｲP":
                case "ｲ2":
                case "イＰ":
                case "イ２":
                    dkind_conv = 11;
                    break;


                case "ﾌ2":
                case "ﾌB":
                case "フ２":
                case "フＢ":
                    dkind_conv = 12;
                    break;

                case "改ページ":
                case "改":
                    dkind_conv = 99;
                    break;
            }

            return dkind_conv;
        }

        public System.Byte frecRegionIdCnv(System.String renge_check)
        {

            byte regionId_conv;
            // Empty text returns 0 before splitting. As with the other Length checks, a null
            // argument would throw here.
            if (renge_check.Length == 0)
            {
                return 0;
            }
            string[] str;
            string[] wrk;

            regionId_conv = 0;

            // When the text has no ASCII colon, the first split element equals the whole string,
            // so the code splits on the full-width colon instead. For example, "字指：1～5" has no ':'
            // and becomes ["字指", "1～5"], which gives 3.
            wrk = renge_check.Split(new char[] { ':' });
            if (String.Compare(wrk[0], renge_check) == 0)
            {
                str = renge_check.Split(new char[] { '：' });
            }
            else
            {
                str = renge_check.Split(new char[] { ':' });
            }

            // Every part is trimmed and compared exactly, and a later match overwrites an earlier
            // one, so "外:指" gives 1. A part such as "指定" matches nothing.
            foreach (String part in str)
            {
                if (String.Compare(part.Trim(), "指") == 0)
                {
                    regionId_conv = 1;
                }
                if (String.Compare(part.Trim(), "外") == 0)
                {
                    regionId_conv = 2;
                }
                if (String.Compare(part.Trim(), "字指") == 0)
                {
                    regionId_conv = 3;
                }
                if (String.Compare(part.Trim(), "字外") == 0)
                {
                    regionId_conv = 4;
                }
            }
            return regionId_conv;
        }

        /// <summary>
        /// Picks the separator the same way as frecRegionIdCnv, preferring the ASCII colon and
        /// falling back to the full-width one.
        /// </summary>
        public System.String frecRegionStrCnv(String renge_check)
        {
            string regionStr_conv;
            if (renge_check.Length == 0)
            {
                return "";
            }
            string[] str;
            string[] wrk;

            regionStr_conv = "";

            wrk = renge_check.Split(new char[] { ':' });
            if (wrk[0] == renge_check)
            {
                str = renge_check.Split(new char[] {'：'});
            }
            else
            {
                str = renge_check.Split(new char[] { ':' });

            }
            int i = 0;

            // Returns the second part with ～ and 、 replaced by ':', so "指:1～5、7" gives "1:5:7".
            // Parts after the second are ignored. When there is no separator, the loop ends after
            // the first part and the whole text comes back, so "指" gives "指".
            foreach (String part in str)
            {
                if (i == 0)
                {
                    regionStr_conv = part;
                    i++;
                }
                else
                {
                    regionStr_conv = part;
                    regionStr_conv = regionStr_conv.Replace('～', ':');
                    regionStr_conv = regionStr_conv.Replace('、', ':');
                    return regionStr_conv;

                }
            }

            return regionStr_conv;
        }



        /// <summary>
        /// Requires exactly eight colon-separated fields, each parsing as an Int32. For example,
        /// "0:0:10:20:0:0:5:5" gives eight ints, while seven fields or a non-numeric field gives
        /// null, so callers must check for null.
        /// </summary>
        public int[] frecImageCnv(string imageValue)
        {
            string[] str;
            str = imageValue.Split(new char[] { ':' });
            if (str.Length != 8)
            {
                return null;
            }
            
            int[] value = new int[8];
            for (int i = 0; i < 8; i++)
            {
                int number;
                // Int32.TryParse with the default integer style accepts surrounding whitespace and
                // a leading sign, so " -3" parses to -3.
                if (Int32.TryParse(str[i], out number) == false)
                   return null;

                value[i] =  number;
            }
            return value;
        }

        /// <summary>
        /// 「入力シート」部分のセル設定
        /// </summary>
        public void ExcelFile_Write_Koumoku(_Worksheet sheet)
        {

            Microsoft.Office.Interop.Excel.Range range;

            // Single-column headings merge rows 1 and 2 vertically. The text goes into the row-1
            // cell because a merged range shows the value of its top-left cell.
            range = sheet.Range["A1", "A2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 1]).Value2 = "項番";

            range = sheet.Range["B1", "B2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 2]).Value2 = "長さ（バイト）";

            range = sheet.Range["C1", "C2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 3]).Value2 = "項目名";

            // A grouped heading merges four columns in row 1 only. Its sub-headings sit in the
            // separate row-2 cells D2 to G2.
            range = sheet.Range["D1", "G1"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 4]).Value2 = "文字属性";
            ((Range)sheet.Cells[2, 4]).Value2 = "漢字";
            ((Range)sheet.Cells[2, 5]).Value2 = "カナ";
            ((Range)sheet.Cells[2, 6]).Value2 = "英字";
            ((Range)sheet.Cells[2, 7]).Value2 = "数字";

            // Same layout as the 文字属性 group: a row-1 merge across H to K, with four sub-headings
            // in H2 to K2.
            range = sheet.Range["H1", "K1"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 8]).Value2 = "数字関連";
            ((Range)sheet.Cells[2, 8]).Value2 = "符号の位置";
            ((Range)sheet.Cells[2, 9]).Value2 = "小数点以下の桁数";
            ((Range)sheet.Cells[2, 10]).Value2 = "パディング";
            ((Range)sheet.Cells[2, 11]).Value2 = "モジュラスチェック";

            range = sheet.Range["L1", "L2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 12]).Value2 = "計算";

            range = sheet.Range["M1", "M2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 13]).Value2 = "ベリファイ";

            range = sheet.Range["N1", "N2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 14]).Value2 = "種類";

            range = sheet.Range["O1", "O2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 15]).Value2 = "引き渡し順";

            range = sheet.Range["P1", "P2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 16]).Value2 = "詰め";

            range = sheet.Range["Q1", "Q2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 17]).Value2 = "タブストップ";

            range = sheet.Range["R1", "R2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 18]).Value2 = "オートリリース";

            range = sheet.Range["S1", "S2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 19]).Value2 = "デュープ";

            range = sheet.Range["T1", "T2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 20]).Value2 = "必須入力";

            range = sheet.Range["U1", "U2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 21]).Value2 = "初期値";

            range = sheet.Range["V1", "V2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 22]).Value2 = "備考①（入力チェック）";

            range = sheet.Range["W1", "W2"];
            range.MergeCells = true;
            range.HorizontalAlignment = Constants.xlCenter;
            ((Range)sheet.Cells[1, 23]).Value2 = "備考②（その他）";

            //以上、２行
            range = sheet.Range["A1", "W2"];
            // LineStyle 1 is the continuous line style. Setting it on the Borders collection of
            // A1:W2 draws solid lines around and between every header cell, after all merges are
            // in place.
            range.Borders.LineStyle = 1;
        }
    }
}
