/*
 * Declares integer-backed enumerations for boundary checks, character type IDs, duplicate
 * attributes, item types, numeric limits and verify attributes, each with explicit values.
 */
using System;

namespace BaseV5.Enum
{
	internal enum BoundaryCheckV4 : int
	{
		NONE		= 0,
		BOUNDARY	= 1,
		MUST_KEY	= 2,
	}

	internal enum CharTypeID : int
	{
		KJ	= 0,
		SJ	= 1,
		EJ	= 2,
		KN	= 3,
		OT	= 4,
	}

	/// <summary>
	/// Apart from NONE, the values are distinct powers of two, so several can be combined with
	/// bitwise OR.
	/// </summary>
	internal enum DupeAttributeV4 : int
	{
		NONE	= 0,
		DUP1	= 1,
		DUP2	= 2,
		SKIP	= 4,
		DUPEX	= 8,
	}

	internal enum ItemTypeV4 : int
	{
		ITEM		= 0,
		COMMENT		= 1,
		FILLER		= 2,
		FIX_VALUE	= 3,
		REC_NO		= 4,
		MULTI_P		= 5,
		NO_PUT		= 6,
		TIFF_NAME	= 7,
		FMT_NAME	= 8,
		KUBUN		= 9,
		SDATE		= 10,
		TIFF_NAME2	= 11,
		FMT_NAMEKB	= 12,
	}

	internal enum LimitsV4 : int
	{
		MAX_SP1_DLEN	= 5000,
		MAX_SP1_ILEN	= 1348,
		MAX_FPAGE		= 99,
		MAX_ITEM		= 2000,
		MIN_KANA		= 177,
		MAX_KANA		= 224,
	}

	internal enum VerifyAttributeV4 : int
	{
		VATT_NONE_VERI		= 0,
		VATT_MUST_CHR		= 1,
		VATT_SKIP_CHR		= 2,
		VATT_MUST_FIELD		= 3,
		VATT_SKIP_FIELD		= 4,
		VATT_MUST_NUM		= 5,
		VATT_SKIP_NUM		= 6,
	}
}
