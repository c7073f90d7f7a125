/*
 * Checks that Property's settings survive a write and a read of its file, and that a failed read
 * of a missing file leaves the object's current values as they were.
 */
using System.IO;
using FMTCOMB;
using Xunit;

public class FmtcombPropertyTests
{
	[Fact]
	public void PropertyRoundTripsThroughOedf()
	{
		string path = Path.GetTempFileName();
		Property p = new Property();
		p.enableWidth = 1; p.valueWidth = 120; p.valueHeight = 80; p.outputFolder = "/tmp/出力";
		Assert.True(p.WritePropertyToFile(path));
		Property q = new Property();
		Assert.True(q.ReadPropertyFromFile(path));
		Assert.Equal(1, q.enableWidth);
		Assert.Equal(120, q.valueWidth);
		Assert.Equal(80, q.valueHeight);
		Assert.Equal("/tmp/出力", q.outputFolder);
	}

	[Fact]
	public void MissingFileKeepsCurrentValues()
	{
		Property p = new Property();
		p.valueWidth = 33; p.outputFolder = "keep";
		// The "none" folder under the temp path is never created, so the read must return false.
		Assert.False(p.ReadPropertyFromFile(Path.Combine(Path.GetTempPath(), "none", "FMTCOMBProperty.ini")));
		Assert.Equal(33, p.valueWidth);
		Assert.Equal("keep", p.outputFolder);
	}
}
