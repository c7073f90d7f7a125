/*
 * Turns the encoder's ten-character base-62 code back into decimal numbers. get_OriginCode maps
 * the first nine characters to digits and reads the remainder from the tenth. It recovers the
 * quotient remainder, then lists every nibble pair that fits each of the four pair-bearing
 * positions. get_byteArray rebuilds each combination into eight nibbles. A combination is kept
 * only if check_quotient_surplus, check_code_bit4 and check_product_code all reproduce the
 * encoder's digits. Several inputs can collide, so it returns every survivor, or null.
 */
using System;
using System.Collections;

namespace BaseV5.PCodeSys
{
	/// <summary>
	/// PCode復号処理クラス
	/// </summary>
	public class decodePCode : codeOrder
	{
		public decodePCode()
		{
		}

		/// <summary>
		/// PCodeコードから原案番号を復元する
		/// </summary>
		/// <param name="PCode">値付きのPCode番号(10桁)</param>
		/// <returns>原案番号(10進文字列配列)</returns>
		public static string[] get_OriginCode( string PCode )
		{
			int			surplus = 0;
			int			origin_surplus = 0;
			byte[]		origin_bit_4		= new byte[8];
			byte[]		product_code_bit_62	= new byte[9];
			byte[][][]	code_order;
			string		pcode;
			ArrayList[]	ary_bit_4;
			byte[]		_bit_4;
			ArrayList	_origin_code	= new ArrayList();
			string[]	ary_origin_code	= null;
			int			origin_bit_10	= 0;


			// Only the first nine characters are digits and the tenth is read separately, so the
			// input needs at least ten characters or Substring and the index below throw.
			pcode = PCode.Substring( 0, product_code_bit_62.GetLength( 0 ) );
			// The digit positions and offsets used throughout come from the table keyed by the
			// first character.
			code_order = codeOrder.get_codeOrder( pcode[0] );

			// 生成コードにある文字列かチェック
			for( int i = 0; i < pcode.Length; i++ )
			{
				product_code_bit_62[i] = (byte)code_62.IndexOf(pcode[i]);
				// IndexOf gives -1 for a character not found in code_62, and the byte cast turns
				// that into 255, so any unknown character returns null.
				if( product_code_bit_62[i] == 255  )
				{
					return null;
				}
			}
			
			// The tenth character holds the original number modulo 62. If it is unknown, -1 never
			// equals a nonnegative remainder, so check_code_bit4 rejects every candidate.
			surplus = code_62.IndexOf( PCode[9] );			// 値付きコードを10進変換


			// 余り数を求める
			origin_surplus	= 0;
			// Inverts the encoder's (w + two offsets) % 62 by adding multiples of 62 until the
			// value lands in 0..61. Example: digit 10 with offsets summing to 70 gives -60 at i =
			// 0 and w = 2 at i = 1.
			for( int i = 0; i < 62; i++ )
			{		// 62回試行する
				origin_surplus = 62 * i + product_code_bit_62[(int)code_order[0][0][0]] - (code_order[0][0][1] + code_order[0][0][2]);
				if( origin_surplus >= 0 && origin_surplus <= 61 )
				{
					break;
				}
			}

			ary_bit_4 = new ArrayList[4];
			ary_bit_4[0] = new ArrayList();
			ary_bit_4[1] = new ArrayList();
			ary_bit_4[2] = new ArrayList();
			ary_bit_4[3] = new ArrayList();

			// 原案番号の4bit組の候補を算出
			for( int counter = 1; counter <= 4; counter++ )
			{
				for( int i = 0; i < 16; i++ )
				{
					for( int j = 0; j < 16; j++ )
					{
						if( ( ( origin_surplus + code_order[counter][0][1] + code_order[counter][0][2] + ( j << 4 ) + (  i ) ) % 62 ) == product_code_bit_62[(int)code_order[counter][0][0]] )
						{
							// Stored high nibble first, the order get_byteArray places them in.
							_bit_4 = new byte[2]{ (byte)j, (byte)i };
							ary_bit_4[counter-1].Add( _bit_4 );
						}
					}
				}
			}

			// 候補から原案番号の再算出を行う
			for( int d = 0; d < ary_bit_4[3].Count; d++ )
			{
				for( int c = 0; c < ary_bit_4[2].Count; c++ )
				{
					for( int d1 = 0; d1 < ary_bit_4[1].Count; d1++ )
					{
						for( int d2 = 0; d2 < ary_bit_4[0].Count; d2++ )
						{
							// 原案番号4bit配列再現(8桁分)
							origin_bit_4 = get_byteArray( code_order, (byte[])ary_bit_4[0][d2], (byte[])ary_bit_4[1][d1], (byte[])ary_bit_4[2][c], (byte[])ary_bit_4[3][d] );
							// A candidate survives only if it reproduces the quotient remainder,
							// the tenth character, the digits for positions 5 to 7, and digit 0.
							if(	check_quotient_surplus( origin_surplus, origin_bit_4 ) &&
								check_code_bit4( code_order, product_code_bit_62, origin_bit_4, surplus ) &&
								check_product_code( product_code_bit_62, origin_bit_4, origin_surplus ) )
							{
								// Packs the eight nibbles most significant first, undoing the
								// encoder's split, and stores the number as a decimal string.
								origin_bit_10 = 0;
								for( int e = 0; e < origin_bit_4.GetLength( 0 ); e++ )
								{
									origin_bit_10 <<= 4;
									origin_bit_10 |= origin_bit_4[e];
								}
								_origin_code.Add( origin_bit_10.ToString() );
							}
						}
					}
				}
			}
			if( _origin_code.Count > 0 )
			{
				// Left null when nothing matched, so callers get null both for bad characters and
				// for no solution.
				ary_origin_code = (string[])_origin_code.ToArray( System.Type.GetType( "System.String" ) );
			}

			return ary_origin_code;
		}
		// コード順配列に従い候補から4bit配列を再構成する
		private static byte[] get_byteArray( byte[][][] code_order, byte[] data1, byte[] data2, byte[] data3, byte[] data4 )
		{
			byte[]		ret_ary	= new byte[8];
			byte[][]	_ary;

			_ary = new byte[4][];
			_ary[0] = data1;
			_ary[1] = data2;
			_ary[2] = data3;
			_ary[3] = data4;

			for( int i = 0; i <= 3; i++ )
			{
				for( int j = 0; j <= 1; j++ )
				{
					// Header entries 3 and 4 of each position hold the nibble indexes the encoder
					// combined, so each pair goes back to the slots it came from.
					ret_ary[ code_order[i+1][0][j+3] ] = _ary[i][j];
				}
			}
			return ret_ary;
		}

		// 62で割った商の余りが一致するか確認する
		private static bool check_quotient_surplus( int quotient_surplus, byte[] bit_data )
		{
			int			int_data		= 0;

			for( int i = 0; i < bit_data.GetLength( 0 ); i++ )
			{
				int_data <<= 4;
				int_data |= bit_data[i];
			}

			// Eight nibbles can set the int's sign bit. Widening to long before Math.Abs avoids
			// the OverflowException that Math.Abs(int.MinValue) throws.
			if( ( Math.Abs((long)int_data) / 62L ) % 62 == quotient_surplus )
			{
				return true;
			}
			return false;
		}

		// checkコード部下4桁を確認する
		private static bool check_code_bit4( byte[][][] code_order, byte[] product_code_62, byte[] origin_code_bit_4, int surplus )
		{
			int		OriginCode	= 0;
			int		TempData1	= 0,
					TempData2	= 0,
					TempData3	= 0;

			for( int i = 0; i < origin_code_bit_4.GetLength( 0 ); i++ )
			{
				OriginCode <<= 4;
				OriginCode |= origin_code_bit_4[i];
			}

			TempData1 = (int)(Math.Abs((long)OriginCode) % 62);
			if( TempData1 != surplus )
			{
				return false;
			}

			// Recomputes positions 5 to 7 as the encoder does. The divisor is the remainder plus
			// three header offsets. Each later row lists nibble indexes packed into a number, and
			// the remainders of those numbers are summed and reduced modulo 62.
			for( int i = 5; i <= 7; i++ )
			{
				TempData2 = 0;
				TempData3 = surplus + code_order[i][0][1] + code_order[i][0][2] + code_order[i][0][3];

				for( int j = 1; j < code_order[i].GetLength( 0 ); j++ )
				{
					TempData1 = 0;
					for( int k = 0; k < code_order[i][j].GetLength( 0 ); k++ )
					{
						TempData1 <<= 4;
						TempData1 |= origin_code_bit_4[ code_order[i][j][k] ];
					}
					TempData2 += ( TempData1 % TempData3 );
				}

				if( product_code_62[(int)code_order[i][0][0]] != (byte)( TempData2 % 62 ) )
				{
					return false;
				}
			}

			return true;
		}

		// 生成コードのチェックサムと原案番号の一致判定
		private static bool check_product_code( byte[] product_code_62, byte[] origin_code_bit_4, int origin_quotient_surplus )
		{
			int		sum	= 0;

			for( int i = 0; i < origin_code_bit_4.Length; i++ )
			{
				// 各4bit毎の総和
				sum += origin_code_bit_4[i];
			}

			// The first character is the nibble sum plus the quotient mod 62, as the encoder makes it.
			if( product_code_62[0] == ( ( sum + origin_quotient_surplus ) % 62 ) )
			{
				return true;
			}
			return false;
		}
	}
}
