using System.IO;
using System.Text;
using BaseV5;
using Xunit;

public class CfgFileTests
{
	[Fact]
	public void LoadFileReadsKeyValueLines()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "PATH_EXE(/opt/ewin)\nFONT_SZ(12)\n(nokey)\nカナ(値)\n", Encoding.GetEncoding("shift_jis"));
		CfgFile cfg = new CfgFile();
		cfg.LoadFile(path);
		Assert.Equal("/opt/ewin", cfg.GetString("PATH_EXE"));
		Assert.Equal(12, cfg.DefaultGetValue("FONT_SZ", 0));
		Assert.Equal("値", cfg.DefaultGetString("カナ", ""));
		Assert.Null(cfg.GetString("nokey"));
		Assert.Equal(7, cfg.DefaultGetValue("MISSING", 7));
		Assert.Equal("def", cfg.DefaultGetString("MISSING", "def"));
	}
}
