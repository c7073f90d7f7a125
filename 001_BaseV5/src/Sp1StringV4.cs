/*
 * Reads and writes a string entry like its base class but without the extra trailing byte: the
 * 8-byte header is followed by exactly sz bytes.
 */
namespace BaseV5
{
	/// <summary>
	/// SP1ファイル専用文字列エレメント
	/// </summary>
	public class Sp1StringV4 : FormatStringV4
	{
		//フォーマットのストリング1行分を読込む
		public override bool Read(LibraryStream reader){

			//ストリームから直接読み出す
			reader.LoadBytes(header_size);
			//ストリング識別子		16ビットモードのとき8
			this.id = reader.GetShort();
			//ストリングの役割		16ビットモードのとき10
			this.kind = reader.GetShort();
			//ストリングの大きさ		16ビットモードのとき12
			this.sz = reader.GetInteger();
			// With sz 5 this takes 13 bytes in all, where the base class takes 14.
			reader.LoadBytes(this.sz);
			//確保したストリングの実体領域	16ビットモードのとき16
			this.str = reader.GetBytes(this.sz);
			return false;
		}
		//フォーマットのストリング1行分を書出す
		public override bool Write(LibraryStream writer){
			//ストリームに直接書出す
			writer.AllocBytes(header_size + this.sz);
			writer.SetShort(this.id);
			writer.SetShort(this.kind);
			writer.SetInteger(this.sz);
			writer.SetBytes(this.str);
			writer.FlushBytes();
			return false;
		}
	}
}
