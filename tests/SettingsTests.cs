using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using BaseV5;
using excel2fmt;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void FmtPropertyRoundTripsThroughItsIniFile()
	{
		string path = Path.Combine(FmtFiles.TempDir(), "FMTProperty.ini");
		FMTProperty p = new FMTProperty();
		p.readExcelPath = "/tmp/入力.xls"; p.FormatSize_X = 72; p.ImageCheck = 1; p.ComWriteCheck = 1; p.TemplateSheet = Form1.FMTEDITSHEET;
		// the text-box fields as Form_GetAll fills them
		p.OutputFolder = "/tmp/out"; p.BoxExcelFile = ""; p.BoxExcelFilePathForImage = ""; p.textBoxExcelPathForSp1 = ""; p.textBoxSp1PathForSp1Tab = ""; p.textBoxMacPathForSp1Mac = "";
		Assert.True(p.WritePropertyToFile(path));
		FMTProperty q = new FMTProperty();
		Assert.True(q.ReadPropertyFromFile(path));
		Assert.Equal("/tmp/入力.xls", q.readExcelPath);
		Assert.Equal(72, q.FormatSize_X);
		Assert.Equal(1, q.ImageCheck);
		Assert.Equal(1, q.ComWriteCheck);
		Assert.Equal(Form1.FMTEDITSHEET, q.TemplateSheet);
		Assert.Equal("/tmp/out", q.OutputFolder);
	}

	[Fact]
	public void EntryWinCfgReadAndWrittenBackInKeyParenForm()
	{
		string path = Path.Combine(FmtFiles.TempDir(), "EntryWin.Cfg");
		Encoding sjis = Encoding.GetEncoding("Shift_JIS");
		File.WriteAllLines(path, new[] { "PATH_EXE(/opt/entry/bin)", "EWIN_FONT_SZ(20)", "PATH_IMAGE(/画像)" }, sjis);
		Oedf o = new Oedf();
		Assert.True(o.Init(path, "("));
		Assert.Equal("/opt/entry/bin", o.Get("PATH_EXE", ""));
		Assert.Equal(20, o.Get("EWIN_FONT_SZ", 0));
		o.Set("IMAGE_POSTYP", 3);
		o.Set("PATH_IMAGE", "/新");
		Assert.True(o.SaveEntryWin());
		Assert.Equal(new[] { "EWIN_FONT_SZ(20)", "IMAGE_POSTYP(3)", "PATH_EXE(/opt/entry/bin)", "PATH_IMAGE(/新)" }, File.ReadAllLines(path, sjis));
	}

	[Fact]
	public void TheCommentOptionIsTakenIntoTheSettings()
	{
		using (Form1 f = new Form1())
		{
			CheckBox box = (CheckBox)typeof(Form1).GetField("Comment_Flag", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
			MethodInfo getAll = typeof(Form1).GetMethod("Form_GetAll", BindingFlags.NonPublic | BindingFlags.Instance);
			box.Checked = true;
			Assert.Equal(1, ((FMTProperty)getAll.Invoke(f, null)).ComWriteCheck);
			box.Checked = false;
			Assert.Equal(0, ((FMTProperty)getAll.Invoke(f, null)).ComWriteCheck);
		}
	}
}
