/*
 * Holds one fixed-width 477-byte header record and moves it between its fields and a
 * LibraryStream. The constructor sizes every array field. Those lengths, together with the scalar
 * field types, fix how many bytes Read takes and Write emits for each field. Read asks the stream
 * to load 477 bytes and then pulls fields out in declaration order. Write allocates 477 bytes,
 * pushes the same fields in the same order and flushes once. The two sequences must stay mirror
 * images, and the field widths must keep summing to HeaderSize, or every later field lands on the
 * wrong bytes.
 */
using System;
using System.Text;

namespace BaseV5
{
	using byte1 = System.Byte;
	using byte2 = System.Byte;
	using __int32 = System.Int32;
	using __int16 = System.Int16;
	using ITYPE =System.Byte;

	using INT16S = System.Int16;
	using INT32S = System.Int32;
	using INT16U = System.UInt16;
	using INT32U = System.UInt32;


	public class Sp1HdrV4
	{
		/// <summary>
		/// Total record width in bytes, counting 1 per byte, 2 per Int16 and 4 per Int32 or UInt32:
		/// 11 (sp_id) + 6 (sp_ver) + 2 + 12 (date) + 73 (the three text arrays) + 26 + 12
		/// (access_term) + 13 + 64 (macro) + 14 + 8 + 8 (tictime) + 17 + 40 (toukei ids) + 11 + 6 +
		/// 14 + 140 (dummy) = 477. Widening any field keeps this sum only if the dummy array
		/// shrinks by the same number of bytes.
		/// </summary>
		private readonly __int32 HeaderSize=477;

	
		/// <summary>
		/// Its length from the constructor, 11 bytes, is the count Read requests for it, so this
		/// array's size is part of the record layout.
		/// </summary>
		private byte[] sp_id;
		private byte[] sp_ver;
		private byte1 type;

		private ITYPE itype;
		private __int32[] date;
	
		private byte2[] name_enter;   // 入力者名
		private byte2[] name_veri ;	// 照合者名
		private byte[] comment;	// 入力時注記
		private __int32 veri_count;
		private __int32 veri_point;
		private __int16 veri_item_no;
	
		private __int32 veri_item_dp;
		private __int32 dcount;
		private __int32 fcount;
		private __int32 index_size;

		private __int32[] access_term;
		private __int32 fmt_kubun_sitei;
		private byte1 xflag;

		private __int32 rec_seq;
		private __int16 pgm_id;
		private byte1 pgm_cnt;
		private byte1 cur_pgm_seq;
		private __int16[] macro;

		private __int16 str_cnt;
		private __int32 str_sz;
		private __int32 str_seq;
		private __int16 str_id;
		private __int16 elast_img_no;

		private __int16 image_st;
		private __int16 image_ed;
		private __int16 image_path_id;   //20110921 追加
		private byte1 font_sz;
		private byte1 img_postyp;
		/// <summary>
		/// Two unsigned values that travel through the stream as signed Int32; the casts in Read
		/// and Write carry the bit pattern across.
		/// </summary>
		private INT32U[] tictime;
		private __int32 ent_rec_max;
		private byte1 disp_line;
		private byte1 disp_col;
		private __int16 vlast_img_no;
		private byte1 img_hand_chg;
		private __int16 image_chg_cnt;
		private byte1 use_evsiz_flg;
		private __int16 memo_id;
		private byte1 conv_check;
		private byte1 e_toukei_idx;
		private byte1 v_toukei_idx;
		private __int16[] e_toukei_id;
		private __int16[] v_toukei_id;
		private byte1 reVerify;
		private __int16 skipmemo_id;
		private __int16 ocr_find_char_id;
	
		private __int32 requiredNumberOfImage; //必要枚数	2018/01/24
	
		private __int16 sagyo_fname_id; // 作業名称ID

		//ココカラ 色情報
		private byte1 line_color_r;
		private byte1 line_color_g;
		private byte1 line_color_b;
		private byte1 line_color_a; //透過参照 2018/03/12
		//ココマデ 色情報
		private byte1 line_size;

		private byte1 line_type;

		private __int16 compare_info_id;



		//ココカラ 順序チェック処理に使用	2018/06/27
		private byte1 number_of_compare;        //比較個数
		private byte1 jisx_type;                //JISX2152:JISFIXEDタイプ照合方法
		private byte1 compare_status;           //順序チェックの状況。0未実施 1順序正 2順序不正 3読み込み失敗
		/// <summary>
		/// These unused slots are still read and written, so the bytes they cover survive a round
		/// trip and Hdr_attr_str_id and later fields keep their offsets.
		/// </summary>
		private byte1 dummy_b;        //未使用
		private __int16 not_use_dummy_1;        //未使用
		private __int16 not_use_dummy_2;        //未使用
		private __int16 hdr_attr_str_id;        // ヘッダ属性項目
		private __int16 hdr_attr_value_id;      // ヘッダ属性値

		/// <summary>
		/// Seventy Int16 values (140 bytes) that fill the record out to HeaderSize; Read and Write
		/// copy them as they are.
		/// </summary>
		private __int16[] dummy ;



		#region Property
		/// <summary>
		/// Every property is a bare accessor with no checks. Array properties hand out and accept
		/// the array reference itself, so a caller editing it in place changes what Write emits,
		/// and assigning an array of another length changes the record width.
		/// </summary>
		public byte[] Sp_id {
			get{
				return sp_id;
			}
			set{
				sp_id = value ;
			}
		}
		public byte[] Sp_ver {
			get{
				return sp_ver;
			}
			set{
				sp_ver = value ;
			}
		}
		public byte Type {
			get{
				return type;
			}
			set{
				type = value ;
			}
		}
		public byte Itype {
			get{
				return itype;
			}
			set{
				itype = value ;
			}
		}
		public int[] Date {
			get{
				return date;
			}
			set{
				date = value ;
			}
		}
		public byte[] Name_enter {
			get{
				return name_enter;
			}
			set{
				name_enter = value ;
			}
		}
		public byte[] Name_veri {
			get{
				return name_veri;
			}
			set{
				name_veri = value ;
			}
		}
		public byte[] Comment {
			get{
				return comment;
			}
			set{
				comment = value ;
			}
		}
		public int Veri_count {
			get{
				return veri_count;
			}
			set{
				veri_count = value ;
			}
		}
		public int Veri_point {
			get{
				return veri_point;
			}
			set{
				veri_point = value ;
			}
		}
		public short Veri_item_no {
			get{
				return veri_item_no;
			}
			set{
				veri_item_no = value ;
			}
		}
		public int Veri_item_dp {
			get{
				return veri_item_dp;
			}
			set{
				veri_item_dp = value ;
			}
		}
		public int Dcount {
			get{
				return dcount;
			}
			set{
				dcount = value ;
			}
		}
		public int Fcount {
			get{
				return fcount;
			}
			set{
				fcount = value ;
			}
		}
		public int Index_size {
			get{
				return index_size;
			}
			set{
				index_size = value ;
			}
		}
		public int[] Access_term {
			get{
				return access_term;
			}
			set{
				access_term = value ;
			}
		}
		public int Fmt_kubun_sitei {
			get{
				return fmt_kubun_sitei;
			}
			set{
				fmt_kubun_sitei = value ;
			}
		}
		public byte Xflag {
			get{
				return xflag;
			}
			set{
				xflag = value ;
			}
		}
		public int Rec_seq {
			get{
				return rec_seq;
			}
			set{
				rec_seq = value ;
			}
		}
		public short Pgm_id {
			get{
				return pgm_id;
			}
			set{
				pgm_id = value ;
			}
		}
		public byte Pgm_cnt {
			get{
				return pgm_cnt;
			}
			set{
				pgm_cnt = value ;
			}
		}
		public byte Cur_pgm_seq {
			get{
				return cur_pgm_seq;
			}
			set{
				cur_pgm_seq = value ;
			}
		}
		public short[] Macro {
			get{
				return macro;
			}
			set{
				macro = value ;
			}
		}
		public short Str_cnt {
			get{
				return str_cnt;
			}
			set{
				str_cnt = value ;
			}
		}
		public int Str_sz {
			get{
				return str_sz;
			}
			set{
				str_sz = value ;
			}
		}
		public int Str_seq {
			get{
				return str_seq;
			}
			set{
				str_seq = value ;
			}
		}
		public short Str_id {
			get{
				return str_id;
			}
			set{
				str_id = value ;
			}
		}
		public short Elast_img_no {
			get{
				return elast_img_no;
			}
			set{
				elast_img_no = value ;
			}
		}
		public short Image_st {
			get{
				return image_st;
			}
			set{
				image_st = value ;
			}
		}
		public short Image_ed {
			get{
				return image_ed;
			}
			set{
				image_ed = value ;
			}
		}
		public short Image_path_id {
			get{
				return image_path_id;
			}
			set{
				image_path_id = value ;
			}
		}
		public byte Font_sz {
			get{
				return font_sz;
			}
			set{
				font_sz = value ;
			}
		}
		public byte Img_postyp {
			get{
				return img_postyp;
			}
			set{
				img_postyp = value ;
			}
		}
		public uint[] Tictime {
			get{
				return tictime;
			}
			set{
				tictime = value ;
			}
		}
		public int Ent_rec_max {
			get{
				return ent_rec_max;
			}
			set{
				ent_rec_max = value ;
			}
		}
		public byte Disp_line {
			get{
				return disp_line;
			}
			set{
				disp_line = value ;
			}
		}
		public byte Disp_col {
			get{
				return disp_col;
			}
			set{
				disp_col = value ;
			}
		}
		public short Vlast_img_no {
			get{
				return vlast_img_no;
			}
			set{
				vlast_img_no = value ;
			}
		}
		public byte Img_hand_chg {
			get{
				return img_hand_chg;
			}
			set{
				img_hand_chg = value ;
			}
		}
		public short Image_chg_cnt {
			get{
				return image_chg_cnt;
			}
			set{
				image_chg_cnt = value ;
			}
		}
		public byte Use_evsiz_flg {
			get{
				return use_evsiz_flg;
			}
			set{
				use_evsiz_flg = value ;
			}
		}
		public short Memo_id {
			get{
				return memo_id;
			}
			set{
				memo_id = value ;
			}
		}
		public byte Conv_check {
			get{
				return conv_check;
			}
			set{
				conv_check = value ;
			}
		}
		public byte E_toukei_idx {
			get{
				return e_toukei_idx;
			}
			set{
				e_toukei_idx = value ;
			}
		}
		public byte V_toukei_idx {
			get{
				return v_toukei_idx;
			}
			set{
				v_toukei_idx = value ;
			}
		}
		public short[] E_toukei_id {
			get{
				return e_toukei_id;
			}
			set{
				e_toukei_id = value ;
			}
		}
		public short[] V_toukei_id {
			get{
				return v_toukei_id;
			}
			set{
				v_toukei_id = value ;
			}
		}
		public byte ReVerify {
			get{
				return reVerify;
			}
			set{
				reVerify = value ;
			}
		}
		public short Skipmemo_id {//20130305
			get{
				return skipmemo_id;
			}
			set{
				skipmemo_id = value ;
			}
		}
		public short Ocr_find_char_id {
			get{
				return ocr_find_char_id;
			}
			set{
				ocr_find_char_id = value ;
			}
		}
		public int RequiredNumberOfImage {
			get{
				return requiredNumberOfImage;
			}
			set{
				requiredNumberOfImage = value;
			}
		}
		public short Sagyo_fname_id {
			get{
				return sagyo_fname_id;
			}
			set{
				sagyo_fname_id = value ;
			}
		}
		public byte Line_color_r {
			get{
				return line_color_r;
			}
			set{
				line_color_r = value ;
			}
		}
		public byte Line_color_g {
			get{
				return line_color_g;
			}
			set{
				line_color_g = value ;
			}
		}
		public byte Line_color_b {
			get{
				return line_color_b;
			}
			set{
				line_color_b = value ;
			}
		}
		public byte Line_color_a {
			get{
				return line_color_a;
			}
			set{
				line_color_a = value ;
			}
		}

		public byte Line_size {
			get{
				return line_size;
			}
			set{
				line_size = value ;
			}
		}
		public byte Line_type {
			get{
				return line_type;
			}
			set{
				line_type = value ;
			}
		}
		public short Compare_info_id {
			get{
				return compare_info_id;
			}
			set{
				compare_info_id = value ;
			}
		}
		public byte Number_of_compare {
			get{
				return number_of_compare;
			}
			set{
				number_of_compare = value ;
			}
		}
		public byte Jisx_type {
			get{
				return jisx_type;
			}
			set{
				jisx_type = value ;
			}
		}	
		public byte Compare_status {
			get{
				return compare_status;
			}
			set{
				compare_status = value ;
			}
		}
		public short Hdr_attr_str_id {
			get{
				return hdr_attr_str_id;
			}
			set{
				hdr_attr_str_id = value ;
			}
		}
		public short Hdr_attr_value_id {
			get{
				return hdr_attr_value_id;
			}
			set{
				hdr_attr_value_id = value ;
			}
		}



		public short[] Dummy {
			get{
				return dummy;
			}
			set{
				dummy = value ;
			}
		}
		
		#endregion
		#region new 等


		/// <summary>
		/// Allocates every array at the length the layout needs. Read and Write take their byte and
		/// element counts from these lengths, so an instance needs these arrays, or arrays of
		/// identical length, before either method is called.
		/// </summary>
		public Sp1HdrV4()
		{
			// Code page 932 encodes these ASCII characters one byte each, so nine visible
			// characters plus two NULs give 11 bytes; sp_ver likewise becomes 5 + 1 = 6 bytes.
			sp_id =System.Text.Encoding.GetEncoding(932).GetBytes("Sp1Data  " + '\0' +  '\0'); 
			sp_ver =System.Text.Encoding.GetEncoding(932).GetBytes("4.000" + '\0');
			date = new __int32[3];
			name_enter = new byte[21];
			name_veri  = new byte[21];
			comment = new byte[31];
			access_term = new __int32[3];
			macro = new __int16[32];
			tictime= new INT32U[2];
			e_toukei_id = new short[10];
			v_toukei_id = new short[10];
			dummy = new INT16S[70];
		}
		#endregion
	
		
		#region //Sp1DataAllRead
		//Sp1DataAllRead 内で読み込み
		public bool  Read(LibraryStream reader)
		{
			// ストリームから1レコード分読み込む
			reader.LoadBytes(HeaderSize);


			// 各メンバ値を読み込む
			this.sp_id = reader.GetBytes(sp_id.Length);
			// Read has already loaded 477 bytes and consumed sp_id at this point. Each byte-array
			// field is replaced by a new array requested at its current length, so the constructor
			// lengths carry over. Date, Access_term, Macro, Tictime and the toukei arrays are
			// instead filled in place.
			this.Sp_ver = reader.GetBytes(Sp_ver.Length);
			this.Type = reader.GetByte();
			this.Itype = reader.GetByte();
			// Fixed-length arrays are filled in ascending index order, the same order Write's
			// loops use.
			for(int i=0;i<this.Date.Length;i++)
			{
				this.Date[i] = reader.GetInteger();
			}
			this.Name_enter = reader.GetBytes(Name_enter.Length);
			this.Name_veri = reader.GetBytes(Name_veri.Length);
			this.Comment = reader.GetBytes(Comment.Length);
			this.Veri_count = reader.GetInteger();
			this.Veri_point = reader.GetInteger();
			this.Veri_item_no = reader.GetShort();
			this.Veri_item_dp = reader.GetInteger();
			this.Dcount = reader.GetInteger();
			this.Fcount = reader.GetInteger();
			this.Index_size = reader.GetInteger();
			for(int i=0;i<this.Access_term.Length;i++)
			{
				this.Access_term[i] = reader.GetInteger();
			}
			this.Fmt_kubun_sitei = reader.GetInteger();
			this.Xflag = reader.GetByte();
			this.Rec_seq = reader.GetInteger();
			this.Pgm_id = reader.GetShort();
			this.Pgm_cnt = reader.GetByte();
			this.Cur_pgm_seq = reader.GetByte();
			for(int i=0;i<this.Macro.Length;i++)
			{
				this.Macro[i] = reader.GetShort();
			}
			this.Str_cnt = reader.GetShort();
			this.Str_sz = reader.GetInteger();
			this.Str_seq = reader.GetInteger();
			this.Str_id = reader.GetShort();
			this.Elast_img_no = reader.GetShort();
			this.Image_st = reader.GetShort();
			this.Image_ed = reader.GetShort();
			this.Image_path_id = reader.GetShort();
			this.Font_sz = reader.GetByte();
			this.Img_postyp = reader.GetByte();
			// In the default unchecked context the cast keeps the bit pattern, so a stored
			// -294967296 comes back as 4000000000.
			this.Tictime[0] = (uint)reader.GetInteger();
			this.Tictime[1] = (uint)reader.GetInteger();
			this.Ent_rec_max = reader.GetInteger();
			this.Disp_line = reader.GetByte();
			this.Disp_col =  reader.GetByte();
			this.Vlast_img_no = reader.GetShort();
			this.Img_hand_chg = reader.GetByte();
			this.Image_chg_cnt = reader.GetShort();
			this.Use_evsiz_flg = reader.GetByte();
			this.Memo_id = reader.GetShort();
			this.Conv_check = reader.GetByte();
			this.E_toukei_idx = reader.GetByte();
			this.V_toukei_idx = reader.GetByte();
			for(int i=0;i<this.E_toukei_id.Length;i++)
			{
				this.E_toukei_id[i] = reader.GetShort();
			}
			for(int i=0;i<this.V_toukei_id.Length;i++)
			{
				this.V_toukei_id[i] = reader.GetShort();
			}
			this.ReVerify = reader.GetByte();
			this.Skipmemo_id = reader.GetShort();
			this.Ocr_find_char_id = reader.GetShort();
			this.RequiredNumberOfImage = reader.GetInteger();
			this.Sagyo_fname_id = reader.GetShort();
			this.Line_color_r = reader.GetByte();
			this.Line_color_g = reader.GetByte();
			this.Line_color_b = reader.GetByte();
			this.Line_color_a = reader.GetByte();
			this.Line_size = reader.GetByte();
			this.Line_type = reader.GetByte();
			this.Compare_info_id = reader.GetShort();
			this.Number_of_compare = reader.GetByte();
			this.Jisx_type = reader.GetByte();
			this.Compare_status = reader.GetByte();
			// The unused slots are still consumed so that the header attribute ids and the padding
			// are read from their own bytes.
			this.dummy_b = reader.GetByte();
			this.not_use_dummy_1 = reader.GetShort();
			this.not_use_dummy_2 = reader.GetShort();
			this.Hdr_attr_str_id = reader.GetShort();
			this.Hdr_attr_value_id = reader.GetShort();
			// These 140 padding bytes bring the total taken from the loaded block to exactly 477.
			for(int i=0;i<this.dummy.Length;i++)
			{
				this.dummy[i] = reader.GetShort();
			}
			// Returns false on every path, whatever was read.
			return (false);
		}
		/// <summary>
		/// Reserves a HeaderSize block, emits every field in exactly the order Read consumes them,
		/// then flushes once. Arrays are written at their current length, so an array replaced
		/// through a setter with a different length changes the byte count and moves every later
		/// field. Returns false on every path.
		/// </summary>
		public bool Write(LibraryStream w)
		{
			w.AllocBytes(this.HeaderSize);
			w.SetBytes(this.sp_id);
			w.SetBytes(this.Sp_ver);
			w.SetByte(this.Type);
			w.SetByte(this.Itype);
			for(int i=0;i<this.Date.Length;i++)
			{
				w.SetInteger(this.Date[i]);
			}
			w.SetBytes(this.Name_enter);
			w.SetBytes(this.Name_veri);
			w.SetBytes(this.Comment);
			w.SetInteger(this.Veri_count);
			w.SetInteger(this.Veri_point);
			w.SetShort(this.Veri_item_no);
			w.SetInteger(this.Veri_item_dp);
			w.SetInteger(this.Dcount);
			w.SetInteger(this.Fcount);
			w.SetInteger(this.Index_size);
			for(int i=0;i<this.Access_term.Length;i++)
			{
				w.SetInteger( this.Access_term[i]);
			}
			w.SetInteger(this.Fmt_kubun_sitei);
			w.SetByte(this.Xflag);
			w.SetInteger(this.Rec_seq);
			w.SetShort(this.Pgm_id);
			w.SetByte(this.Pgm_cnt);
			w.SetByte(this.Cur_pgm_seq);
			for(int i=0;i<this.Macro.Length;i++)
			{
				w.SetShort(this.Macro[i]);
			}
			w.SetShort(this.Str_cnt);
			w.SetInteger(this.Str_sz);
			w.SetInteger(this.Str_seq);
			w.SetShort(this.Str_id);
			w.SetShort(this.Elast_img_no);
			w.SetShort(this.Image_st);
			w.SetShort( this.Image_ed);
			w.SetShort(this.Image_path_id);
			w.SetByte( this.Font_sz);
			w.SetByte(this.Img_postyp);
			// This reverses the cast in Read: a UInt32 above Int32.MaxValue becomes negative here
			// (4000000000 is written as -294967296), and Read restores the original value.
			w.SetInteger((int)Tictime[0]);
			w.SetInteger((int)Tictime[1]);
			w.SetInteger(this.Ent_rec_max);
			w.SetByte(this.Disp_line);
			w.SetByte(this.Disp_col);
			w.SetShort(this.Vlast_img_no);
			w.SetByte(this.Img_hand_chg);
			w.SetShort(this.Image_chg_cnt);
			w.SetByte(this.Use_evsiz_flg);
			w.SetShort(this.Memo_id);
			w.SetByte(this.Conv_check);
			w.SetByte(this.E_toukei_idx);
			w.SetByte(this.V_toukei_idx);
			for(int i=0;i<this.E_toukei_id.Length;i++)
			{
				w.SetShort(this.E_toukei_id[i]);
			}
			for(int i=0;i<this.V_toukei_id.Length;i++)
			{
				w.SetShort(this.V_toukei_id[i]);
			}
			w.SetByte(this.ReVerify);
			w.SetShort(this.Skipmemo_id);
			w.SetShort(this.Ocr_find_char_id);
			w.SetInteger(this.RequiredNumberOfImage);
			w.SetShort(this.Sagyo_fname_id);
			w.SetByte(this.Line_color_r);
			w.SetByte(this.Line_color_g);
			w.SetByte(this.Line_color_b);
			w.SetByte	(this.Line_color_a);
			w.SetByte(this.Line_size);
			w.SetByte(this.Line_type);
			w.SetShort(this.Compare_info_id);
			w.SetByte(this.Number_of_compare);
			w.SetByte(this.Jisx_type);
			w.SetByte(this.Compare_status);
			// Unused fields go back out with whatever Read loaded, or zero on a fresh instance,
			// because C# fields default to zero.
			w.SetByte(this.dummy_b);
			w.SetShort(this.not_use_dummy_1);
			w.SetShort(this.not_use_dummy_2);
			w.SetShort(this.Hdr_attr_str_id);
			w.SetShort(this.Hdr_attr_value_id);
			// With these 70 shorts the emitted widths total 477, matching the block allocated at
			// the start.
			for(int i=0;i<this.dummy.Length;i++)
			{
				w.SetShort(this.dummy[i]);
			}
			
			// ストリームに書き込む
			w.FlushBytes();
		
			return (false);
		}
		#endregion
	}
}
