/*
 * Builds fixed integer tables that map spreadsheet column positions, plus one index table derived
 * from a header array.
 */
using System;

using Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    public class XlsFormats
    {
        private const int XlsColumnsT4Max = 36;
        //jis,row,colの列幅を変更する
        static public int[] GetXlsColumnsT1()
        {
            // Index 0 holds 24, indices 1 to 28 hold their own index, and index 29 stays 0.
            int[] columns = new int[30];
            columns[0] = 24;

            for (int i = 1; i < 29; i++)
            {
                columns[i] = (i);
            }
            return columns;
        }

        //２次属性定義行及び型・属性
        static public int[] GetXlsColumnsT2()
        {
            int[] columns = new int[30];
            columns[0] = 29; //Ａ 　　２次認識属性
            columns[1] = 1;  //Ｂ	Form枚数
            columns[2] = 3;  //Ｃ	枚種

            columns[3] = 4;  //Ｄ	枚種
            int strtOrd = 8;
            // Entries 4 to 16 take 8 to 20 and entries 17 to 24 take 22 to 29, so 21 appears only
            // in the last slot.
            for (int i = 4; i < 17; i++)
            {
                columns[i] = strtOrd++; //Ｄ～Ｑ     型・属性
            }
            strtOrd = 22;
            for (int i = 17; i < 25; i++)
            {
                columns[i] = strtOrd++; //Ｒ～Ｚ	型・属性	KeyDataの型・属性
            }
            columns[25] = 2;   //Ａ	先頭ページ	
            columns[26] = 5;     //ＲＯＷ
            columns[27] = 6;     //COLUMN
            columns[28] = 7;     // 立ち上がり
            columns[29] = 21;     // 型
            return columns;
        }
        //改行去除する時xls文字位置指定用指示配列
        static public int[] GetXlsColumnsT4(int[] header)
        {
            int[] tempArray = new int[XlsColumnsT4Max + 1];
            // A header longer than 37 entries makes Array.Clear throw.
            Array.Clear(tempArray, 0, header.Length);
            tempArray[0] = header.Length;
            tempArray[1] = (int)1;
            // Inverts header: slot v gets i + 2 for each value v from 1 to 36, and a repeated
            // value keeps the last position. For example, {3, 0, 5} gives [0]=3, [1]=1, [3]=2,
            // [5]=4.
            for (int i = 0; i < header.Length; i++)
            {
                if ((header[i] > 0) && (header[i] < tempArray.Length))
                {
                    tempArray[header[i]] = i + 2;
                }
            }
            return tempArray;
        }
    }
}
