/*
 * Holds one fixed-size field record of a format and moves it to and from a LibraryStream. Read
 * loads the whole 144-byte record with LoadBytes and then takes each member in a set order. Write
 * allocates the same size, sets the members in that same order and flushes. setName and setattr
 * fill the name and attribute bytes from a string and a FmtAttr flag set before a write, and
 * FormatV4Obj reads and writes these records one after another following its header.
 */
using System;
using System.Text;

namespace BaseV5
{
	/// <summary>
	/// フィールドデータの詳細を保持するための構造体
	/// </summary>
	[Serializable]
	public class FieldV4
	{
		/// <summary>
		/// Byte length of one field record; Read loads it and Write allocates it, so it has to
		/// match the members they transfer.
		/// </summary>
		private readonly short field_size;
		/*
		＜レコードオブジェクト属性記述部＞
		*/
		public short	id;		//固有ＩＤ(vd_atr_v4→vd_id_no)
		public byte	page;		//レコードが配置されるページ
		public byte	line;		//レコードが配置される行
		public byte	column;		//レコードが配置される桁
		/// <summary>
		/// Twenty bytes, either taken straight from the stream by Read or filled by setName as
		/// Shift_JIS with zero padding.
		/// </summary>
		public byte[]	name;		//レコード名（レコード間で一意な名前）

		/// <summary>
		/// Five bytes; setattr sets the first four from FmtAttr flags and clears the fifth.
		/// </summary>
		public byte[]	attr;		//１バイト系のアルファベット、カナ、漢字用
		public short	len;		//データフィールドの入力長
		public byte	sign;		//符号／数値／添付語句／外字／外字登録／キーワードボタン
		public byte	point;		//小数点以下の桁数
		public byte	veri;		//ベリファイ対象フィールド
		public short	seq;		//入力順序
		public byte	pad;		//同時入力の後始末単位
		public short	dummy2;
		public byte	dkind;	//データ入力制御の属性を指定する
		public byte	tab;		//タブ制御番号
		public byte	jmp;		//飛び越し制御番号
		public byte	bound;	//境界処理
		public byte	dup;		//訂正データ複写制御番号
		public byte	modulo;	//迂回制御属性
		public short	modulo_id;
		public byte	range_check;	//範囲チェック属性
		public short	range_id;	//範囲文字列定義識別子
		public byte	keisan_mode;	//計算属性発生地位置
		public short	keisan_id;	//計算文字列連鎖頭の番号
		public short	value_id;	//Emsg, Hmsg で使用する文字列定義識別子
		public short[]	macro_id;	//リード時自動入力文字列の識別子
		public ushort	img_x;		//背景整形イメージの X 座標
		public ushort	img_y;		//背景整形の Y 座標
		public byte	db_type;	//ＤＢアクセス指示の種類
		public byte	db_ID;	//アクセスする DB の識別子
		public byte	db_fld;	//アクセスする DB 上のフィールド番号
		public byte	multi_max;	//多上下段選択文字列最大個数
		public byte	img_rate;	//倍率
		public byte	img_angle;	//角度
		public ushort	img_height;	//高さ
		public ushort	img_width;	//幅
		public byte	usr_clr_id;	//利用者依存色識別子
		public byte	dummy3;
		public short	rel_img_rate;	//相対倍
		public short	img_dsp_id;	//画面整形イメージ文字列定義識別子
		public ushort	pixel_X;	//ビットマップの配置 X 座標
		public ushort	pixel_Y;	//ビットマップの配置 Y 座標
		public ushort	img_point_y2;	//画面整形フィールド下端
		public ushort	img_point_x2;	//画面整形フィールド右端
		/// <summary>
		/// Reserved area that Read and Write move as two runs of three integers, indices 0 to 2 and
		/// 3 to 5, placed around the two corner coordinates.
		/// </summary>
		public int[]	dummy4;	//予約領域
		/// <summary>
		/// 初期化
		/// </summary>
		public FieldV4()
		{
			// With shorts taken as 2 bytes and integers as 4, the members add up to 144:
			// everything through value_id is 56 bytes, macro_id adds 40 to reach 96, and the last
			// reserved run ends at 144. Adding or resizing a member means changing this value,
			// Read and Write together.
			field_size = 144;

			name = new byte[20];
			attr = new byte[5];
			// Twenty shorts; the loops in Read and Write use this length, so it accounts for 40
			// bytes of the record.
			macro_id = new short[20];
			dummy4 = new int[7];
		}
		// フィールドの１行分を読込む
		public bool Read(LibraryStream reader){
			//ストリームから直接読み出す
			reader.LoadBytes(this.field_size);
			//フィールドデータを読み込んでメモリに記録する
			this.id = reader.GetShort();
			this.page = reader.GetByte();
			this.line = reader.GetByte();
			this.column = reader.GetByte();
			// Passing the array lengths set in the constructor (20 and 5) ties the bytes taken
			// here to those slot sizes.
			this.name = reader.GetBytes(this.name.Length);
			this.attr = reader.GetBytes(this.attr.Length);
			this.len = reader.GetShort();
			this.sign = reader.GetByte();
			this.point = reader.GetByte();
			this.veri = reader.GetByte();
			this.seq = reader.GetShort();
			this.pad = reader.GetByte();
			this.dummy2 = reader.GetShort();
			this.dkind = reader.GetByte();
			this.tab = reader.GetByte();
			this.jmp = reader.GetByte();
			this.bound = reader.GetByte();
			this.dup = reader.GetByte();
			this.modulo = reader.GetByte();
			this.modulo_id = reader.GetShort();
			this.range_check = reader.GetByte();
			this.range_id = reader.GetShort();
			this.keisan_mode = reader.GetByte();
			this.keisan_id = reader.GetShort();
			this.value_id = reader.GetShort();
			//フィールド/リード時自動入力文字列の識別子を読み出す
			for(int i = 0 ; i < this.macro_id.Length ; i++){
				this.macro_id[i] = reader.GetShort();
			}
			// Unsigned members pass through GetShort and SetShort with casts; in the default
			// unchecked context the bits carry over, so a stored short of -1 reads as 65535 and
			// writes back as -1.
			this.img_x = (ushort)reader.GetShort();
			this.img_y = (ushort)reader.GetShort();
			this.db_type = reader.GetByte();
			this.db_ID = reader.GetByte();
			this.db_fld = reader.GetByte();
			this.multi_max = reader.GetByte();
			this.img_rate = reader.GetByte();
			this.img_angle = reader.GetByte();
			this.img_height = (ushort)reader.GetShort();
			this.img_width = (ushort)reader.GetShort();
			this.usr_clr_id = reader.GetByte();
			this.dummy3 = reader.GetByte();
			this.rel_img_rate = reader.GetShort();
			this.img_dsp_id = reader.GetShort();
			//ダミーエリアを３行分読み込む
			for(int i = 0 ; i < 12/4; i++){
				this.dummy4[i] = reader.GetInteger();
			}
			//フィールド/画像化フィールドの右下ポイント座標のY座標
			this.img_point_y2 = (ushort)reader.GetShort();
			//フィールド/画像化フィールドの右下ポイント座標のX座標
			this.img_point_x2 = (ushort)reader.GetShort();
			//ダミーエリアを３行分読み込む
			for(int i = 0 ; i < 12/4; i++){
				this.dummy4[3 + i] = reader.GetInteger();
			}
			return false;
		}
		// フィールドの１行分を書出す
		public bool Write(LibraryStream writer){
			//領域を準備する
			writer.AllocBytes(field_size);
			//フィールドデータをメモリ上の構造から書き出し用に転記する
			writer.SetShort(this.id);
			writer.SetByte(this.page);
			writer.SetByte(this.line);
			writer.SetByte(this.column);
			// The explicit 20 matches the 20-byte slot Read takes for the name; attr on the next
			// line goes out with its own length of 5.
			writer.SetBytes(this.name, 20);
			writer.SetBytes(this.attr);
			writer.SetShort(this.len);
			writer.SetByte(this.sign);
			writer.SetByte(this.point);
			writer.SetByte(this.veri);
			writer.SetShort(this.seq);
			writer.SetByte(this.pad);
			writer.SetShort(this.dummy2);
			writer.SetByte(this.dkind);
			writer.SetByte(this.tab);
			writer.SetByte(this.jmp);
			writer.SetByte(this.bound);
			writer.SetByte(this.dup);
			writer.SetByte(this.modulo);
			writer.SetShort(this.modulo_id);
			writer.SetByte(this.range_check);
			writer.SetShort(this.range_id);
			writer.SetByte(this.keisan_mode);
			writer.SetShort(this.keisan_id);
			writer.SetShort(this.value_id);
			for(int i = 0 ; i < this.macro_id.Length ; i++){
				writer.SetShort(this.macro_id[i]);
			}
			writer.SetShort((short)this.img_x);
			writer.SetShort((short)this.img_y);
			writer.SetByte(this.db_type);
			writer.SetByte(this.db_ID);
			writer.SetByte(this.db_fld);
			writer.SetByte(this.multi_max);
			writer.SetByte(this.img_rate);
			writer.SetByte(this.img_angle);
			writer.SetShort((short)this.img_height);
			writer.SetShort((short)this.img_width);
			writer.SetByte(this.usr_clr_id);
			writer.SetByte(this.dummy3);
			writer.SetShort(this.rel_img_rate);
			writer.SetShort(this.img_dsp_id);
			for(int i = 0 ; i < 12/4; i++){
				writer.SetInteger(this.dummy4[i]);
			}
			writer.SetShort((short)this.img_point_y2);
			writer.SetShort((short)this.img_point_x2);
			for(int i = 0 ; i < 12/4; i++){
				writer.SetInteger(this.dummy4[3 + i]);
			}
			// Position alone decides where each member lands in the 144-byte area, so the Set
			// calls must stay in exactly the order Read uses.
			writer.FlushBytes();
			return false;
		}
		/// <summary>
		/// フィールドの識別子名を設定する
		/// </summary>
		/// <param name="Name"></param>
		public void setName(string Name){
			// Anything past 20 bytes is cut off, possibly in the middle of a double-byte
			// character; the rest of the area is cleared.
			byte[] r = Encoding.GetEncoding("Shift_JIS").GetBytes(Name);		//識別子名をバイト配列に変換
			for(int i = 0 ; i < this.name.Length ; i++){				//識別子名の領域分だけコピーする
				// Example: "ABC" gives three bytes followed by seventeen zeros.
				if(r.Length <= i){this.name[i] = 0; continue;}
				this.name[i] = r[i];
			}
		}
		/// <summary>
		/// フィールドの属性を設定する
		/// </summary>
		/// <param name="fattr"></param>
		public void setattr(FmtAttr fattr){
			// 半角
			if((fattr & FmtAttr.KJ_U) != 0){ attr[0] = 2; }
			else if((fattr & FmtAttr.KJ) != 0){ attr[0] = 1; }
			// 半角英字
			if((fattr & FmtAttr.SJ_U) != 0){ attr[1] = 2; }
			else if((fattr & FmtAttr.SJ) != 0){ attr[1] = 1; }
			// 半角記号
			if((fattr & FmtAttr.EJ_U) != 0){ attr[2] = 2; }
			else if((fattr & FmtAttr.EJ) != 0){ attr[2] = 1; }
			// 半角カナ
			if((fattr & FmtAttr.KN_U) != 0){ attr[3] = 2; }
			else if((fattr & FmtAttr.KN) != 0){ attr[3] = 1; }
			// The fifth byte is cleared every time; each of the first four becomes 2 when its _U
			// flag is present, 1 when only the plain flag is, and otherwise keeps its earlier
			// value, so KJ together with KJ_U gives 2.
			attr[4] = 0;
		}
	}
}
