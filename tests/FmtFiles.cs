/*
 * Test helpers that build FMT V4 files from plain Item descriptions through BaseV5, read them
 * back, make scratch folders, reach private form members by reflection, and set registry values
 * for the length of one block. Write fills a FormatV4Obj field by field, stores each nonempty text
 * as a numbered string, and calls SetHeader before writing.
 */
using System;
using System.IO;
using System.Reflection;
using BaseV5;
using Microsoft.Win32;

// Writes FMT V4 files through BaseV5 for the tests.
public static class FmtFiles
{
	public class Item
	{
		/// <summary>
		/// Unset items default to page, line and column 1 and to length 4.
		/// </summary>
		public string Name; public byte Page = 1, Line = 1, Column = 1, Dkind; public short Len = 4, Seq;
		public ushort ImgX, ImgY; public string Value, Range, Modulo, Keisan, Macro, RegExp;
	}

	static short AddStr(FormatV4Obj f, string text)
	{
		// Id 0 marks no string. Otherwise ids run 1, 2, 3 in the order strings are added, as
		// Fstrs.Count plus one.
		if (string.IsNullOrEmpty(text)) return 0;
		FormatStringV4 s = new FormatStringV4();
		s.id = (short)(f.Fstrs.Count + 1);
		s.setString(text);
		f.Fstrs.Add(s);
		return s.id;
	}

	public static string Write(string dir, string name, params Item[] items)
	{
		string path = Path.Combine(dir, name);
		FormatV4Obj f = new FormatV4Obj();
		f.NewCreate(path);
		f.hdr.max_col = 80; f.hdr.max_line = 24;
		foreach (Item it in items)
		{
			FieldV4 fld = new FieldV4();
			// Field ids are zero-based positions. The RegExp text is stored through dummy2.
			fld.id = (short)f.Fields.Count;
			fld.setName(it.Name);
			fld.page = it.Page; fld.line = it.Line; fld.column = it.Column; fld.len = it.Len; fld.seq = it.Seq;
			fld.dkind = it.Dkind; fld.img_x = it.ImgX; fld.img_y = it.ImgY;
			fld.attr[0] = 1;
			fld.value_id = AddStr(f, it.Value);
			fld.range_id = AddStr(f, it.Range);
			fld.modulo_id = AddStr(f, it.Modulo);
			fld.keisan_id = AddStr(f, it.Keisan);
			fld.macro_id[0] = AddStr(f, it.Macro);
			fld.dummy2 = AddStr(f, it.RegExp);
			f.Fields.Add(fld);
		}
		// SetHeader runs after all fields are added, so the header counts and record length cover
		// all of them.
		f.SetHeader();
		using (FileStream fs = new FileStream(path, FileMode.Create))
		{
			f.Write(new LibraryStream(fs));
		}
		return path;
	}

	public static FormatV4Obj Read(string path)
	{
		FormatV4Obj f = new FormatV4Obj();
		using (FileStream fs = new FileStream(path, FileMode.Open))
		{
			f.Read(new LibraryStream(fs));
		}
		return f;
	}

	public static string TempDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "e2f-" + Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}

	// a private member of a form, as the form itself reaches it
	public static object Call(object o, string name, params object[] args)
	{
		// GetMethod and GetField return null for an unknown name, which then throws
		// NullReferenceException.
		return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
	}

	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	// Sets values under the entry system's registry key; Dispose puts the old ones back.
	public sealed class EntryKey : IDisposable
	{
		const string Key = @"Software\QuasaBex\SuperEntry";
		readonly string[] names;
		readonly object[] saved;

		public EntryKey(params string[] nameValue)
		{
			// Arguments are name and value pairs; an odd last argument is dropped by the integer
			// halving.
			names = new string[nameValue.Length / 2];
			saved = new object[names.Length];
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Key))
				for (int i = 0; i < names.Length; i++)
				{
					names[i] = nameValue[i * 2];
					saved[i] = k.GetValue(names[i]);
					k.SetValue(names[i], nameValue[i * 2 + 1]);
				}
		}

		public void Dispose()
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Key))
				for (int i = 0; i < names.Length; i++)
					if (saved[i] == null) k.DeleteValue(names[i], false); else k.SetValue(names[i], saved[i]);
		}
	}
}
