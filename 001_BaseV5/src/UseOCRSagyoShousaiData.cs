/*
 * Holds one 256-byte record of counters, fixed-length byte-array text fields and flags, and
 * serializes it through LibraryStream. The constructor sets the record width and sizes each byte
 * array. Read and Write use those array lengths and visit the fields in the same order, so the two
 * methods must change together. WriteXML writes the same fields, in the same order, as tagged text
 * lines to a StreamWriter.
 */
using System;
using System.IO;
using System.Text;

namespace BaseV5
{
	public class UseOCRSagyoShousaiData
	{
		public UseOCRSagyoShousaiData()
		{
			// This is the record width used by Read and Write, but it is not itself one of the
			// serialized fields. The fields below cover 185 bytes
			// (2+2+9+16+2+21+2+2+4+13+2+9+16+2+21+2+2+4+13+31+2+1+1+6), so 71 of the 256 bytes are
			// neither read nor set by these methods.
			this.SagyoData_Size = 256;
			// The array lengths set here are the byte counts Read requests and Write emits for
			// each text field.
			this.FileName = new byte[9];			
			this.Tantousya = new byte[21];
			this.Comment = new byte[13];
			this.VeriFileName = new byte[9];			
			this.VeriTantousya = new byte[21];
			this.VeriComment = new byte[13];
			this.BatchFileName = new byte[31];
			this.Yobi = new byte[6];
		}
		
		#region メンバ変数宣言
		/// <summary>
		/// Public and mutable: changing it changes how many bytes Read loads and Write allocates,
		/// while the fields themselves still span 185 bytes.
		/// </summary>
		public short SagyoData_Size;
		public short DataNumber;
		public short DataKind;
		public Byte[] FileName;				//　byte[9] 20141126 byte
		public int KanryoRecord;
		public int InputRecord;
		public int ImgKanryou;
		public int ImgSitei;
		public short Progress;
		public Byte[] Tantousya;			//byte[21] 20141126 byte
		public short Nouki_M;
		public short Nouki_D;
		public int AccessTime;
		public Byte[] Comment;              //byte[13] 20141126 byte
		public short VeriDataKind;
		public Byte[] VeriFileName;			// byte[9] 20141126byte
		public int VeriKanryoRecord;
		public int VeriInputRecord;
		public int VeriImgKanryou;
		public int VeriImgSitei;
		public short VeriProgress;
		public Byte[] VeriTantousya;		// byte[21] 20141126byte
		public short VeriNouki_M;
		public short VeriNouki_D;
		public int VeriAccessTime;
		public Byte[] VeriComment;			// byte[13] 20141126byte
		public Byte[] BatchFileName;		// byte[31] 20141126byte
		public  short Time;
		public  Byte State;					// byte 20141126byte
		public  Byte VeriFlag;				// byte 20141126byte
		public  Byte[] Yobi;					// byte[6] 20141126byte
		#endregion

		/// <summary>
		/// Loads SagyoData_Size bytes, then takes each field in declaration order. Byte-array
		/// fields are replaced by fresh arrays requested at their current lengths, so the
		/// constructor sizes persist across reads. Returns false on every path.
		/// </summary>
		public bool Read(LibraryStream r)
		{

			// ストリームから1レコード分読み込む
			r.LoadBytes(this.SagyoData_Size);


			// 各メンバ値を読み込む
			this.DataNumber = r.GetShort();
			this.DataKind = r.GetShort();
			this.FileName = r.GetBytes(this.FileName.Length);
			this.KanryoRecord = r.GetInteger();
			this.InputRecord = r.GetInteger();
			this.ImgKanryou = r.GetInteger();
			this.ImgSitei = r.GetInteger();
			this.Progress = r.GetShort();
			this.Tantousya = r.GetBytes(this.Tantousya.Length);
			this.Nouki_M = r.GetShort();
			this.Nouki_D = r.GetShort();
			this.AccessTime = r.GetInteger();
			this.Comment = r.GetBytes(this.Comment.Length);
			this.VeriDataKind =　r.GetShort();
			this.VeriFileName = r.GetBytes(this.VeriFileName.Length);
			this.VeriKanryoRecord = r.GetInteger();
			this.VeriInputRecord = r.GetInteger();
			this.VeriImgKanryou = r.GetInteger();
			this.VeriImgSitei = r.GetInteger();
			this.VeriProgress = r.GetShort();
			this.VeriTantousya = r.GetBytes(this.VeriTantousya.Length);
			this.VeriNouki_M = r.GetShort();
			this.VeriNouki_D = r.GetShort();
			this.VeriAccessTime = r.GetInteger();
			this.VeriComment = r.GetBytes(this.VeriComment.Length);
			this.BatchFileName = r.GetBytes(this.BatchFileName.Length);
			this.Time = r.GetShort();
			this.State = r.GetByte();
			this.VeriFlag = r.GetByte();
			this.Yobi = r.GetBytes(this.Yobi.Length);

			return (false);
		}
		/// <summary>
		/// Allocates SagyoData_Size bytes, emits the fields in the order Read consumes them, and
		/// flushes once at the end. Arrays go out at their current length, so a public array field
		/// reassigned with another length shifts every later field. Returns false on every path.
		/// </summary>
		public bool Write(LibraryStream w)
		{
			// 各メンバ値を書き込む
			w.AllocBytes(this.SagyoData_Size);
			w.SetShort(this.DataNumber);
			w.SetShort(this.DataKind);
			w.SetBytes(this.FileName);
			w.SetInteger(this.KanryoRecord);
			w.SetInteger(this.InputRecord);
			w.SetInteger(this.ImgKanryou);
			w.SetInteger(this.ImgSitei);
			w.SetShort(this.Progress);
			w.SetBytes(this.Tantousya);
			w.SetShort(this.Nouki_M);
			w.SetShort(this.Nouki_D);
			w.SetInteger(this.AccessTime);
			w.SetBytes(this.Comment);
			w.SetShort(this.VeriDataKind);
			w.SetBytes(this.VeriFileName);
			w.SetInteger(this.VeriKanryoRecord);
			w.SetInteger(this.VeriInputRecord);
			w.SetInteger(this.VeriImgKanryou);
			w.SetInteger(this.VeriImgSitei);
			w.SetShort(this.VeriProgress);
			w.SetBytes(this.VeriTantousya);
			w.SetShort(this.VeriNouki_M);
			w.SetShort(this.VeriNouki_D);
			w.SetInteger(this.VeriAccessTime);
			w.SetBytes(this.VeriComment);
			w.SetBytes(this.BatchFileName);
			w.SetShort(this.Time);
			w.SetByte(this.State);
			w.SetByte(this.VeriFlag);
			w.SetBytes(this.Yobi);

			// ストリームに書き込む
			w.FlushBytes();

			return (false);
		}
		/// <summary>
		/// Writes a dashed separator line, then one tagged line per field with no enclosing root
		/// element, so repeated calls append one block per record to the same writer. Numeric and
		/// single-byte fields print as decimal numbers; byte arrays become text through
		/// LibraryStream.BytesToString. Returns false on every path.
		/// </summary>
		public bool WriteXML(StreamWriter w)
		{			
			w.WriteLine("-----------------------------------------------------------");
			w.WriteLine("<DataNumber>{0}</DataNumber>", this.DataNumber);                   
			w.WriteLine("<DataKind>{0}</DataKind>", this.DataKind);                   
			w.WriteLine("<FileName>{0}</FileName>", LibraryStream.BytesToString(this.FileName));        //byte[9]    
			w.WriteLine("<KanryoRecord>{0}</KanryoRecord>", this.KanryoRecord);                   
			w.WriteLine("<InputRecord>{0}</InputRecord>", this.InputRecord);                   
			w.WriteLine("<ImgKanryou>{0}</ImgKanryou>", this.ImgKanryou);                   
			w.WriteLine("<ImgSitei>{0}</ImgSitei>", this.ImgSitei);                   
			w.WriteLine("<Progress>{0}</Progress>", this.Progress);                   
			w.WriteLine("<Tantousya>{0}</Tantousya>", LibraryStream.BytesToString(this.Tantousya));     //byte[21]         
			w.WriteLine("<Nouki_M>{0}</Nouki_M>", this.Nouki_M);                   
			w.WriteLine("<Nouki_D>{0}</Nouki_D>", this.Nouki_D);                   
			w.WriteLine("<AccessTime>{0}</AccessTime>", this.AccessTime);                   
			w.WriteLine("<Comment>{0}</Comment>", LibraryStream.BytesToString(this.Comment));          //byte[13]    
			w.WriteLine("<VeriDataKind>{0}</VeriDataKind>", this.VeriDataKind);                   
			w.WriteLine("<VeriFileName>{0}</VeriFileName>", LibraryStream.BytesToString(this.VeriFileName));         //byte[9]   
			w.WriteLine("<VeriKanryoRecord>{0}</VeriKanryoRecord>", this.VeriKanryoRecord);                   
			w.WriteLine("<VeriInputRecord>{0}</VeriInputRecord>", this.VeriInputRecord);                   
			w.WriteLine("<VeriImgKanryou>{0}</VeriImgKanryou>", this.VeriImgKanryou);                   
			w.WriteLine("<VeriImgSitei>{0}</VeriImgSitei>", this.VeriImgSitei);                   
			w.WriteLine("<VeriProgress>{0}</VeriProgress>", this.VeriProgress);                   
			w.WriteLine("<VeriTantousya>{0}</VeriTantousya>", LibraryStream.BytesToString(this.VeriTantousya));      //byte[21]     
			w.WriteLine("<VeriNouki_M>{0}</VeriNouki_M>", this.VeriNouki_M);                   
			w.WriteLine("<VeriNouki_D>{0}</VeriNouki_D>", this.VeriNouki_D);                   
			w.WriteLine("<VeriAccessTime>{0}</VeriAccessTime>", this.VeriAccessTime);                   
			w.WriteLine("<VeriComment>{0}</VeriComment>", LibraryStream.BytesToString(this.VeriComment));        //byte[13]        
			w.WriteLine("<BatchFileName>{0}</BatchFileName>", LibraryStream.BytesToString(this.BatchFileName));       //byte[31]    
			w.WriteLine("<Time>{0}</Time>", this.Time);                   
			w.WriteLine("<State>{0}</State>", this.State);                   
			w.WriteLine("<VeriFlag>{0}</VeriFlag>", this.VeriFlag);                   
			w.WriteLine("<Yobi>{0}</Yobi>", LibraryStream.BytesToString(this.Yobi));                              //byte[6]

			return (false);
		}
	}	
}
