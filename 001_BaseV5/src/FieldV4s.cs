using System;
using System.Collections;

namespace BaseV5
{
	/// <summary>
	/// フィールドのコレクション
	/// </summary>
	[Serializable]
	public class FieldV4s : CollectionBase
	{
		/// <summary>
		/// 指定された新たなフィールドをコレクションに追加する
		/// </summary>
		public virtual void Add(FieldV4 NewField)
		{
			// The order of fields matters: FormatV4Obj writes them by index.
			List.Add(NewField);
		}
		/// <summary>
		/// 指定された値のフィールドを返す
		/// </summary>
		public virtual FieldV4 this[int Index]
		{
			get
			{
				return((FieldV4)List[Index]);
			}
		}
	}
}
