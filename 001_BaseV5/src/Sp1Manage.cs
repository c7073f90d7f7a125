/*
 * Keeps an SP1 data file in memory: header, 256 format index slots, per-record offset indexes,
 * header strings, format definitions, and entry records with optional verify records. Read loads
 * these parts in that order, then seeks to each record through its offsets. Write emits the same
 * layout, learns the format and record offsets as it goes, then seeks back to rewrite the index
 * area. InsertRecordFromText fills the record lists from text files through TextFileInfo, either
 * appending or replacing. GetRecordEx cuts a record into fields using its format. Formats and
 * index slots must exist before records are imported or expanded, because format number minus one
 * indexes FmtObjs and FmtIdxs.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;

// CSV取り込み＆部分SP1作成用
#endregion


namespace BaseV5
{
    // SP1ファイル全体のクラス化
    public class Sp1Manage
    {
        /// <summary>
        /// Dcount and Fcount set the loop bounds in Read and Write. Dcount must therefore equal the
        /// number of entries in Recs and RecIndexs, and Fcount the number in FmtObjs.
        /// </summary>
        public Sp1HdrV4 sp1hdr;
        /// <summary>
        /// Format definitions in file order; a record whose fmt_no is n is decoded with FmtObjs[n -
        /// 1].
        /// </summary>
        public FormatV4Objs FmtObjs;
        /// <summary>
        /// Entry records, aligned by position with RecIndexs: Recs[i] is written at the offset
        /// stored in RecIndexs[i].load_seq.
        /// </summary>
        public Sp1RecCollection Recs;
        /// <summary>
        /// Verify records. This list can be shorter than Recs, and Write then pairs it with the
        /// last Recs entries.
        /// </summary>
        public Sp1RecCollection VRecs;
        /// <summary>
        /// Holds 256 slots once Read or Write has run, indexed by format number minus one; a fresh
        /// instance has none.
        /// </summary>
        public FmtIdxs FmtIdxs;
        public Sp1StringV4s hdrStrs;
        /// <summary>
        /// Per-record offsets (load_seq, veri_seq), measured from the byte just before the first
        /// record, so 0 never names a real record position.
        /// </summary>
        public SPDIDXs RecIndexs;

        /// <summary>
        /// Lines the text readers rejected. Each import appends to this list, and nothing here
        /// clears it.
        /// </summary>
        public ArrayList ErrorList
        {
            get
            {
                return m_errList;
            }
        }
        public bool TextFileInfoSetIgnoreErrors
        {
            set
            {
                VerifyInfo.IgnoreErrors = value;
            }
        }

        private ArrayList m_errList = new ArrayList();
        /// <summary>
        /// Replaced on every InsertRecordFromText. VerifyInfo stays null when no verify file was
        /// given, which is how ReadRecord tells the two modes apart.
        /// </summary>
        private TextFileInfo EntryInfo;
        private TextFileInfo VerifyInfo;

        /// <summary>
        /// Starts with empty collections, including FmtIdxs, which ReadRecord indexes by format
        /// number. A fresh instance therefore needs Read or Write to fill the 256 slots before text
        /// is imported.
        /// </summary>
        public Sp1Manage()
        {
            sp1hdr = new Sp1HdrV4();
            FmtObjs = new FormatV4Objs();
            Recs = new Sp1RecCollection();
            VRecs = new Sp1RecCollection();
            FmtIdxs = new FmtIdxs();
            hdrStrs = new Sp1StringV4s();
            RecIndexs = new SPDIDXs();
        }

        /// <summary>
        /// Turns the accepted lines of the entry reader, and of the verify reader when set, into
        /// records appended to Recs, VRecs and RecIndexs. Returns the entry line count; Dcount is
        /// left for the caller to update.
        /// </summary>
        private int ReadRecord(bool GroupFlag)
        {
            ArrayList rec_e = null;
            ArrayList rec_v = null;
            // Rejected lines are collected from the verify reader when one exists, and from the
            // entry reader otherwise.
            if (VerifyInfo != null)
            {
                rec_e = EntryInfo.Read(GroupFlag);
                rec_v = VerifyInfo.Read(GroupFlag);
                m_errList = VerifyInfo.getErrorList(m_errList);
            }
            else
            {
                rec_e = EntryInfo.Read(GroupFlag);
                m_errList = EntryInfo.getErrorList(m_errList);
            }
            // エントリから
            int count = rec_e.Count;
            for (int i = 0; i < count; i++)
            {
                // verifyがあるかのフラグの取得
                // true : あり
                bool isVfyEnable = false;
                // Verify records are built only when the verify file produced at least one
                // accepted line; the answer is the same on every iteration.
                if ((rec_v != null) && (rec_v.Count != 0))
                {
                    isVfyEnable = true;
                }

                // Adding one index element per imported record keeps RecIndexs aligned with Recs;
                // Write later fills in its load_seq.
                SPDIDXelm tmp = new SPDIDXelm();
                tmp.Read(isVfyEnable);
                RecIndexs.Add(tmp);

                string record = (string)rec_e[i];
                // The format number and the body come from the same line: the first three
                // characters and everything after them.
                short fmt_no = EntryInfo.GetFormatNumber(record);
                byte[] vData = EntryInfo.GetBodyData(record);
                int seq = 0;
                Sp1Rec pRec = new Sp1Rec();
                // Imported entry records always get seq 0 and veri code 2; the verify records
                // below get 4.
                pRec.ReadHeader(fmt_no, seq, 2);
                pRec.ReadBody(vData);
                Recs.Add(pRec);

                // Dcount still holds the pre-import count, because InsertRecordFromText adds this
                // batch afterwards. The value is therefore the record's 1-based position overall:
                // with Dcount 10 and i 0 it is 11. Each format slot ends up holding the number of
                // the last record that used it.
                FmtIdxs[fmt_no - 1].dup_no = sp1hdr.Dcount + i + 1;
                // dup_noはFhdr関数で保存しているから不要だと思うが、
                // 原作再現のためにここでも保存しておきます。 2014-03-26
                if ((rec_v != null) && (rec_v.Count != 0))
                {
                    // ベリファイから
                    record = (string)rec_v[i];
                    // rec_v[i] is read for every entry line, so the verify file must have at least
                    // as many accepted lines as the entry file.
                    fmt_no = VerifyInfo.GetFormatNumber(record);
                    vData = VerifyInfo.GetBodyData(record);
                    seq = 0;
                    pRec = new Sp1Rec();
                    pRec.ReadHeader(fmt_no, seq, 4);
                    pRec.ReadBody(vData);
                    VRecs.Add(pRec);
                }
            }
            // Returns only the entry count; verify lines beyond that count are never read.
            return count;

        }

        /// <summary>
        /// Linear search: the first string with a matching id is decoded as Shift_JIS, and null
        /// means there is no such id.
        /// </summary>
        public String sGetSp1String(short id)
        {
            foreach (Sp1StringV4 sp1Str in hdrStrs)
            {
                if (sp1Str.id == id)
                {
                    return Encoding.GetEncoding("Shift_JIS").GetString(sp1Str.str);
                }
            }
            return null;
        }

        /// <summary>
        /// Chooses the id for a new header string. When the ids look packed it takes the next id
        /// after the highest; otherwise it takes the highest unused id below it.
        /// </summary>
        public short AddNewSp1Str(string str)
        {
            HashSet<short> ids = new HashSet<short>();
            short maxId = 0;
            foreach (Sp1StringV4 sp1Str in hdrStrs)
            {
                maxId = Math.Max(maxId, sp1Str.id);
                ids.Add(sp1Str.id);
            }
            Sp1StringV4 newStr = new Sp1StringV4();
            // Equal counts mean the ids fill 1..maxId when all are positive. Ids {1,2,3} give 3 ==
            // 3, so the new id is 4; an empty list gives 0 == 0 and id 1.
            if (ids.Count == maxId)
            {
                newStr.id = (short)(maxId + 1);
                newStr.setString(str);
                hdrStrs.Add(newStr);
                return newStr.id;
            }

            // Searches downward for a gap. Ids {1,3,4} give 3 != 4; then 4 and 3 are taken, so 2
            // is returned.
            for (; maxId >= 0; maxId--)
            {
                if (!ids.Contains(maxId))
                {
                    newStr.id = maxId;
                    newStr.setString(str);
                    hdrStrs.Add(newStr);
                    return newStr.id;
                }
            }
            // Reached only when every id from maxId down to 0 is taken, for example {0,1,2};
            // nothing is added and 0 is returned.
            return 0;
        }

        /// <summary>
        /// Changes the first string with this id; returns false and changes nothing when no id
        /// matches.
        /// </summary>
        public bool ChgSp1Str(short id, string str)
        {
            foreach (Sp1StringV4 sp1Str in hdrStrs)
            {
                if (sp1Str.id == id)
                {
                    sp1Str.setString(str);
                    return true;
                }
            }
            return false;
        }

        //==============================================================
        // SP1ファイルの読みこみ
        // 引数
        //       LibraryStream r         読み込みストリーム
        // 戻り値：bool
        //      常に false
        //==============================================================
        public bool Read(LibraryStream r)
        {
            // The parts are read back to back in a fixed order: header, 256 format index slots,
            // Dcount record indexes, Str_cnt strings, then Fcount formats. Every list is appended
            // to, so Read expects an empty instance.
            sp1hdr.Read(r);
            // Always 256 slots whatever Fcount says, because the file reserves one slot per
            // possible format number.
            for (int i = 0; i < 256; i++)
            {
                FmtIdxElem fmt_idx = new FmtIdxElem();
                fmt_idx.Read(r);
                FmtIdxs.Add(fmt_idx);
            }
            for (int i = 0; i < sp1hdr.Dcount; i++)
            {
                SPDIDXelm RecIdx = new SPDIDXelm();
                RecIdx.Read(r);
                RecIndexs.Add(RecIdx);
            }
            for (int i = 0; i < sp1hdr.Str_cnt; i++)
            {
                Sp1StringV4 hdrStr = new Sp1StringV4();
                hdrStr.Read(r);
                hdrStrs.Add(hdrStr);
            }
            for (int i = 0; i < sp1hdr.Fcount; i++)
            {
                // A zero fmt_seq means the format directly follows the previous part, so no seek
                // is done.
                if (FmtIdxs[i].fmt_seq > 0)
                    r.Seek(FmtIdxs[i].fmt_seq);
                FormatV4Obj fmtObj = new FormatV4Obj();
                fmtObj.Read(r);
                FmtObjs.Add(fmtObj);
            }
            // Offsets are relative to one byte before the first record, so the first record sits
            // at offset 1 and a veri_seq of 0 can mean there is no verify record.
            long base_seq = r.Position - 1;
            for (int i = 0; i < sp1hdr.Dcount; i++)
            {
                // レコードロード
                r.Seek(base_seq + RecIndexs[i].load_seq);
                Sp1Rec rec = new Sp1Rec();
                rec.ReadHeader(r);
                // The body length is not stored with the record; it comes from the record's
                // format, so formats must be read before records.
                rec.ReadBody(r, FmtObjs[rec.fmt_no - 1].hdr.rec_len);
                Recs.Add(rec);
                // ベリファイレコードが存在すればロードする
                if (RecIndexs[i].veri_seq != 0)
                {
                    // Verify records are appended to VRecs only for indexes with a nonzero
                    // veri_seq, so VRecs can be shorter than Recs.
                    r.Seek(base_seq + RecIndexs[i].veri_seq);
                    rec = new Sp1Rec();
                    rec.ReadHeader(r);
                    rec.ReadBody(r, FmtObjs[rec.fmt_no - 1].hdr.rec_len);
                    VRecs.Add(rec);
                }
            }
            return false;
        }


        //==============================================================
        // テキストから取得したレコードを追加する
        // 引数
        //     string veriFileName         ベリファイテキストファイルパス
        //     string entryFileName        エントリテキストファイルパス
        //     bool AppendFlag             追加／置き換え
        //     bool GroupFlag              ブロック／エントリ テキスト
        // 戻り値：レコード数
        //==============================================================
        //  1)読込行数が0の場合でも、エラーメッセージは表示しない
        //  2)読み込んだレコード数をデータ件数として足す 
        public int InsertRecordFromText(string veriFileName, string entryFileName, bool AppendFlag, bool GroupFlag)
        {
            // Readers are rebuilt on each call; a null verify name means a single-file import.
            int cnt = 0;
            if (veriFileName != null)
            {
                EntryInfo = new TextFileInfo(veriFileName);
                VerifyInfo = new TextFileInfo(entryFileName);
            }
            else
            {
                VerifyInfo = null;
                EntryInfo = new TextFileInfo(entryFileName);
            }

            // Replace mode clears records, indexes and verify counters, but keeps the formats, the
            // format index slots and the header strings.
            if (!AppendFlag)
            {
                sp1hdr.Dcount = 0;
                sp1hdr.Veri_count = 0;
                sp1hdr.Veri_point = 0;
                sp1hdr.Veri_item_dp = 0;
                sp1hdr.Veri_item_no = 0;
                Recs.Clear();
                VRecs.Clear();
                RecIndexs.Clear();
            }
            cnt = ReadRecord(GroupFlag);
            // Dcount is raised only after ReadRecord, which relies on the old value for dup_no.
            // Appending 5 lines to Dcount 10 gives 15.
            sp1hdr.Dcount += cnt;
            return cnt;
        }

        //==============================================================
        // SP1ファイルの書き出し
        // 引数
        //       LibraryStream w         書き込みストリーム
        // 戻り値：bool
        //      常に false
        //==============================================================
        public bool Write(LibraryStream w)
        {
            // Str_cnt is taken from hdrStrs, so strings added through AddNewSp1Str are all written
            // and read back.
            sp1hdr.Str_cnt = (short)hdrStrs.Count;
            sp1hdr.Write(w);
            // Start of the index area, remembered so the indexes can be rewritten once their
            // offsets are known.
            long idx_seq = w.Position;
            // A file built from scratch has no index slots yet, so 256 empty ones are created.
            if (FmtIdxs.Count == 0)
            {
                for (int i = 0; i < 256; i++)
                {
                    FmtIdxElem fmt_idx = new FmtIdxElem();
                    FmtIdxs.Add(fmt_idx);
                }
            }
            // This first pass writes the indexes with their old offsets only to reserve their
            // space; they are overwritten below.
            for (int i = 0; i < 256; i++)
            {
                FmtIdxs[i].Write(w);
            }
            for (int i = 0; i < sp1hdr.Dcount; i++)
            {
                RecIndexs[i].Write(w);
            }
            for (int i = 0; i < sp1hdr.Str_cnt; i++)
            {
                hdrStrs[i].Write(w);
            }
            for (int i = 0; i < sp1hdr.Fcount; i++)
            {
                // Each format's offset is recorded before the format is written; it reaches the
                // file only in the second index pass.
                FmtIdxs[i].fmt_seq = (int)w.Position;
                FmtObjs[i].Write(w);
            }
            // Uses the same base as Read. The first record gets load_seq 1, so Read's base_seq
            // plus load_seq lands on the same byte.
            long base_seq = w.Position - 1;
            for (int i = 0; i < sp1hdr.Dcount; i++)
            {
                RecIndexs[i].load_seq = (int)(w.Position - base_seq);
                Recs[i].Write(w);
                // A verify record is written only for indexes that already carry a nonzero
                // veri_seq, which is then replaced by the new offset.
                if (RecIndexs[i].veri_seq != 0)
                {
                    // When VRecs is shorter, verify records are matched to the last Recs entries.
                    // With 5 records and 2 verify records the difference is 3, so i 3 writes
                    // VRecs[0], i 4 writes VRecs[1], and i below 3 writes none.
                    if ((VRecs.Count == Recs.Count) || ((Recs.Count - VRecs.Count) <= i))
                    {
                        RecIndexs[i].veri_seq = (int)(w.Position - base_seq);
                        VRecs[i - (Recs.Count - VRecs.Count)].Write(w);
                    }
                }
            }
            // Second pass: seek back and overwrite the same index bytes with the offsets now
            // filled in, then return to the end so the stream is left after the last record.
            long end = w.Position;
            w.Seek(idx_seq);
            for (int i = 0; i < 256; i++)
            {
                FmtIdxs[i].Write(w);
            }
            for (int i = 0; i < sp1hdr.Dcount; i++)
            {
                RecIndexs[i].Write(w);
            }
            w.Seek(end);
            return false;
        }
        //string CSV記述部分

        public string[] StringArrayOut()
        {
            // Builds one string per record: each field is decoded from Shift_JIS, quoted and
            // followed by a comma, so fields A and 12 give "A","12", with a trailing comma. A
            // record with no fields leaves its element null.
            string[] strText = new string[Recs.Count];

            for (int i = 0; i < Recs.Count; i++)
            {
                Sp1Rec recTmp = Recs[i];
                foreach (byte[] bData in GetRecord(recTmp))
                {
                    string sTmp = Encoding.GetEncoding("Shift_JIS").GetString(bData);
                    strText[i] += "\"" + sTmp + "\",";
                }
            }
            return strText;

        }

        /// <summary>
        /// Writes VRecs tab-separated to entry_writer and Recs to verify_writer. The returned
        /// strings are built as in StringArrayOut and cover Recs only.
        /// </summary>
        public string[] CSVWrite(LibraryStream entry_writer, LibraryStream verify_writer)
        {
            string[] strText = new string[Recs.Count];
            for (int i = 0; i < VRecs.Count; i++)
            {
                Sp1Rec recTmp = VRecs[i];
                ArrayList recArr = GetRecord(recTmp);
                recTmp.Write(entry_writer, recArr);
            }
            for (int i = 0; i < Recs.Count; i++)
            {
                Sp1Rec recTmp = Recs[i];
                ArrayList recArr = GetRecord(recTmp);
                recTmp.Write(verify_writer, recArr);
                foreach (byte[] bData in recArr)
                {
                    string sTmp = Encoding.GetEncoding("Shift_JIS").GetString(bData);
                    strText[i] += "\"" + sTmp + "\",";
                }
            }

            return strText;
        }

        //==============================================================
        // SP1ファイルの書き出し（ブロックテキストタイプ）
        // 引数
        //       LibraryStream entry_writer    ベリファイレコードの書き込み先
        //       LibraryStream verify_writer   エントリレコードの書き込み先
        // 戻り値：なし
        //==============================================================
        public void BlockWrite(LibraryStream entry_writer, LibraryStream verify_writer)
        {
            // Each record becomes its three-digit format number, its data bytes and CR LF, which
            // is the line shape TextFileInfo parses back.
            for (int i = 0; i < VRecs.Count; i++)
            {
                VRecs[i].BlockWrite(entry_writer);
            }
            for (int i = 0; i < Recs.Count; i++)
            {
                Recs[i].BlockWrite(verify_writer);
            }
        }

        //==============================================================
        // レコードの展開
        // 引数
        //       Sp1Rec      rec         レコード.
        // 戻り値：フィールドデータ(byte配列)のリスト
        //==============================================================
        public ArrayList GetRecord(Sp1Rec rec)
        {
            // Output conversion is on: fields come out in their seq order, and fields with seq 0
            // are left out.
            return GetRecordEx(rec, true);
        }

        /// <summary>
        /// Splits rec.data into fields by walking its format's field list and normalises each
        /// field. Returns the byte arrays ordered by seq, or by field position when
        /// useOutputConversion is false.
        /// </summary>
        public ArrayList GetRecordEx(Sp1Rec rec, bool useOutputConversion)
        {
            // fmt_no is 1-based, while FmtObjs is indexed from 0.
            short fmt_no = (short)(rec.fmt_no - 1);
            byte[] dataPtr = rec.data;
            // ハッシュテーブルにデータを入れてから、ソート済みのアレイリストを作ります
            Hashtable table = new Hashtable();
            ArrayList arrayList = new ArrayList();
            int ptr = 0;
            short max_seq = 0;
            int maxPadding = 0;
            // ptr marks the current field's start in the record data and moves forward by each
            // consumed field's length.
            for (int i = 0; i < FmtObjs[fmt_no].hdr.rec_cnt; i++)
            {
                FieldV4 fieldObj = FmtObjs[fmt_no].Fields[i];
                short len = fieldObj.len;
                // dkind 1 fields occupy no data bytes: they produce no output and do not move ptr.
                if (fieldObj.dkind != 1)
                {
                    // Fields with seq 0 are dropped only when converting for output; ptr still
                    // skips their bytes.
                    if ((fieldObj.seq != 0) || !useOutputConversion)
                    {
                        byte[] fieldData = new byte[fieldObj.len];
                        switch (fieldObj.dkind)
                        {
                            case 2:		//キー入力無し
                                // dkind 2 yields an empty field, and because len becomes 0 it
                                // consumes no data bytes.
                                len = 0;
                                fieldData = new byte[len];
                                break;
                            default:	//文字列
                                {
                                    // Pad flag 4 means a raw copy: no decimal, justify or trim
                                    // handling is applied.
                                    if ((fieldObj.pad & 4) != 0)
                                    {
                                        try
                                        {
                                            // BlockCopy throws when the field runs past the end of
                                            // data; the catch then fills the field with spaces
                                            // instead.
                                            Buffer.BlockCopy(dataPtr, ptr, fieldData, 0, len);
                                        }
                                        catch (Exception)
                                        {
                                            // バイナリーなら2バイトスペース。ダメカナ？
                                            if (fieldObj.attr[0] > 0)
                                            {
                                                // With attr[0] above 0 the field gets two-byte
                                                // spaces, and an odd length ends with one
                                                // single-byte space. For len 5 that is two pairs,
                                                // then 0x20 at index 4.
                                                for (int j = 0; j + 1 < len; j += 2)
                                                {
                                                    fieldData[j] = 0x81;
                                                    fieldData[j + 1] = 0x40;
                                                }
                                                // データは2バイトなので1バイト分増える
                                                if ((len & 1) == 1)
                                                {
                                                    fieldData[len - 1] = 0x20;
                                                }
                                            }
                                            else
                                            {
                                                for (int j = 0; j < len; j++)
                                                {
                                                    fieldData[j] = 0x20;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            Buffer.BlockCopy(dataPtr, ptr, fieldData, 0, len);
                                        }
                                        catch (Exception)
                                        {
                                            // バイナリーなら 2バイトスペース。ダメカナ？
                                            if (fieldObj.attr[0] > 0)
                                            {
                                                for (int j = 0; j + 1 < len; j += 2)
                                                {
                                                    fieldData[j] = 0x81;
                                                    fieldData[j + 1] = 0x40;
                                                }
                                                // データは2バイトなので1バイト分増える
                                                if ((len & 1) == 1)
                                                {
                                                    fieldData[len - 1] = 0x20;
                                                }
                                            }
                                            else
                                            {
                                                for (int j = 0; j < len; j++)
                                                {
                                                    fieldData[j] = 0x20;
                                                }
                                            }
                                        }

                                        // 小数点表記
                                        if (fieldObj.point != 0)
                                        {
                                            // For decimal fields (point nonzero), the text is
                                            // parsed as a double and reformatted with point
                                            // decimals, so point 2 turns 12.5 into 12.50. Text
                                            // that fails to parse is kept as decoded. Parsing and
                                            // formatting follow the current culture, and the
                                            // result's length can differ from len.
                                            string sTemp;
                                            if (fieldData != null)
                                            {
                                                sTemp = Encoding.GetEncoding("Shift_JIS").GetString(fieldData);
                                            }
                                            else
                                            {
                                                sTemp = Encoding.GetEncoding("Shift_JIS").GetString(dataPtr);
                                            }

                                            string sFmt = "f" + fieldObj.point.ToString();
                                            try
                                            {
                                                string sText = String.Format("{0:" + sFmt + "}", Convert.ToDouble(sTemp));
                                                fieldData = Encoding.GetEncoding("Shift_JIS").GetBytes(sText);
                                            }
                                            catch
                                            {
                                                fieldData = Encoding.GetEncoding("Shift_JIS").GetBytes(sTemp);
                                            }
                                        }
                                        else if ((fieldObj.pad & 1) != 0)
                                        {
                                            // 左詰めモード
                                            string sTemp = Encoding.GetEncoding("Shift_JIS").GetString(fieldData);
                                            // Right-aligns the trimmed value to len characters,
                                            // padding with spaces, or with zeros when pad flag 2
                                            // is set.
                                            sTemp = sTemp.Trim();
                                            if (((sTemp.Length > 0) && (sTemp.Substring(0, 1) == "-")) && ((fieldObj.pad & 2) != 0))
                                            {
                                                // マイナス記号あり＆ゼロ詰めモード
                                                string sNum = sTemp.Substring(1).PadLeft(len - 1,'0');
                                                // Zero padding with a leading minus keeps the sign
                                                // in front: len 6 and -12 give -00012.
                                                sNum = sTemp.Substring(0, 1) + sNum;
                                                fieldData = Encoding.GetEncoding("Shift_JIS").GetBytes(sNum);

                                            }
                                            else
                                            {
                                                // With len 6, 12 becomes four spaces then 12, or
                                                // 000012 with flag 2. Padding counts characters, not
                                                // Shift_JIS bytes.
                                                string sText = sTemp.PadLeft(len, ((fieldObj.pad & 2) == 0) ? ' ' : '0');
                                                fieldData = Encoding.GetEncoding("Shift_JIS").GetBytes(sText);
                                            }
                                        }
                                        else
                                        {
                                            // Used when neither decimals nor flag 1 apply: leading
                                            // pad characters are stripped and the same character
                                            // is appended up to len. With spaces and len 5, two
                                            // spaces then ab becomes ab followed by three spaces.
                                            string sText = Encoding.GetEncoding("Shift_JIS").GetString(fieldData).TrimStart(
                                                ((fieldObj.pad & 2) == 0) ? ' ' : '0').PadRight(len, (fieldObj.pad & 2) == 0 ? ' ' : '0');
                                            fieldData = Encoding.GetEncoding("Shift_JIS").GetBytes(sText);
                                        }
                                    }
                                }
                                break;
                        }
                        // Hashtable.Add throws on a repeated key, so two output fields sharing a
                        // seq make the call fail.
                        if (useOutputConversion)
                        {
                            // ソート順に使うキーは、フィールドのseqになります
                            table.Add(fieldObj.seq.ToString(), fieldData);
                        }
                        else
                        {
                            table.Add((i + 1).ToString(), fieldData);
                            maxPadding = i + 1;
                        }
                    }
                    // ptr advances by len even for skipped seq-0 fields; dkind 2 fields add 0.
                    ptr += len;
                }
                // max_seq tracks the highest seq over all fields, including dkind 1 fields, and
                // bounds the gather loop below.
                if (max_seq < fieldObj.seq)
                {
                    max_seq = fieldObj.seq;
                }
            }
            // 最大値が飛んでいるので先頭から順番に
            if (!useOutputConversion)
            {
                // Without conversion the keys are positions 1..maxPadding, where maxPadding is the
                // position of the last stored field.
                max_seq = (short)maxPadding;
            }

            // Gathers keys 1..max_seq in order. Missing keys, such as those of seq-0 or dkind 1
            // fields, are simply skipped.
            for (int i = 1; i <= max_seq; i++)
            {
                if (table.ContainsKey(i.ToString()))
                {
                    arrayList.Add(table[i.ToString()]);
                }
            }
            return arrayList;
        }

        //==============================================================
        // フォーマットの追加
        // 引数
        //		FormatV4Obj format			フォーマットオブジェクト
        // 戻り値：なし
        //==============================================================
        public void AppendFormat(FormatV4Obj fmt)
        {
            // Fcount and FmtObjs must grow together, because Write loops Fcount times over
            // FmtObjs. The format index slots are not touched here.
            sp1hdr.Fcount++;
            FmtObjs.Add(fmt);
        }
        //==============================================================
        // フォーマットの追加
        // 引数：
        // 		String fmtpath				フォーマットファイル名
        // 戻り値：なし
        //==============================================================
        public void AppendFormat(string fmtpath)
        {
            FormatV4Obj w = new FormatV4Obj();
            // The format file is read whole and is closed in the finally block even if parsing
            // fails.
            LibraryStream r = new LibraryStream(new FileStream(fmtpath, FileMode.Open, FileAccess.Read));
            try { w.Read(r); }
            finally { r.Close(); }
            // フォーマットを上書きしたい用にSJIS変換したファイル名を書く。
            if (w.hdr.name[0] == 0)
            {
                // 1文字目が\0
                Byte[] name_b = Encoding.GetEncoding(932).GetBytes(Path.GetFileNameWithoutExtension(fmtpath));
                // When the format's name is empty, the file name without extension is copied in as
                // code page 932 bytes. At most name.Length - 1 bytes are copied, so a long name is
                // cut and the final byte is left unchanged.
                int len = Math.Min(name_b.Length, w.hdr.name.Length - 1);
                if (len > 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        w.hdr.name[i] = name_b[i];
                    }
                }
            }
            AppendFormat(w);
        }
        //==============================================================
        // SP1ファイルの作成
        // 引数
        //       string      sp1path     ファイルパス
        // 戻り値：なし
        //==============================================================
        public void saveAs(string sp1path)
        {
            // An existing file is deleted first, because CreateNew fails when the path exists. The
            // stream is closed in the finally block.
            if (File.Exists(sp1path))
            {
                File.Delete(sp1path);
            }
            LibraryStream w = new LibraryStream(new FileStream(sp1path, FileMode.CreateNew, FileAccess.Write));
            try { Write(w); }
            finally { w.Close(); }
        }

    }

}
