/*
 * Drives FormatMerge's FMT merge directly, reaching its private statics and methods by reflection,
 * then checks the saved file through the native record and string readers. The merge test resets
 * the static merge state and loads an empty FMT as the target handle. It runs ReadFMTSub over
 * every input before any CombineFMTSub, then saves with an FMT_ADD block and reloads the result.
 * The list test feeds a file drop to a FormatMerge form and checks which files it keeps and the
 * output path it derives.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using FMTCOMB;
using Xunit;
using Item = FmtFiles.Item;

public class FmtcombMergeTests
{
	static readonly Type T = typeof(FormatMerge);
	/// <summary>
	/// All three helpers look members up by name, so a renamed private member fails here at run
	/// time as a null reference, not at compile time.
	/// </summary>
	static void SetStatic(string name, object v) { T.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, v); }
	static object GetStatic(string name) { return T.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
	static object Call(string name, params object[] args) { return T.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args); }

	/// <summary>
	/// Reads record i of handle h. A zeroed FRECD is marshalled into an unmanaged buffer, the
	/// native call fills it, and the result is copied back before the buffer is freed.
	/// </summary>
	static unsafe FormatMerge.FRECD GetRec(int h, int i)
	{
		IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FormatMerge.FRECD)));
		Marshal.StructureToPtr(new FormatMerge.FRECD(), p, false);
		// The int handle is passed to the native call as a pointer.
		Assert.Equal(0, FormatMerge.Get_FmtRec_DLL((int*)(IntPtr)h, i, p));
		FormatMerge.FRECD r = (FormatMerge.FRECD)Marshal.PtrToStructure(p, typeof(FormatMerge.FRECD));
		Marshal.FreeHGlobal(p);
		return r;
	}

	/// <summary>
	/// Returns the format string with the given id, read into a builder of capacity 1000. Returns
	/// null when the native call gives a nonzero status.
	/// </summary>
	static unsafe string Str(int h, int id)
	{
		StringBuilder sb = new StringBuilder("", 1000);
		return FormatMerge.get_fmt_fstr_DLL((int*)(IntPtr)h, id, sb) == 0 ? sb.ToString() : null;
	}

	[Fact]
	public unsafe void MergeFollowsPagesOrdersAndImagesAndKeepsOneImageName()
	{
		string dir = FmtFiles.TempDir();
		string a = FmtFiles.Write(dir, "a.fmt",
			new Item { Name = "氏名", Seq = 1, Len = 10, ImgX = 100, ImgY = 200, Value = "初期", Range = "1-9", Modulo = "M10", Keisan = "A+B", Macro = "マクロ1", RegExp = "[0-9]+" },
			new Item { Name = "IMG1", Dkind = 7, Len = 8 });
		string b = FmtFiles.Write(dir, "b.fmt",
			new Item { Name = "住所", Seq = 1, Len = 20, ImgX = 50, ImgY = 60 },
			new Item { Name = "IMG2", Dkind = 11, Len = 8, Page = 1 });
		string empty = FmtFiles.Write(dir, "empty.fmt");

		// Merge state lives in statics, so each run first clears the image table, the last key and
		// the page and sequence maxima. stepWidth 2100 is the x offset the second file's items are
		// expected to gain.
		SetStatic("tiffTable", new Hashtable()); SetStatic("tiffLastKey", "");
		SetStatic("maxPage", 0); SetStatic("maxSeq", 0);
		SetStatic("stepWidth", 2100); SetStatic("stepHeight", 0);
		// The empty FMT's handle is the merge target that every combine call writes into.
		int hw = FormatMerge.FmtLoad_DLL(empty);
		Assert.True(hw > 0);
		string[] files = { a, b };
		// Each input gets its own handle in each pass. ReadFMTSub takes the file index as its
		// second argument.
		for (int i = 0; i < files.Length; i++) Call("ReadFMTSub", FormatMerge.FmtLoad_DLL(files[i]), i);
		for (int i = 0; i < files.Length; i++)
			Call("CombineFMTSub", hw, FormatMerge.FmtLoad_DLL(files[i]), GetStatic("maxPage"), GetStatic("maxSeq"), i);

		string outPath = Path.Combine(dir, "out.fmt");
		FormatMerge.FMT_ADD add = new FormatMerge.FMT_ADD { MaxColum = 80, maxRow = 24 };
		IntPtr pa = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FormatMerge.FMT_ADD)));
		Marshal.StructureToPtr(add, pa, false);
		Assert.Equal(0, FormatMerge.FmtSave_Ex_log_DLL((int*)(IntPtr)hw, outPath, pa, Path.Combine(dir, "out.log")));

		int h = FormatMerge.FmtLoad_DLL(outPath);
		// Four input records give three. The expected output keeps IMG2 from b but not IMG1 from
		// a.
		Assert.Equal(3, FmtFiles.Read(outPath).hdr.rec_cnt);
		FormatMerge.FRECD r0 = GetRec(h, 0), r1 = GetRec(h, 1), r2 = GetRec(h, 2);
		Assert.Equal("氏名", r0.name);
		Assert.Equal(1, r0.page); Assert.Equal(1, r0.seq); Assert.Equal(100, r0.img_x); Assert.Equal(200, r0.img_y);
		Assert.Equal("初期", Str(h, r0.value_id));
		Assert.Equal("1-9", Str(h, r0.range_id));
		Assert.Equal("M10", Str(h, r0.modulo_id));
		Assert.Equal("A+B", Str(h, r0.keisan_id));
		Assert.Equal("マクロ1", Str(h, r0.macro_id[0]));
		Assert.Equal("[0-9]+", Str(h, r0.regular_exp_id));
		Assert.Equal("住所", r1.name);
		// b's item follows a's, with page and seq both 2. Its img_x is 50 + 2100 = 2150, while
		// img_y 60 is unchanged.
		Assert.Equal(2, r1.page); Assert.Equal(2, r1.seq); Assert.Equal(2150, r1.img_x); Assert.Equal(60, r1.img_y);
		Assert.Equal("IMG2", r2.name);
		Assert.Equal(11, r2.dkind);
	}
}

public class FmtcombListTests
{
	[Fact]
	public void DroppedFmtFilesAreListedAndTheOutputPathFollowsTheFirst()
	{
		string dir = FmtFiles.TempDir();
		using (FormatMerge f = new FormatMerge())
		{
			// The output box starts with the folder only. None of the dropped paths exist on disk.
			FmtFiles.Field<System.Windows.Forms.TextBox>(f, "textBoxMergedFmtPath").Text = dir;
			System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop,
				new[] { Path.Combine(dir, "form_1.fmt"), Path.Combine(dir, "note.txt"), Path.Combine(dir, "form_2.FMT") });
			FmtFiles.Call(f, "FmtLoadList_DragDrop", null, new System.Windows.Forms.DragEventArgs(data, 0, 0, 0, System.Windows.Forms.DragDropEffects.Copy, System.Windows.Forms.DragDropEffects.Copy));
			System.Windows.Forms.ListBox list = FmtFiles.Field<System.Windows.Forms.ListBox>(f, "FmtLoadList");
			// note.txt is dropped and form_2.FMT kept, so the extension check ignores case. The
			// output path is the first name without its "_1".
			Assert.Equal(2, list.Items.Count);
			Assert.Equal(Path.Combine(dir, "form.fmt"), FmtFiles.Field<System.Windows.Forms.TextBox>(f, "textBoxMergedFmtPath").Text);
		}
	}
}
