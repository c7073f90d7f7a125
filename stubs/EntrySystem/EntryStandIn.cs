// Stand-in for the entry system's programs (ewin.exe, sp1prop.exe, sp1macro.exe, macparser.exe).
// The entry system is a host that excel2fmt runs beside; these only let its calls run.
// Each copy acts by its own file name: it writes one line to entrysystem.log beside itself,
// and macparser answers 0 (macros valid) for an SP1 file that exists, 1 otherwise.
using System;
using System.IO;

static class EntryStandIn
{
	static int Main(string[] args)
	{
		string self = Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetExecutingAssembly().Location);
		string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
		File.AppendAllText(Path.Combine(dir, "entrysystem.log"), self + " " + string.Join(" ", args) + Environment.NewLine);
		if (self == "macparser") return args.Length > 0 && File.Exists(args[0].Trim('"')) ? 0 : 1;
		return 0;
	}
}
