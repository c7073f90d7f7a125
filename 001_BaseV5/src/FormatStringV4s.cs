using System;
using System.Collections;

namespace BaseV5
{
	/// <summary>
	/// フォーマットストリングのコレクション
	/// </summary>
	[Serializable]
	public class FormatStringV4s : CollectionBase
	{
		/// <summary>
		/// フォーマットストリングを追加
		/// </summary>
		/// <param name="NewStr"></param>
		public virtual void Add(FormatStringV4 NewStr)
		{
			// Order matters: Write emits strings by index up to hdr.str_cnt.
			List.Add(NewStr);
		}

		/// <summary>
		/// 指定された位置のフォーマットストリングを返す
		/// </summary>
		public virtual FormatStringV4 this[int Index]
		{
			get
			{
				return((FormatStringV4)List[Index]);
			}
		}
	}
}
