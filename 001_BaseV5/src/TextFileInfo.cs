/*
 * Reads a Shift_JIS text file line by line and keeps only lines whose first three characters give
 * a format number from 1 to 256, collecting other lines longer than four characters as errors.
 * Each kept line is later split into its format number and body bytes by GetFormatNumber and
 * GetBodyData. getErrorList hands the rejected lines to the caller.
 */
using System;
using System.Text;

using System.IO;
using System.Collections;


namespace BaseV5
{
    public class TextFileInfo
    {
        private string m_FileName;
        private bool ignoreErrors = false;
        /// <summary>
        /// Rejected lines accumulate over every Read call on the same instance.
        /// </summary>
        private ArrayList m_errList = new ArrayList();

        public TextFileInfo(string FileName)
        {
            m_FileName = FileName;
        }
        public bool IgnoreErrors
        {
            set
            {
                ignoreErrors = value;
            }
        }
        //==============================================================
        // 文字列をbyte列に変換
        // 引数
        //      String ConvString       変換する文字列
        // 戻り値：byte[]
        //      Shift_JISに変換したbyte列
        //==============================================================
        public byte[] GetBytes(string ConvString)
        {
            byte[] unicodeBytes = Encoding.Unicode.GetBytes(ConvString);
            return Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding("Shift_JIS"), unicodeBytes);
        }
        //==============================================================
        // ファイルの存在確認
        // 戻り値
        //      true    存在する
        //      false   存在しない
        //==============================================================
        public bool Exists()
        {
            bool bRet = false;
            FileInfo file = new FileInfo(m_FileName);
            if (file.Exists)
            {
                bRet = true;
            }
            return bRet;
        }
        //==============================================================
        // テキストファイルの読みこみ
        // 戻り値
        //      読み込んだレコードのリスト
        //==============================================================
        public ArrayList Read(bool GroupFlag)
        {
            ArrayList records = new ArrayList();
            if(!Exists())
            {
                // A missing file yields an empty list and adds no error entries.
                return records;
            }
            FileStream fs = new FileStream(m_FileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("Shift_JIS"));
            while (true)
            {
                string sLine = sr.ReadLine();
                if (sLine == null)
                {
                    break;
                }
                // データが4byteを超えるとき
                if (sLine.Length > 4)
                {
                    // 1-3 に入るのはフォーマット番号。
                    // 1-256で検出。
                    int fmtNoTmp = 0;
                    // Only lines longer than four characters reach this check; shorter ones are
                    // dropped without being logged.
                    try
                    {
                        // A non-numeric prefix throws, which leaves 0 for the range test below to
                        // reject: a line starting 12a goes to the error list.
                        fmtNoTmp = Convert.ToInt32(sLine.Substring(0,3),10);
                    }
                    catch
                    {
                    }
                    if((fmtNoTmp <= 0) || (fmtNoTmp > 256))
                    {
                        m_errList.Add(sLine);
                        continue;
                    }
                    records.Add(sLine);
                }

            }
            fs.Close();
            sr.Close();
            return records;
        }
        public short GetFormatNumber(string record)
        {
            // Works for lines that Read accepted; a line with a shorter or non-numeric prefix
            // throws.
            return Int16.Parse(record.Substring(0, 3));
        }
        public byte[] GetBodyData(String record)
        {
            // The body is everything after the three-digit prefix: 012ABC gives format 12 and the
            // Shift_JIS bytes of ABC.
            string tmpBody = record.Substring(3);
            return GetBytes(tmpBody);
        }
        /// <summary>
        /// Appends this instance's rejected lines to the given list and returns that same list.
        /// </summary>
        public ArrayList getErrorList(ArrayList errList)
        {
            if (m_errList != null)
            {
                for (int i = 0; i < m_errList.Count; i++)
                {
                    errList.Add(m_errList[i]);

                }
            }
            return errList;
        }

    }
}
