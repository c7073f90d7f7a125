using System;
using System.Collections;

namespace BaseV5
{
	/// <summary>
	/// SP1ファイル専用文字列格納エレメントのコレクション
	/// </summary>
	[Serializable]
	public class Sp1StringV4s : CollectionBase
	{
		/// <summary>
		/// 追加
		/// </summary>
		public virtual void Add(Sp1StringV4 NewStr)
		{
			// Only Sp1StringV4 is accepted through Add, so the casts on read always succeed.
			List.Add(NewStr);
		}

		/// <summary>
		/// 指定された位置のSP1文字列エレメントを返す
		/// </summary>
		public virtual Sp1StringV4 this[int Index]
		{
			get
			{
				return((Sp1StringV4)List[Index]);
			}
		}
		/// <summary>
		/// index番目のSp1StringV4を返す
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Sp1StringV4 item(int index){ return (Sp1StringV4)List[index]; }
	}
}
