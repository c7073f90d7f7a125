using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BaseV5
{
    /**
     * 構造:
     * [KEY]\t[val]
     * 一行に記録
     */

    /// <summary>
    /// データファイルのクラス。
    /// </summary>
    public class Oedf
    {
        private Dictionary<string, string> dict;
        private string inifile;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Oedf()
        {
            dict = new Dictionary<string, string>();
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="inifile">ファイルパス</param>
        public bool Init(string inifile){
            return Init(inifile, "[");
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="inifile">ファイルパス</param>
        /// <param name="open">値の開き括弧("[" : key\t[val]、"(" : KEY(VAL))</param>
        public bool Init(string inifile, string open){
            // Stays false on an empty path, a missing file or any exception; a null path throws
            // inside the try and also returns false.
            bool ret = false;
            StreamReader sr = null;
            try
            {
                if (inifile.Length == 0) return ret;
                // The path is kept before the existence check, so a later Save() with no argument
                // writes here even when no file was read yet.
                this.inifile = inifile;

                if (!File.Exists(inifile)) return false;

                string line;
                string key, val;
                int n;
                sr = new StreamReader(inifile, Encoding.GetEncoding("Shift_JIS"));
                while ((line = sr.ReadLine()) != null)
                {
                    // Each line is expected as "key\t[value]" (or "KEY(VALUE)" with "(" as open).
                    // The first open bracket splits the line, so a value may itself contain one.
                    n = line.IndexOf(open);
                    // Lines with no open bracket are skipped, as are lines where fewer than two
                    // characters come before it.
                    if(n < 2) continue;
                    key = line.Substring(0,n);
                    // Drops the last character, assumed to be the closing bracket. For
                    // "abc\t[12]": n = 4, Substring(5, 2) gives "12".
                    val = line.Substring(n + 1,line.Length - n - 2);
                    key = key.Trim();
                    val = val.Trim();
                    // Set ignores empty values, so "key\t[]" leaves the key absent.
                    Set(key, val);
                }
                sr.Close();
                ret = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            return ret;
        }
        /// <summary>
        /// データ保存オーバーライド
        /// </summary>
        /// <param name="iniFile">ファイルパス</param>
        public bool Save(string iniFile){
            this.inifile = iniFile;
            return Save();
        }
        /// <summary>
        /// 現在初期化されているファイルパスへデータを保存する
        /// </summary>
        public bool Save(){
            return SaveAs("{0}\t[{1}]");
        }
        /// <summary>
        /// Initしたファイルパスへ KEY(VAL) 形式で保存する(EntryWin.Cfg)
        /// </summary>
        public bool SaveEntryWin(){
            return SaveAs("{0}({1})");
        }
        private bool SaveAs(string form){
            bool ret = false;
            StreamWriter sw = null;
            try
            {
                // The sorted copy makes the file come out ordered by key on every save.
                SortedDictionary<string, string> tmp = new SortedDictionary<string, string>(dict);
                string line;
                // false overwrites the whole file. Shift_JIS must match the encoding Init reads
                // with.
                sw = new StreamWriter(inifile, false, Encoding.GetEncoding("Shift_JIS"));
                foreach (KeyValuePair<string, string> kvp in tmp)
                {
                    line = string.Format(form, kvp.Key, kvp.Value);
                    sw.WriteLine(line);
                }

                sw.Close();
                ret = true;
            }
            catch
            {
                // 書き込みに失敗しても閉じる(閉じる時の書き出し失敗も false)
                if (sw != null) try { sw.Close(); } catch { }
            }
            return ret;
        }
        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="ret">戻り値が空の場合</param>
        public string Get(string key,string ret){
            // Missing keys and empty values both return the caller's default. Empty values are
            // never stored anyway, because Set skips them.
            if (dict.ContainsKey(key) == false) return ret;
            string val = dict[key];
            if (val.Length == 0) return ret;
            return val;
        }
        /// <summary>
        /// データ設定
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="val">値</param>
        public string Set(string key,string val){
            // An empty value is not stored and does not clear an existing entry.
            if (val.Length == 0) return val;
            // Every stored value is non-empty, so this check equals "key exists". Removing first
            // keeps Add from throwing on a duplicate key.
            if (Get(key, "").Length != 0)
            {
                dict.Remove(key);
            }
            dict.Add(key, val);
            return val;
        }
        public bool Del(string key)
        {
            try
            {
                dict.Remove(key);
                return true;
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); return false; }
        }
        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="ret">戻り値が空、もしくは数値に変換できない場合</param>
        public int Get(string key, int ret)
        {
            if (dict.ContainsKey(key) == false) return ret;
            string val = dict[key];
            try
            {
                // Text that is not a valid Int32, including an overflowing number, falls through
                // to the default.
                return Int32.Parse(val);
            }
            catch
            {
            }
            return ret;
        }
        /// <summary>
        /// データ設定
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="val">値</param>
        public int Set(string key, int val)
        {
            if (Get(key, "").Length != 0)
            {
                dict.Remove(key);
            }
            // The number is stored as its decimal text, e.g. 640 becomes "640".
            dict.Add(key, "" + val);
            return val;
        }
    }
}
