/*
 * Holds one 24-byte format index entry and moves it through a LibraryStream: Read loads the whole
 * entry and takes the members in declaration order, and Write allocates the same size, sets them
 * in that order and flushes.
 */
namespace BaseV5
{
	/// <summary>
	/// フォーマットインデックスエレメント
	/// </summary>
	public class FmtIdxElem{
		/// <summary>
		/// With shorts as 2 bytes and integers as 4: id 2, the two keys 2, fmt_seq and dup_no 8,
		/// the three counts 6, fmt_size 4 and name_id 2 make 24.
		/// </summary>
		private readonly int HeaderSize = 24;

		// フィールド
		public short id;
		public byte key1;
		public byte key2;
		public int fmt_seq;	//フォーマットの登録序数
		public int dup_no;	//重複登録時の番号
		public short data_size;	//関連ファイルのレコード長
		public short item_count;	//フィールド数
		public short data_count;	//データ件数
		public int fmt_size;	//ファイルサイズ
		public short name_id;
		/// <summary>
		/// インデックスデータをリードする
		/// </summary>
		/// <param name="r"></param>
		/// <returns></returns>
		public bool Read(LibraryStream r){
			r.LoadBytes(this.HeaderSize);
			id			= r.GetShort();
			key1		= r.GetByte();
			key2		= r.GetByte();
			fmt_seq		= r.GetInteger();
			dup_no		= r.GetInteger();
			data_size	= r.GetShort();
			item_count	= r.GetShort();
			data_count	= r.GetShort();
			fmt_size	= r.GetInteger();
			name_id		= r.GetShort();
			return false;
		}
		/// <summary>
		/// インデックスデータを書出す
		/// </summary>
		/// <param name="w"></param>
		/// <returns></returns>
		public bool Write(LibraryStream w){
			w.AllocBytes(this.HeaderSize);
			w.SetShort(id);
			w.SetByte(key1);
			w.SetByte(key2);
			w.SetInteger(fmt_seq);
			w.SetInteger(dup_no);
			w.SetShort(data_size);
			w.SetShort(item_count);
			w.SetShort(data_count);
			w.SetInteger(fmt_size);
			w.SetShort(name_id);
			w.FlushBytes();
			return false;
		}
	}
}
