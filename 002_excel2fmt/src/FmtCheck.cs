/*
 * ExcelFileCheck returns 0 and never reads any file or state.
 */
using System.Drawing.Imaging;

namespace excel2fmt {
	class FmtCheck {
		public int ExcelFileCheck() {
			return 0;
		}
	}
}
