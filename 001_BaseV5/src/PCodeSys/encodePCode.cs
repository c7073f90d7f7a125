/*
 * Turns a decimal integer string into a ten-character base-62 code. The number's remainder and
 * quotient remainder modulo 62 and its eight nibbles feed digit formulas whose positions and
 * offsets come from the code_order table chosen by the first digit.
 */
using System;

namespace BaseV5.PCodeSys
{
	/// <summary>
	/// PCode符号化処理クラス
	/// </summary>
	public class encodePCode : codeOrder
	{
		public encodePCode()
		{
		}

		/// <summary>
		/// 原案番号からPCodeコードを生成する
		/// </summary>
		/// <param name="baseCode">PCode生成元10進文字列</param>
		/// <returns>PCodeコード(10桁)</returns>
		public static string get_PCode( string baseCode )
		{
			int			surplus;
			int			tmp;
			int			check_point;
			int			w;
			byte[]		bit_4	= new byte[8];
			byte[]		product_code_bit_62	= new byte[9];
			byte[][][]	code_order;
			string		pcode	= "";
			// int.Parse throws on text that is not a 32-bit integer.
			int			origin_code	= int.Parse( baseCode );


			// Example: 305419896 (0x12345678) gives remainder 22 and quotient 4926127, whose
			// remainder w is 41.
			surplus = (int)(Math.Abs((long)origin_code) % 62);				// 余り数を求める
			w = (int)((Math.Abs((long)origin_code) / 62)) % 62;				// 原案番号を62で割った商の余り

			origin_code = int.Parse( baseCode );							// 整数化
			check_point = 0;
			// Splits the number into eight nibbles with the most significant in bit_4[0]. For
			// 0x12345678 that is 1 through 8, with sum 36.
			for( int i = 7; i >= 0; i-- )
			{
				bit_4[i] = (byte)( origin_code & 0x0000000F );
				origin_code >>= 4;
				check_point += bit_4[i];
			}

			int		divnum;

			// バイト単位で62進数値に変換
			tmp = ( check_point + w ) % 62;
			code_order = codeOrder.get_codeOrder( tmp );
			product_code_bit_62[0] = (byte)tmp;
			product_code_bit_62[code_order[0][0][0]]  = (byte)( ( w + code_order[0][0][1] + code_order[0][0][2] ) % 62);
			// Each position mixes one nibble pair as high*16 + low, which the decoder recovers by
			// trying all 256 pairs.
			for( int i = 1; i <= 4; i++ )
			{
				product_code_bit_62[code_order[i][0][0]]  = (byte)( (
					w + code_order[i][0][1] + code_order[i][0][2] + ( bit_4[code_order[i][0][3]] << 4 ) + bit_4[code_order[i][0][4]]
					) % 62);
			}
			for( int i = 5; i <= 7 ; i++ )
			{
				divnum = surplus + code_order[i][0][1] + code_order[i][0][2] + code_order[i][0][3];
				tmp = 0;
				for( int k = 1; k < code_order[i].GetLength( 0 ); k++ )
				{
					origin_code = 0;
					for( int m = 0; m < code_order[i][k].GetLength( 0 ); m++  )
					{
						origin_code <<= 4;
						origin_code |= bit_4[code_order[i][k][m]];
					}
					tmp += ( origin_code % divnum );
				}
				product_code_bit_62[code_order[i][0][0]] = (byte)( tmp % 62 );
			}

			// 62進数に変換したコードを文字列に格納
			pcode = "";
			for( int i = 0; i < product_code_bit_62.GetLength( 0 ); i++ )
			{
				pcode += code_62[product_code_bit_62[i]].ToString();
			}
			// The tenth character is the plain remainder, read back by the decoder from index 9.
			pcode += code_62[surplus].ToString();	// 余り数

			return pcode;
		}
	}
}
