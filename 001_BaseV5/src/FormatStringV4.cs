using System;
using System.Text;

namespace BaseV5
{
	/// <summary>
	/// フォーマットストリング格納エレメント
	/// </summary>
	/// <remarks>
	///     <para>フォーマットストリングの実体と、付加情報を保持します。</para>
	/// </remarks>
	[Serializable]
	public class FormatStringV4
	{
		/// <summary>
		/// This is static and public, so changing it affects every instance and the Sp1StringV4
		/// subclass too.
		/// </summary>
		public static short header_size = 8; //16バイトモード時８
		public short id;		//ストリング識別子
		public short kind;	//ストリングの役割
		public int sz;		//ストリングの大きさ
		public byte[] str;		//確保したストリングの実体領域

		public FormatStringV4(){}
		/// <summary>
		/// フォーマットのストリング1行分を読込む
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public virtual bool Read(LibraryStream reader){

			//ストリームから直接読み出す
			reader.LoadBytes(header_size);
			//ストリング識別子		16ビットモードのとき8
			this.id = reader.GetShort();
			//ストリングの役割		16ビットモードのとき10
			this.kind = reader.GetShort();
			//ストリングの大きさ		16ビットモードのとき12
			this.sz = reader.GetInteger();
			// Reads sz+1 bytes, so the stored text is followed by one extra byte, the terminator.
			reader.LoadBytes(this.sz + 1);
			//確保したストリングの実体領域	16ビットモードのとき16
			this.str = reader.GetBytes(this.sz + 1);
			return false;
		}
		//フォーマットのストリング1行分を書出す
		public virtual bool Write(LibraryStream writer){
			//ストリームに直接書出す
			// Readと同じく文字列と終端の1バイト(sz+1)を書き出す
			writer.AllocBytes(header_size + this.sz + 1);
			writer.SetShort(this.id);
			writer.SetShort(this.kind);
			writer.SetInteger(this.sz);
			writer.SetBytes(this.str, this.sz + 1);
			writer.FlushBytes();
			return false;
		}
		
		/// <summary>
		/// 文字列を設定する
		/// </summary>
		/// <param name="args"></param>
		public void setString(string args){
			this.str = Encoding.GetEncoding("Shift_JIS").GetBytes(args);
			// sz does not include a terminator byte here.
			this.sz = this.str.Length;
		}
	}
}
