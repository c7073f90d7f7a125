using System.Windows.Forms;

namespace excel2fmt
{
    //xls2fmt.exe のバックグラウンドワーカー引数用
    internal partial class FMTProperty
    {
        /// <summary>
        /// Holds the worker's settings; flags such as CommentCheck and ImageCheck act only when
        /// equal to 1 or non-zero, as the counting code reads them.
        /// </summary>
        public int MessageOption;       //メッセージ出力
        public int MessageColumn;       //メッセージの列指定
        public int MessageRow;          //メッセージの行指定
        public int Column;              //列位置
        public int MainStatus;          //メインステータス
        public string XlsPath;          //ファイル名
        public string LockPath;         //Excel Lockファイル名
        public string XlsSheet;         //Excel シート名
        public string XlsData;
        public string XlsDataPath;
        public ExcelControl excel = null;   // Form1のエクセル用オブジェクト
        /// <summary>
        /// Row growth since the last resize; ExcelControl keeps its own incRow copy.
        /// </summary>
        public int incRowLine;              // サイズ変更用カウンター
        public int incRowLineBefore;              // サイズ変更用カウンター
        public int dataRow;
        public ContextMenuStrip contextMenu;    //このコンテキストメニューを受け渡す
        /// <summary>
        /// Handle passed as an int and cast to a pointer for the native calls, so it must come from
        /// the same process.
        /// </summary>
        public int lngFmt;                      //FMXファイル オブジェクトハンドル・情報 テーブルのインデックス

        //v4ver2対応 '２行２フィールドといった拡張対応
        public int fmt_item = 0;
        /// <summary>
        /// Lines per record before the multi-line layout; 2 is passed when the older line display
        /// is used.
        /// </summary>
        public int sub_line = 0;  ///拡張対応前はライン表示で2受けわたす
        public bool fmt_line_exp = false;
        public int fmt_name_col;
        public int fmt_kind_col;
        public int fmt_len_col;
        /// <summary>   フィールドNo </summary>
        public int fmt_fieldNo_col;
        ///<summary>    スタートコラム </summary>
        public int fmt_startCol_col;
        /// <summary>
        /// Sheet columns that hold the X and Y position of each field.
        /// </summary>
        public int fmt_posx_col, fmt_posy_col;

        /// <summary>   ビットコラム　ライン：-１ コラム：-1 </summary>
        public int bit_colum;
        ///<summary>    ビットライン </summary>
        public int bit_line;
        ///<summary>    ビット数 </summary>
        public int bit_cnt;

        /// <summary>   数値間「～」以外の区切り用文字列 </summary>
        public string dot_txt;
        /// <summary>
        /// Two kinsoku values kept apart so a per-sheet setting can differ from the standard one.
        /// </summary>
        public int kinsoku_std;
        public int kinsoku;
    }
}
