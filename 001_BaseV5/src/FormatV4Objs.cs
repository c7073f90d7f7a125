using System;
using System.Collections;

namespace BaseV5
{
	/// <summary>
	/// Versionが変更されているフォーマットクラスのコレクション
	/// </summary>
	[Serializable]
	public class FormatV4Objs : CollectionBase
	{
		/// <summary>
		/// 追加する
		/// </summary>
		/// <param name="NewStr"></param>
		public virtual void Add(FormatV4Obj NewStr)
		{
			// Items are kept in insertion order; the indexer and item() read them back by
			// position.
			List.Add(NewStr);
		}
		/// <summary>
		/// 場所を返す
		/// </summary>
		public virtual FormatV4Obj this[int Index]
		{
			get
			{
				return((FormatV4Obj)List[Index]);
			}
		}
		/// <summary>
		/// index番目のFormatV4Objを返す
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public FormatV4Obj item(int index){ return (FormatV4Obj)List[index]; }
	}
}
