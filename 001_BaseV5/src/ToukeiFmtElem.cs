/*
 * Holds one format's statistics (a 31-byte name, a record count and a seconds value) and moves it
 * between a fixed 39-byte LibraryStream block and text output as tagged lines or a CSV row. Read
 * and the LibraryStream Write must keep the same field order.
 */
using System.IO;

namespace BaseV5
{
    /// <summary>
    /// 状態情報クラス
    /// </summary>
    public class ToukeiFmtElem
    {
        /// <summary>
        /// バイナリデータのサイズ
        /// </summary>
        private static int data_size = 39;

        /// <summary>
        /// フォーマット名(ShiftJIS)
        /// </summary>
        public byte[] fmtname;
        /// <summary>
        /// 処理レコード数
        /// </summary>
        public uint rec_cnt;
        /// <summary>
        /// 処理秒数
        /// </summary>
        public int job_time;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ToukeiFmtElem()
        {
            //配列の初期化
            this.fmtname = new byte[31];
        }

        /// <summary>
        /// 読み
        /// </summary>
        public bool Read(LibraryStream r)
        {
            // The block size has to cover the name array plus both integers, so changing fmtname's
            // length also means changing data_size.
            r.LoadBytes(ToukeiFmtElem.data_size);
            // Reads as many bytes as the current array holds, which is 31 after construction.
            this.fmtname = r.GetBytes(fmtname.Length);
            // The count travels as a signed integer, and casting back restores the same bit
            // pattern for values above int.MaxValue.
            this.rec_cnt = (uint)r.GetInteger();
            this.job_time = r.GetInteger();

            // Returns false on every path, so callers get no status from it.
            return false;
        }

        /// <summary>
        /// 書き
        /// </summary>
        public bool Write(LibraryStream w)
        {
            w.AllocBytes(ToukeiFmtElem.data_size);
            w.SetBytes(this.fmtname);
            w.SetInteger((int)this.rec_cnt);
            w.SetInteger(this.job_time);
            w.FlushBytes();

            return false;
        }

        /// <summary>
        /// シリアライズした内容をStreamWriterのストリームに出力する
        /// </summary>
        public bool Write(StreamWriter w)
        {
            w.WriteLine("<FormatName>{0}</FormatName>", LibraryStream.BytesToString(this.fmtname));
            w.WriteLine("<Count>{0}</Count>", this.rec_cnt);
            w.WriteLine("<Second>{0}</Second>", this.job_time);

            return false;
        }

        /// <summary>
        /// CSV形式で出力
        /// </summary>
        public bool WriteCSV(TextWriter w)
        {
            w.Write("{0},", LibraryStream.SJISBytesToString(this.fmtname));
            w.Write("{0},", this.rec_cnt);
            // Each row ends with a trailing comma before the line break.
            w.WriteLine("{0},", this.job_time);

            return false;
        }
    }
}
