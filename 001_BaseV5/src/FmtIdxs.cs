using System;
using System.Collections;

namespace BaseV5
{
	/// <summary>
	/// フォーマットインデクスエレメントのコレクション
	/// </summary>
	public class FmtIdxs : CollectionBase
	{
		/// <summary>
		/// フォーマットインデクスエレメントを追加
		/// </summary>
		/// <param name="NewStr"></param>
		public virtual void Add(FmtIdxElem NewStr)
		{
			// The collection accepts any FmtIdxElem, including null; the list does not check the
			// type of what is added.
			List.Add(NewStr);
		}

		/// <summary>
		/// 指定された位置のフォーマットインデクスエレメントを返す
		/// </summary>
		public virtual FmtIdxElem this[int Index]
		{
			get
			{
				return((FmtIdxElem)List[Index]);
			}
		}
		/// <summary>
		/// index番目のFmtIdxElemを返す
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public FmtIdxElem item(int index){ return (FmtIdxElem)List[index]; }
	}
}
