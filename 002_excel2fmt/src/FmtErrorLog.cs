/*
 * Stores error entries as "record,type,message" text lines. The constructor loads them from the
 * .log file that sits beside an FMT file, and WriteLog saves them back there. Entries are read
 * through the cursor listCount: GetID(0) moves to the first entry, GetNextID moves forward, and
 * the Current methods read the entry under the cursor. A walk ends when GetID returns 0, which
 * happens at the end of the list, on a malformed line, or when a record number does not parse.
 * AddErrorLog merges another log with an offset added to its record numbers. Three switch tables
 * turn a type code into a column number.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

namespace excel2fmt
{
	public class FmtErrorLog
	{
		//========================================================================
		//エラードキュメントデータ用定数
		//
		private const int FCKERR_NODATA = 0x1001;
		/// <summary>
		/// These type codes are matched against the second field of each entry in the three column
		/// tables below.
		/// </summary>
		private const int FCKERR_SKIPPAGE = 0x1002;
		private const int FCKERR_PAGESORTING = 0x1003;
		private const int FCKERR_TOPPAGEID = 0x1004;
		private const int FCKERR_IGNOREPAGE = 0x1005;
		private const int FCKERR_EMPTY = 0x1006;
		private const int FCKERR_MAXRECSZ = 0x1007;
		private const int FCKERR_SEQISZERO = 0x1008;
		private const int FCKERR_SEQNOTZERO = 0x1009;
		private const int FCKERR_SEQDUP = 0x100A;
		private const int FCKERR_SEQSKIP = 0x100B;
		private const int FCKERR_INPATTRNONE = 0x100C;
		private const int FCKERR_INPATTRPRI = 0x100D;
		private const int FCKERR_FULLWIDTHLEN = 0x100E;
		private const int FCKERR_KUBUNRULE_1 = 0x100F;
		private const int FCKERR_KUBUNRULE_2 = 0x1010;
		private const int FCKERR_KUBUNRULE_3 = 0x1011;
		private const int FCKERR_KUBUNRULE_4 = 0x1012;
		private const int FCKERR_KUBUNRULE_5 = 0x1013;
		private const int FCKERR_KUBUNRULE_6 = 0x1014;
		private const int FCKERR_KUBUNRULE_7 = 0x1015;
		private const int FCKERR_KUBUNRULE_8 = 0x1016;
		private const int FCKERR_KUBUNRULE_9 = 0x1017;
		private const int FCKERR_KUBUNRULE_10 = 0x1018;
		private const int FCKERR_KUBUNRULE_11 = 0x1019;
		private const int FCKERR_NUMERICRULE_1 = 0X101A;
		private const int FCKERR_NUMERICRULE_2 = 0X101B;
		private const int FCKERR_NUMERICRULE_3 = 0X101C;
		private const int FCKERR_COMFIL_RULE_1 = 0X101D;
		private const int FCKERR_COMFIL_RULE_2 = 0X101E;
		private const int FCKERR_COMFIL_RULE_3 = 0X101F;
		private const int FCKERR_COMFIL_RULE_4 = 0X1020;
		private const int FCKERR_COMFIL_RULE_5 = 0X1021;
		private const int FCKERR_RECNO_RULE_1 = 0X1022;
		private const int FCKERR_RECNO_RULE_2 = 0X1023;
		private const int FCKERR_RECNO_RULE_3 = 0X1024;
		private const int FCKERR_RECNO_RULE_4 = 0X1025;
		private const int FCKERR_RECNO_RULE_5 = 0X1026;
		private const int FCKERR_FMTNAME_RULE_1 = 0X1029;
		private const int FCKERR_FMTNAME_RULE_2 = 0X102A;
		private const int FCKERR_ALLCOM = 0x102B;
		private const int FCKERR_RECNODUP = 0X102C;
		private const int FCKERR_VERIALLDUP = 0x102D;
		private const int FCKERR_RANGECHECK_1 = 0x102E;

        /// <summary>
        /// These small codes fall outside the 0x10xx range and also have their own cases in the
        /// column tables.
        /// </summary>
        private const int FCK_UPDATE_TONUMERIC = 0x10;
        private const int FCK_UPDATE_UNSIGNED = 0x20;
        private const int FCK_UPDATE_RANGETRIMZERO = 0x40;

		//========================================================================

		// エラーリスト
		// "レコード番号,エラータイプ,メッセージ" のフォーマットで登録していく
		ArrayList errorList;
		public string FMTPath = "";
		/// <summary>
		/// Set only after a log file has been read or written successfully; DeleteLog deletes only
		/// the file this path names.
		/// </summary>
		public string LogPath = "";

		// エラーリスト操作用カウンタ
		int listCount;

		// 初期化
		public FmtErrorLog(string pathFMT)
		{
			// The list is created before the null check, so a null path still gives an empty,
			// usable log.
			errorList = new ArrayList();

			if(pathFMT == null){
				return;
			}

			// The log path keeps the FMT file's folder and base name and swaps the extension, so
			// C:\a\form.fmt becomes C:\a\form.log.
			string pathLog = Path.Combine(Path.GetDirectoryName(pathFMT),Path.GetFileNameWithoutExtension(pathFMT)) + ".log";

			if(!File.Exists(pathLog)){
				return;
			}

			string stbuf;
			StreamReader sr = new StreamReader(pathLog, Encoding.GetEncoding("Shift_JIS"));
			while (( stbuf = sr.ReadLine ()) != null) {
				// Lines that start with '#' or '/' are skipped as comments.
				if(stbuf.StartsWith("#") || stbuf.StartsWith("/")){
					continue;
				}
				string[] parts = stbuf.Split(',');
				// Only lines that split into exactly three comma-separated fields are kept, so a
				// message that contains a comma is dropped on load.
				if(parts.Length == 3){
					errorList.Add(stbuf);
				}
			}
			sr.Close();
			LogPath = pathLog;
		}

		// エラーログを追加する関数
		public bool AddErrorLog(FmtErrorLog addLog, int baseRec)
		{
			// Walks addLog with addLog's own cursor and adds each record number plus baseRec;
			// record 3 with baseRec 100 is stored as "103,type,message". Returns true if at least
			// one entry was copied.
			bool ret = false;
			int id = addLog.GetID(0);
			// The copy stops at the first entry whose ID comes back 0, so entries after a
			// malformed line in addLog are not copied.
			while(id > 0){
				string stbuf = string.Format("{0},{1},{2}", id+baseRec, addLog.GetCurrentType(), addLog.GetCurrentMessage());
				errorList.Add(stbuf);
				id = addLog.GetNextID();
				ret = true;
			}
			return ret;
		}


		// エラーログを出力する関数
		public bool WriteLog(string pathFMT)
		{
			if(pathFMT == null){
				return false;
			}

			// The output path is built the same way as in the constructor, so a log loaded with
			// one FMT path is written back to the same file.
			string pathLog = Path.Combine(Path.GetDirectoryName(pathFMT),Path.GetFileNameWithoutExtension(pathFMT)) + ".log";
			try{
		    	// Passing false to StreamWriter overwrites any existing log instead of appending
		    	// to it.
		    	StreamWriter sw = new StreamWriter(pathLog, false, Encoding.GetEncoding("Shift_JIS"));
				// Uses this log's own cursor, so the loop moves listCount; it writes only the
				// entries before the first one whose ID is 0.
				for(int index = GetID(0); index > 0; index = GetNextID()){
					string stbuf = string.Format("{0},{1},{2}", index, GetCurrentType(), GetCurrentMessage());
					sw.WriteLine(stbuf);
				}
				sw.Close();
			}
			catch{
				return false;
			}
			LogPath = pathLog;
			return true;
		}

		// ファイル存在チェックとログファイル削除
		public bool DeleteLog()
		{
			// Returns false if nothing has been loaded or written yet, or if the file is already
			// gone.
			if(LogPath.Length > 0 && File.Exists(LogPath)){
				File.Delete(LogPath);
				return true;
			}
			return false;
		}


		// エラータイプを配置番号に変換する関数
		public int Get_N_ErrorColumn(int type)
		{
			// Maps an error type code to a column number; any code not listed, including 0 from a
			// failed GetType, gives column 1.
			switch(type){
				case FCKERR_NODATA:
				case FCKERR_SKIPPAGE:
				case FCKERR_PAGESORTING:
				case FCKERR_TOPPAGEID:
				case FCKERR_IGNOREPAGE:
				case FCKERR_EMPTY:
				case FCKERR_MAXRECSZ:
					return 1;
				case FCKERR_SEQISZERO:
				case FCKERR_SEQNOTZERO:
				case FCKERR_SEQDUP:
				case FCKERR_SEQSKIP:
					return 15;
				case FCKERR_INPATTRNONE:
				case FCKERR_INPATTRPRI:
					return 4;
				case FCKERR_FULLWIDTHLEN:
					return 2;
				case FCKERR_KUBUNRULE_1:
				case FCKERR_KUBUNRULE_2:
				case FCKERR_KUBUNRULE_3:
				case FCKERR_KUBUNRULE_4:
				case FCKERR_KUBUNRULE_5:
				case FCKERR_KUBUNRULE_6:
				case FCKERR_KUBUNRULE_7:
				case FCKERR_KUBUNRULE_8:
				case FCKERR_KUBUNRULE_9:
				case FCKERR_KUBUNRULE_10:
				case FCKERR_KUBUNRULE_11:
					return 14;
				case FCKERR_NUMERICRULE_1:
					return 2;
				case FCKERR_NUMERICRULE_2:
					return 9;
				case FCKERR_NUMERICRULE_3:
					return 7;
				case FCKERR_COMFIL_RULE_1:
					return 17;
				case FCKERR_COMFIL_RULE_2:
					return 19;
				case FCKERR_COMFIL_RULE_3:
					return 22;
				case FCKERR_COMFIL_RULE_4:
					return 8;
				case FCKERR_COMFIL_RULE_5:
				case FCKERR_RECNO_RULE_1:
					return 21;
				case FCKERR_RECNO_RULE_2:
					return 2;
				case FCKERR_RECNO_RULE_3:
					return 8;
				case FCKERR_RECNO_RULE_4:
					return 9;
				case FCKERR_RECNO_RULE_5:
					return 4;
				case FCKERR_FMTNAME_RULE_1:
					return 14;
				case FCKERR_FMTNAME_RULE_2:
					return 2;
				case FCKERR_ALLCOM:
				case FCKERR_RECNODUP:
					return 14;
				case FCKERR_VERIALLDUP:
					return 19;
				case FCKERR_RANGECHECK_1:
					return 22;
				case FCK_UPDATE_TONUMERIC:
					return 7;
				case FCK_UPDATE_UNSIGNED:
					return 8;
				case FCK_UPDATE_RANGETRIMZERO:
					return 22;
				default:
					return 1;
			}
		}
		/// <summary>
		/// Gives the same column as Get_N_ErrorColumn for every listed type.
		/// </summary>
		public int Get_T3_ErrorColumn(int type)
		{
			switch(type){
				case FCKERR_NODATA:
				case FCKERR_SKIPPAGE:
				case FCKERR_PAGESORTING:
				case FCKERR_TOPPAGEID:
				case FCKERR_IGNOREPAGE:
				case FCKERR_EMPTY:
				case FCKERR_MAXRECSZ:
					return 1;
				case FCKERR_SEQISZERO:
				case FCKERR_SEQNOTZERO:
				case FCKERR_SEQDUP:
				case FCKERR_SEQSKIP:
					return 15;
				case FCKERR_INPATTRNONE:
				case FCKERR_INPATTRPRI:
					return 4;
				case FCKERR_FULLWIDTHLEN:
					return 2;
				case FCKERR_KUBUNRULE_1:
				case FCKERR_KUBUNRULE_2:
				case FCKERR_KUBUNRULE_3:
				case FCKERR_KUBUNRULE_4:
				case FCKERR_KUBUNRULE_5:
				case FCKERR_KUBUNRULE_6:
				case FCKERR_KUBUNRULE_7:
				case FCKERR_KUBUNRULE_8:
				case FCKERR_KUBUNRULE_9:
				case FCKERR_KUBUNRULE_10:
				case FCKERR_KUBUNRULE_11:
					return 14;
				case FCKERR_NUMERICRULE_1:
					return 2;
				case FCKERR_NUMERICRULE_2:
					return 9;
				case FCKERR_NUMERICRULE_3:
					return 7;
				case FCKERR_COMFIL_RULE_1:
					return 17;
				case FCKERR_COMFIL_RULE_2:
					return 19;
				case FCKERR_COMFIL_RULE_3:
					return 22;
				case FCKERR_COMFIL_RULE_4:
					return 8;
				case FCKERR_COMFIL_RULE_5:
				case FCKERR_RECNO_RULE_1:
					return 21;
				case FCKERR_RECNO_RULE_2:
					return 2;
				case FCKERR_RECNO_RULE_3:
					return 8;
				case FCKERR_RECNO_RULE_4:
					return 9;
				case FCKERR_RECNO_RULE_5:
					return 4;
				case FCKERR_FMTNAME_RULE_1:
					return 14;
				case FCKERR_FMTNAME_RULE_2:
					return 2;
				case FCKERR_ALLCOM:
				case FCKERR_RECNODUP:
					return 14;
				case FCKERR_VERIALLDUP:
					return 19;
				case FCKERR_RANGECHECK_1:
					return 22;
				case FCK_UPDATE_TONUMERIC:
					return 7;
				case FCK_UPDATE_UNSIGNED:
					return 8;
				case FCK_UPDATE_RANGETRIMZERO:
					return 22;
				default:
					return 1;
			}
		}
		public int Get_T4_ErrorColumn(int type)
		{
			// This table differs from Get_N_ErrorColumn only for the skip-page, page-sorting,
			// top-page-ID and ignore-page types, which give 23 here.
			switch(type){
				case FCKERR_NODATA:
					return 1;
				case FCKERR_SKIPPAGE:
				case FCKERR_PAGESORTING:
				case FCKERR_TOPPAGEID:
				case FCKERR_IGNOREPAGE:
					return 23;
				case FCKERR_EMPTY:
				case FCKERR_MAXRECSZ:
					return 1;
				case FCKERR_SEQISZERO:
				case FCKERR_SEQNOTZERO:
				case FCKERR_SEQDUP:
				case FCKERR_SEQSKIP:
					return 15;
				case FCKERR_INPATTRNONE:
				case FCKERR_INPATTRPRI:
					return 4;
				case FCKERR_FULLWIDTHLEN:
					return 2;
				case FCKERR_KUBUNRULE_1:
				case FCKERR_KUBUNRULE_2:
				case FCKERR_KUBUNRULE_3:
				case FCKERR_KUBUNRULE_4:
				case FCKERR_KUBUNRULE_5:
				case FCKERR_KUBUNRULE_6:
				case FCKERR_KUBUNRULE_7:
				case FCKERR_KUBUNRULE_8:
				case FCKERR_KUBUNRULE_9:
				case FCKERR_KUBUNRULE_10:
				case FCKERR_KUBUNRULE_11:
					return 14;
				case FCKERR_NUMERICRULE_1:
					return 2;
				case FCKERR_NUMERICRULE_2:
					return 9;
				case FCKERR_NUMERICRULE_3:
					return 7;
				case FCKERR_COMFIL_RULE_1:
					return 17;
				case FCKERR_COMFIL_RULE_2:
					return 19;
				case FCKERR_COMFIL_RULE_3:
					return 22;
				case FCKERR_COMFIL_RULE_4:
					return 8;
				case FCKERR_COMFIL_RULE_5:
				case FCKERR_RECNO_RULE_1:
					return 21;
				case FCKERR_RECNO_RULE_2:
					return 2;
				case FCKERR_RECNO_RULE_3:
					return 8;
				case FCKERR_RECNO_RULE_4:
					return 9;
				case FCKERR_RECNO_RULE_5:
					return 4;
				case FCKERR_FMTNAME_RULE_1:
					return 14;
				case FCKERR_FMTNAME_RULE_2:
					return 2;
				case FCKERR_ALLCOM:
				case FCKERR_RECNODUP:
					return 14;
				case FCKERR_VERIALLDUP:
					return 19;
				case FCKERR_RANGECHECK_1:
					return 22;
				case FCK_UPDATE_TONUMERIC:
					return 7;
				case FCK_UPDATE_UNSIGNED:
					return 8;
				case FCK_UPDATE_RANGETRIMZERO:
					return 22;
				default:
					return 1;
			}
		}



		// エラーリストの取得
		public string GetLog(int index)
		{
			// An index at or past the end of the list returns null, and the parsing methods read
			// that as the end.
			if(errorList != null && index < errorList.Count){
				return errorList[index] as string;
			}
			return null;
		}
		public string GetNextLog()
		{
			// Moves the shared cursor forward before reading, which is the same cursor the ID walk
			// uses.
			return GetLog(++listCount);
		}

		// エラーリストの取得(レコード番号取得)
		public int GetID(int index)
		{
			// The cursor is set before any check, so the Current methods read this index even when
			// 0 is returned.
			listCount = index;
			string stbuf=GetLog(index);
			if(stbuf == null){
				return 0;
			}
			string[] parts = stbuf.Split(',');
			if(parts.Length < 3){
				return 0;
			}
			int num=0;
			// A record number that does not parse gives 0, the same result as the end of the list,
			// so it ends any loop driven by GetID.
			if(!int.TryParse(parts[0],out num)){
				return 0;
			}
			return num;
		}

		// エラーリストの取得(エラータイプ取得)
		public int GetType(int index)
		{
			// Does not move the cursor; a missing or malformed entry gives 0, which the column
			// tables map to 1.
			string stbuf=GetLog(index);
			if(stbuf == null){
				return 0;
			}
			string[] parts = stbuf.Split(',');
			if(parts.Length < 3){
				return 0;
			}
			Int32 num=0;
			if(!Int32.TryParse(parts[1],out num)){
				return 0;
			}
			return num;
		}

		// エラーリストの取得(メッセージ取得)
		public string GetMessage(int index)
		{
			string stbuf=GetLog(index);
			if(stbuf == null){
				return null;
			}
			string[] parts = stbuf.Split(',');
			if(parts.Length < 3){
				return null;
			}
			// Only the third field is returned; the constructor keeps only three-field lines, so
			// the full message is that field.
			return parts[2];
		}


		//エラーリストの取得(次のレコード番号取得)
		public int GetNextID()
		{
			// Moves forward by one entry and re-parses it; a return of 0 tells callers to stop.
			return GetID(++listCount);
		}

		//エラーリストの取得(現レコードのエラータイプ取得)
		public int GetCurrentType()
		{
			return GetType(listCount);
		}

		//エラーリストの取得(現レコードの配置位置取得)
		public int Get_N_CurrentErrorColumn()
		{
			// Reads the type under the cursor without moving it and looks it up in the N table.
			int type=GetType(listCount);
			return Get_N_ErrorColumn(type);
		}

		public int Get_T3_CurrentErrorColumn()
		{
			int type=GetType(listCount);
			return Get_T3_ErrorColumn(type);
		}


		public int Get_T4_CurrentErrorColumn()
		{
			int type=GetType(listCount);
			return Get_T4_ErrorColumn(type);
		}


		//エラーリストの取得(現レコードのメッセージ取得)
		public string GetCurrentMessage()
		{
			return GetMessage(listCount);
		}
	}
}
