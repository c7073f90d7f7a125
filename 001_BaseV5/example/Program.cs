/*
 * Writes an FMT file with two fields into the directory given as the first argument, or the temp
 * folder, then builds and saves an SP1 file from it. It reads both files back through
 * LibraryStream and prints the field names and the SP1 format count.
 */
using System;
using System.IO;
using System.Text;
using BaseV5;

// BaseV5 の使用例: FMT を書き、それから SP1 を作り、両方を読み戻す
static class Program
{
	static void Main(string[] args)
	{
		string dir = args.Length > 0 ? args[0] : Path.GetTempPath();
		Encoding sjis = Encoding.GetEncoding("Shift_JIS");
		string fmtPath = Path.Combine(dir, "sample.fmt");
		string sp1Path = Path.Combine(dir, "sample.sp1");

		FormatV4Obj fmt = new FormatV4Obj();
		fmt.NewCreate(fmtPath);
		string[] names = { "氏名", "金額" };
		for (int i = 0; i < names.Length; i++)
		{
			FieldV4 f = new FieldV4();
			f.id = (short)i; f.page = 1; f.line = (byte)(i + 1); f.column = 1; f.len = 10; f.seq = (short)(i + 1);
			f.setName(names[i]);
			fmt.Fields.Add(f);
		}
		fmt.SetHeader();
		// The using block closes the FMT file before Sp1Manage opens it by path below.
		using (FileStream fs = new FileStream(fmtPath, FileMode.Create)) fmt.Write(new LibraryStream(fs));

		Sp1Manage sp1 = new Sp1Manage();
		sp1.AppendFormat(fmtPath);
		sp1.AddNewSp1Str("sample");
		sp1.saveAs(sp1Path);

		FormatV4Obj fmtBack = new FormatV4Obj();
		using (FileStream fs = new FileStream(fmtPath, FileMode.Open)) fmtBack.Read(new LibraryStream(fs));
		Sp1Manage sp1Back = new Sp1Manage();
		using (FileStream fs = new FileStream(sp1Path, FileMode.Open)) sp1Back.Read(new LibraryStream(fs));

		Console.WriteLine("FMT {0}: {1} fields, record length {2}", fmtPath, fmtBack.hdr.rec_cnt, fmtBack.hdr.rec_len);
		for (int i = 0; i < fmtBack.hdr.rec_cnt; i++)
			Console.WriteLine("  {0}: {1}", i + 1, sjis.GetString(fmtBack.Fields[i].name).TrimEnd('\0'));
		Console.WriteLine("SP1 {0}: {1} format(s), string 1 = {2}", sp1Path, sp1Back.sp1hdr.Fcount, sp1Back.sGetSp1String(1));
	}
}
