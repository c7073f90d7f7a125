/*
 * Holds one SP1 record as a 7-byte header (short fmt_no, int seq, byte veri) followed by raw data
 * bytes, and moves it between the binary file, tab-separated text and block text. Binary reads
 * take the data length from the caller, because that length lives in the record's format. The text
 * forms convert strings to Shift_JIS before writing. Sp1RecCollection is a typed list of these
 * records.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

#endregion


namespace BaseV5
{
    // レコード（セパレータ）クラス化
    public class Sp1Rec
    {
        public short fmt_no = 0;				        // フォーマット番号/ブロック番号
        public int seq = 0;						 // ブロックブロックであるときの通番
        public byte veri = 0;					        // ベリファイブロックであるときの処理コード
        /// <summary>
        /// Its length is the format's rec_len when read from a file, or the size of the Shift_JIS
        /// body of a text line when imported.
        /// </summary>
        public byte[] data;       // レコードデータ部

        public Sp1Rec()
        {

        }


        //*****レコードヘッダ読み出し*****
        //		unsigned char   sp1hdr_wk_01;			フォーマット番号/ブロック番号
        // 		int				seq;						ブロックであるときの通番
        // 		unsigned char	veri;					ベリファイブロックであるときの処理コード
        // 戻り値：常にfalse
        //*********************************
        public bool ReadHeader(LibraryStream r)
        {
            // The header is 2 + 4 + 1 = 7 bytes, matching BaseSize; the body follows directly.
            r.LoadBytes(BaseSize);
            fmt_no = r.GetShort();
            seq = r.GetInteger();
            veri = r.GetByte();
            return false;
        }
        /// <summary>
        /// Text import sets the header directly, with seq 0 and veri 2 for entry records or 4 for
        /// verify records.
        /// </summary>
        public void ReadHeader(
            short fmt_no,
            int seq,
            byte veri
            )
        {
            this.fmt_no = fmt_no;
            this.seq = seq;
            this.veri = veri;
        }

        //*****レコード読み出し及び格納*****
        //	private byte   *sp1REC;         // レコード(セパレータ)
        //	 				unsigned int    rec_len;        レコードの内部長
        // 戻り値：常にfalse
        //***********************************

        public bool ReadBody(LibraryStream r, int size)
        {
            r.LoadBytes(size);
            data = r.GetBytes(size);
            return false;
        }
        public void ReadBody(byte[] data)
        {
            this.data = data;
        }
        //*****レコードの作成*****
        //	private byte   *sp1REC;         // レコード(セパレータ)
        //	 			unsigned int    rec_len;        レコードの内部長
        // 戻り値:常にfalse
        //*********************
        public bool Write(LibraryStream w)
        {

            // Header and data are placed in one buffer of 7 + data.Length bytes before flushing.
            w.AllocBytes(BaseSize + data.Length);
            w.SetShort(fmt_no);
            w.SetInteger(seq);
            w.SetByte(veri);
            w.SetBytes(data);
            w.FlushBytes();

            return false;
        }


        // Write (タブ区切り)


        public void Write(LibraryStream w, ArrayList record)
        {
            // Fields are separated by tabs and the last one is followed by LF; an empty record
            // writes nothing.
            string tabTempText = "\t", lineTempText = "\n";
            Byte[] tabTemp = GetBytes(tabTempText), lineTemp = GetBytes(lineTempText);
            for (int i = 0; i < record.Count; i++)
            {
                Byte[] dataTmp = (byte[])record[i];
                w.AllocBytes(dataTmp.Length);
                w.SetBytes(dataTmp);
                w.FlushBytes();
                if(i != (record.Count - 1)){
                w.AllocBytes(tabTemp.Length);
                w.SetBytes(tabTemp);
                w.FlushBytes();
                }
                else
                {
                    w.AllocBytes(lineTemp.Length);
                    w.SetBytes(lineTemp);
                    w.FlushBytes();
                }
            }
        }
        public bool BlockWrite(LibraryStream w)
        {
            // fmt_no is zero-padded to three digits, so 7 becomes 007; the data and CR LF follow.
            string fmtStr = Convert.ToString(fmt_no).PadLeft(3, '0');
            byte[] lfcr = { 0x0d, 0x0a };
            w.AllocBytes(3 + data.Length + 2);
            w.SetBytes(GetBytes(fmtStr));
            w.SetBytes(data);
            w.SetBytes(lfcr);
            w.FlushBytes();
            return false;
        }
        /// <summary>
        /// Converts the UTF-16 bytes of the string into Shift_JIS bytes.
        /// </summary>
        private byte[] GetBytes(string ConvString)
        {
            byte[] convData = Encoding.Unicode.GetBytes(ConvString);
            return Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding("Shift_JIS"), convData);
        }
        private static int BaseSize = 7; 
    }


    /// <summary>
    /// Typed wrapper over CollectionBase; the indexer casts the stored item and throws for an
    /// out-of-range index.
    /// </summary>
    public class Sp1RecCollection : System.Collections.CollectionBase
    {
        public virtual void Add(Sp1Rec NewStr)
        {
            List.Add(NewStr);
        }
        public virtual Sp1Rec this[int Index]
        {
            get
            {
                return (Sp1Rec)List[Index];
            }
        }
    }
}
