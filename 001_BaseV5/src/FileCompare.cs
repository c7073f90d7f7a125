using System;
using System.IO;
using System.Text;

namespace BaseV5
{
	/// <summary>
	/// Compare 2 files
	/// </summary>
	public class FileCompare
	{
		/// <summary>
		/// Chunk size for the byte comparison; two 100-byte buffers are reused on every pass.
		/// </summary>
		const int _readMaxBytes = 100;			// Define read max bytes.
		private string _firstFileName;			// The first file path.
		private string _secondFileName;			// The second file path.

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="firstFileName">The first file name.</param>
		/// <param name="secondFileName">The second file name.</param>
		public FileCompare(string firstFileName, string secondFileName)
		{
			_firstFileName = firstFileName;
			_secondFileName = secondFileName;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public FileCompare()
		{}

		/// <summary>
		/// プロパティ/FirstFileName【ファイル名１】
		/// </summary>
		public string FirstFileName
		{
			get
			{
				// A null or empty name is reported as "" so that callers never get null.
				if(string.IsNullOrEmpty(_firstFileName))return "";
				return _firstFileName;
			}
			set
			{
				// A null value throws NullReferenceException here, not ArgumentException.
				if(value.Length == 0)
					throw new ArgumentException("空文字列の登録は禁止", "ファイル１");
				_firstFileName = value;
			}
		} // End of FirstFileName

		/// <summary>
		/// プロパティ/SecondFileName【ファイル名２】
		/// </summary>
		public string SecondFileName
		{
			get
			{
				if(string.IsNullOrEmpty(_secondFileName))return "";
				return _secondFileName;
			}
			set
			{
				if(value.Length == 0)
					throw new ArgumentException("空文字列の登録は禁止", "ファイル２");
				_secondFileName = value;
			}
		} // End of SecondFileName

		/// <summary>
		/// Compare 2 files.
		/// </summary>
		/// <returns>If the file data is matching return "true".
		/// If the file data is not matching return "false".</returns>
		public	bool	Compare()
		{
			// Call compare file.
			return Compare(_firstFileName, _secondFileName);
		}

		// Compare 2 files.
		public bool Compare(string firstFileName, string secondFileName)
		{
			//====================================================================
			//
			//	引数チェック
			//
			//====================================================================
			if(firstFileName == null)return false;
			if(secondFileName == null)return false;
			if(firstFileName.Length == 0)return false;
			if(secondFileName.Length == 0)return false;
			// A missing file counts as a mismatch, not as an error.
			if(File.Exists(firstFileName) == false)return false;
			if(File.Exists(secondFileName) == false)return false;

			// Open first file.
			FileStream firstFileStream;		//ファイル１ストリーム
			try{
				// Opened for reading only, so a read-only file or one another reader holds opens too.
				firstFileStream = new FileStream(firstFileName, FileMode.Open, FileAccess.Read);
			}catch{
				return false;
			}

			// Open second file.
			FileStream secondFileStream;	// ﾌｧｲﾙ２のストリーム
			try{
				secondFileStream = new FileStream(secondFileName, FileMode.Open, FileAccess.Read);
			}catch
			{
				// The first stream is already open at this point and is closed before returning.
				firstFileStream.Close();
				return false;
			}

			// Declarate local variable.
			int readMaxBytes = _readMaxBytes;		// Define read max bytes.
			byte[] firstBytes = new byte[readMaxBytes];
			byte[] secondBytes = new byte[readMaxBytes];
			bool matching=true;			// Flag of file data matching.

			// If the file size don't have same value.
			if(firstFileStream.Length != secondFileStream.Length)
			{
				firstFileStream.Close();
				secondFileStream.Close();
				return false;
			}

			// Loop until file data is not matching in read max bytes.
			do
			{
				int readBytes;

				// Read from file.
				try{
					readBytes = firstFileStream.Read(firstBytes, 0, readMaxBytes);
					// Only the first file's read count bounds the comparison, which assumes both
					// reads return the same number of bytes.
					secondFileStream.Read(secondBytes, 0, readMaxBytes);
				}catch{
					matching = false;
					break;
				}

				// Loop until file comparing is completed.
				for(int lp=0; lp<readBytes; lp++)
				{
					if(firstBytes[lp] != secondBytes[lp])
					{
						matching = false;
						break;
					}
				}

			// Is immediately in EOF.
			} while(matching==true && firstFileStream.Length!=firstFileStream.Position);

			// Close file stream.
			firstFileStream.Close();
			secondFileStream.Close();

			// Return matching result.
			return matching;

		} // End of Compare

		// Compare 2 text files.
		// The difference with Compare() disregard the difference between NL and CR code.
		public bool CompareText(string firstFileName, string secondFileName)
		{
			//====================================================================
			//
			//	引数チェック
			//
			//====================================================================
			if(firstFileName == null)return false;
			if(secondFileName == null)return false;
			if(firstFileName.Length == 0)return false;
			if(secondFileName.Length == 0)return false;
			if(File.Exists(firstFileName) == false)return false;
			if(File.Exists(secondFileName) == false)return false;

			// Open first file.
			StreamReader firstFileStream=null;		//ファイル１ストリーム
			try{
				firstFileStream = new StreamReader(firstFileName,
								System.Text.Encoding.GetEncoding ("shift_jis"));
			}catch{
				// Unlike Compare, an open failure here throws instead of returning false.
				throw new ArgumentException("読み込みエラー", "Compare");
			}

			// Open second file.
			StreamReader secondFileStream=null;	// ﾌｧｲﾙ２のストリーム
			try{
				secondFileStream = new StreamReader(secondFileName,
								System.Text.Encoding.GetEncoding ("shift_jis"));
			}catch
			{
				firstFileStream.Close();
				throw new ArgumentException("読み込みエラー", "Compare");
			}

			// Declarate local variable.
			bool matching=true;			// Flag of file data matching.
			string fline1, fline2;	//	読み込んだ行の内容

			//====================================================================
			//
			//	２ファイルながら行単位で比較しあう
			//
			//====================================================================
			do
			{
				// ReadLine strips CR, LF and CRLF alike, so the line-ending style never affects
				// the result.
				fline1 = firstFileStream.ReadLine();
				fline2 = secondFileStream.ReadLine();
				//	ファイル１が終了したら、ファイル２の後は空行かチェックする
				if(fline1 == null)
				{
					if(fline2 == null)break;					//	フ１もフ２も終了
					// A single trailing blank line in the longer file is tolerated. Example:
					// "a","" against "a" matches, but "a","","" against "a" does not.
					if(fline2.Trim() == "")						//	次行が空行だった
					{
						if(secondFileStream.ReadLine() == null)break;//	ファイル２も終了
						matching = false;				//	ファイル２にまだ行がある
						break;
					}
					matching = false;
					break;
				}
				//	ファイル２が終了したら、ファイル１の後は空行かチェックする
				if(fline2 == null)
				{
					if(fline1 == null)break;					//	フ１もフ２も終了
					if(fline1.Trim() == "")						//	次行が空行だった
					{
						if(firstFileStream.ReadLine() == null)break;//	ファイル１も終了
						matching = false;				//	ファイル１にまだ行がある
						break;
					}
					matching = false;
					break;
				}
				//	行が異なれば不一致
				if(fline1 != fline2)
				{
					matching = false;
					break;
				}
			} while(true);

			// Close file stream.
			firstFileStream.Close();
			secondFileStream.Close();

			// Return matching result.
			return matching;

		} // End of CompareText

		// Compare 2 text files.
		// The difference with CompareText() is that lines beginning with '#' in both files are skipped.
		public bool CompareDrcText(string firstFileName, string secondFileName)
		{
			//====================================================================
			//
			//	引数チェック
			//
			//====================================================================
			if(firstFileName == null)return false;
			if(secondFileName == null)return false;
			if(firstFileName.Length == 0)return false;
			if(secondFileName.Length == 0)return false;
			if(File.Exists(firstFileName) == false)return false;
			if(File.Exists(secondFileName) == false)return false;

			// Open first file.
			StreamReader firstFileStream=null;		//ファイル１ストリーム
			try{
				firstFileStream = new StreamReader(firstFileName,
								System.Text.Encoding.GetEncoding ("shift_jis"));
			}catch{
				// Throws on an open failure, the same as CompareText.
				throw new ArgumentException("読み込みエラー", "Compare");
			}

			// Open second file.
			StreamReader secondFileStream=null;	// ﾌｧｲﾙ２のストリーム
			try{
				secondFileStream = new StreamReader(secondFileName,
								System.Text.Encoding.GetEncoding ("shift_jis"));
			}catch
			{
				firstFileStream.Close();
				throw new ArgumentException("読み込みエラー", "Compare");
			}

			// Declarate local variable.
			bool matching=true;			// Flag of file data matching.
			//====================================================================
			//
			//	２ファイルながら行単位で比較しあう
			//
			//====================================================================
			while(true)
			{
				string fline1 = firstFileStream.ReadLine();
				string fline2 = secondFileStream.ReadLine();
				//	ファイル１が終了したら、ファイル２の後は空行かチェックする
				if(fline1 == null)
				{
					if(fline2 == null)break;					//	フ１もフ２も終了
					if(fline2.Trim() == "")						//	次行が空行だった
					{
						if(secondFileStream.ReadLine() == null)break;//	ファイル２も終了
						matching = false;				//	ファイル２にまだ行がある
						break;
					}
					matching = false;
					break;
				}
				//	ファイル２が終了したら、ファイル１の後は空行かチェックする
				if(fline2 == null)
				{
					if(fline1 == null)break;					//	フ１もフ２も終了
					if(fline1.Trim() == "")						//	次行が空行だった
					{
						if(firstFileStream.ReadLine() == null)break;//	ファイル１も終了
						matching = false;				//	ファイル１にまだ行がある
						break;
					}
					matching = false;
					break;
				}

				//１つ目のファイルの行が"#"で始まっている場合
				if(fline1.Length > 0 && fline2.Length > 0 && fline1[0] == '#')
				{
					//２つ目のファイルの行が"#"で始まっている場合コメント行なので読み飛ばす
					if(fline2[0] == '#')	continue;
				}
				//	行が異なれば不一致
				if(fline1 != fline2)
				{
					matching = false;
					break;
				}
			}
			// Close file stream.
			firstFileStream.Close();
			secondFileStream.Close();

			// Return matching result.
			return matching;

		} // End of CompareDrcText
	} // End of Class FileCompare
} // End of Namespace
