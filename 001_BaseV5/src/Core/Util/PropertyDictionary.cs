using System.Collections;

namespace Core.Util
{
	/// <summary>
	/// キー(文字列)と値(文字列)の連想配列
	/// </summary>
	public class PropertyDictionary : DictionaryBase
	{
		/// <summary>
		/// キーに対応する値(無ければnull)、設定は上書き
		/// </summary>
		public string this[string key]
		{
			get { return (string)Dictionary[key]; }
			set { Dictionary[key] = value; }
		}
		/// <summary>
		/// 追加する(キーが既にあれば例外)
		/// </summary>
		public void Add(string key, string value)
		{
			Dictionary.Add(key, value);
		}
	}
}
