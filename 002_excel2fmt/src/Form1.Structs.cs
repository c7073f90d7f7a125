/*
 * Declares the value types that Form1 marshals to and from unmanaged memory when it exchanges
 * format headers, field records and SP1 headers. FMTHDRD, FRECD and SP1HDRD are flat records of
 * inline text and arrays, so their sizes are the same in 32-bit and 64-bit processes. FMT_ADD and
 * FREC_ADD_EX mix inline data with ANSI string pointers, so their layout depends on process
 * bitness. SP1_HD_WT carries no marshaling attributes and only holds settings in managed form.
 * Every marshaled struct uses the default sequential layout, so declaration order and field widths
 * form the binary contract.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;


namespace excel2fmt
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Field order and sizes fix the byte offsets, because C# structs default to sequential
        /// layout with natural alignment. For example, ver takes bytes 0-8 and name 9-40, so date
        /// starts at 44 after three padding bytes. Reordering or resizing any field shifts
        /// everything after it.
        /// </summary>
        public struct FMTHDRD
        {
            /// <summary>
            /// ByValTStr reserves SizeConst bytes inline, including the terminating null, so ver
            /// carries at most 8 bytes of ANSI text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string ver;
            /// <summary>
            /// Spans bytes 9-40 and holds at most 31 ANSI characters plus the null; the three bytes
            /// after it are padding so that date is 4-aligned.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string name;
            /// <summary>
            /// Each array marked ByValArray should be allocated with SizeConst elements so it fills
            /// its fixed slot.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] date;
            /// <summary>
            /// Follows the 8 bytes of date, so it sits at offset 52 and needs no padding.
            /// </summary>
            public short rec_cnt;
            public ushort rec_len;
            /// <summary>
            /// A single byte followed by a short gets one padding byte, so data_len sits at offset
            /// 58.
            /// </summary>
            public byte pg_cnt;
            public short data_len;
            /// <summary>
            /// With data_len at 58-59, max_col lands at 60 and max_line at 61, so comment_id sits
            /// at 62 on an even boundary with no gap.
            /// </summary>
            public byte max_col;
            public byte max_line;
            public short comment_id;
            /// <summary>
            /// Fifteen shorts fill 30 bytes, offsets 64-93.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public short[] macro;
            /// <summary>
            /// Occupies bytes 94-103 and so carries at most 9 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string name_id;
            /// <summary>
            /// Sits at 104, after which one padding byte puts str_cnt at 106.
            /// </summary>
            public byte max_line_view;
            public short str_cnt;
            /// <summary>
            /// Aligned to 4 at offset 108, which needs no padding because str_cnt ends at 107.
            /// </summary>
            public int str_sz;
            public short frec_id;
            public short test_img_id;
            public short img_whldsp_id;
            public ushort status_pos_id;
            public short img_nmldsp_id;
            /// <summary>
            /// This takes one byte in the unmanaged layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
            public string dummy_1;
            /// <summary>
            /// dummy_1 occupies 122 and one padding byte follows, so this array starts at 124 and
            /// ends at 153.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
            public short[] macro_ext;
            public short attr_str_id;
            public short attr_value_id;
            /// <summary>
            /// attr_value_id ends at 157, so two padding bytes put this array at 160; 53 ints add
            /// 212 bytes, giving a total marshaled size of 372 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 53)]
            public int[] dummy2;
        }

        /// <summary>
        /// Every LPStr member is marshaled as a pointer to a separately allocated ANSI string. The
        /// struct therefore holds addresses rather than text, and its size differs between 32-bit
        /// and 64-bit processes.
        /// </summary>
        public struct FMT_ADD
        {
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_01;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_02;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_03;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_04;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_05;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_06;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_07;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_08;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_09;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_10;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_11;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_12;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_13;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_14;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_15;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_01;
            [MarshalAs(UnmanagedType.LPStr)]
            public string sEvent_ext_02;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_03;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_04;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_05;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_06;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_07;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_08;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_09;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_10;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_11;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_12;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_13;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_14;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_ext_15;
            /// <summary>
            /// Thirty pointers come before this field, so it starts at 120 in a 32-bit process and
            /// at 240 in a 64-bit one.
            /// </summary>
            public int MaxColum;
            public int maxRow;
            public int sub_format_flag;

            /// <summary>
            /// In a 64-bit process the three ints end at 251, so four padding bytes put this
            /// pointer at 256 and the struct totals 288 bytes; in a 32-bit process it sits at 132
            /// and the struct totals 148 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] 
            public string name;			// 自由フォーマット名称
            [MarshalAs(UnmanagedType.LPStr)] 
            public string commnet;		// コメント
            [MarshalAs(UnmanagedType.LPStr)] 
            public string attrnums;		//1-9#区切りでユーザー属性
            [MarshalAs(UnmanagedType.LPStr)] 
            public string attrstrs;		//1-9#区切りでユーザー属性の名前
        }
        
        
        // 帳票データ登録用構造体 (ver3.8180)
        public struct FREC_ADD_EX
        {
            /// <summary>
            /// The four leading bytes pack together, so FLen starts at offset 4 with no padding.
            /// </summary>
            public byte FType;
            public byte Page_No;
            public byte FPos_X;
            public byte FPos_Y;
            public int FLen;

            /// <summary>
            /// This holds at most 19 bytes of ANSI text plus the null. Longer names are cut off
            /// when marshaled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string sFName;
            /// <summary>
            /// sFName occupies bytes 8-27, so this int starts at 28, which is already 4-aligned.
            /// </summary>
            public int	Hiki_Jun;

            /// <summary>
            /// Spans bytes 32-287 and holds at most 255 ANSI characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string sShoki;
            /// <summary>
            /// Together with the eight ints after it, this runs from 288 to 323 and ends with
            /// InputSeq.
            /// </summary>
            public int	img_x;
            public int	img_y;
            public int	img_point_y1;
            public int	img_point_x1;
            public int	img_point_y2;
            public int	img_point_x2;
            public int	img_rate;
            public int	img_angle;
            public int	InputSeq;

            /// <summary>
            /// From here on, the event strings are pointers, not inline text, so every offset after
            /// InputSeq depends on process bitness.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_01;
            /// <summary>
            /// In a 32-bit process the pointer block starts at 324 and ends at 403; in a 64-bit
            /// process four padding bytes move it to 328, and twenty 8-byte pointers end at 487.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_02;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_03;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_04;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_05;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_06;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_07;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_08;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_09;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_10;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_11;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_12;
            [MarshalAs(UnmanagedType.LPStr)]
            public string sEvent_13;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_14;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_15;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_16;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_17;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_18;
            [MarshalAs(UnmanagedType.LPStr)] 
            public string sEvent_19;
            [MarshalAs(UnmanagedType.LPStr)]
            public string sEvent_20;
            /// <summary>
            /// These fourteen single-byte flags, attr_1 through modulo, pack with no padding
            /// between them, starting at 404 in a 32-bit process and at 488 in a 64-bit one.
            /// </summary>
            public byte attr_1;
            public byte attr_2;
            public byte attr_3;
            public byte attr_4;
            public byte sign;
            public byte point;
            public byte veri;
            public byte pad;
            public byte dkind;
            public byte tab;
            public byte jmp;

            public byte bound;
            public byte dup;
            public byte modulo;

            /// <summary>
            /// Inline ANSI character arrays are byte-aligned, so this starts directly after modulo
            /// and holds at most 255 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string modulo_str;

            /// <summary>
            /// Like modulo and modulo_str, this flag is followed directly by its 256-byte text
            /// buffer with no gap.
            /// </summary>
            public byte range_check;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256 )]
            public string range_str;

            /// <summary>
            /// Precedes keisan_str; in a 32-bit process it sits at 931 and keisan_str spans
            /// 932-1187.
            /// </summary>
            public byte keisan_mode;


            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string keisan_str;


            public byte db_ID;
            public byte db_fld;

            /// <summary>
            /// In both layouts db_fld ends on an odd offset (1189 in a 32-bit process), so this
            /// short lands on an even offset without padding.
            /// </summary>
            public short pallet_no;
            public short sub_seq;
            public short	partID;		/* 項目個別で利用 */
            public short	srcRecID;	/* 合成項目化に合成元項目のIndex格納*/
            /// <summary>
            /// The last field; trailing padding rounds the 32-bit size from 1454 to 1456 bytes and
            /// the 64-bit size from 1538 to 1544 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string regular_exp_str;
        }

        // 帳票データ構造体
        public struct FRECD
        {
            /// <summary>
            /// Offsets follow field order under sequential layout. name spans bytes 5-24 and attr
            /// 25-29, so len starts at 30.
            /// </summary>
            public short id;			// 項目要素番号
            public byte page;			// ページ
            public byte line;			// 行
            public byte column;		// 桁
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string name;			// 項目名称
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)] public byte[] attr;			// 項目属性
            public short len;			// 項目長
            public byte sign;			// 符号
            public byte point;			// 小数点
            public byte veri;			// ベリファイフラグ
            /// <summary>
            /// veri ends at offset 34 and seq is aligned to 36, which leaves one padding byte
            /// between them.
            /// </summary>
            public short seq;			// 入力シーケンス
            public byte pad;			// 加工方法
            /// <summary>
            /// The byte field pad sits at 38 and one padding byte follows, so this short starts at
            /// 40.
            /// </summary>
            public short regular_exp_id;	// 正規表現

            public byte dkind;			// データ種別
            public byte tab;				// TAB
            public byte jmp;				// ジャンプ制御

            // これ以降はオプション付属情報
            public byte bound;				// 任意ワード間ジャンプ
            public byte dup;				// 同一値取込み
            public byte modulo;
            /// <summary>
            /// modulo sits at 47, so this short starts at 48 with no gap.
            /// </summary>
            public short modulo_id;
            public byte range_check;
            /// <summary>
            /// range_check sits at 50 and one padding byte follows, which puts this at 52.
            /// </summary>
            public short range_id;
            public byte keisan_mode;
            /// <summary>
            /// keisan_mode sits at 54, so one padding byte puts this at 56, and value_id follows at
            /// 58.
            /// </summary>
            public short keisan_id;
            public short value_id;

            /// <summary>
            /// Twenty shorts fill bytes 60-99.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)] public short[] macro_id;

            /// <summary>
            /// U2 matches the two-byte native size of ushort, so img_x occupies 100-101 and img_y
            /// 102-103.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U2)] public ushort img_x;
            [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U2)] public ushort img_y;
            public byte db_type;
            public byte db_ID;
            public byte db_fld;
            /// <summary>
            /// Like usr_clr_id and dummy3, this takes one byte in the unmanaged layout.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)] public string multi_max;
            /// <summary>
            /// db_type through multi_max occupy 104-107, so img_rate is at 108 and img_angle at
            /// 109.
            /// </summary>
            public byte img_rate;
            public byte img_angle;
            [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U2)] public ushort img_point_y1;
            [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U2)] public ushort img_point_x1;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)] public string usr_clr_id; // 枠のユーザー色
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)] public string dummy3;
            
            // 背景画像
            public short rel_img_rate;
            /// <summary>
            /// Ends at 119, so dummy5 starts at 120 without padding.
            /// </summary>
            public short img_dsp_id;
            
            
            /// <summary>
            /// ArraySubType U4 makes each element a four-byte unsigned integer, so dummy5 fills
            /// eight bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U4, SizeConst = 2)] 
            public uint[] dummy5;
            /// <summary>
            /// dummy5 ends at 127, so the pixel and point fields run as consecutive ushorts from
            /// 128 to 135.
            /// </summary>
            public ushort pixel_X;
            public ushort pixel_Y;
            public ushort img_point_y2;
            public ushort img_point_x2;

            // ここから TYPE_EDIT以下のみで使用する項目
            public short temp_value; // 編集画面で利用
            public short input_seq;
            public short pallet_no;
            public short sub_seq;
            public short partID;				// 項目個別で利用
            public short srcRecID;			// 合成項目に利用
            public ushort alloc_size;
            /// <summary>
            /// Ends at byte 151, so the struct marshals to exactly 152 bytes with no trailing
            /// padding.
            /// </summary>
            public ushort save_data_size;
        }

        // SP1ヘッダ(Get_Sp1Hd_DLL が埋める、Sp1HdrV4 と同じ項目順とサイズ)
        public struct SP1HDRD
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)] public string sp_id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string sp_ver;
            public byte type;
            public byte itype;
            /// <summary>
            /// type and itype sit at 17 and 18, so one padding byte puts this array at 20, and its
            /// three ints end at 31.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public int[] date;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)] public string name_enter;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)] public string name_veri;
            /// <summary>
            /// name_enter spans 32-52 and name_veri spans 53-73, so this buffer occupies 74-104 and
            /// holds at most 30 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 31)] public string comment;
            /// <summary>
            /// Three padding bytes after comment put this at 108.
            /// </summary>
            public int veri_count;
            public int veri_point;
            public short veri_item_no;
            /// <summary>
            /// veri_item_no occupies 116-117, so two padding bytes put this int at 120.
            /// </summary>
            public int veri_item_dp;
            public int dcount;
            public int fcount;
            public int index_size;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public int[] access_term;
            public int fmt_kubun_sitei;
            public byte xflag;
            /// <summary>
            /// xflag sits at 152 and is followed by three padding bytes, so rec_seq starts at 156.
            /// </summary>
            public int rec_seq;
            public short pgm_id;
            public byte pgm_cnt;
            public byte cur_pgm_seq;
            /// <summary>
            /// pgm_id, pgm_cnt and cur_pgm_seq fill 160-163, so these 32 shorts occupy 164-227.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public short[] macro;
            public short str_cnt;
            /// <summary>
            /// str_cnt ends at 229, so two padding bytes put str_sz at 232.
            /// </summary>
            public int str_sz;
            public int str_seq;
            public short str_id;
            public short elast_img_no;
            public short image_st;
            public short image_ed;
            public short image_path_id;
            public byte font_sz;
            public byte img_postyp;
            /// <summary>
            /// Each uint is 4-aligned, so this 8-byte array starts at 252 directly after img_postyp
            /// without padding.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public uint[] tictime;
            public int ent_rec_max;
            public byte disp_line;
            public byte disp_col;
            public short vlast_img_no;
            public byte img_hand_chg;
            public short image_chg_cnt;
            public byte use_evsiz_flg;
            public short memo_id;
            public byte conv_check;
            public byte e_toukei_idx;
            public byte v_toukei_idx;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public short[] e_toukei_id;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public short[] v_toukei_id;
            public byte reVerify;
            public short skipmemo_id;
            public short ocr_find_char_id;
            /// <summary>
            /// ocr_find_char_id ends at 325, so two padding bytes put this int at 328.
            /// </summary>
            public int RequiredNumberOfImage;
            public short sagyo_fname_id;
            public byte line_color_r;
            public byte line_color_g;
            public byte line_color_b;
            public byte line_color_a;
            public byte line_size;
            public byte line_type;
            public short compare_info_id;
            public byte number_of_compare;
            public byte jisx_type;
            public byte compare_status;
            public byte dummy_b;
            public short not_use_dummy_1;
            public short not_use_dummy_2;
            public short hdr_attr_str_id;
            public short hdr_attr_value_id;
            /// <summary>
            /// Occupies 354-493; trailing padding rounds the struct to 496 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 70)] public short[] dummy;
        }

        // sp1.プロパティ / sp1.マクロ シートから読んだSP1ヘッダの設定値
        public struct SP1_HD_WT
        {
            /// <summary>
            /// No member has a marshaling attribute, so strings here are ordinary managed
            /// references, not inline buffers or pointers.
            /// </summary>
            public byte cFont_Sz;
            public byte img_postyp;
            public int ent_rec_max;
            public int MaxRow;
            public int MaxColum;
            public int img_hand_chg;
            public short image_chg_cnt;
            public int fmt_kubun_sitei;
            /// <summary>
            /// The colour, size and type values are ints here but bytes in SP1HDRD, so copying them
            /// requires a narrowing cast, and an unchecked C# cast keeps only the low byte.
            /// </summary>
            public int line_color_r;
            public int line_color_g;
            public int line_color_b;
            public int line_color_a;
            public int line_size;
            public int line_type;
            public int jisx_type;
            public string ocr_find_chars;
            public string sagyo_fname;
            public string attr_str;
            public string attr_value;
            public string comment;
            public string sImg_Fol;
            public string pgm;
            /// <summary>
            /// The thirty-two strings macro_0 to macro_31 match the count of the 32-element macro
            /// array in SP1HDRD.
            /// </summary>
            public string macro_0;
            public string macro_1;
            public string macro_2;
            public string macro_3;
            public string macro_4;
            public string macro_5;
            public string macro_6;
            public string macro_7;
            public string macro_8;
            public string macro_9;
            public string macro_10;
            public string macro_11;
            public string macro_12;
            public string macro_13;
            public string macro_14;
            public string macro_15;
            public string macro_16;
            public string macro_17;
            public string macro_18;
            public string macro_19;
            public string macro_20;
            public string macro_21;
            public string macro_22;
            public string macro_23;
            public string macro_24;
            public string macro_25;
            public string macro_26;
            public string macro_27;
            public string macro_28;
            public string macro_29;
            public string macro_30;
            public string macro_31;
        }
    }
}
