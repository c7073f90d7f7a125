/*
 * Builds one of 31 fixed jagged byte tables on request. A caller picks the table either by a
 * character of the 62-symbol alphabet or by its position in that alphabet. The integer overload
 * turns a position into its character through code_62, and the character overload sends two
 * characters to each table builder. Every builder starts from the shared eight-slot skeleton made
 * by define_codeOrder and then sizes and fills slots 5 to 7 and row 0 of slots 0 to 4. Each call
 * allocates new arrays, so a caller may change what it gets back without affecting later results;
 * only the constant alphabet is shared.
 */
namespace BaseV5.PCodeSys
{
    /// <summary>
    /// Holds no instance state. The lookups are protected and static, so they can be reached only
    /// from this class or from types derived from it. The empty public constructor exists only so
    /// such types can be created.
    /// </summary>
    public class codeOrder
    {
        /// <summary>
        /// Digits, then capital letters, then small letters, for 62 characters in all, so position
        /// 0 is '0', 10 is 'A' and 36 is 'a'. The int overload of get_codeOrder reads this string
        /// by position, and the switch below has a case for each of its characters.
        /// </summary>
        protected const string code_62 = "0123456789" + "ABCDEFGHIJKLMNOPQRSTUVWXYZ" + "abcdefghijklmnopqrstuvwxyz";
        public codeOrder()
        { }
        /// <summary>
        /// Maps a position to its character and delegates to the char overload. A discrimination
        /// outside 0 to 61 makes the string indexer throw IndexOutOfRangeException instead of
        /// returning null. For example, 12 gives 'C', which selects define_codeOrder_11.
        /// </summary>
        protected static byte[][][] get_codeOrder(int discrimination)
        {
            return get_codeOrder(code_62[discrimination]);
        }
        /// <summary>
        /// Each of the 31 builders is reached by exactly two characters, one case pair per builder,
        /// and the 62 case labels cover every character of code_62. So any character taken from
        /// that alphabet yields a table. Any other character falls to the default branch, and the
        /// method returns null, which callers must handle.
        /// </summary>
        protected static byte[][][] get_codeOrder(char discrimination)
        {
            // Stays null unless one of the cases below assigns it.
            byte[][][] r = null;
            // A character may appear in only one case label, because C# rejects duplicate labels
            // at compile time. Moving a key to another table therefore means deleting it from its
            // current pair.
            switch (discrimination)
            {
                // The pairs do not follow alphabet order: '0' and 'c' share table 0, '1' and 'M'
                // share table 1, and so on. Changing one label moves that key alone and leaves its
                // partner where it was.
                case '0':
                case 'c':
                    r = define_codeOrder_0();
                    break;
                case '1':
                case 'M':
                    r = define_codeOrder_1();
                    break;
                case '2':
                case 'T':
                    r = define_codeOrder_2();
                    break;
                case '3':
                case 'V':
                    r = define_codeOrder_3();
                    break;
                case '4':
                case 'Z':
                    r = define_codeOrder_4();
                    break;
                case '5':
                case 't':
                    r = define_codeOrder_5();
                    break;
                case '6':
                case 'g':
                    r = define_codeOrder_6();
                    break;
                case '7':
                case 'P':
                    r = define_codeOrder_7();
                    break;
                case '8':
                case 'B':
                    r = define_codeOrder_8();
                    break;
                case '9':
                case 'x':
                    r = define_codeOrder_9();
                    break;
                case 'A':
                case 'o':
                    r = define_codeOrder_10();
                    break;
                case 'C':
                case 'm':
                    r = define_codeOrder_11();
                    break;
                case 'D':
                case 'I':
                    r = define_codeOrder_12();
                    break;
                case 'E':
                case 'U':
                    r = define_codeOrder_13();
                    break;
                case 'F':
                case 'j':
                    r = define_codeOrder_14();
                    break;
                case 'G':
                case 'h':
                    r = define_codeOrder_15();
                    break;
                case 'H':
                case 'b':
                    r = define_codeOrder_16();
                    break;
                case 'J':
                case 'l':
                    r = define_codeOrder_17();
                    break;
                case 'K':
                case 'Y':
                    r = define_codeOrder_18();
                    break;
                case 'L':
                case 'w':
                    r = define_codeOrder_19();
                    break;
                case 'N':
                case 'O':
                    r = define_codeOrder_20();
                    break;
                case 'Q':
                case 'f':
                    r = define_codeOrder_21();
                    break;
                case 'R':
                case 'p':
                    r = define_codeOrder_22();
                    break;
                case 'S':
                case 'v':
                    r = define_codeOrder_23();
                    break;
                case 'W':
                case 'k':
                    r = define_codeOrder_24();
                    break;
                case 'X':
                case 'n':
                    r = define_codeOrder_25();
                    break;
                case 'a':
                case 'z':
                    r = define_codeOrder_26();
                    break;
                case 'd':
                case 'q':
                    r = define_codeOrder_27();
                    break;
                case 'e':
                case 's':
                    r = define_codeOrder_28();
                    break;
                case 'i':
                case 'u':
                    r = define_codeOrder_29();
                    break;
                case 'r':
                case 'y':
                    r = define_codeOrder_30();
                    break;

                // Reached only for characters outside code_62, such as a space or '-'; r is left
                // null.
                default:
                    break;
            }
            // When it is not null, the result is always a newly built table and never an instance
            // shared with an earlier call.
            return r;
        }
        /// <summary>
        /// Creates the skeleton that every builder starts from. It has eight slots: slots 0 to 4
        /// each get a one-element row array whose single entry is still null, and slots 5 to 7 are
        /// left null. A builder must give slots 5 to 7 sized row arrays before writing into them,
        /// or those writes throw NullReferenceException. It must also fill row 0 of slots 0 to 4.
        /// </summary>
        static byte[][][] define_codeOrder()
        {
            // These sizes fix the outer shape, so every returned table has Length 8 and slots 0 to
            // 4 have exactly one row each.
            return new byte[][][] 
                {
                  new byte[ 1 ][],
                  new byte[ 1 ][],
                  new byte[ 1 ][],
                  new byte[ 1 ][],
                  new byte[ 1 ][],
                        null,
                        null,
                        null };
        }
        /// <summary>
        /// Reached by '0' or 'c'. Like every builder, it sizes slots 5, 6 and 7 first, here to 3, 3
        /// and 4 rows, and then fills them. The shape is the same across all builders: r[0][0]
        /// holds 3 bytes, r[1][0] to r[4][0] hold 5 bytes each, and r[5][0] to r[7][0] hold 4 bytes
        /// each. The later rows of slots 5 to 7 vary in count and length from one builder to the
        /// next.
        /// </summary>
        static byte[][][] define_codeOrder_0()
        {
            // Starts from the skeleton, so slots 0 to 4 already have their single row.
            byte[][][] r = define_codeOrder();
            // These allocations must come before the r[5], r[6] and r[7] writes below, because the
            // skeleton leaves those slots null.
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            // The leading bytes of the eight row-0 arrays, r[0][0][0] through r[7][0][0], are 7,
            // 1, 3, 4, 6, 2, 5 and 8 here, which is each of 1 to 8 once. Every builder keeps this
            // property, so changing one leading byte means changing another if it is to hold.
            r[0][0] = new byte[] { 7, 32, 2 };
            // The last two bytes of r[1][0] to r[4][0], taken together, are 4, 6, 0, 3, 2, 5, 1
            // and 7, which is each of 0 to 7 once. The same holds in every builder.
            r[1][0] = new byte[] { 1, 42, 40, 4, 6 };
            r[2][0] = new byte[] { 3, 2, 32, 0, 3 };
            r[3][0] = new byte[] { 4, 57, 21, 2, 5 };
            r[4][0] = new byte[] { 6, 55, 25, 1, 7 };
            r[5][0] = new byte[] { 2, 21, 57, 25 };
            // The rows after row 0 in slot 5, {0,2,5} and {1,3,6,7,4}, together hold each of 0 to
            // 7 exactly once. Slots 6 and 7 follow the same rule, and so do those slots in every
            // builder, even where the number and sizes of the groups differ.
            r[5][1] = new byte[] { 0, 2, 5 };
            r[5][2] = new byte[] { 1, 3, 6, 7, 4 };
            r[6][0] = new byte[] { 5, 40, 55, 42 };
            r[6][1] = new byte[] { 5, 3, 0, 1 };
            r[6][2] = new byte[] { 4, 2, 6, 7 };
            // Slot 7 gets four rows, so after row 0 it splits 0 to 7 into three groups of 3, 3 and
            // 2.
            r[7][0] = new byte[] { 8, 45, 25, 2 };
            r[7][1] = new byte[] { 4, 3, 0 };
            r[7][2] = new byte[] { 7, 5, 6 };
            r[7][3] = new byte[] { 1, 2 };
            // Nothing here keeps a reference to r, so the caller owns the whole table.
            return r;
        }
        /// <summary>
        /// Reached by '1' or 'M'. Slots 5, 6 and 7 get 4, 3 and 3 rows. Slot 5 spreads 0 to 7 over
        /// groups of 4, 2 and 2 ({1,5,0,7}, {3,4} and {2,6}), while slots 6 and 7 split them four
        /// and four. The leading bytes run 2, 3, 4, 5, 8, 1, 7, 6.
        /// </summary>
        static byte[][][] define_codeOrder_1()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 2, 47, 7 };
            r[1][0] = new byte[] { 3, 56, 54, 2, 4 };
            r[2][0] = new byte[] { 4, 35, 59, 7, 1 };
            r[3][0] = new byte[] { 5, 58, 7, 3, 6 };
            r[4][0] = new byte[] { 8, 47, 43, 5, 0 };
            r[5][0] = new byte[] { 1, 35, 58, 59 };
            r[5][1] = new byte[] { 1, 5, 0, 7 };
            r[5][2] = new byte[] { 3, 4 };
            r[5][3] = new byte[] { 2, 6 };
            r[6][0] = new byte[] { 7, 56, 54, 43 };
            r[6][1] = new byte[] { 0, 6, 4, 2 };
            r[6][2] = new byte[] { 5, 7, 1, 3 };
            r[7][0] = new byte[] { 6, 54, 42, 13 };
            r[7][1] = new byte[] { 3, 2, 5, 0 };
            r[7][2] = new byte[] { 7, 4, 6, 1 };
            return r;
        }
        /// <summary>
        /// Reached by '2' or 'T'. Slots 5, 6 and 7 get 3, 3 and 4 rows. Slots 5 and 6 split 0 to 7
        /// into two groups of four, and slot 7 splits them into groups of 3, 3 and 2. The leading
        /// bytes run 4, 8, 2, 5, 7, 3, 6, 1.
        /// </summary>
        static byte[][][] define_codeOrder_2()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 4, 53, 28 };
            r[1][0] = new byte[] { 8, 34, 19, 2, 4 };
            r[2][0] = new byte[] { 2, 53, 4, 1, 6 };
            r[3][0] = new byte[] { 5, 23, 15, 5, 7 };
            r[4][0] = new byte[] { 7, 37, 28, 0, 3 };
            r[5][0] = new byte[] { 3, 34, 19, 23 };
            r[5][1] = new byte[] { 4, 0, 1, 5 };
            r[5][2] = new byte[] { 2, 6, 3, 7 };
            r[6][0] = new byte[] { 6, 37, 4, 15 };
            r[6][1] = new byte[] { 1, 4, 2, 0 };
            r[6][2] = new byte[] { 3, 5, 7, 6 };
            r[7][0] = new byte[] { 1, 51, 43, 56 };
            r[7][1] = new byte[] { 7, 0, 1 };
            r[7][2] = new byte[] { 2, 5, 4 };
            r[7][3] = new byte[] { 6, 3 };
            return r;
        }
        /// <summary>
        /// Reached by '3' or 'V'. Slots 5, 6 and 7 get 4, 3 and 3 rows. Its slot 6 groups are
        /// {0,2,4,6} and {1,5,3,7}, which hold the even and the odd values.
        /// </summary>
        static byte[][][] define_codeOrder_3()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 8, 50, 16 };
            r[1][0] = new byte[] { 4, 51, 41, 5, 7 };
            r[2][0] = new byte[] { 5, 36, 38, 4, 2 };
            r[3][0] = new byte[] { 6, 50, 6, 3, 0 };
            r[4][0] = new byte[] { 7, 16, 10, 1, 6 };
            r[5][0] = new byte[] { 2, 6, 38, 51 };
            r[5][1] = new byte[] { 7, 6, 1, 0 };
            r[5][2] = new byte[] { 2, 3 };
            r[5][3] = new byte[] { 5, 4 };
            r[6][0] = new byte[] { 3, 10, 41, 36 };
            r[6][1] = new byte[] { 0, 2, 4, 6 };
            r[6][2] = new byte[] { 1, 5, 3, 7 };
            r[7][0] = new byte[] { 1, 26, 32, 7 };
            r[7][1] = new byte[] { 4, 3, 0, 1 };
            r[7][2] = new byte[] { 5, 7, 6, 2 };
            return r;
        }
        /// <summary>
        /// Reached by '4' or 'Z'. Row 0 of slots 4, 5 and 6 equals that of define_codeOrder_3, and
        /// slots 0 to 3 share their middle bytes with it. The leading bytes, some trailing pairs
        /// and r[7][0] differ, and slots 5 to 7 get 3, 3 and 4 rows instead of 4, 3 and 3. Each
        /// builder allocates its own arrays, so editing one does not change the other.
        /// </summary>
        static byte[][][] define_codeOrder_4()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 1, 50, 16 };
            r[1][0] = new byte[] { 8, 51, 41, 5, 7 };
            r[2][0] = new byte[] { 5, 36, 38, 3, 4 };
            r[3][0] = new byte[] { 6, 50, 6, 0, 2 };
            r[4][0] = new byte[] { 7, 16, 10, 1, 6 };
            r[5][0] = new byte[] { 2, 6, 38, 51 };
            r[5][1] = new byte[] { 4, 0, 1, 2, 7 };
            r[5][2] = new byte[] { 5, 6, 3 };
            r[6][0] = new byte[] { 3, 10, 41, 36 };
            r[6][1] = new byte[] { 2, 5, 1 };
            r[6][2] = new byte[] { 7, 3, 6, 0, 4 };
            r[7][0] = new byte[] { 4, 36, 29, 37 };
            r[7][1] = new byte[] { 0, 1, 2 };
            r[7][2] = new byte[] { 3, 4, 5 };
            r[7][3] = new byte[] { 7, 6 };
            return r;
        }
        /// <summary>
        /// Reached by '5' or 't'. Slots 5 to 7 each get 3 rows, so two groups follow row 0 in each.
        /// Slots 5 and 6 split 0 to 7 into three and five, and slot 7 splits them four and four.
        /// </summary>
        static byte[][][] define_codeOrder_5()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 3, 13, 9 };
            r[1][0] = new byte[] { 1, 9, 20, 1, 5 };
            r[2][0] = new byte[] { 8, 29, 45, 3, 6 };
            r[3][0] = new byte[] { 6, 13, 22, 4, 7 };
            r[4][0] = new byte[] { 7, 60, 18, 0, 2 };
            r[5][0] = new byte[] { 4, 22, 60, 29 };
            r[5][1] = new byte[] { 2, 3, 1 };
            r[5][2] = new byte[] { 4, 5, 7, 6, 0 };
            r[6][0] = new byte[] { 5, 20, 45, 18 };
            r[6][1] = new byte[] { 1, 5, 4 };
            r[6][2] = new byte[] { 7, 0, 3, 2, 6 };
            r[7][0] = new byte[] { 2, 40, 52, 12 };
            r[7][1] = new byte[] { 1, 0, 4, 2 };
            r[7][2] = new byte[] { 3, 6, 7, 5 };
            return r;
        }
        /// <summary>
        /// Reached by '6' or 'g'. Slots 5 to 7 each get 3 rows. Slot 6 is split {2,3} against
        /// {4,0,6,1,5,7}, and it is the only group of six values in any builder.
        /// </summary>
        static byte[][][] define_codeOrder_6()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 4, 8, 31 };
            r[1][0] = new byte[] { 1, 8, 61, 2, 4 };
            r[2][0] = new byte[] { 2, 31, 39, 1, 0 };
            r[3][0] = new byte[] { 8, 1, 12, 3, 5 };
            r[4][0] = new byte[] { 7, 11, 17, 7, 6 };
            r[5][0] = new byte[] { 5, 17, 61, 39 };
            r[5][1] = new byte[] { 0, 4, 1 };
            r[5][2] = new byte[] { 7, 2, 3, 6, 5 };
            r[6][0] = new byte[] { 6, 1, 11, 12 };
            r[6][1] = new byte[] { 2, 3 };
            r[6][2] = new byte[] { 4, 0, 6, 1, 5, 7 };
            r[7][0] = new byte[] { 3, 41, 48, 14 };
            r[7][1] = new byte[] { 3, 2, 1, 0 };
            r[7][2] = new byte[] { 5, 6, 7, 4 };
            return r;
        }
        /// <summary>
        /// Reached by '7' or 'P'. Slots 5, 6 and 7 get 3, 3 and 4 rows. Middle values may repeat
        /// across rows: 44 appears in r[0][0], r[2][0] and r[7][0].
        /// </summary>
        static byte[][][] define_codeOrder_7()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 5, 27, 44 };
            r[1][0] = new byte[] { 1, 24, 28, 3, 7 };
            r[2][0] = new byte[] { 2, 44, 26, 1, 5 };
            r[3][0] = new byte[] { 3, 39, 32, 6, 2 };
            r[4][0] = new byte[] { 8, 27, 30, 0, 4 };
            r[5][0] = new byte[] { 6, 30, 32, 39 };
            r[5][1] = new byte[] { 2, 5, 6, 1 };
            r[5][2] = new byte[] { 3, 4, 7, 0 };
            r[6][0] = new byte[] { 7, 26, 24, 28 };
            r[6][1] = new byte[] { 4, 7, 0, 3 };
            r[6][2] = new byte[] { 5, 6, 1, 2 };
            r[7][0] = new byte[] { 4, 47, 46, 44 };
            r[7][1] = new byte[] { 0, 2, 4 };
            r[7][2] = new byte[] { 1, 3, 7 };
            r[7][3] = new byte[] { 5, 6 };
            return r;
        }
        /// <summary>
        /// Reached by '8' or 'B'. Here slot 6, not slot 5, gets the extra row, for 3, 4 and 3 rows.
        /// Slot 6 is split into groups of 2, 4 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_8()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[4][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 4, 15, 34 };
            r[1][0] = new byte[] { 2, 34, 55, 1, 2 };
            r[2][0] = new byte[] { 8, 4, 29, 4, 3 };
            r[3][0] = new byte[] { 6, 15, 19, 5, 0 };
            r[4][0] = new byte[] { 7, 58, 41, 7, 6 };
            r[5][0] = new byte[] { 3, 55, 4, 29 };
            r[5][1] = new byte[] { 7, 2, 6, 3 };
            r[5][2] = new byte[] { 4, 1, 5, 0 };
            r[6][0] = new byte[] { 5, 19, 58, 41 };
            r[6][1] = new byte[] { 2, 7 };
            r[6][2] = new byte[] { 0, 6, 3, 1 };
            r[6][3] = new byte[] { 4, 5 };
            r[7][0] = new byte[] { 1, 34, 58, 22 };
            r[7][1] = new byte[] { 3, 0, 1, 2 };
            r[7][2] = new byte[] { 5, 4, 7, 6 };
            return r;
        }
        /// <summary>
        /// Reached by '9' or 'x'. Slots 5 to 7 each get 3 rows. Slot 6 splits 0 to 7 into five and
        /// three, and the leading bytes run 1, 2, 3, 5, 6, 4, 7, 8.
        /// </summary>
        static byte[][][] define_codeOrder_9()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 1, 51, 44 };
            r[1][0] = new byte[] { 2, 44, 42, 7, 1 };
            r[2][0] = new byte[] { 3, 11, 54, 2, 6 };
            r[3][0] = new byte[] { 5, 48, 14, 3, 4 };
            r[4][0] = new byte[] { 6, 51, 37, 0, 5 };
            r[5][0] = new byte[] { 4, 48, 14, 37 };
            r[5][1] = new byte[] { 0, 5, 4, 1 };
            r[5][2] = new byte[] { 2, 6, 7, 3 };
            r[6][0] = new byte[] { 7, 42, 54, 11 };
            r[6][1] = new byte[] { 6, 7, 2, 1, 4 };
            r[6][2] = new byte[] { 3, 5, 0 };
            r[7][0] = new byte[] { 8, 15, 50, 3 };
            r[7][1] = new byte[] { 3, 1, 0, 2 };
            r[7][2] = new byte[] { 4, 7, 6, 5 };
            return r;
        }
        /// <summary>
        /// Reached by 'A' or 'o'. Slots 5 and 6 both get 4 rows and slot 7 gets 3. As a result,
        /// slot 5 is split 4, 2 and 2, and slot 6 is split 2, 3 and 3.
        /// </summary>
        static byte[][][] define_codeOrder_10()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[4][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 3, 18, 33 };
            r[1][0] = new byte[] { 4, 39, 1, 0, 3 };
            r[2][0] = new byte[] { 5, 38, 49, 7, 4 };
            r[3][0] = new byte[] { 6, 5, 24, 5, 2 };
            r[4][0] = new byte[] { 8, 18, 33, 6, 1 };
            r[5][0] = new byte[] { 1, 39, 38, 5 };
            r[5][1] = new byte[] { 4, 3, 5, 2 };
            r[5][2] = new byte[] { 1, 6 };
            r[5][3] = new byte[] { 0, 7 };
            r[6][0] = new byte[] { 2, 1, 49, 24 };
            r[6][1] = new byte[] { 3, 5 };
            r[6][2] = new byte[] { 6, 2, 4 };
            r[6][3] = new byte[] { 1, 7, 0 };
            r[7][0] = new byte[] { 7, 30, 19, 35 };
            r[7][1] = new byte[] { 0, 2, 4, 1 };
            r[7][2] = new byte[] { 5, 7, 6, 3 };
            return r;
        }
        /// <summary>
        /// Reached by 'C' or 'm', and also by position 12 through the int overload. Slots 5 to 7
        /// each get 3 rows, and each splits 0 to 7 into two groups of four.
        /// </summary>
        static byte[][][] define_codeOrder_11()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 4, 61, 46 };
            r[1][0] = new byte[] { 1, 3, 7, 3, 7 };
            r[2][0] = new byte[] { 5, 13, 16, 2, 4 };
            r[3][0] = new byte[] { 6, 35, 10, 1, 5 };
            r[4][0] = new byte[] { 7, 61, 46, 0, 6 };
            r[5][0] = new byte[] { 3, 7, 16, 10 };
            r[5][1] = new byte[] { 1, 2, 0, 3 };
            r[5][2] = new byte[] { 4, 7, 6, 5 };
            r[6][0] = new byte[] { 2, 3, 35, 13 };
            r[6][1] = new byte[] { 2, 0, 7, 1 };
            r[6][2] = new byte[] { 3, 6, 5, 4 };
            r[7][0] = new byte[] { 8, 16, 20, 61 };
            r[7][1] = new byte[] { 5, 3, 1, 0 };
            r[7][2] = new byte[] { 7, 4, 2, 6 };
            return r;
        }
        /// <summary>
        /// Reached by 'D' or 'I'. Slots 5, 6 and 7 get 4, 4 and 3 rows. r[2][0] is {2, 6, 2, 2, 1},
        /// so one number may appear as the leading byte, a middle byte and a trailing-pair entry
        /// within a single row.
        /// </summary>
        static byte[][][] define_codeOrder_12()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[4][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 5, 59, 57 };
            r[1][0] = new byte[] { 8, 50, 45, 3, 0 };
            r[2][0] = new byte[] { 2, 6, 2, 2, 1 };
            r[3][0] = new byte[] { 6, 25, 57, 7, 4 };
            r[4][0] = new byte[] { 7, 30, 59, 5, 6 };
            r[5][0] = new byte[] { 4, 45, 25, 30 };
            r[5][1] = new byte[] { 0, 1, 7, 2 };
            r[5][2] = new byte[] { 6, 3 };
            r[5][3] = new byte[] { 5, 4 };
            r[6][0] = new byte[] { 3, 50, 6, 2 };
            r[6][1] = new byte[] { 1, 7 };
            r[6][2] = new byte[] { 6, 2, 5 };
            r[6][3] = new byte[] { 4, 3, 0 };
            r[7][0] = new byte[] { 1, 27, 9, 10 };
            r[7][1] = new byte[] { 2, 3, 0, 1 };
            r[7][2] = new byte[] { 5, 7, 4, 6 };
            return r;
        }
        /// <summary>
        /// Reached by 'E' or 'U'. Slots 5 to 7 each get 3 rows. Slot 6 splits 0 to 7 into three and
        /// five, while slots 5 and 7 split them four and four.
        /// </summary>
        static byte[][][] define_codeOrder_13()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 6, 36, 17 };
            r[1][0] = new byte[] { 1, 43, 23, 0, 3 };
            r[2][0] = new byte[] { 8, 52, 9, 1, 4 };
            r[3][0] = new byte[] { 3, 47, 17, 2, 7 };
            r[4][0] = new byte[] { 7, 20, 36, 5, 6 };
            r[5][0] = new byte[] { 5, 23, 9, 20 };
            r[5][1] = new byte[] { 7, 0, 6, 1 };
            r[5][2] = new byte[] { 5, 2, 4, 3 };
            r[6][0] = new byte[] { 4, 43, 52, 47 };
            r[6][1] = new byte[] { 1, 2, 0 };
            r[6][2] = new byte[] { 4, 3, 6, 7, 5 };
            r[7][0] = new byte[] { 2, 39, 4, 55 };
            r[7][1] = new byte[] { 1, 5, 0, 2 };
            r[7][2] = new byte[] { 4, 7, 3, 6 };
            return r;
        }
        /// <summary>
        /// Reached by 'F' or 'j'. Slots 5, 6 and 7 get 4, 4 and 3 rows. Slot 5 is split 4, 2 and 2,
        /// and slot 6 is split 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_14()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[4][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 7, 22, 8 };
            r[1][0] = new byte[] { 1, 21, 8, 7, 0 };
            r[2][0] = new byte[] { 2, 60, 22, 1, 6 };
            r[3][0] = new byte[] { 8, 26, 56, 2, 5 };
            r[4][0] = new byte[] { 4, 53, 40, 3, 4 };
            r[5][0] = new byte[] { 6, 53, 40, 56 };
            r[5][1] = new byte[] { 5, 7, 6, 0 };
            r[5][2] = new byte[] { 1, 4 };
            r[5][3] = new byte[] { 3, 2 };
            r[6][0] = new byte[] { 5, 21, 60, 26 };
            r[6][1] = new byte[] { 6, 7, 5 };
            r[6][2] = new byte[] { 4, 0, 3 };
            r[6][3] = new byte[] { 2, 1 };
            r[7][0] = new byte[] { 3, 8, 59, 17 };
            r[7][1] = new byte[] { 0, 1, 4, 6 };
            r[7][2] = new byte[] { 2, 3, 5, 7 };
            return r;
        }
        /// <summary>
        /// Reached by 'G' or 'h'. Slots 5 to 7 each get 3 rows. The leading byte 8 sits in slot 5,
        /// and slot 6 splits 0 to 7 into three and five.
        /// </summary>
        static byte[][][] define_codeOrder_15()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 1, 12, 5 };
            r[1][0] = new byte[] { 2, 12, 27, 0, 1 };
            r[2][0] = new byte[] { 3, 31, 5, 3, 2 };
            r[3][0] = new byte[] { 5, 32, 58, 4, 6 };
            r[4][0] = new byte[] { 6, 6, 34, 5, 7 };
            r[5][0] = new byte[] { 8, 31, 27, 32 };
            r[5][1] = new byte[] { 0, 1, 6, 7 };
            r[5][2] = new byte[] { 5, 2, 4, 3 };
            r[6][0] = new byte[] { 7, 6, 58, 34 };
            r[6][1] = new byte[] { 3, 2, 0 };
            r[6][2] = new byte[] { 6, 4, 7, 5, 1 };
            r[7][0] = new byte[] { 4, 60, 1, 31 };
            r[7][1] = new byte[] { 1, 0, 3, 5 };
            r[7][2] = new byte[] { 2, 4, 7, 6 };
            return r;
        }
        /// <summary>
        /// Reached by 'H' or 'b'. Slots 5 to 7 each get 3 rows. Slot 6 splits 0 to 7 into five and
        /// three, and r[7][0] is {5, 5, 21, 23}, whose leading byte and first middle byte are
        /// equal.
        /// </summary>
        static byte[][][] define_codeOrder_16()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 2, 53, 13 };
            r[1][0] = new byte[] { 3, 13, 2, 1, 2 };
            r[2][0] = new byte[] { 4, 53, 33, 3, 5 };
            r[3][0] = new byte[] { 6, 61, 39, 6, 0 };
            r[4][0] = new byte[] { 7, 40, 44, 4, 7 };
            r[5][0] = new byte[] { 8, 2, 33, 39 };
            r[5][1] = new byte[] { 6, 7, 5, 0 };
            r[5][2] = new byte[] { 1, 4, 3, 2 };
            r[6][0] = new byte[] { 1, 44, 61, 40 };
            r[6][1] = new byte[] { 2, 5, 3, 0, 6 };
            r[6][2] = new byte[] { 1, 7, 4 };
            r[7][0] = new byte[] { 5, 5, 21, 23 };
            r[7][1] = new byte[] { 7, 2, 6, 1 };
            r[7][2] = new byte[] { 0, 5, 4, 3 };
            return r;
        }
        /// <summary>
        /// Reached by 'J' or 'l'. Slots 5, 6 and 7 get 4, 4 and 3 rows. Slot 5 is split 3, 3 and 2,
        /// and slot 6 is split 3, 2 and 3.
        /// </summary>
        static byte[][][] define_codeOrder_17()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[4][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 3, 47, 29 };
            r[1][0] = new byte[] { 8, 47, 28, 7, 5 };
            r[2][0] = new byte[] { 4, 26, 11, 2, 0 };
            r[3][0] = new byte[] { 5, 42, 23, 4, 3 };
            r[4][0] = new byte[] { 7, 29, 22, 1, 6 };
            r[5][0] = new byte[] { 1, 26, 11, 42 };
            r[5][1] = new byte[] { 6, 5, 7 };
            r[5][2] = new byte[] { 4, 0, 3 };
            r[5][3] = new byte[] { 2, 1 };
            r[6][0] = new byte[] { 2, 28, 22, 23 };
            r[6][1] = new byte[] { 5, 3, 4 };
            r[6][2] = new byte[] { 7, 0 };
            r[6][3] = new byte[] { 2, 1, 6 };
            r[7][0] = new byte[] { 6, 53, 33, 18 };
            r[7][1] = new byte[] { 3, 1, 4, 2 };
            r[7][2] = new byte[] { 7, 0, 6, 5 };
            return r;
        }
        /// <summary>
        /// Reached by 'K' or 'Y'. Slots 5, 6 and 7 get 3, 3 and 4 rows. Slot 6 splits 0 to 7 into
        /// five and three, and slot 7 splits them 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_18()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 4, 43, 8 };
            r[1][0] = new byte[] { 1, 43, 55, 0, 2 };
            r[2][0] = new byte[] { 8, 8, 52, 6, 3 };
            r[3][0] = new byte[] { 5, 17, 15, 4, 1 };
            r[4][0] = new byte[] { 6, 31, 19, 5, 7 };
            r[5][0] = new byte[] { 2, 17, 15, 19 };
            r[5][1] = new byte[] { 4, 5, 3, 6 };
            r[5][2] = new byte[] { 7, 2, 1, 0 };
            r[6][0] = new byte[] { 3, 55, 52, 31 };
            r[6][1] = new byte[] { 7, 6, 0, 2, 3 };
            r[6][2] = new byte[] { 1, 5, 4 };
            r[7][0] = new byte[] { 7, 57, 38, 6 };
            r[7][1] = new byte[] { 3, 6, 1 };
            r[7][2] = new byte[] { 7, 4, 2 };
            r[7][3] = new byte[] { 0, 5 };
            return r;
        }
        /// <summary>
        /// Reached by 'L' or 'w'. Slots 5, 6 and 7 get 3, 3 and 4 rows. The leading byte 8 sits in
        /// slot 7, and slot 6 splits 0 to 7 into five and three.
        /// </summary>
        static byte[][][] define_codeOrder_19()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 5, 21, 27 };
            r[1][0] = new byte[] { 2, 27, 7, 4, 1 };
            r[2][0] = new byte[] { 3, 38, 10, 2, 6 };
            r[3][0] = new byte[] { 6, 58, 57, 3, 5 };
            r[4][0] = new byte[] { 7, 21, 30, 0, 7 };
            r[5][0] = new byte[] { 1, 57, 7, 38 };
            r[5][1] = new byte[] { 4, 6, 3, 2 };
            r[5][2] = new byte[] { 7, 1, 0, 5 };
            r[6][0] = new byte[] { 4, 30, 10, 58 };
            r[6][1] = new byte[] { 2, 6, 5, 1, 7 };
            r[6][2] = new byte[] { 3, 4, 0 };
            r[7][0] = new byte[] { 8, 11, 24, 28 };
            r[7][1] = new byte[] { 0, 6, 1 };
            r[7][2] = new byte[] { 7, 5, 3 };
            r[7][3] = new byte[] { 2, 4 };
            return r;
        }
        /// <summary>
        /// Reached by 'N' or 'O'. Slots 5, 6 and 7 get 4, 4 and 3 rows. Slot 5 is split 2, 2 and 4,
        /// with its largest group last, and slot 6 is split 3, 2 and 3.
        /// </summary>
        static byte[][][] define_codeOrder_20()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[4][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 6, 51, 25 };
            r[1][0] = new byte[] { 8, 45, 16, 0, 4 };
            r[2][0] = new byte[] { 3, 36, 51, 2, 6 };
            r[3][0] = new byte[] { 4, 46, 54, 1, 3 };
            r[4][0] = new byte[] { 7, 49, 25, 7, 5 };
            r[5][0] = new byte[] { 2, 45, 46, 36 };
            r[5][1] = new byte[] { 2, 3 };
            r[5][2] = new byte[] { 4, 1 };
            r[5][3] = new byte[] { 5, 0, 7, 6 };
            r[6][0] = new byte[] { 5, 54, 16, 49 };
            r[6][1] = new byte[] { 1, 5, 4 };
            r[6][2] = new byte[] { 6, 0 };
            r[6][3] = new byte[] { 7, 3, 2 };
            r[7][0] = new byte[] { 1, 15, 4, 3 };
            r[7][1] = new byte[] { 2, 3, 1, 5 };
            r[7][2] = new byte[] { 4, 6, 0, 7 };
            return r;
        }
        /// <summary>
        /// Reached by 'Q' or 'f'. Slots 5, 6 and 7 get 3, 3 and 4 rows. Slot 6 splits 0 to 7 into
        /// three and five, and slot 7 splits them 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_21()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 7, 4, 37 };
            r[1][0] = new byte[] { 1, 9, 59, 0, 2 };
            r[2][0] = new byte[] { 8, 56, 14, 1, 5 };
            r[3][0] = new byte[] { 4, 41, 4, 6, 3 };
            r[4][0] = new byte[] { 5, 24, 37, 4, 7 };
            r[5][0] = new byte[] { 3, 9, 56, 59 };
            r[5][1] = new byte[] { 2, 1, 0, 3 };
            r[5][2] = new byte[] { 4, 7, 6, 5 };
            r[6][0] = new byte[] { 6, 41, 24, 14 };
            r[6][1] = new byte[] { 0, 3, 4 };
            r[6][2] = new byte[] { 7, 5, 6, 2, 1 };
            r[7][0] = new byte[] { 2, 16, 26, 11 };
            r[7][1] = new byte[] { 3, 7, 0 };
            r[7][2] = new byte[] { 5, 4, 2 };
            r[7][3] = new byte[] { 1, 6 };
            return r;
        }
        /// <summary>
        /// Reached by 'R' or 'p'. Slots 5, 6 and 7 get 3, 3 and 4 rows. The middle bytes of
        /// r[0][0], 20 and 18, reappear in the same order in r[1][0]. Slot 5 is split into
        /// {0,1,2,3} and {4,5,7,6}.
        /// </summary>
        static byte[][][] define_codeOrder_22()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 1, 20, 18 };
            r[1][0] = new byte[] { 8, 20, 18, 0, 1 };
            r[2][0] = new byte[] { 5, 3, 60, 3, 4 };
            r[3][0] = new byte[] { 6, 48, 50, 5, 7 };
            r[4][0] = new byte[] { 7, 1, 35, 6, 2 };
            r[5][0] = new byte[] { 2, 3, 60, 48 };
            r[5][1] = new byte[] { 0, 1, 2, 3 };
            r[5][2] = new byte[] { 4, 5, 7, 6 };
            r[6][0] = new byte[] { 4, 50, 1, 35 };
            r[6][1] = new byte[] { 7, 2, 4, 3, 5 };
            r[6][2] = new byte[] { 6, 1, 0 };
            r[7][0] = new byte[] { 3, 29, 44, 34 };
            r[7][1] = new byte[] { 0, 6, 1 };
            r[7][2] = new byte[] { 3, 5, 2 };
            r[7][3] = new byte[] { 4, 7 };
            return r;
        }
        /// <summary>
        /// Reached by 'S' or 'v'. Slots 5, 6 and 7 get 3, 3 and 4 rows. Slot 5 splits 0 to 7 into
        /// three and five, slot 6 into five and three, and slot 7 into 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_23()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 2, 3, 31 };
            r[1][0] = new byte[] { 1, 3, 49, 7, 0 };
            r[2][0] = new byte[] { 8, 31, 54, 1, 2 };
            r[3][0] = new byte[] { 6, 10, 13, 4, 3 };
            r[4][0] = new byte[] { 7, 59, 27, 5, 6 };
            r[5][0] = new byte[] { 3, 54, 10, 13 };
            r[5][1] = new byte[] { 0, 1, 7 };
            r[5][2] = new byte[] { 2, 4, 3, 5, 6 };
            r[6][0] = new byte[] { 5, 59, 27, 49 };
            r[6][1] = new byte[] { 7, 3, 2, 4, 0 };
            r[6][2] = new byte[] { 1, 6, 5 };
            r[7][0] = new byte[] { 4, 45, 18, 30 };
            r[7][1] = new byte[] { 5, 7, 1 };
            r[7][2] = new byte[] { 6, 2, 3 };
            r[7][3] = new byte[] { 0, 4 };
            return r;
        }
        /// <summary>
        /// Reached by 'W' or 'k'. This is one of the two builders that give slot 5 five rows, so
        /// after row 0 it splits 0 to 7 into four pairs. Slots 6 and 7 get 3 rows each.
        /// </summary>
        static byte[][][] define_codeOrder_24()
        {
            byte[][][] r = define_codeOrder();
            // Five rows here, matched by the writes to r[5][0] through r[5][4] below. Writing
            // r[5][5] would throw IndexOutOfRangeException.
            r[5] = new byte[5][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 3, 46, 53 };
            r[1][0] = new byte[] { 1, 48, 47, 6, 7 };
            r[2][0] = new byte[] { 2, 46, 53, 1, 0 };
            r[3][0] = new byte[] { 8, 8, 11, 2, 3 };
            r[4][0] = new byte[] { 7, 23, 38, 5, 4 };
            r[5][0] = new byte[] { 4, 8, 11, 23 };
            r[5][1] = new byte[] { 7, 6 };
            r[5][2] = new byte[] { 0, 1 };
            r[5][3] = new byte[] { 3, 2 };
            r[5][4] = new byte[] { 5, 4 };
            r[6][0] = new byte[] { 6, 38, 48, 47 };
            r[6][1] = new byte[] { 4, 5, 6, 7 };
            r[6][2] = new byte[] { 1, 0, 2, 3 };
            r[7][0] = new byte[] { 5, 25, 57, 13 };
            r[7][1] = new byte[] { 2, 7, 4, 0 };
            r[7][2] = new byte[] { 3, 6, 1, 5 };
            return r;
        }
        /// <summary>
        /// Reached by 'X' or 'n'. Slots 5, 6 and 7 get 4, 3 and 4 rows. Slot 5 is split 4, 2 and 2,
        /// slot 6 is split three and five, and slot 7 is split 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_25()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 4, 35, 41 };
            r[1][0] = new byte[] { 1, 45, 2, 5, 6 };
            r[2][0] = new byte[] { 2, 35, 28, 0, 7 };
            r[3][0] = new byte[] { 3, 41, 50, 2, 1 };
            r[4][0] = new byte[] { 8, 43, 4, 3, 4 };
            r[5][0] = new byte[] { 5, 50, 43, 4 };
            r[5][1] = new byte[] { 6, 7, 0, 5 };
            r[5][2] = new byte[] { 1, 2 };
            r[5][3] = new byte[] { 3, 4 };
            r[6][0] = new byte[] { 7, 45, 2, 28 };
            r[6][1] = new byte[] { 5, 4, 6 };
            r[6][2] = new byte[] { 0, 2, 1, 7, 3 };
            r[7][0] = new byte[] { 6, 38, 60, 54 };
            r[7][1] = new byte[] { 3, 6, 0 };
            r[7][2] = new byte[] { 4, 5, 1 };
            r[7][3] = new byte[] { 2, 7 };
            return r;
        }
        /// <summary>
        /// Reached by 'a' or 'z'. Slots 5, 6 and 7 get 4, 3 and 4 rows. Slots 5 and 7 are each
        /// split 3, 3 and 2, and slot 6 is split four and four.
        /// </summary>
        static byte[][][] define_codeOrder_26()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 5, 29, 52 };
            r[1][0] = new byte[] { 2, 52, 5, 5, 4 };
            r[2][0] = new byte[] { 3, 40, 16, 1, 7 };
            r[3][0] = new byte[] { 8, 22, 19, 6, 0 };
            r[4][0] = new byte[] { 4, 20, 29, 2, 3 };
            r[5][0] = new byte[] { 1, 5, 19, 20 };
            r[5][1] = new byte[] { 5, 4, 2 };
            r[5][2] = new byte[] { 7, 3, 1 };
            r[5][3] = new byte[] { 0, 6 };
            r[6][0] = new byte[] { 6, 22, 40, 16 };
            r[6][1] = new byte[] { 4, 6, 5, 7 };
            r[6][2] = new byte[] { 3, 2, 1, 0 };
            r[7][0] = new byte[] { 7, 46, 24, 31 };
            r[7][1] = new byte[] { 0, 7, 3 };
            r[7][2] = new byte[] { 1, 6, 4 };
            r[7][3] = new byte[] { 2, 5 };
            return r;
        }
        /// <summary>
        /// Reached by 'd' or 'q'. Slots 5, 6 and 7 get 3, 4 and 4 rows. Slot 6 is split 3, 2 and 3,
        /// and slot 7 is split 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_27()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[4][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 6, 15, 61 };
            r[1][0] = new byte[] { 1, 9, 24, 0, 1 };
            r[2][0] = new byte[] { 3, 21, 30, 5, 2 };
            r[3][0] = new byte[] { 4, 15, 32, 3, 6 };
            r[4][0] = new byte[] { 5, 61, 33, 4, 7 };
            r[5][0] = new byte[] { 2, 9, 24, 21 };
            r[5][1] = new byte[] { 4, 1, 2, 3 };
            r[5][2] = new byte[] { 5, 7, 6, 0 };
            r[6][0] = new byte[] { 7, 30, 32, 33 };
            r[6][1] = new byte[] { 3, 4, 5 };
            r[6][2] = new byte[] { 7, 6 };
            r[6][3] = new byte[] { 2, 0, 1 };
            r[7][0] = new byte[] { 8, 55, 27, 22 };
            r[7][1] = new byte[] { 0, 5, 2 };
            r[7][2] = new byte[] { 6, 3, 4 };
            r[7][3] = new byte[] { 1, 7 };
            return r;
        }
        /// <summary>
        /// Reached by 'e' or 's'. Like define_codeOrder_24, it gives slot 5 five rows, four pairs
        /// after row 0. r[7][0] is {1, 32, 3, 1}, so its leading byte also appears as its last
        /// byte.
        /// </summary>
        static byte[][][] define_codeOrder_28()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[5][];
            r[6] = new byte[3][];
            r[7] = new byte[3][];
            r[0][0] = new byte[] { 7, 17, 6 };
            r[1][0] = new byte[] { 2, 60, 57, 7, 1 };
            r[2][0] = new byte[] { 4, 56, 17, 2, 6 };
            r[3][0] = new byte[] { 5, 12, 14, 3, 4 };
            r[4][0] = new byte[] { 6, 18, 6, 5, 0 };
            r[5][0] = new byte[] { 8, 60, 57, 18 };
            r[5][1] = new byte[] { 3, 2 };
            r[5][2] = new byte[] { 4, 5 };
            r[5][3] = new byte[] { 6, 7 };
            r[5][4] = new byte[] { 1, 0 };
            r[6][0] = new byte[] { 3, 12, 14, 56 };
            r[6][1] = new byte[] { 0, 2, 1 };
            r[6][2] = new byte[] { 3, 5, 4, 7, 6 };
            r[7][0] = new byte[] { 1, 32, 3, 1 };
            r[7][1] = new byte[] { 1, 2, 5, 3 };
            r[7][2] = new byte[] { 6, 7, 0, 4 };
            return r;
        }
        /// <summary>
        /// Reached by 'i' or 'u'. Slots 5, 6 and 7 get 4, 3 and 4 rows. The middle bytes of
        /// r[0][0], 55 and 42, reappear in r[1][0], and r[6][0] is {7, 51, 7, 34}, with 7 twice.
        /// </summary>
        static byte[][][] define_codeOrder_29()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[4][];
            r[6] = new byte[3][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 1, 55, 42 };
            r[1][0] = new byte[] { 8, 55, 42, 0, 1 };
            r[2][0] = new byte[] { 3, 44, 51, 6, 5 };
            r[3][0] = new byte[] { 4, 37, 7, 3, 2 };
            r[4][0] = new byte[] { 5, 26, 34, 7, 4 };
            r[5][0] = new byte[] { 6, 44, 37, 26 };
            r[5][1] = new byte[] { 0, 6, 1, 3 };
            r[5][2] = new byte[] { 5, 2 };
            r[5][3] = new byte[] { 7, 4 };
            r[6][0] = new byte[] { 7, 51, 7, 34 };
            r[6][1] = new byte[] { 3, 2, 0 };
            r[6][2] = new byte[] { 4, 7, 1, 6, 5 };
            r[7][0] = new byte[] { 2, 58, 2, 5 };
            r[7][1] = new byte[] { 2, 4, 1 };
            r[7][2] = new byte[] { 5, 3, 6 };
            r[7][3] = new byte[] { 0, 7 };
            return r;
        }
        /// <summary>
        /// Reached by 'r' or 'y'. Slots 5, 6 and 7 get 3, 4 and 4 rows. The middle bytes of
        /// r[0][0], 42 and 23, reappear in the same order in r[4][0]. Slot 6 is split 2, 3 and 3,
        /// and slot 7 is split 3, 3 and 2.
        /// </summary>
        static byte[][][] define_codeOrder_30()
        {
            byte[][][] r = define_codeOrder();
            r[5] = new byte[3][];
            r[6] = new byte[4][];
            r[7] = new byte[4][];
            r[0][0] = new byte[] { 4, 42, 23 };
            r[1][0] = new byte[] { 1, 1, 25, 7, 2 };
            r[2][0] = new byte[] { 5, 39, 58, 3, 0 };
            r[3][0] = new byte[] { 6, 36, 14, 1, 5 };
            r[4][0] = new byte[] { 7, 42, 23, 6, 4 };
            r[5][0] = new byte[] { 2, 1, 36, 25 };
            r[5][1] = new byte[] { 7, 2, 0, 4 };
            r[5][2] = new byte[] { 5, 3, 1, 6 };
            r[6][0] = new byte[] { 8, 39, 58, 14 };
            r[6][1] = new byte[] { 5, 0 };
            r[6][2] = new byte[] { 1, 4, 7 };
            r[6][3] = new byte[] { 6, 2, 3 };
            r[7][0] = new byte[] { 3, 28, 50, 17 };
            r[7][1] = new byte[] { 4, 7, 2 };
            r[7][2] = new byte[] { 0, 3, 5 };
            r[7][3] = new byte[] { 6, 1 };
            return r;
        }
    }
}
