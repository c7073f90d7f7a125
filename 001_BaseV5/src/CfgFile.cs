using System;
using System.Collections;
using System.IO;
using System.Text;

using Core.Util;
namespace BaseV5
{
	/// <summary>
	/// 設定ファイル(KEY(VALUE)形式)を読み書きするクラス
	/// </summary>
	public class CfgFile
	{
		/// <summary>
		/// Holds key to value pairs read from a file whose lines look like key(value), in the
		/// x-sjis encoding.
		/// </summary>
		private PropertyDictionary _Dic;
		private string _FileName;
		/// <summary>
		/// ファイル名(パス付き)を戻します
		/// </summary>
		/// <returns>ファイル名(パス付き)</returns>
		public string GetFileNamePath(){ return _FileName;	}
		/// <summary>
		/// キー名に対応する文字列を返す
		/// </summary>
		/// <returns></returns>
		public string GetString(string key){ return _Dic[key]; }
		/// <summary>
		/// 指定されたパスのCFGファイルを読み込む
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public bool LoadFile(string path){
			string str=""; //ファイルの１行を読む為の変数
			StreamReader r=null; try{r=new StreamReader(path,System.Text.Encoding.GetEncoding("x-sjis"),false,65536);
				_FileName = path; //ファイル名を保持
				//１行づつファイルを読み出して連想配列に武長する
				while ( (str=r.ReadLine()) != null ){
					// Both indexes come from the start of the line, so the value runs from the
					// first "(" to the first ")"; any text after that ")" is dropped. A line whose
					// first ")" comes before its "(" is skipped.
					int offset = str.IndexOf("(",0); int last_offset = str.IndexOf(")",0);
					//キーワードと値に分けて連想配列の納める
					if (offset > 0 && last_offset > offset){
						// Offset must be above zero, so a line that starts with "(" has no key and
						// is skipped.
						string k = str.Substring(0,offset); //init name
						string v = str.Substring(offset+1,last_offset-offset-1); //init value
						_Dic.Add(k,v); //連想配列に読み込んだ文字を納める
					}
				}
				return true;
			}
			catch{}
			finally{ if ( r != null) r.Close();	}
			// False when the file could not be read.
			return false;
		}
		/// <summary>
		/// CFGファイルを保存する
		/// </summary>
		/// <returns></returns>
		public bool Save(){ return SaveFile(_FileName); }
		/// <summary>
		/// 指定されたファイル名でCFGファイルを保存する
		/// </summary>
		/// <param name="path">出力時のファイル名</param>
		/// <returns></returns>
		public bool SaveFile(string path){
			StreamWriter w = null; try {w = new StreamWriter(path,false,Encoding.GetEncoding("x-sjis"),65536);
				ArrayList a = new ArrayList(_Dic.Count);

				// Each entry is written back in the key(value) form that LoadFile parses.
				foreach(DictionaryEntry de in _Dic){ a.Add(de.Key + "(" + de.Value + ")"); }
				// Lines are sorted as whole strings, so the output order never depends on the
				// order of insertion.
				a.Sort(); foreach(String s in a){ w.WriteLine(s); }
			}
			finally{ if ( w != null){ w.Close(); } }
			// Always returns false; a write error propagates out of this method because there is
			// no catch.
			return false;
		}
		/// <summary>
		/// キー名に対応する値をInt値で返します
		/// 値が取り出せなければ第２引数で指定した値を返します
		/// </summary>
		/// <param name="key">キー値</param>
		/// <param name="defValue">default指定値</param>
		/// <returns>連想配列から取り出したintキーの値</returns>
		public int DefaultGetValue(string key, int defValue)
		{
			// A missing key or a value that is not an integer falls through to defValue.
			try{ return System.Convert.ToInt32(_Dic[key].ToString()); }
			catch{ return defValue;	}	// 値を読めないときはデフォルト値を返す
		}
		/// <summary>
		/// キー名に対応する値をセットする
		/// </summary>
		/// <param name="key">キー名</param>
		/// <param name="val">セットする値</param>
		public void DefaultSetValue(string key, int val)
		{
			try{ _Dic.Add(key, System.Convert.ToString(val));	}
			catch
			{				// キー値が存在したらエラーになるので、その時は上書きする
				_Dic[key] = System.Convert.ToString(val);
			}
		}
		/// <summary>
		/// キー名に対応する値をセットする
		/// </summary>
		/// <param name="key">キー名</param>
		/// <param name="str">キー内容</param>
		public void DefaultSetString(string key, string str)
		{
			// Add throws when the key already exists, which is what sends control into the catch
			// below.
			try{ _Dic.Add(key, str);}
			catch
			{				// キー値が存在したらエラーになるので、その時は上書きする
				_Dic[key] = str;
			}
		}
		/// <summary>
		/// キー名に対応する値を文字列で返します
		/// 値が取り出せなければ第２引数で指定した値を返します。
		/// </summary>
		/// <param name="key">キー値</param>
		/// <param name="defstr">default指定値</param>
		/// <returns>連想配列から取り出したstringキーの値</returns>
		public string DefaultGetString(string key, string defstr)
		{
			try{ return _Dic[key].ToString(); }
			catch{ return defstr;	}			// 値を読めないときはデフォルト値を返す
		}
		public CfgFile(){
			_Dic = new PropertyDictionary(); // プロパティDictionaryを生成する
		}
	}
}
