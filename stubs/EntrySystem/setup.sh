#!/usr/bin/env bash
# Stand-in setup for the entry system that excel2fmt runs beside (a host, not rebuilt):
# its registry key (Mono keeps it in ~/.mono/registry), its config file EntryWin.Cfg,
# its programs (ewin.exe, sp1prop.exe, sp1macro.exe) in PATH_EXE, macparser.exe beside
# excel2fmt.exe, and a notepad on PATH.
# usage: bash stubs/EntrySystem/setup.sh [ENTRY_DIR] [EXCEL2FMT_DIR]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
entry=$(mkdir -p "${1:-$HOME/entrysystem}" && cd "${1:-$HOME/entrysystem}" && pwd)
e2f=${2:-$here/../../002_excel2fmt/bin/Debug/net48}
mkdir -p "$entry/bin" "$entry/image"
mcs -nologo -out:"$entry/bin/ewin.exe" "$here/EntryStandIn.cs"
for p in sp1prop sp1macro; do cp "$entry/bin/ewin.exe" "$entry/bin/$p.exe"; done
cp "$entry/bin/ewin.exe" "$e2f/macparser.exe"
cat > "$entry/EntryWin.Cfg" <<CFG
PATH_EXE($entry/bin)
PATH_IMAGE($entry/image)
IMAGE_EWIN_COLUMN(80)
IMAGE_EWIN_ROW(20)
EWIN_FONT_SZ(20)
IMAGE_POSTYP(2)
IMAGE_MARK_COLOR(255)
IMAGE_MARK_SIZE(2)
IMAGE_MARK_ALPHA(55)
IMAGE_MARK_SHP(1)
CFG
reg="$HOME/.mono/registry/CurrentUser/software/quasabex/superentry"
mkdir -p "$reg"
cat > "$reg/values.xml" <<XML
<values>
<value name="SYSDIR" type="string">$entry</value>
<value name="SPCFG" type="string">EntryWin.Cfg</value>
<value name="TERM" type="string">1</value>
<value name="SETEXE" type="string">$entry/bin</value>
<value name="SETSYS" type="string">$entry</value>
</values>
XML
# notepad: prints the file it is given
printf '#!/bin/sh\necho "notepad: $*"\n' > /usr/local/bin/notepad
chmod +x /usr/local/bin/notepad
echo "entry system stand-in in $entry"
