/*
 * Declares single-bit format attribute flags, a two-value format kind, and a delegate from a short
 * format number to int.
 */
namespace BaseV5
{
	/// <summary>
	/// 書式属性
	/// </summary>
	public enum FmtAttr : int
	{
		KJ		= 1,
		SJ		= 2,
		EJ		= 4,
		KN		= 8,
		KJ_U	= 16,
		SJ_U	= 32,
		EJ_U	= 64,
		KN_U	= 128,
	}

	/// <summary>
	/// 書式種別
	/// </summary>
	internal enum FormatKind : int
	{
		NormalField		= 0,
		RecordNumber	= 1,
	}

	internal delegate int GetFmtNumber( short format_number );
}
