/*
 * Holds the 365-byte header that opens a format and moves it through a LibraryStream. Read loads
 * the whole header and takes each member in a fixed order, and Write allocates the same size and
 * sets them in that order before flushing. NewCreate prepares a fresh header with the format ID, a
 * name taken from a file path and an empty ID code. The record count, string count and record
 * length are filled in by FormatV4Obj.SetHeader, and FormatV4Obj uses rec_cnt and str_cnt to know
 * how many field and string records follow.
 */
using System;
using System.IO;
using System.Text;

namespace BaseV5
{
	/// <summary>
	/// フォーマットファイルのヘッダオブジェクト
	/// </summary>
	[Serializable]
	public class FormatHeaderV4
	{
		/// <summary>
		/// With shorts as 2 bytes and integers as 4: ver 9 and name 32 give 41, the dates reach 49,
		/// the members through comment_id reach 60, macro reaches 90, name_id 100, the members
		/// through img_nmldsp_id 117, and the 62 dummy integers add 248 to reach 365.
		/// </summary>
		private readonly short header_size; //ヘッダレコードのサイズ365

		/* フォーマットヘッダレコード(被り2.x) */
		public byte[ ] ver;	//フォーマットＩＤ変更禁止9
		public byte[ ] name;	//フォーマットの記述名32
		public int[ ] date;	//リンクエディットした日付

		/// <summary>
		/// Number of field records that follow the header; FormatV4Obj's Read and Write loop this
		/// many times.
		/// </summary>
		public short rec_cnt;	//レコードの個数
		public ushort rec_len;	//レコード長
		public byte pg_cnt;	//ページ数
		public short data_len;	//データファイルの一件当りの長さ

		public byte max_col;	//86
		public byte max_line;	//24
		public short comment_id;

		public short[ ] macro;	//お知らせ入力

		public byte[ ] name_id;//フォーマットの一意なＩＤ割り振りコード

		public byte max_line_view;	//13行作成された場合に利用
		/// <summary>
		/// Number of format strings that follow the field records; FormatV4Obj reads or writes none
		/// when it is zero or below.
		/// </summary>
		public short str_cnt;	//構造化フォーマットストリング記述情報の個数
		/// <summary>
		/// Declared long but read as a 4-byte integer and written through an int cast, so only
		/// values within the int range round-trip.
		/// </summary>
		public long str_sz;	//構造化フォーマットストリング記述領域のサイズ（２．５版互換）
		public short frec_id;	//フォレジテーション定義情報
		public short test_img_id;	//テスト入力画像化表示文字列定義識別子
		public short img_whldsp_id;	//通常画像化表示文字の文字列定義識別子
		public ushort status_pos_id;	//ステータスライン表示位置
		public short img_nmldsp_id;	//ＹＹＹＹＭＭＤＤ形ライン編集と通常整形の文字

		public int[ ] dummy;

		private readonly byte[ ] FORMATID_V4 = Encoding.GetEncoding("Shift_JIS").GetBytes(".SpFMT40");

		/// <summary>
		/// ver, name and name_id stay null here; Read or NewCreate has to set them before Write
		/// uses them.
		/// </summary>
		public FormatHeaderV4()
		{
			this.header_size = 365 ; //ヘッダレコードのサイズ365

			this.date = new int[2];	//リンクエディットした日付
			this.macro = new short[15];	//お知らせ入力
			this.dummy = new int[62];
		}
		/// <summary>
		/// フォーマットのヘッダを１行分読み込む
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public bool Read(LibraryStream reader){
			//ストリームから直接読み出す
			reader.LoadBytes(this.header_size);
			//フォーマットＩＤ変更禁止
			this.ver = reader.GetBytes(9);
			//フォーマットの記述名
			this.name = reader.GetBytes(32);
			//リンクエディットした日付
			this.date[0] = reader.GetInteger();
			this.date[1] = reader.GetInteger();

			this.rec_cnt = reader.GetShort();
			// The unsigned cast keeps the bits, so a record length above 32767 survives the round
			// trip through GetShort and SetShort.
			this.rec_len = (ushort)reader.GetShort();
			this.pg_cnt = reader.GetByte();
			this.data_len = reader.GetShort();
			//87→86
			this.max_col = reader.GetByte();
			//25→24
			this.max_line = reader.GetByte();
			this.comment_id = reader.GetShort();

			//お知らせ入力
			for(int i = 0 ; i < this.macro.Length ; i++){
				this.macro[i] = reader.GetShort();
			}
			//フォーマットの一意なＩＤ割り振りコード
			this.name_id = reader.GetBytes(10);
			//13行作成された場合に利用
			this.max_line_view = reader.GetByte();
			//構造化フォーマットストリング記述情報の個数
			this.str_cnt = reader.GetShort();
			//構造化フォーマットストリング記述領域のサイズ（２．５版互換）
			this.str_sz = reader.GetInteger();
			//フォレジテーション定義情報
			this.frec_id = reader.GetShort();
			//テスト入力画像化表示文字列定義識別子
			this.test_img_id = reader.GetShort();
			//通常画像化表示文字の文字列定義識別子
			this.img_whldsp_id = reader.GetShort();
			//ステータスライン表示位置
			this.status_pos_id = (ushort)reader.GetShort();
			//ＹＹＹＹＭＭＤＤ形ライン編集と通常整形の文字
			this.img_nmldsp_id = reader.GetShort();
			//ダミーエリアを読み込む
			for(int i = 0 ; i < this.dummy.Length ; i++){
				this.dummy[i] = reader.GetInteger();
			}
			return false;
		}
		/// <summary>
		/// フォーマットのヘッダを１行分書出す
		/// </summary>
		/// <param name="writer"></param>
		/// <returns></returns>
		public bool Write(LibraryStream writer){
			//領域を準備する
			writer.AllocBytes(this.header_size);
			//フォーマットＩＤ変更禁止
			writer.SetBytes(this.ver, 9);
			//フォーマットの記述名
			writer.SetBytes(this.name, 32);
			//リンクエディットした日付
			writer.SetInteger(this.date[0]);
			writer.SetInteger(this.date[1]);

			writer.SetShort(this.rec_cnt);
			writer.SetShort((short)this.rec_len);
			writer.SetByte(this.pg_cnt);
			writer.SetShort(this.data_len);
			//87→86
			writer.SetByte(this.max_col);
			//25→24
			writer.SetByte(this.max_line);
			writer.SetShort(this.comment_id);

			//お知らせ入力
			for(int i = 0 ; i < this.macro.Length ; i++){
				writer.SetShort(this.macro[i]);
			}
			//フォーマットの一意なＩＤ割り振りコード
			writer.SetBytes(this.name_id, 10);
			//13行作成された場合に利用
			writer.SetByte(this.max_line_view);
			//構造化フォーマットストリング記述情報の個数
			writer.SetShort(this.str_cnt);
			//構造化フォーマットストリング記述領域のサイズ（２．５版互換）
			writer.SetInteger((int)this.str_sz);
			//フォレジテーション定義情報
			writer.SetShort(this.frec_id);
			//テスト入力画像化表示文字列定義識別子
			writer.SetShort(this.test_img_id);
			//通常画像化表示文字の文字列定義識別子
			writer.SetShort(this.img_whldsp_id);
			//ステータスライン表示位置
			writer.SetShort((short)this.status_pos_id);
			//ＹＹＹＹＭＭＤＤ形ライン編集と通常整形の文字
			writer.SetShort(this.img_nmldsp_id);
			for(int i = 0 ; i < this.dummy.Length ; i++){
				writer.SetInteger(this.dummy[i]);
			}
			writer.FlushBytes();
			return true;
		}
		/// <summary>
		/// フォーマットのヘッダを新規に作成する
		/// </summary>
		/// <param name="fname"></param>
		/// <returns></returns>
		public bool NewCreate(string fname){
			//フォーマットＩＤ変更禁止
			this.ver = this.FORMATID_V4;
			// フォーマットの記述名領域に記述する
			this.setName(fname);
			// フォーマットの一意なＩＤ割り振りコードは空欄
			this.name_id = Encoding.GetEncoding("Shift_JIS").GetBytes("");
			return true;
		}
		/// <summary>
		/// 指定された文字列をフォーマットの記述名領域に記述する
		/// </summary>
		/// <param name="fname"></param>
		private void setName(string fname){
			// フォーマットのフルパス名から大元のフォーマット名をセットする
			string fileName = new FileInfo(fname).Name;
			// Cuts at the last dot only, so a path ending in "a.b.fmt" gives "a.b", and a name
			// with no dot is kept whole.
			int str_index = fileName.LastIndexOf(".");
			if(str_index != -1){
				fileName = fileName.Substring(0, str_index);
			}
			// The encoded name is not clipped here; Write passes 32 as the length for the name
			// slot.
			this.name = Encoding.GetEncoding("Shift_JIS").GetBytes(fileName);
		}
	}
}
