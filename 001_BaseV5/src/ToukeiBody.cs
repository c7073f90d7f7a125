/*
 * Models a statistics file: a 4-byte use count, then a fixed 10000 slots of 135-byte entries. For
 * slots whose flag is 0, 1 or 2, a format information block is stored at the absolute offset held
 * in that slot. ToukeiInfo drives reading and writing: it handles all slots first, then seeks to
 * each slot's offset so the slot can read or write its ToukeiFmtData. The same data can also be
 * dumped as tagged text or as CSV lines. The text dump treats slots with flag -1 as unused.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

#endregion


namespace BaseV5
{
	// 統計ファイル
    public class ToukeiBody
    {
		/// <summary>
		/// Flags 0, 1 and 2 are the kinds that carry a format block; -1 marks an unused slot.
		/// </summary>
		public int flag;				// 種別
		public int fkind;				// フォーマットの種別(0:入力 1:ｶﾞｲﾄﾞ 2:計算 4:Ｅ/Ｏ 5:ｶﾚﾝﾀﾞ 6:ｺﾝﾄﾛｰﾙ 7:ｴﾃｨｯﾄ)
		public byte[] job_name = new byte[31];			// 作業名
		public byte[] batch_name = new byte[31];			// ﾊﾞｯﾁ名
		public byte[] puncher = new byte[21];			// 作業者名
		public int records;				// データ行数
		public uint[] work_time = new uint[2];			// 作業時間 MKUNIX -> SYSSECOND作業開始/作業終了時刻
		public int key_stroke;				// キーストローク数
		public int[] moji_su = new int[5];				// 文字数 1:半角 2:全角 3:数 4:記号 5:変換
		public int rflag;					// 1:私のディレクトリ 2:通常ディレクトリ
		/// <summary>
		/// Absolute file offset of this slot's format block; 0 means the slot has none.
		/// </summary>
		public ulong fmtjoho_pos;			// フォーマット情報のポインタ

		public ToukeiFmtData fmtJoho = new ToukeiFmtData();
		/// <summary>
		/// 135 = flag 4 + fkind 4 + names 31 + 31 + 21 + records 4 + work_time 8 + key_stroke 4 +
		/// moji_su 20 + rflag 4 + fmtjoho_pos 4.
		/// </summary>
		public static int data_size = 135;

        public ToukeiBody()
        {
            // -1 marks the slot unused until Read overwrites it.
            flag = -1;
        }

        //*****就業状態統計情報ファイルの読み出し*****
        //struct prg_toukei
        //{
        //	int 	flag;				統計情報の種別
        //	int 	fkind;				フォーマットの種別
        //	char	job_name[31];		作業名
        //	char	batch_name[31];	バッチ名
        //	char	puncher[21];		作業者名
        //	int 	records;			データ行数
        //	unsigned int	work_time[2];		作業時間 MKUNIX -> SYSSECOND
        //	int 	key_stroke; 		キーストローク数
        //	int 	mojisu[5];			文字数
        //	int 	rflag;				ブートレコード読み込みフラグ(1:私のディレクトリ 2:通常ディレクトリ)
        //	rec_size_t	fmtjoho_pos;		フォーマット情報が入っているカーソル位置
        //}
        //	   TOUKEIINFO	    *pTouklJob;				情報処理エンジン特性情報読出し起動要求情報
        //戻り値:常にfalse
        //*********************************************

        public bool Read(LibraryStream r)
        {
            // Loads exactly data_size bytes. The name fields take their lengths from the
            // preallocated arrays, so they read 31, 31 and 21 bytes.
            r.LoadBytes(data_size);
            flag = r.GetInteger();
            fkind = r.GetInteger();
            job_name = r.GetBytes(job_name.Length);
            batch_name = r.GetBytes(batch_name.Length);
            puncher = r.GetBytes(puncher.Length);
            records = r.GetInteger();
            work_time[0] = r.GetUint();
            work_time[1] = r.GetUint();
            key_stroke = r.GetInteger();
            for (int i = 0; i < moji_su.Length; i++)
            {
                moji_su[i] = r.GetInteger();
            }
            rflag = r.GetInteger();
            // Stored as 4 bytes. A negative stored int wraps through uint to a large value, and
            // Write casts back to int, so the same 4 bytes round-trip.
            fmtjoho_pos = (uint)r.GetInteger();
            return false;
        }
        /// <summary>
        /// Expects the stream to be positioned at fmtjoho_pos already; ToukeiInfo.Read seeks there
        /// first.
        /// </summary>
        public bool ReadFmtJob(LibraryStream r)
        {
            if (fmtjoho_pos < 1)
            {
                return false;
            }
            fmtJoho.Read(r);
            // An out-of-range count makes ToukeiFmtData report 0 records. The offset is then
            // cleared, so later writes and dumps skip this slot.
            if (fmtJoho.rec_count == 0)
            {
                // 読み込み失敗：ポインタ無し
                fmtjoho_pos = 0;
            }
            return false;
        }
        public bool WriteFmtJob(LibraryStream w)
        {
            // ポインタが0のときは書き込まない
            if (fmtjoho_pos < 1)
            {
                return false;
            }
            fmtJoho.Write(w);
            return false;
        }
        public bool WriteFmtJob(System.IO.StreamWriter writer)
        {
            // ポインタが0のときは書き込まない
            if (fmtjoho_pos < 1)
            {
                return false;
            }
            fmtJoho.Write(writer);
            return false;
        }

        public bool WriteFmtJobCSV(System.IO.TextWriter w)
        {
            // ポインタが0のときは書き込まない
            if (fmtjoho_pos < 1)
            {
                return false;
            }
            fmtJoho.WriteCSV(w);
            return false;
        }
        //*****就業状態統計情報ファイルの書き込み*****
        //struct prg_toukei
        //{
        //	int 	flag;				統計情報の種別
        //	int 	fkind;				フォーマットの種別
        //	char	job_name[31];		作業名
        //	char	batch_name[31];	バッチ名
        //	char	puncher[21];		作業者名
        //	int 	records;			データ行数
        //	unsigned int	work_time[2];		作業時間 MKUNIX -> SYSSECOND
        //	int 	key_stroke; 		キーストローク数
        //	int 	mojisu[5];			文字数
        //	int 	rflag;				ブートレコード読み込みフラグ(1:私のディレクトリ 2:通常ディレクトリ)
        //}
        //	   TOUKEIINFO	    *pTouklJob;				情報処理エンジン特性情報読出し起動要求情報
        //戻り値:常にfalse
        //*********************************************

        public bool Write(LibraryStream w)
        {
            // Mirrors Read field for field into one data_size buffer, so the two layouts must
            // change together.
            w.AllocBytes(data_size);
            w.SetInteger(flag);
            w.SetInteger(fkind);
            w.SetBytes(job_name);
            w.SetBytes(batch_name);
            w.SetBytes(puncher);
            w.SetInteger(records);
            w.SetInteger(work_time[0]);
            w.SetInteger(work_time[1]);
            w.SetInteger(key_stroke);
            for (int i = 0; i < moji_su.Length; i++)
            {
                w.SetInteger(moji_su[i]);
            }
            w.SetInteger(rflag);
            w.SetInteger((int)fmtjoho_pos);
            w.FlushBytes();
            return false;
        }

        public bool Write(System.IO.StreamWriter writer)
        {
            // Flags 1 and 2 get their own labels; every other value, including 0, gets the third
            // label.
            writer.WriteLine("<Flag>{0}</Flag>", flag == 1 ? "エントリ" : (flag == 2 ? "ベリファイ" : "エディット"));
            writer.WriteLine("<Kind>{0}</Kind>", fkind);
            writer.WriteLine("<job_name>{0}</job_name>", LibraryStream.BytesToString(job_name));
            writer.WriteLine("<batch_name>{0}</batch_name>", LibraryStream.BytesToString(batch_name));
            writer.WriteLine("<puncher>{0}</puncher>", LibraryStream.BytesToString(puncher));
            writer.WriteLine("<records>{0}</records>", records);
            writer.WriteLine("<CreateDate>{0}</CreateDate>", LibraryStream.ToDateTime(work_time[0]));
            writer.WriteLine("<UpdateDate>{0}</UpdateDate>", LibraryStream.ToDateTime(work_time[1]));
            writer.WriteLine("<KeyStroke>{0}</KeyStroke>", key_stroke);
            for (int i = 0; i < moji_su.Length; i++)
            {
                writer.WriteLine("<Char{0}Count>{1}</Char{2}Count>", i + 1, moji_su[i], i + 1);
            }
            writer.WriteLine("<rFlag>{0}</rFlag>", rflag);
            writer.WriteLine("<fmtjoho_pos>{0}</fmtjoho_pos>", fmtjoho_pos);
            return false;
        }
        /// <summary>
        /// Writes one comma-terminated line per slot: flag, kind, the three names, records, both
        /// times in single quotes, the offset prefixed with SUB:, then key_stroke. moji_su and
        /// rflag are not written.
        /// </summary>
        public bool WriteCSV(System.IO.TextWriter w)
        {
            w.Write("{0},", flag);
            w.Write("{0},", fkind);
            w.Write("{0},", LibraryStream.SJISBytesToString(job_name));
            w.Write("{0},", LibraryStream.SJISBytesToString(batch_name));
            w.Write("{0},", LibraryStream.SJISBytesToString(puncher));
            w.Write("{0},", records);
            w.Write("'{0}',", LibraryStream.ToDateTime(work_time[0]));
            w.Write("'{0}',", LibraryStream.ToDateTime(work_time[1]));
            w.Write("SUB:{0},", fmtjoho_pos);
            w.WriteLine("{0},", key_stroke);
            return false;
        }
    }

	// 統計ファイルのリスト
    public class ToukeiBodyCol : System.Collections.CollectionBase
    {
        public virtual void Add(ToukeiBody NewStr)
        {
            List.Add(NewStr);
        }
        public virtual ToukeiBody this[int Index]
        {
            get
            {
                return (ToukeiBody)List[Index];
            }
        }
    }
	// 統計情報ファイル
    public class ToukeiInfo
    {
        /// <summary>
        /// Read and written as stored; nothing here recomputes it from the slots.
        /// </summary>
        private int use_count;					// 使用データ件数
        public int data_count;        // データ件数
        public ToukeiBodyCol ToukeiBodys;
        /// <summary>
        /// Fixed slot count: the slot area always spans 4 + 10000 × 135 = 1,350,004 bytes, whatever
        /// use_count says.
        /// </summary>
        static int data_max = 10000;

        public ToukeiInfo()
        {
            // Empty until Read fills it. Write and the dumps index 10000 slots, so they need a
            // prior Read.
            ToukeiBodys = new ToukeiBodyCol();
        }

        //*****就業状態統計情報ファイルの読み出し*****
        // status			ステータス
        // 		TDP統計ファイルの読み込み

        //struct prg_toukei_h
        //{
        //	unsigned int	use_count;				使用データ件数
        //	struct prg_toukei toukei[MAX_TOUKEI];		各情報
        //}
        //	   TOUKEIHEADERINFO	   *pTouklIHdr;			情報処理エンジン特性情報読出し起動要求情報
        //戻り値:常にfalse
        //*********************************************
        public bool Read(LibraryStream r)
        {
            // The count is 4 bytes. All 10000 slots are then read regardless of its value, so the
            // stream must hold the full slot area.
            r.LoadBytes(4);
            use_count = r.GetInteger();
            // Slots are appended, so Read expects a fresh instance; on a reused one, the loops
            // below still look only at the first 10000 entries.
            for (int i = 0; i < data_max; i++)
            {
                ToukeiBody toukei = new ToukeiBody();
                toukei.Read(r);
                ToukeiBodys.Add(toukei);
            }
            // フォーマット情報を読む
            for (int i = 0; i < data_max; i++)
            {
                //登録エントリ時とベリエントリ時にフォーマット情報を読む
                if (ToukeiBodys[i].flag == 0 || ToukeiBodys[i].flag == 1 || ToukeiBodys[i].flag == 2)
                {
                    // Format blocks are read only for flags 0 to 2 with an offset above 1. They
                    // are read after all slots are loaded, because they sit at absolute offsets
                    // past the slot area.
                    if (ToukeiBodys[i].fmtjoho_pos > 1)
                    {
                        r.Seek((long)ToukeiBodys[i].fmtjoho_pos);
                        ToukeiBodys[i].ReadFmtJob(r);
                    }
                }

            }
            return false;
        }

        //*****就業状態統計情報ファイルの書き出し*****
        //struct prg_toukei_h
        //{
        //	unsigned int	use_count;				使用データ件数
        //	struct prg_toukei toukei[MAX_TOUKEI];		各情報
        //}
        //	   TOUKEIHEADERINFO	   *pTouklIHdr;			情報処理エンジン特性情報読出し起動要求情報
        //戻り値:常にfalse
        //*********************************************
        public bool Write(LibraryStream w)
        {
            // Slots are written back to back right after the count, and each format block is then
            // written at its stored offset.
            w.AllocBytes(4);
            w.SetInteger(use_count);
            w.FlushBytes();
            for (int i = 0; i < data_max; i++)
            {
                ToukeiBodys[i].Write(w);
            }
            // フォーマット情報を書く
            for (int i = 0; i < data_max; i++)
            {
                //登録エントリ時とベリエントリ時にフォーマット情報を書く
                if (ToukeiBodys[i].flag == 0 || ToukeiBodys[i].flag == 1 || ToukeiBodys[i].flag == 2)
                {
                    // Offsets are not recomputed here. Each stored fmtjoho_pos must point past the
                    // slot area, and blocks must not overlap one another.
                    if (ToukeiBodys[i].fmtjoho_pos > 0)
                    {
                        w.Seek((long)ToukeiBodys[i].fmtjoho_pos);
                        ToukeiBodys[i].WriteFmtJob(w);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tagged text dump of used slots only (flag other than -1), each with its format block
        /// when it has one.
        /// </summary>
        public bool Write(System.IO.StreamWriter writer)
        {
            writer.WriteLine("<ToukeiFile>");
            writer.WriteLine("<DataCount>{0}</DataCount>", use_count);
            for (int i = 0; i < data_max; i++)
            {
                if (ToukeiBodys[i].flag != -1)
                {
                    writer.WriteLine("<ToukeiElem>");
                    ToukeiBodys[i].Write(writer);
                    // フォーマット情報を書く
                    if (ToukeiBodys[i].flag == 0 || ToukeiBodys[i].flag == 1 || ToukeiBodys[i].flag == 2)
                    {
                        if (ToukeiBodys[i].fmtjoho_pos > 0)
                        {
                            ToukeiBodys[i].WriteFmtJob(writer);
                        }
                    }
                    writer.WriteLine("</ToukeiElem>");
                }
            }
            writer.WriteLine("</ToukeiFile>");
            return false;
        }

        /// <summary>
        /// ユニットのアイテムをファイルに出力する(CSV)
        /// </summary>
        /// <param name="w">ライタ。フォーマット入り。</param>
        /// <returns></returns>
        public bool WriteCSV(System.IO.TextWriter w, System.IO.TextWriter fmtjobw)
        {
            // All 10000 slots go to w, each after a BODY:n line. When fmtjobw is set, each slot
            // with a format block adds a SUB:n marker to w, while its rows go to fmtjobw.
            for (int i = 0; i < data_max; i++)
            {
                w.WriteLine("BODY:{0}", i + 1);
                ToukeiBodys[i].WriteCSV(w);
            }
            if (fmtjobw != null)
            {
                for (int i = 0; i < data_max; i++)
                {
                    //登録エントリ時とベリエントリ時にフォーマット情報を出力する
                    if (ToukeiBodys[i].flag == 0 || ToukeiBodys[i].flag == 1 || ToukeiBodys[i].flag == 2)
                    {
                        if (ToukeiBodys[i].fmtjoho_pos > 0)
                        {
                            w.WriteLine("SUB:{0}", i + 1);
                            ToukeiBodys[i].WriteFmtJobCSV(fmtjobw);
                        }
                    }
                }
            }
            return false;
        }

    }

	//struct prg_toukei_sub				// フォーマットの情報
	//{
	//	int 	rec_count;					// データ行数
	//	char	fmt_name[256][9];			// フォーマット名
	//	char	turn[256];					// ユニットのアイテムの処理状態
	//										// #define T_NOT_INPUT	0		未入力
	//										// #define T_INPUT		1		入力
	//										// #define T_TOROKU		2		登録済み
	//										// 0:未入力 1:未処理 2:処理中 3:処理済 4:保留
	//	char	status[256];				// ユニットのアイテムのステータス
	//}

	// フォーマット情報
    public class ToukeiFmtData
    {
        /// <summary>
        /// Number of format entries; after Read or Write it equals fmtJobs.Count.
        /// </summary>
        public int rec_count;

        public FmtJobs fmtJobs;

        public ToukeiFmtData()
        {
            fmtJobs = new FmtJobs();
        }

        public bool Read(LibraryStream r)
        {
            r.LoadBytes(4);
            rec_count = r.GetInteger();
            // A count outside 1..256 is treated as no block: rec_count becomes 0 and no entries
            // are read.
            if (rec_count < 1 || rec_count > 256)
            {
                rec_count = 0;
                return false;
            }
            // Each entry reads itself from the current position, directly after the 4-byte count.
            for (int i = 0; i < rec_count; i++)
            {
                ToukeiFmtElem fmtJobElem = new ToukeiFmtElem();
                fmtJobElem.Read(r);
                fmtJobs.Add(fmtJobElem);
            }
            rec_count = fmtJobs.Count;
            return false;
        }

        public bool Write(LibraryStream w)
        {
            w.AllocBytes(4);
            // The count written is always the collection size, not the stored field.
            rec_count = fmtJobs.Count;
            w.SetInteger(rec_count);
            w.FlushBytes();
            for (int i = 0; i < fmtJobs.Count; i++)
            {
                fmtJobs[i].Write(w);
            }
            return false;
        }

        public bool Write(System.IO.StreamWriter w)
        {
            // The text dump prints the rec_count field as it stands.
            w.WriteLine("<FormatCount>{0}</FormatCount>", rec_count);
            for (int i = 0; i < fmtJobs.Count; i++)
            {
                fmtJobs[i].Write(w);
            }
            return false;
        }
        public bool WriteCSV(System.IO.TextWriter w)
        {
            for (int i = 0; i < fmtJobs.Count; i++)
            {
                fmtJobs[i].WriteCSV(w);
            }
            return false;
        }
	}
    // フォーマット情報のリスト
    public class FmtJobs : System.Collections.CollectionBase
    {
        /// <summary>
        /// Typed list of format entries; the indexer casts the stored item and throws for an
        /// out-of-range index.
        /// </summary>
        public virtual void Add(ToukeiFmtElem NewStr)
        {
            List.Add(NewStr);
        }
        public virtual ToukeiFmtElem this[int Index]
        {
            get
            {
                return (ToukeiFmtElem)List[Index];
            }
        }
    }

}
