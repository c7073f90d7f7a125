/*
 * Round-trip tests for the BaseV5 file classes. Each test builds an object, writes it through a
 * LibraryStream over a file, reads it into a fresh object and checks what came back. FMT V4 files
 * come from the FmtFiles helper. The SP1 tests check a manager read from a freshly saved file
 * rather than the one that wrote it. Shift_JIS is the encoding used to place text in, and read it
 * from, the fixed byte buffers.
 */
using System;
using System.IO;
using System.Text;
using BaseV5;
using BaseV5.PCodeSys;
using Xunit;
using Item = FmtFiles.Item;

/// <summary>
/// Tests in one named xUnit collection never run in parallel, so registry values set here through
/// EntryKey cannot be changed by another class of that collection mid-test.
/// </summary>
[Collection("EntryRegistry")]
public class BaseV5Tests
{
	static readonly Encoding Sjis = Encoding.GetEncoding("Shift_JIS");

	/// <summary>
	/// Each helper owns its FileStream and closes it when the action returns, so the action
	/// finishes all reading or writing before it returns.
	/// </summary>
	static void WriteWith(string path, Action<LibraryStream> write)
	{
		using (FileStream fs = new FileStream(path, FileMode.Create)) write(new LibraryStream(fs));
	}

	static void ReadWith(string path, Action<LibraryStream> read)
	{
		using (FileStream fs = new FileStream(path, FileMode.Open)) read(new LibraryStream(fs));
	}

	/// <summary>
	/// Fixed-size byte buffers are padded with NULs; trimming them leaves only the stored text.
	/// </summary>
	static string Text(byte[] b) { return Sjis.GetString(b).TrimEnd('\0'); }

	[Fact]
	public void FmtV4WritesAndReadsBackFieldsStringsAndReservedBytes()
	{
		string dir = FmtFiles.TempDir();
		// Two fields of length 10 and 6, on pages 1 and 2, give the asserted record count 2,
		// record length 16 and page count 2. Only the first field has an initial value, so it owns
		// string id 1.
		string path = FmtFiles.Write(dir, "a.fmt", new Item { Name = "氏名", Len = 10, Seq = 1, Value = "初期値" }, new Item { Name = "金額", Len = 6, Seq = 2, Page = 2 });
		FormatV4Obj f = FmtFiles.Read(path);
		Assert.Equal(2, f.hdr.rec_cnt);
		Assert.Equal(16, f.hdr.rec_len);
		Assert.Equal(2, f.hdr.pg_cnt);
		Assert.Equal("氏名", Text(f.Fields[0].name));
		Assert.Equal("初期値", Text(f.Fstrs[0].str));
		Assert.Equal(f.Fields[0].value_id, f.Fstrs[0].id);

		// SetHeader again keeps the record length; both reserved blocks survive a write and read.
		f.SetHeader();
		Assert.Equal(16, f.hdr.rec_len);
		// Fills the second field's reserved block with 1 to 6, so a write and read can show that
		// these bytes are kept; writing the read object again must then give identical bytes.
		for (int i = 0; i < 6; i++) f.Fields[1].dummy4[i] = i + 1;
		string copy = Path.Combine(dir, "b.fmt");
		WriteWith(copy, w => f.Write(w));
		FormatV4Obj g = FmtFiles.Read(copy);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, new ArraySegment<int>(g.Fields[1].dummy4, 0, 6));
		Assert.Equal(File.ReadAllBytes(copy), WriteAgain(g, dir));

		// a shorter name clears the rest of the old one
		g.Fields[0].setName("A");
		Assert.Equal("A", Text(g.Fields[0].name));
		// a cut file is not read as zeros
		string cut = Path.Combine(dir, "cut.fmt");
		byte[] all = File.ReadAllBytes(copy);
		// Dropping the last 3 bytes must make Read throw ArgumentException.
		Array.Resize(ref all, all.Length - 3);
		File.WriteAllBytes(cut, all);
		Assert.Throws<ArgumentException>(() => FmtFiles.Read(cut));
	}

	[Fact]
	public void LibraryStreamReadsBigEndianIntegersAndUtf8Strings()
	{
		string path = Path.Combine(FmtFiles.TempDir(), "be.bin");
		// With false as the stream's second argument, bytes 00 00 01 02 are expected as 0x0102 and
		// FF FF FF FE as the unsigned 0xFFFFFFFE, most significant byte first.
		File.WriteAllBytes(path, new byte[] { 0, 0, 1, 2, 0xFF, 0xFF, 0xFF, 0xFE });
		using (FileStream fs = new FileStream(path, FileMode.Open))
		{
			LibraryStream r = new LibraryStream(fs, false);
			r.LoadBytes(8);
			Assert.Equal(0x0102, r.GetInteger());
			Assert.Equal(0xFFFFFFFEu, r.GetUint());
		}
		byte[] text = Encoding.UTF8.GetBytes("日本");
		using (MemoryStream m = new MemoryStream())
		{
			// The string is stored as a two-byte length from BitConverter, in machine byte order,
			// followed by the UTF-8 bytes. LoadBytes is given the size of both parts before
			// GetString.
			m.Write(BitConverter.GetBytes((short)text.Length), 0, 2);
			m.Write(text, 0, text.Length);
			File.WriteAllBytes(path, m.ToArray());
		}
		ReadWith(path, r => { r.LoadBytes(2 + text.Length); Assert.Equal("日本", r.GetString()); });
	}

	static byte[] WriteAgain(FormatV4Obj f, string dir)
	{
		string p = Path.Combine(dir, "c.fmt");
		WriteWith(p, w => f.Write(w));
		return File.ReadAllBytes(p);
	}

	static Sp1Manage BuildSp1(string dir)
	{
		// Fields A (3 bytes) and B (2 bytes) make a 5-byte record, so a text line such as 001abc12
		// yields the record data abc12 after its three-character prefix.
		string fmt = FmtFiles.Write(dir, "form.fmt", new Item { Name = "A", Len = 3, Seq = 1 }, new Item { Name = "B", Len = 2, Seq = 2 });
		Sp1Manage sp = new Sp1Manage();
		sp.AppendFormat(fmt);
		sp.AddNewSp1Str("見出し");
		// The manager is saved and a new one is read from that file, so every caller tests what
		// the file holds.
		sp.saveAs(Path.Combine(dir, "a.sp1"));
		return ReadSp1(Path.Combine(dir, "a.sp1"));
	}

	static Sp1Manage ReadSp1(string path)
	{
		Sp1Manage sp = new Sp1Manage();
		ReadWith(path, r => sp.Read(r));
		return sp;
	}

	[Fact]
	public void Sp1BuildsFromFmtWithHeaderStringsAndReadsBack()
	{
		string dir = FmtFiles.TempDir();
		Sp1Manage sp = BuildSp1(dir);
		Assert.Equal(1, sp.sp1hdr.Fcount);
		Assert.Equal("見出し", sp.sGetSp1String(1));
		// The format's header name is the file name without .fmt.
		Assert.Equal("form", Text(((FormatV4Obj)sp.FmtObjs[0]).hdr.name));
		Assert.Equal("B", Text(((FormatV4Obj)sp.FmtObjs[0]).Fields[1].name));
		// BuildSp1 added one header string, so the next one gets number 2.
		Assert.Equal(2, sp.AddNewSp1Str("次"));
		Assert.True(sp.ChgSp1Str(1, "変更"));
		Assert.Equal("変更", sp.sGetSp1String(1));
	}

	[Fact]
	public void Sp1RecordsFromTextWithVerifyAndOutAsCsvAndBlocks()
	{
		string dir = FmtFiles.TempDir();
		Sp1Manage sp = BuildSp1(dir);
		string entry = Path.Combine(dir, "e.txt"), veri = Path.Combine(dir, "v.txt"), bad = Path.Combine(dir, "x.txt");
		File.WriteAllText(entry, "001abc12\r\n");
		File.WriteAllText(veri, "001abd12\r\n");
		// Of these two lines, one becomes a record and the other is the single entry in ErrorList.
		File.WriteAllText(bad, "001zzz99\r\n999bad00\r\n");
		Assert.Equal(1, sp.InsertRecordFromText(null, bad, true, false));
		Assert.Single(sp.ErrorList);
		// replacing drops the earlier records
		Assert.Equal(1, sp.InsertRecordFromText(null, entry, false, false));
		Assert.Single(sp.Recs);
		// appended with a verify file (its records are taken as entry records): the verify record belongs to the second record
		Assert.Equal(1, sp.InsertRecordFromText(veri, entry, true, false));
		string path = Path.Combine(dir, "b.sp1");
		sp.saveAs(path);

		Sp1Manage back = ReadSp1(path);
		Assert.Equal(2, back.sp1hdr.Dcount);
		Assert.Equal(0, back.RecIndexs[0].veri_seq);
		Assert.NotEqual(0, back.RecIndexs[1].veri_seq);
		Assert.Single(back.VRecs);
		Assert.Equal("abc12", Sjis.GetString(back.Recs[0].data));
		Assert.Equal((byte)4, back.VRecs[0].veri);
		// StringArrayOut quotes each field and ends each one with a comma. The second record shows
		// its verified text abd, not the entry text.
		Assert.Equal(new[] { "\"abc\",\"12\",", "\"abd\",\"12\"," }, back.StringArrayOut());

		string csvE = Path.Combine(dir, "e.csv"), csvV = Path.Combine(dir, "v.csv");
		using (FileStream a = new FileStream(csvE, FileMode.Create))
		using (FileStream b = new FileStream(csvV, FileMode.Create))
			back.CSVWrite(new LibraryStream(a), new LibraryStream(b));
		// The entry CSV holds only the first record, while the verify CSV holds both,
		// tab-separated with LF endings.
		Assert.Equal("abc\t12\n", File.ReadAllText(csvE));
		Assert.Equal("abc\t12\nabd\t12\n", File.ReadAllText(csvV));
		string blkE = Path.Combine(dir, "e.blk"), blkV = Path.Combine(dir, "v.blk");
		using (FileStream a = new FileStream(blkE, FileMode.Create))
		using (FileStream b = new FileStream(blkV, FileMode.Create))
			back.BlockWrite(new LibraryStream(a), new LibraryStream(b));
		// Block output puts back the 001 prefix and the CRLF endings of the source text files.
		Assert.Equal("001abc12\r\n001abd12\r\n", File.ReadAllText(blkV));
	}

	[Fact]
	public void CfgFileSetsOverwriteAndSaveRoundTrips()
	{
		string path = Path.GetTempFileName();
		CfgFile cfg = new CfgFile();
		// Setting a key twice keeps the last value. The saved file writes each key as KEY(value),
		// with NAME before TERM although TERM was set first.
		cfg.DefaultSetValue("TERM", 1);
		cfg.DefaultSetValue("TERM", 5);
		cfg.DefaultSetString("NAME", "旧");
		cfg.DefaultSetString("NAME", "新");
		cfg.SaveFile(path);
		Assert.Equal(new[] { "NAME(新)", "TERM(5)" }, File.ReadAllLines(path, Sjis));
		CfgFile back = new CfgFile();
		Assert.True(back.LoadFile(path));
		Assert.Equal(5, back.DefaultGetValue("TERM", 0));
		Assert.Equal("新", back.GetString("NAME"));
		// a line without a key is not taken, nor one whose ")" comes first; a missing key gives the default
		File.WriteAllText(path, "(nokey)\r\nA)B(C\r\nPATH_EXE(/opt/bin)\r\n", Sjis);
		back = new CfgFile();
		back.LoadFile(path);
		Assert.Null(back.GetString("nokey"));
		Assert.Equal("/opt/bin", back.GetString("PATH_EXE"));
		// A missing file makes LoadFile return false; a missing key gives back the default passed
		// in.
		Assert.False(new CfgFile().LoadFile(path + ".none"));
		Assert.Equal(7, back.DefaultGetValue("MISSING", 7));
		Assert.Equal("def", back.DefaultGetString("MISSING", "def"));
	}

	[Fact]
	public void EnvV4ReadsTheEntrySystemRegistry()
	{
		// EntryKey sets these values for the block and restores the earlier ones on Dispose. init
		// builds CfgFileName from SYSDIR and SPCFG and parses TERM as the terminal number.
		using (new FmtFiles.EntryKey("SYSDIR", "/opt/entry", "SPCFG", "EntryWin.Cfg", "TERM", "3",
			"SETEXE", "/opt/entry/bin", "SETSYS", "/opt/entry/sys", "TextFileExt", "txt"))
		{
			EnvV4 env = new EnvV4();
			env.init();
			Assert.Equal(Path.Combine("/opt/entry", "EntryWin.Cfg"), env.CfgFileName);
			Assert.Equal(3, env.TerminalNo);
			Assert.Equal("/opt/entry/bin", env.InstallProgramPath);
			Assert.Equal("/opt/entry/sys", env.InstallSystemPath);
			Assert.Equal("txt", env.ConvertDefaultExt);
		}
		// a TERM that is not a number is reported (no shared key to copy from)
		using (new FmtFiles.EntryKey("SYSDIR", "/opt/entry", "SPCFG", "EntryWin.Cfg", "TERM", "x",
			"SETEXE", "/opt/entry/bin", "SETSYS", "/opt/entry/sys"))
			Assert.True(new EnvV4().init());
	}

	[Fact]
	public void FileCompareBinaryTextAndCommentSkipping()
	{
		string dir = FmtFiles.TempDir();
		string a = Path.Combine(dir, "a"), b = Path.Combine(dir, "b"), c = Path.Combine(dir, "c"), d = Path.Combine(dir, "d");
		File.WriteAllText(a, "x\r\ny\r\n");
		File.WriteAllText(b, "x\ny\n");
		File.WriteAllText(c, "# one\nx\ny\n");
		File.WriteAllText(d, "# two\nx\ny\n");
		FileCompare fc = new FileCompare();
		// The copy has the same bytes as a, and a is held open with FileShare.Read while Compare
		// reads it.
		File.Copy(a, d + ".copy");
		// a file another reader holds open is still compared
		using (new FileStream(a, FileMode.Open, FileAccess.Read, FileShare.Read))
			Assert.True(fc.Compare(a, d + ".copy"));
		// Binary compare fails on CRLF against LF and on a missing file. CompareText treats the
		// two line endings as equal but not an extra comment line. CompareDrcText accepts c and d,
		// which differ only in their # line, yet rejects b against d.
		Assert.False(fc.Compare(a, b));
		Assert.False(fc.Compare(a, Path.Combine(dir, "none")));
		Assert.True(fc.CompareText(a, b));
		Assert.False(fc.CompareText(b, c));
		Assert.True(fc.CompareDrcText(c, d));
		Assert.False(fc.CompareDrcText(b, d));
	}

	[Fact]
	public void PCodeDecodesWhatItEncodes()
	{
		foreach (int n in new[] { 0, 1, 1000, 123456, 99999999 })
		{
			// Every value encodes to 10 characters, and decoding returns an array that includes
			// the original digits.
			string code = encodePCode.get_PCode(n.ToString());
			Assert.Equal(10, code.Length);
			Assert.Contains(n.ToString(), decodePCode.get_OriginCode(code));
		}
		string good = encodePCode.get_PCode("123456");
		// A last character of - makes decoding return null.
		Assert.Null(decodePCode.get_OriginCode(good.Substring(0, 9) + "-"));
		// The replacement always differs from the original last character, so the code is truly
		// altered. A null result becomes an empty array before the check.
		char last = good[9] == 'z' ? 'y' : 'z';
		Assert.DoesNotContain("123456", decodePCode.get_OriginCode(good.Substring(0, 9) + last) ?? new string[0]);
	}

	[Fact]
	public void ToukeiInfoWritesReadsAndOutputsTextAndCsv()
	{
		string dir = FmtFiles.TempDir();
		ToukeiInfo t = new ToukeiInfo();
		// Ten thousand empty bodies are created and only the first is filled. An untouched one
		// reads back with flag -1, and both the CSV and XML output show only the flagged body.
		for (int i = 0; i < 10000; i++) t.ToukeiBodys.Add(new ToukeiBody());
		ToukeiBody b = t.ToukeiBodys[0];
		b.flag = 1; b.records = 42; b.key_stroke = 900;
		Sjis.GetBytes("入力").CopyTo(b.job_name, 0);
		string path = Path.Combine(dir, "toukei.dat");
		WriteWith(path, w => t.Write(w));
		ToukeiInfo back = new ToukeiInfo();
		ReadWith(path, r => back.Read(r));
		Assert.Equal(1, back.ToukeiBodys[0].flag);
		Assert.Equal(42, back.ToukeiBodys[0].records);
		Assert.Equal("入力", Text(back.ToukeiBodys[0].job_name));
		Assert.Equal(-1, back.ToukeiBodys[1].flag);
		StringWriter csv = new StringWriter();
		back.WriteCSV(csv, null);
		Assert.StartsWith("BODY:1", csv.ToString());
		string xml = Path.Combine(dir, "t.xml");
		using (StreamWriter sw = new StreamWriter(xml)) back.Write(sw);
		string text = File.ReadAllText(xml);
		// Splitting on the tag and subtracting one counts its occurrences.
		Assert.Equal(1, text.Split(new[] { "<ToukeiElem>" }, StringSplitOptions.None).Length - 1);
		Assert.Contains("42", text);
	}

	[Fact]
	public void SagyoKanriOcrDetailRoundTripsAndWritesXml()
	{
		string dir = FmtFiles.TempDir();
		SagyoKanri s = new SagyoKanri();
		s.header.OCRFlag = 1; s.header.FormatCount = 7;
		UseOCRSagyoShousaiData d = s.OCRData;
		d.DataNumber = 3; d.DataKind = 2; d.Progress = 50; d.Nouki_M = 12; d.Nouki_D = 24; d.KanryoRecord = 99; d.Time = 8; d.State = 1;
		Sjis.GetBytes("file1").CopyTo(d.FileName, 0);
		Sjis.GetBytes("担当").CopyTo(d.Tantousya, 0);
		string path = Path.Combine(dir, "kanri.dat");
		// The header is written once, then the same detail object twice. Between the writes it
		// gets DataNumber 4 and file2, which fully overwrites file1 because both names are five
		// bytes.
		WriteWith(path, w =>
		{
			s.header.Write(w); s.Write(w);
			d.DataNumber = 4; Sjis.GetBytes("file2").CopyTo(d.FileName, 0); s.Write(w);
		});
		SagyoKanri back = new SagyoKanri();
		// Reads follow the write order: the header first, then one Read per detail record, each
		// added to UseOCRCol.
		ReadWith(path, r => { back.header.Read(r); back.Read(r); back.Read(r); });
		Assert.Equal(2, back.UseOCRCol.Count);
		UseOCRSagyoShousaiData e = back.UseOCRCol[0];
		Assert.Equal(4, back.UseOCRCol[1].DataNumber);
		Assert.Equal("file2", Text(back.UseOCRCol[1].FileName));
		Assert.Equal(7, back.header.FormatCount);
		Assert.Equal(3, e.DataNumber); Assert.Equal(2, e.DataKind); Assert.Equal(50, e.Progress);
		Assert.Equal(12, e.Nouki_M); Assert.Equal(24, e.Nouki_D); Assert.Equal(99, e.KanryoRecord);
		Assert.Equal(8, e.Time); Assert.Equal(1, e.State);
		Assert.Equal("file1", Text(e.FileName));
		Assert.Equal("担当", Text(e.Tantousya));
		string xml = Path.Combine(dir, "k.xml");
		using (StreamWriter sw = new StreamWriter(xml)) back.WriteXML(sw);
		Assert.Contains("<FileName>file2</FileName>", File.ReadAllText(xml));
	}

	[Fact]
	public void RensoDictionaryRoundTrips()
	{
		string dir = FmtFiles.TempDir();
		RensoManage m = new RensoManage();
		// The comment and reserved buffers are set to 30 and 82 bytes, and 20736 items are made
		// with seq -1 as unused. Items 5 and 9 hold words of 4 and 6 Shift_JIS bytes.
		m.hdr.comment = new byte[30]; m.hdr.dummy = new byte[82]; m.hdr.count = 2;
		for (int i = 0; i < 20736; i++) m.items.Add(new RensoDicItem { seq = -1 });
		byte[] w1 = Sjis.GetBytes("あい"), w2 = Sjis.GetBytes("かきく");
		m.items[5].seq = 0; m.items[5].byteItem = w1; m.items[5].size = (byte)w1.Length; m.items[5].len = 2;
		m.items[9].seq = 0; m.items[9].byteItem = w2; m.items[9].size = (byte)w2.Length; m.items[9].len = 3;
		string path = Path.Combine(dir, "renso.dic");
		WriteWith(path, w => m.Write(w));
		RensoManage back = new RensoManage();
		ReadWith(path, r => back.Read(r));
		Assert.Equal(2, back.hdr.count);
		Assert.Equal("あい", Sjis.GetString(back.items[5].byteItem));
		Assert.Equal("かきく", Sjis.GetString(back.items[9].byteItem));
		// After Read, item 9's seq is 4, the byte length of item 5's word, not the 0 that was
		// written; item 6 stays unused with no bytes.
		Assert.Equal(w1.Length, back.items[9].seq);
		Assert.Null(back.items[6].byteItem);
	}
}
