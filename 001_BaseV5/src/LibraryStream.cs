/*
 * Reads and writes fixed-size binary records through a FileStream and maps them onto two file
 * layouts: a dictionary made of a header, an index table and item bytes, and a work-management
 * header with detail records. LibraryStream holds one record buffer and a cursor into it. Each
 * record class calls LoadBytes or AllocBytes with its size, reads or writes its fields in file
 * order with the Get or Set calls, and on the write side FlushBytes sends the buffer to the file.
 * RensoManage reads a 128-byte header and a fixed table of 6-byte entries, then fetches each
 * entry's bytes at an offset counted from the end of that table. SagyoKanri picks one of two
 * detail layouts by the header's OCRFlag, and the WriteXML methods write one tag line per field,
 * with byte fields decoded as SJIS.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;   // Regex
using System.Globalization;             // CultureInfo

namespace BaseV5
{
	/// <summary>
	/// Wraps a FileStream with a single record buffer. Every Get and Set works at _recIndex and
	/// advances it by the field's width, so the order of calls must match the record layout byte
	/// for byte.
	/// </summary>
	public class LibraryStream
	{
		private	FileStream	_reader;
		/// <summary>
		/// True when the file stores multi-byte numbers little-endian. GetShort and GetInteger
		/// compare it with the host byte order to decide whether to reverse bytes.
		/// </summary>
		private bool	_isLittleEndian;
		private	int		_recSize;
		private	byte[]	_record;
		private	short	_recType;
		/// <summary>
		/// Cursor into _record shared by every Get and Set. LoadBytes, AllocBytes and FlushBytes
		/// reset it to 0.
		/// </summary>
		private int		_recIndex;
		public LibraryStream( FileStream rd, bool fileLittleEndian )
		{ 
			_reader			= rd;
			_recSize		= 0;
			_isLittleEndian	= fileLittleEndian;
		}
		/// <summary>
		/// A file opened with this constructor is read as little-endian.
		/// </summary>
		public LibraryStream( FileStream rd ) : this( rd, true ) {}

		public short RecordTypeID { get { return _recType; } }
		public bool LoadBytes( int bytes )
		{
			// The buffer always holds exactly one record. Reads afterwards index into it from
			// offset 0, and reading past bytes throws from the array access. A short read
			// (end of file) throws.
			_recSize = bytes;
			_record  = new byte[_recSize];
			int read = _reader.Read( _record, 0, _recSize );
			_recIndex = 0;
			_recType  = -1;
			if (_record == null)		{ throw new System.ArgumentException( "バイト読み込みエラー", "読み込み" ); }
			if (read != _recSize)	{ throw new System.ArgumentException( "バイト読み込みエラー", "読み込み" ); }
			return true;
		}

		public short GetShort()
		{
			short r;
			// When file and host byte order differ, the two bytes are swapped into a temporary
			// array. For example, bytes 01 02 from a little-endian file read on a big-endian host
			// become 02 01, which gives 0x0201 = 513 as the file meant.
			if( _isLittleEndian != BitConverter.IsLittleEndian )
			{
				r = BitConverter.ToInt16( new byte[]{ _record[_recIndex+1], _record[_recIndex] }, 0 );
			}
			else
			{
				r = BitConverter.ToInt16( _record, _recIndex );
			}
			_recIndex+=2;
			return r;
		}
		public int GetInteger()
		{
			int r;
			if( _isLittleEndian != BitConverter.IsLittleEndian )
			{
				// Uses the same swap for four bytes, fully reversed, so bytes 01 00 00 00 from a
				// little-endian file still read as 1 on a big-endian host.
				r = BitConverter.ToInt32( new byte[]{ _record[_recIndex+3], _record[_recIndex+2], _record[_recIndex+1], _record[_recIndex] }, 0 );
			}
			else
			{
				r = BitConverter.ToInt32( _record, _recIndex );
			}
			_recIndex+=4;
			return r;
		}

  		public uint GetUint()
  		{
			// Reinterprets the 32 bits without a range check, so stored bytes FF FF FF FF read as
			// 4294967295 rather than -1.
			uint r = (uint)GetInteger();
			return r;
  		}

		public byte GetByte()
		{
			byte r = _record[_recIndex];
			_recIndex++;
			return r;
		}

		public byte[] GetBytes( int byteCount )
		{
			byte[] r = new byte[byteCount];
			// Returns a new array, so later loads into the buffer don't change what the caller
			// holds. A copy that runs past the end of the loaded record throws ArgumentException
			// from BlockCopy.
			System.Buffer.BlockCopy( _record, _recIndex, r, 0, byteCount );
    		_recIndex += r.Length;
			return r;
		}
		public string GetString()
		{
			// Length prefix is a byte count, not a char count. The decoded UTF-8 text can be
			// shorter than size, so only the decoded chars are taken.
			short size = GetShort();
			if( size==0 ) { return ""; }
			// UTF-8 decoding yields at most one char per byte, so a char array of the byte count
			// is always large enough.
			char[] w = new char[size];
			int n = System.Text.Encoding.UTF8.GetDecoder().GetChars( _record, _recIndex, size, w, 0 );
			System.Text.StringBuilder buf = new System.Text.StringBuilder(size);
			buf.Append( w, 0, n );
			// The cursor moves by the byte count from the prefix, not by n, so the next field
			// starts right after the encoded bytes.
			_recIndex += size;
			return buf.ToString();
		}
		// 終端記号の位置まで変換する
		public static string BytesToString( byte[] bytes )
		{
			// When the decoder yields fewer chars than bytes, as with two-byte SJIS characters,
			// the unused slots of w stay U+0000. The loop below therefore stops there as well as
			// at a real zero byte.
			char[] w = new char[bytes.Length];
			System.Text.Encoding.GetEncoding("x-sjis").GetDecoder().GetChars( bytes,  0, bytes.Length, w, 0 );
			System.Text.StringBuilder buf = new System.Text.StringBuilder(w.Length);
			for( int i=0; i<w.Length; i ++ )
			{
				if( w[i] == 0 ) { break; }
				buf.Append( w[i] );
			}
			return buf.ToString();
		}
		// 終端記号の位置まで変換する
		public static string SJISBytesToString( byte[] bytes )
		{
			// Works like BytesToString but looks the encoding up under the name Shift_JIS. Zero
			// padding written by SetBytes is cut off at the first U+0000.
			char[] w = new char[bytes.Length];
			System.Text.Encoding.GetEncoding("Shift_JIS").GetDecoder().GetChars( bytes,  0, bytes.Length, w, 0 );
			System.Text.StringBuilder buf = new System.Text.StringBuilder(w.Length);
			for( int i=0; i<w.Length; i ++ )
			{
				if( w[i] == 0 ) { break; }
				buf.Append( w[i] );
			}
			return buf.ToString();
		}

		// 日付データのベース
		private static DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0);
		// 日付データの変換
		public static DateTime ToDateTime( uint value ) { return (origin + new TimeSpan((long)value * 10000000)); }

		// 他の構造内へのファイルポインタ（4 バイト）を読み飛ばす
		public void SkipPointer() { _recIndex += 4; }
		// ファイルの位置を移動する
		public long Seek( long address ) 		     { return _reader.Seek( address, SeekOrigin.Begin ); }
		// ファイルの現在のポジションを得る
		public long Position { get { return _reader.Position; } }

		/// <summary>
		/// Closes the underlying FileStream and leaves the buffer as it is. No read, write or Seek
		/// works on this instance afterwards.
		/// </summary>
		public bool Close()
		{
			_reader.Close();
			return true;
		}

		// 新規にデータを保存する用に指定したバイト分バッファを確保
  		public bool AllocBytes( int bytes ) 
  		{ 
			_recSize  = bytes;
			// A new byte array is zero-filled, so any bytes that the following Set calls don't
			// reach are written as zeros by FlushBytes.
			_record   = new byte[_recSize];
			_recIndex = 0;
			_recType  = -1;
			return true;
  		}

		// 各データの保存時の書き込み
		// バッファへのデータ書き込み
		public bool SetInteger( int originalInteger )
		{
			// Each Set writes at _recIndex and advances it. Writing past the size given to
			// AllocBytes throws from Array.Copy, so the field widths must add up to no more than
			// the record size.
			Array.Copy( BitConverter.GetBytes(originalInteger), 0, _record, _recIndex, 4 );
			_recIndex+=4;
			return true;
		}
		public bool SetInteger( uint originalInteger )
		{
			// The uint overload keeps all 32 bits, so 4294967295 is stored as FF FF FF FF.
			Array.Copy( BitConverter.GetBytes(originalInteger), 0, _record, _recIndex, 4 );
			_recIndex+=4;
			return true;
		}
		// バッファへのデータ書き込み
		public bool SetShort( short originalShort )
		{
			Array.Copy( BitConverter.GetBytes(originalShort), 0, _record, _recIndex, 2 );
			_recIndex+=2;
			return true;
		}
		// 1バイトのデータ(0x00～0xff)をバッファへ書き込む
		public bool SetByte( byte originalByte )
		{
			Array.Copy( BitConverter.GetBytes((short)originalByte), 0, _record, _recIndex, 1 );
			_recIndex++;
			return true;
		}

		// 固定長のバイト配列をバッファへ書き込む
		public bool SetBytes( byte[] originalBytes  )
		{
			// Writes the whole array, so the array's length sets how many bytes the field takes.
			// An array of a different length than the layout expects shifts every field after it.
			return SetBytes( originalBytes, originalBytes.Length );
		}
		// 固定長のバイト配列をバッファへ書き込む
		public bool SetBytes( byte[] originalBytes, int len  )
		{
			byte[] w = new Byte[len];
			if (originalBytes == null) { throw new System.ArgumentException( "バイト配列がない", "バイト保存" ); }
			// If the lengths match, the bytes are copied directly. Otherwise they go through w,
			// which truncates or zero-pads to len: a 5-byte array with len 9 gives the 5 bytes
			// plus 4 zeros, and a 12-byte array with len 9 keeps only its first 9 bytes.
			if( originalBytes.Length == len ) {
				Array.Copy( originalBytes, 0, _record, _recIndex, len );
			}
			else
			{
				Array.Copy( originalBytes, 0, w, 0, Math.Min( originalBytes.Length, len ) );
				if( originalBytes.Length < len )
				{ 
					for( int i = originalBytes.Length ; i < len ; ++i ) { w[i] = 0; }	// 余った部分を空に
				}
				Array.Copy( w, 0, _record, _recIndex, len );
			}
			_recIndex += len;
			return true;
		}

		// バッファの内容をファイルに書き出す/
  		public bool FlushBytes()
  		{ 
			// Writes the whole buffer at the current file position, however far _recIndex got, so
			// a record always takes exactly the size passed to AllocBytes.
			_reader.Write( _record, 0, _record.Length );
			_recSize  = 0;
			_recIndex = 0;
			_recType  = -1;
			// With the buffer dropped, any Set call made before the next AllocBytes throws.
			_record   = null;
			return true;
  		}
	}
	#region #### 連想辞書ヘッダクラス

	// 連想辞書のヘッダ部分のデータ構造
	public class RensoDicHdr
	{
		/// <summary>
		/// Byte length of the header record: 30 comment bytes, four 4-byte integers and 82 filler
		/// bytes add up to 128. RensoManage also uses this value as the file offset of the item
		/// table.
		/// </summary>
		public static int	data_size = 128;

		public byte[] comment;			//  辞書（コメント）
		public int create_date;			//  辞書作成日
		public int update_date;			//  辞書更新日
		public int	count;				//  データの数
		public int	size;				//  データのサイズ
		public byte[] dummy;			//  辞書（ダミー）

		public RensoDicHdr() {}

		public bool Read( LibraryStream r )
		{
			// Fields are read in file order from the 128-byte buffer. Like the other Read and
			// Write methods here, it always returns false, so the result carries no status.
			r.LoadBytes( data_size );
			comment		= r.GetBytes(30);
			create_date	= r.GetInteger();
			update_date	= r.GetInteger();
			count		= r.GetInteger();
			size		= r.GetInteger();
			dummy		= r.GetBytes(82);
			return false;
		}

		public bool Write( LibraryStream w )
		{
			w.AllocBytes( data_size );
			// comment must hold exactly 30 bytes and dummy exactly 82, because SetBytes writes
			// each array at its full length. A longer array overflows the 128-byte buffer and
			// throws, and a shorter one shifts the integers that follow.
			w.SetBytes(comment);
			w.SetInteger(create_date);
			w.SetInteger(update_date);
			w.SetInteger(count);
			w.SetInteger(size);
			w.SetBytes(dummy);
			w.FlushBytes();
			return false;
		}
	}
	#endregion

	#region #### 連想辞書ＩＴＥＭ

	// 連想辞書 IT/EM部分のデータ構造
	public class RensoDicItem
	{
		/// <summary>
		/// Offset of this item's bytes, counted from the end of the item table. A value of -1 or
		/// less marks an item with no bytes, and RensoManage skips it on both read and write.
		/// </summary>
		public	int		seq;				//  データの格納番地
		/// <summary>
		/// Number of bytes ReadBytes loads into byteItem.
		/// </summary>
		public	byte	size;				//  データサイズ
		public	byte	len;				//  データ長（漢字数）
		public	byte[]	byteItem;			//  読み文字列
		
		public RensoDicItem() {}
	 
		public bool Read( LibraryStream r )
		{
			// Each index entry is 6 bytes: a 4-byte offset followed by two single bytes.
			r.LoadBytes(6);
			seq	   = r.GetInteger();
			size   = r.GetByte();
			len	   = r.GetByte();
			return false;
		}

		public bool ReadBytes( LibraryStream r )
		{
			// Depends on size having been set by Read and on the stream already sitting at the
			// item's data. A size of 0 gives an empty array.
			r.LoadBytes( size );
			byteItem = r.GetBytes(size);
			return false;
		}

		public bool Write( LibraryStream w )
		{
			w.AllocBytes(6);
			w.SetInteger( seq );
			w.SetByte( size );
			w.SetByte( len );
			w.FlushBytes();
			return false;
		}

		public bool WriteBytes( LibraryStream w )
		{
			// Writes byteItem at its own length, which can differ from size. RensoManage writes
			// these blocks back to back and works out the offsets from the file position.
			w.AllocBytes(byteItem.Length);
			w.SetBytes(byteItem);
			w.FlushBytes();
			return false;
		}
	}

	/// <summary>
	/// Typed wrapper over CollectionBase. The indexer casts each stored object, and an index out of
	/// range throws from the underlying list.
	/// </summary>
	public class RensoItemCol : System.Collections.CollectionBase 
	{
		public virtual void Add(RensoDicItem NewStr)
		{
			List.Add( NewStr );
		}
		public virtual RensoDicItem this[int Index]
		{
			get
			{
				return (RensoDicItem)List[Index];
			}
		}
	}

	#endregion

	#region #### 連想辞書（実効用）

	// 連想辞書として扱われるデータの構造
	public class RensoManage
	{
		/// <summary>
		/// Read and Write both process exactly this many entries, so the table spans 20736 × 6 =
		/// 124416 bytes after the 128-byte header.
		/// </summary>
		static int		item_max = 20736;

		public RensoDicHdr		hdr;
		public RensoItemCol		items;

		public RensoManage()
		{
			hdr   = new RensoDicHdr();
			items = new RensoItemCol();
		}

		public bool Read( LibraryStream r )
		{
			hdr.Read( r ); 
			// All entries are read back to back first, because the item bytes lie after the table
			// and their offsets are only known once it is loaded.
			for( int i = 0 ; i < item_max ; ++ i )
			{
				RensoDicItem item = new RensoDicItem();
				item.Read( r );
				items.Add( item );
			}
			// After the header and the table, the position is 128 + 124416 = 124544. Item offsets
			// count from here, so an item with seq 10 is read at byte 124554.
			long origin = r.Position;
			for( int i = 0 ; i < item_max ; ++ i )
			{
				if( items[i].seq > -1  )
				{
					r.Seek( items[i].seq + origin ); 
					items[i].ReadBytes( r ); 
				}
			}
			return false; 
		}

		public bool Write( LibraryStream w )
		{
            hdr.Write(w);
			// The items collection must already hold at least item_max entries, as it does after
			// Read, or the indexer throws.
			for( int i = 0 ; i < item_max ; ++ i )
			{
				items[i].Write( w );
			}
			bool isUpdate = false;
			// Data starts right after the table. Each item with seq > -1 is given a new seq equal
			// to its distance from this point, so items are packed in table order with no gaps,
			// whatever their old offsets were.
			long origin   = w.Position;
			for( int i = 0 ; i < item_max ; ++ i )
			{
				if( items[i].seq > -1  )
				{
					// For example, the first item written gets 0, and if its byteItem is 12 bytes
					// long, the next one gets 12.
					items[i].seq = (int)(w.Position) - (int)origin;
					isUpdate = true;
					items[i].WriteBytes( w ); 
				}
			}
			// The table was first written with the old offsets. If any offset was reassigned, the
			// writer returns to byte 128 and writes every entry again with the new values, which
			// leaves the file position at the end of the table rather than the end of the data.
			if( isUpdate )
			{
				// ファイルをシークして内部の情報を更新 
				w.Seek( RensoDicHdr.data_size );
				for( int i = 0 ; i < item_max ; ++ i )		{ items[i].Write( w ); }
			}

			return false;
		}
	}
	#endregion

	#region #### 作業管理ファイルクラス

	// 作業管理ファイル
	public class SagyoKanri
	{
		public SagyoKanriHeader			header;
		public UseOCRSagyoShousaiData	OCRData;
		public SagyoShousaiData			Data;
		public USEOCRCollection         UseOCRCol;
		public NotUSEOCRCollection      NotUseOCRCol;
		public SagyoKanri() 
		{
			header  = new SagyoKanriHeader();
			OCRData = new UseOCRSagyoShousaiData();
			Data    = new SagyoShousaiData();
			UseOCRCol   = new USEOCRCollection();        
            NotUseOCRCol = new NotUSEOCRCollection(); 
        }

		public bool Read( LibraryStream r )
		{
			// header is not read here, so the caller must fill it first, because OCRFlag decides
			// which detail layout follows. Any value other than 1 selects the non-OCR record.
			if( header.OCRFlag == 1 ) 
			{
				// A new object is created on each call, so every Read appends a distinct record to
				// its collection, and OCRData or Data refers to the latest one.
				OCRData = new UseOCRSagyoShousaiData();
				OCRData.Read( r );
				UseOCRCol.Add(OCRData);
			}
			else                      
			{ 
				Data = new SagyoShousaiData();
				Data.Read(    r ); 
				NotUseOCRCol.Add(Data);
			}
			return false;
		}

		public bool Write( LibraryStream w )
		{
			// Writes only the record in OCRData or Data, not the contents of either collection.
			if( header.OCRFlag == 1 ) { OCRData.Write( w ); }
			else                      { Data.Write(    w ); }
			return false;
		}

		public bool WriteXML( StreamWriter w )
		{
			// Emits only the detail record; the header has its own WriteXML.
			if( header.OCRFlag == 1 ) { OCRData.WriteXML( w ); }
			else                      { Data.WriteXML(    w ); }
			return false;
		}
	}

	public class SagyoKanriHeader
	{
		public	short	KanriData_Size;		//	ヘッダサイズ（共通ファイル）
		public	byte[]	Sp1FolderName;		//	作業フォルダ名
		public	byte[]	ImageFolderName;	//	画像パス名
		public	byte[]	OutputFileName;		//	結果ファイル名
		public	int		FormatCount;		//	フォームの枚数
		public	int		ImageCount;			//	画像の枚数
		public	int		DivisionCount;		//	分割数（作業１分割中に何レコード）
		public	int		DefaultInputCount;	//	デフォルト入力回数
		public	int		SiteiInputCount;	//	入力回数の指定枚数
		public	int		ImageInputCount;	//	画像の回転数
		public	int		SiteiImageCount;	//	回転角度の指定枚数
		public	int		DefaultVeriCount;	//	デフォルトベリ回数
		public	int		SiteiVeriCount;		//	ベリ回数の指定枚数
		public	int		VeriImageCount;		//	ベリファイ画像の回転数
		public	int		SiteiVeriImageCount;//	ベリファイ回転角度の指定枚数
		public	int		Nouki;				//	分割作業予定(最終日)
		public	byte	ViewerPosition;		//	ビューアの位置（上or下）
		public	byte	FontSize;			//	入力フォーム　フォントサイズ
		public	short	LineCount;			//	入力フォーム　縦行数
		public	short	CalamuCount;		//	入力フォーム　横行数
		public	byte	ImageKirikae;		//	画像切り替え間隔
		public	byte	TestFlag;			//	作業区分
		public	short	ImageInterval;		//	圧縮データ設定値
		public	byte	OutputFlag;			//	入力時ベリファイ作業出力区分
		public	byte	GamenSizeFlag;		//	入力時ベリファイ作業画面サイズ区分
		public	byte	NidoVeriFlag;		//	２度
		public	byte	OCRFlag;			//	OCR結果使用区分
		public	short	YousoSize;			//	OCR結果要素バッファサイズ
		public	short[]	Yobi;				//	予備

		public SagyoKanriHeader()
		{
			// 866 is the record length: path fields of 256, 256 and 260 bytes (772), twelve
			// integers (48), eight single bytes (8), four shorts (8) and the 15 reserved shorts
			// (30) add up to 866.
			KanriData_Size   = 866;
			// These array lengths set how many bytes Read takes for each field and how many Write
			// emits, so any replacement array must keep the same size.
			Sp1FolderName    = new byte[256];
			ImageFolderName  = new byte[256];
			OutputFileName   = new byte[260];
			Yobi             = new short[15];
		}
	
		public bool Read( LibraryStream r )
		{
			// KanriData_Size is not stored in the record itself; it only sets the buffer length.
			r.LoadBytes( KanriData_Size );
			Sp1FolderName	     = r.GetBytes( Sp1FolderName.Length );
			ImageFolderName	     = r.GetBytes( ImageFolderName.Length );
			OutputFileName	     = r.GetBytes( OutputFileName.Length );
			FormatCount	         = r.GetInteger();
			ImageCount 	         = r.GetInteger();
			DivisionCount 	     = r.GetInteger();
			DefaultInputCount 	 = r.GetInteger();
			SiteiInputCount    	 = r.GetInteger();
			ImageInputCount    	 = r.GetInteger();
			SiteiImageCount    	 = r.GetInteger();
			DefaultVeriCount     = r.GetInteger();
			SiteiVeriCount       = r.GetInteger();
			VeriImageCount       = r.GetInteger();
			SiteiVeriImageCount  = r.GetInteger();
			Nouki                = r.GetInteger();
			ViewerPosition       = r.GetByte();
			FontSize 	         = r.GetByte();
			LineCount   	     = r.GetShort();
			CalamuCount   	     = r.GetShort();
			ImageKirikae         = r.GetByte();
			TestFlag             = r.GetByte();
			ImageInterval        = r.GetShort();
			OutputFlag           = r.GetByte();
			GamenSizeFlag        = r.GetByte();
			NidoVeriFlag         = r.GetByte();
			// SagyoKanri checks this value to choose which detail layout to read or write.
			OCRFlag              = r.GetByte();
			YousoSize            = r.GetShort();
			for( int i = 0 ; i < Yobi.Length ; ++ i ) { Yobi[i] = r.GetShort(); }
			return false;
		}
  
		public bool Write( LibraryStream w )
		{
			w.AllocBytes( KanriData_Size );
			w.SetBytes(           Sp1FolderName 	   );
			w.SetBytes(           ImageFolderName 	   );
			w.SetBytes(           OutputFileName 	   );
			w.SetInteger(         FormatCount 	       );
			w.SetInteger(         ImageCount 	       );
			w.SetInteger(         DivisionCount 	   );
			w.SetInteger(         DefaultInputCount    );
			w.SetInteger(         SiteiInputCount 	   );
			w.SetInteger(         ImageInputCount 	   );
			w.SetInteger(         SiteiImageCount 	   );
			w.SetInteger(         DefaultVeriCount     );
			w.SetInteger(         SiteiVeriCount       );
			w.SetInteger(         VeriImageCount       );
			w.SetInteger(         SiteiVeriImageCount  );
			w.SetInteger(         Nouki                );
			w.SetByte(            ViewerPosition       );
			w.SetByte(            FontSize 	           );
			w.SetShort(           LineCount 	       );
			w.SetShort(           CalamuCount 	       );
			w.SetByte(            ImageKirikae         );
			w.SetByte(            TestFlag             );
			w.SetShort(           ImageInterval        );
			w.SetByte(            OutputFlag           );
			w.SetByte(            GamenSizeFlag        );
			w.SetByte(            NidoVeriFlag         );
			w.SetByte(            OCRFlag              );
			w.SetShort(           YousoSize            );
			for( int i = 0 ; i < Yobi.Length ; ++ i ) { w.SetShort( Yobi[i] ); }
			w.FlushBytes();
			return false;
		}

		public bool WriteXML( StreamWriter w )
		{
			// 基本初期画面内容定義
			w.WriteLine( "<Sp1FolderName>{0}</Sp1FolderName>"               , LibraryStream.BytesToString( Sp1FolderName   ) );	//	作業フォルダ名
			// Byte fields are decoded as SJIS up to the first zero byte. Numeric fields are
			// written as their formatted values.
			w.WriteLine( "<ImageFolderName>{0}</ImageFolderName>"           , LibraryStream.BytesToString( ImageFolderName ) );	//	画像パス名
			w.WriteLine( "<OutputFileName>{0}</OutputFileName>"             , LibraryStream.BytesToString( OutputFileName  ) );	//	結果ファイル名
			w.WriteLine( "<FormatCount>{0}</FormatCount>"                   , FormatCount 			);	//	フォームの枚数
			w.WriteLine( "<ImageCount>{0}</ImageCount>"                     , ImageCount 			);	//	画像の枚数
			w.WriteLine( "<DivisionCount>{0}</DivisionCount>"               , DivisionCount 		);	//	分割数（作業１分割中に何レコード）
			w.WriteLine( "<DefaultInputCount>{0}</DefaultInputCount>"       , DefaultInputCount 	);	//	デフォルト入力回数
			w.WriteLine( "<SiteiInputCount>{0}</SiteiInputCount>"           , SiteiInputCount 		);	//	入力回数の指定枚数
			w.WriteLine( "<ImageInputCount>{0}</ImageInputCount>"           , ImageInputCount 		);	//	画像の回転数
			w.WriteLine( "<SiteiImageCount>{0}</SiteiImageCount>"           , SiteiImageCount 		);	//	回転角度の指定枚数
			w.WriteLine( "<DefaultVeriCount>{0}</DefaultVeriCount>"         , DefaultVeriCount		);	//	デフォルトベリ回数
			w.WriteLine( "<SiteiVeriCount>{0}</SiteiVeriCount>"             , SiteiVeriCount		);	//	ベリ回数の指定枚数
			w.WriteLine( "<VeriImageCount>{0}</VeriImageCount>"             , VeriImageCount		);	//	ベリファイ画像の回転数
			w.WriteLine( "<SiteiVeriImageCount>{0}</SiteiVeriImageCount>"   , SiteiVeriImageCount	);	//	ベリファイ回転角度の指定枚数
			w.WriteLine( "<Nouki>{0}</Nouki>"                               , Nouki			 		);	//	分割作業予定(最終日)
			w.WriteLine( "<ViewerPosition>{0}</ViewerPosition>"             , ViewerPosition		);	//	ビューアの位置（上or下）
			w.WriteLine( "<FontSize>{0}</FontSize>"                         , FontSize 				);	//	入力フォーム　フォントサイズ
			w.WriteLine( "<LineCount>{0}</LineCount>"                       , LineCount 			);	//	入力フォーム　縦行数
			w.WriteLine( "<CalamuCount>{0}</CalamuCount>"                   , CalamuCount			);	//	入力フォーム　横行数
			w.WriteLine( "<ImageKirikae>{0}</ImageKirikae>"                 , ImageKirikae			);	//	画像切り替え間隔
			w.WriteLine( "<TestFlag>{0}</TestFlag>"                         , TestFlag				);	//	作業区分
			w.WriteLine( "<ImageInterval>{0}</ImageInterval>"               , ImageInterval			);	//	圧縮データ設定値
			w.WriteLine( "<OutputFlag>{0}</OutputFlag>"                     , OutputFlag			);	//	入力時ベリファイ作業出力区分
			w.WriteLine( "<GamenSizeFlag>{0}</GamenSizeFlag>"               , GamenSizeFlag			);	//	入力時ベリファイ作業画面サイズ区分
			w.WriteLine( "<NidoVeriFlag>{0}</NidoVeriFlag>"                 , NidoVeriFlag			);	//	２度
			w.WriteLine( "<OCRFlag>{0}</OCRFlag>"                           , OCRFlag				);	//	OCR結果使用区分
			w.WriteLine( "<YousoSize>{0}</YousoSize>"                       , YousoSize				);	//	OCR結果要素バッファサイズ
			// Each reserved short gets its own Yobi line, 15 of them with the default array.
			for( int i = 0 ; i < Yobi.Length ; ++ i ) 
				w.WriteLine( "<Yobi>{0}</Yobi>"                             , Yobi[i]              );	//	予備
			return false;
		}
	}

	public class USEOCRCollection : System.Collections.CollectionBase
	{
		public virtual void Add(UseOCRSagyoShousaiData NewStr)
		{
			List.Add(NewStr);
		}
		public virtual UseOCRSagyoShousaiData this[int Index]
		{
			get
			{
				return (UseOCRSagyoShousaiData)List[Index];
			}
		}
	}

	/// <summary>
	/// Holds the non-OCR detail records that SagyoKanri.Read appends, in the order they were read.
	/// </summary>
	public class NotUSEOCRCollection : System.Collections.CollectionBase
	{
		public virtual void Add(SagyoShousaiData data)
		{
			List.Add(data);
		}
		public virtual SagyoShousaiData this[int Index]
		{
			get
			{
				return (SagyoShousaiData)List[Index];
			}
		}
	}

	public class SagyoShousaiData
	{
		public	short	SagyoData_Size;	    //	作業データサイズ
		public	short	DataNumber;	        //	作業データ枚数
		public	short	DataKind;	        //	最新データの種類
		public	byte[]	FileName;	        //	最新ファイル
		public	int	    KanryoRecord;	    //	完了レコード数
		public	int	    InputRecord;	    //	入力中レコード数
		public	int	    ImgKanryou;	        //	最新画像（作業完了時）
		public	int	    ImgSitei;	        //	最新画像の確認
		public	short	Progress;	        //	進捗状況
		public	byte[]	Tantousya;	        //	担当者名
		public	short	Nouki_M;	        //	納期（月）
		public	short	Nouki_D;	        //	納期（日）
		public	int	    AccessTime;	        //	最終アクセス時間
		public	byte[]	Comment;	        //	コメント
		
		public	short	VeriDataKind;	    //	最新データの種類
		
		public	byte[]	VeriFileName;	    //	ベリ時最新ファイル
		public	int	    VeriKanryoRecord;	//	ベリ時完了レコード数
		public	int	    VeriInputRecord;	 //	ベリ時入力中レコード数
		public	int	    VeriImgKanryou;	    //	ベリ時画像（作業完了時）
		public	int	    VeriImgSitei;	    //	ベリ時画像の確認
		public	short	VeriProgress;	    //	ベリ時進捗状況
		
		public	byte[]	VeriTantousya;	    //	ベリ時担当者名
		
		public	short	VeriNouki_M;	    //	ベリ時納期（月）
		public	short	VeriNouki_D;	    //	ベリ時納期（日）
		public	int	    VeriAccessTime;	    //	ベリ時最終アクセス時間
		
		public	byte[]	VeriComment;	    //	ベリ時コメント

		public	byte[]	BatchFileName;	    //	フォーム：バッチファイル名

		public	short	Time;	            //	計測時間
		public	byte	State;	            //	作業状態
		public	byte	VeriFlag;	        //	ベリ出力データフラグ
		public  byte[]  Yobi;

		public SagyoShousaiData()
		{
			// 179 is the record length: byte fields of 9, 21, 13, 9, 21, 13 and 31 bytes (117),
			// ten integers (40), ten shorts (20) and two single bytes (2) add up to 179.
			SagyoData_Size = 179; 
			FileName       = new byte[9];
			Tantousya      = new byte[21];
			Comment        = new byte[13];
			VeriFileName   = new byte[9];
			VeriTantousya  = new byte[21];
			VeriComment    = new byte[13];
			BatchFileName  = new byte[31];
		}
		
		public bool Read( LibraryStream r )
		{
			// SagyoData_Size is not part of the record; the first two bytes are DataNumber.
			r.LoadBytes(SagyoData_Size);	
			DataNumber 	     = r.GetShort();
			DataKind 	     = r.GetShort();
			FileName  	     = r.GetBytes( FileName.Length );
			KanryoRecord     = r.GetInteger();
			InputRecord      = r.GetInteger();
			ImgKanryou       = r.GetInteger();
			ImgSitei         = r.GetInteger();
			Progress         = r.GetShort();
			Tantousya        = r.GetBytes( Tantousya.Length );
			Nouki_M          = r.GetShort();
			Nouki_D          = r.GetShort();
			AccessTime 	     = r.GetInteger();
			Comment          = r.GetBytes( Comment.Length );
			VeriDataKind     = r.GetShort();
			VeriFileName     = r.GetBytes( VeriFileName.Length );
			VeriKanryoRecord = r.GetInteger();
			VeriInputRecord  = r.GetInteger();
			VeriImgKanryou   = r.GetInteger();
			VeriImgSitei     = r.GetInteger();
			VeriProgress     = r.GetShort();
			VeriTantousya    = r.GetBytes( VeriTantousya.Length );
			VeriNouki_M      = r.GetShort();
			VeriNouki_D      = r.GetShort();
			VeriAccessTime 	 = r.GetInteger();
			VeriComment      = r.GetBytes( VeriComment.Length );
			BatchFileName    = r.GetBytes( BatchFileName.Length );
			Time 	         = r.GetShort();
			State 	         = r.GetByte();
			VeriFlag 	     = r.GetByte();
			return false;
		}
  
		public bool Write( LibraryStream w )
		{
			// Fields must be written in the same order and widths that Read uses. The byte arrays
			// keep their constructor lengths only if callers replace them with arrays of the same
			// size.
			w.AllocBytes(SagyoData_Size);
			w.SetShort( DataNumber        );
			w.SetShort( DataKind          );
			w.SetBytes( FileName          );
			w.SetInteger( KanryoRecord    );
			w.SetInteger( InputRecord     );
			w.SetInteger( ImgKanryou      );
			w.SetInteger( ImgSitei        );
			w.SetShort( Progress          );
			w.SetBytes( Tantousya         );
			w.SetShort( Nouki_M           );
			w.SetShort( Nouki_D           );
			w.SetInteger( AccessTime      );
			w.SetBytes( Comment           );
			w.SetShort( VeriDataKind      );
			w.SetBytes( VeriFileName      );
			w.SetInteger( VeriKanryoRecord);
			w.SetInteger( VeriInputRecord );
			w.SetInteger( VeriImgKanryou  );
			w.SetInteger( VeriImgSitei    );
			w.SetShort( VeriProgress      );
			w.SetBytes( VeriTantousya     );
			w.SetShort( VeriNouki_M       );
			w.SetShort( VeriNouki_D       );
			w.SetInteger( VeriAccessTime  );
			w.SetBytes( VeriComment       );
			w.SetBytes( BatchFileName     );
			w.SetShort( Time              );
			w.SetByte( State              );
			w.SetByte( VeriFlag           );
			w.FlushBytes();
			return false;
		}

		public bool WriteXML( StreamWriter w )
		{
			// The dashed line separates consecutive records when several are written to one
			// stream.
			w.WriteLine( "-----------------------------------------------------------"                      );
			w.WriteLine( "<DataNumber>{0}</DataNumber>"                      , DataNumber                    );  //	作業データ枚数				
			w.WriteLine( "<DataKind>{0}</DataKind>"                          , DataKind                      );  //	最新データの種類				
			w.WriteLine( "<FileName>{0}</FileName>"                          , LibraryStream.BytesToString( FileName      ) );  //	最新ファイル					
			w.WriteLine( "<KanryoRecord>{0}</KanryoRecord>"                  , KanryoRecord                  );  //	完了レコード数				
			w.WriteLine( "<InputRecord>{0}</InputRecord>"                    , InputRecord                   );  //	入力中レコード数				
			w.WriteLine( "<ImgKanryou>{0}</ImgKanryou>"                      , ImgKanryou                    );  //	最新画像（作業完了時）		
			w.WriteLine( "<ImgSitei>{0}</ImgSitei>"                          , ImgSitei                      );  //	最新画像の確認				
			w.WriteLine( "<Progress>{0}</Progress>"                          , Progress                      );  //	進捗状況						
			w.WriteLine( "<Tantousya>{0}</Tantousya>"                        , LibraryStream.BytesToString( Tantousya     ) );  //	担当者名						
			w.WriteLine( "<Nouki_M>{0}</Nouki_M>"                            , Nouki_M                       );  //	納期（月）					
			w.WriteLine( "<Nouki_D>{0}</Nouki_D>"                            , Nouki_D                       );  //	納期（日）					
			w.WriteLine( "<AccessTime>{0}</AccessTime>"                      , AccessTime                    );  //	最終アクセス時間				
			w.WriteLine( "<Comment>{0}</Comment>"                            , LibraryStream.BytesToString( Comment       ) );  //	コメント						
			w.WriteLine( "<VeriDataKind>{0}</VeriDataKind>"                  , VeriDataKind                  );  //	最新データの種類				
			w.WriteLine( "<VeriFileName>{0}</VeriFileName>"                  , LibraryStream.BytesToString( VeriFileName  ) );  //	ベリ時最新ファイル			
			w.WriteLine( "<VeriKanryoRecord>{0}</VeriKanryoRecord>"          , VeriKanryoRecord              );  //	ベリ時完了レコード数			
			w.WriteLine( "<VeriInputRecord>{0}</VeriInputRecord>"            , VeriInputRecord               );  //	ベリ時入力中レコード数			
			w.WriteLine( "<VeriImgKanryou>{0}</VeriImgKanryou>"              , VeriImgKanryou                );  //	ベリ時画像（作業完了時）		
			w.WriteLine( "<VeriImgSitei>{0}</VeriImgSitei>"                  , VeriImgSitei                  );  //	ベリ時画像の確認				
			w.WriteLine( "<VeriProgress>{0}</VeriProgress>"                  , VeriProgress                  );  //	ベリ時進捗状況				
			w.WriteLine( "<VeriTantousya>{0}</VeriTantousya>"                , LibraryStream.BytesToString( VeriTantousya ) );  //	ベリ時担当者名				
			w.WriteLine( "<VeriNouki_M>{0}</VeriNouki_M>"                    , VeriNouki_M                   );  //	ベリ時納期（月）				
			w.WriteLine( "<VeriNouki_D>{0}</VeriNouki_D>"                    , VeriNouki_D                   );  //	ベリ時納期（日）				
			w.WriteLine( "<VeriAccessTime>{0}</VeriAccessTime>"              , VeriAccessTime                );  //	ベリ時最終アクセス時間		
			w.WriteLine( "<VeriComment>{0}</VeriComment>"                    , LibraryStream.BytesToString( VeriComment   ) );  //	ベリ時コメント				
			w.WriteLine( "<BatchFileName>{0}</BatchFileName>"                , LibraryStream.BytesToString( BatchFileName ) );  //	フォーム：バッチファイル名	
			w.WriteLine( "<Time>{0}</Time>"                                  , Time                          );  //	計測時間						
			w.WriteLine( "<State>{0}</State>"                                , State                         );  //	作業状態						
			w.WriteLine( "<VeriFlag>{0}</VeriFlag>"                          , VeriFlag                      );  //	ベリ出力データフラグ			
			return false;
		}
	}
	#endregion
}
