using System;
using System.Collections;

namespace BaseV5
{
	/// <summary>
	/// SP1データ定義
	/// </summary>
	public class SPDIDXelm{
		public int load_seq;		//読込み順序
		public int veri_seq;		//ベリファイ順序

		/// <summary>
		/// デフォルト/初期値リード
		/// </summary>
		public SPDIDXelm(){
			this.load_seq = 0;
			this.veri_seq = 0;
		}
		/// <summary>
		/// リード
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public bool Read(LibraryStream r){
			// Two 4-byte integers, 8 bytes in all.
			r.LoadBytes(8);
			this.load_seq = r.GetInteger();
			this.veri_seq = r.GetInteger();
			return false;
		}
		/// <summary>
		/// リード
		/// </summary>
		/// <param name="flag"></param>
		public void Read(bool flag){
			// Sets the record without touching any stream: load_seq is always 1, and veri_seq is 1
			// when flag is true, otherwise 0.
			int r = 0;
			if(flag) r = 1;
			this.load_seq = 1;
			this.veri_seq = r;
		}
		/// <summary>
		/// SP1データ定義作成を作成する
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public bool Write(LibraryStream w){
			// Must match the 8 bytes consumed by Read.
			w.AllocBytes(8);
			w.SetInteger(this.load_seq);
			w.SetInteger(this.veri_seq);
			w.FlushBytes();
			return false;
		}
	}
	/// <summary>
	/// SPDIDXelmのコレクション
	/// </summary>
	public class SPDIDXs : CollectionBase
	{
		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="NewStr"></param>
		public virtual void Add(SPDIDXelm NewStr)
		{
			List.Add(NewStr);
		}
		/// <summary>
		/// 指定された値のフィールドを返す
		/// </summary>
		public virtual SPDIDXelm this[int Index]
		{
			get
			{
				return((SPDIDXelm)List[Index]);
			}
		}
	}
}
