namespace FMTCOMB
{
    partial class FormatMerge
    {
        public struct FMTHDRD
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 9)]
            public string ver;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
            public string name;                                        /* ﾌｫｰﾏｯﾄ名 */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] date;                         /* ﾌｫｰﾏｯﾄ作成ﾀｲﾑ */
            public short rec_cnt;                                      /* ﾚｺｰﾄﾞ数 */
            public ushort rec_len;                                      /* ﾚｺｰﾄﾞ長 */
            public byte pg_cnt;                                        /* ﾍﾟｰｼﾞ数 */
            public short data_len;                                  /* ﾃﾞｰﾀﾚｺｰﾄﾞ長 */
            public byte max_col;                                   /* 最大桁数 */
            public byte max_line;                                   /* 最大ﾗｲﾝ数 */
            public short comment_id;                                /* ｺﾒﾝﾄﾚｺｰﾄﾞID */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
            public short[] macro;           /* ﾏｸﾛ文字列ﾚｺｰﾄﾞID */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 10)]
            public string name_id;                       /* ﾌｫｰﾏｯﾄ名ﾚｺｰﾄﾞID */
            public byte max_line_view;                /* 最大ﾗｲﾝ数(表示領域) */
            public short str_cnt;                           /* 文字列ﾚｺｰﾄﾞのｺﾝﾊﾟｸﾄﾃｰﾌﾞﾙの長さ */
            public int str_sz;                              /* 文字列ﾚｺｰﾄﾞ長 */
            public short frec_id;                           /* ﾌｨｰﾙﾄﾞﾃﾞｰﾀﾚｺｰﾄﾞのｺﾝﾊﾟｸﾄﾃｰﾌﾞﾙ長 */
            public short test_img_id;                      /* 試用文書の画像ﾃﾞｰﾀ */
            public short img_whldsp_id;              /* 全画面表示の画像ﾃﾞｰﾀ */
            public ushort status_pos_id;                    /* ｽﾃｰﾀｽ表示位置 */
            public short img_nmldsp_id;           /* 通常表示の画像ﾃﾞｰﾀ */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
            public string dummy_1;                       /* ﾀﾞﾐｰ */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 15)]
            public short[] macro_ext;         /* ﾏｸﾛ文字列ﾚｺｰﾄﾞID2(中国語追加分) */
            public short attr_str_id;                    	/* 属性文字列ﾚｺｰﾄﾞID */
            public short attr_value_id;                    /* 属性番号ﾚｺｰﾄﾞID */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 53)]
            public int[] dummy2;                       /* ﾀﾞﾐｰ */
        }

        public struct FMT_ADD
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_01;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_02;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_03;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_04;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_05;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_06;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_07;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_08;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_09;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_10;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_11;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_12;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_13;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_14;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_15;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_01;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_02;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_03;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_04;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_05;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_06;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_07;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_08;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_09;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_10;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_11;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_12;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_13;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_14;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_ext_15;
            public int MaxColum;
            public int maxRow;
            public int sub_format_flag;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string name;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string commnet;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string attrnums;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string attrstrs;
        }

        // 20041220
        public struct FRECD
        {
            public short id;                    /* 未使用(2bytes) */
            public byte page;                    /* ページ番号(1byte) */
            public byte line;                    /* 縦方向位置(1byte) */
            public byte column;                  /* 横方向のパーフレーション位置(1byte) */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)]
            public string name;                     /* 項目名(20byte) */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] attr;                  /* 属性 */
            public short len;                   /* 有効長さ */
            public byte sign;                    /* 符号フラグ = 0:無し, = 1:有り  */
            public byte point;                   /* 小数点位置 = 小数点位置値 */
            public byte veri;                    /* ベリファイモード = 0:ないとき, = 1:モードあり, = 2:乗算モード */
            public short seq;                    /* 入力順序(1～) */
            public byte pad;                     /* パディング = 0;なし, = 1:有り */
            public short regular_exp_id;           /* 正規表現の文字列データレコードID */
            public byte dkind;                   /* 入力条件 */
            public byte tab;                     /* タブ */
            public byte jmp;                     /* ジャンプ */
            public byte bound;                   /* 境界入力 */
            public byte dup;                     /* 重複 */
            public byte modulo;                  /* モジュロチェック = 0:無し, = 1:有り */
            public short modulo_id;                /* モジュロデータ(1レコード) */
            public byte range_check;             /* レンジチェック = 	FRNG_NONE        0:無し     *  	FRNG_BOTH        1:両方   *  	FRNG_UPPERONLY   2:未満	        *  	FRNG_LOWERONLY   3:以下        */
            public short range_id;                 /* レンジデータ(2レコード) */
            public byte keisan_mode;             /* 計算のモード = 0:計算式不使用, = 1:出力時算出, = 2:入力時算出, = 3:次フィールドの初期値に使用 */
            public short keisan_id;                /* 計算データ(1,3,5レコード) */
            public short value_id;                 /* 初期値(1レコード) */
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 20)]
            public short[] macro_id;             /* マクロ文字列1-20のデータID入力ファイルレベルで管理 */
            // 枠情報  20041228 
            public ushort img_x;        // 0.1mm
            public ushort img_y;        // 0.1mm
            public byte db_type;   //最大文字数保存 
            public byte db_ID; //テキスト
            public byte db_fld;	//フィールド番号
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
            public string multi_max;		//同時見出し間隔[下位4bit]（横方向）         0.1mm
            public byte img_rate;               /* 拡大率(Y,X 同率) */
            public byte img_angle;              /* 角度(時計廻り Y- → X+ → Y+ → X-) */
            public ushort img_point_y1;
            public ushort img_point_x1;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
            public string usr_clr_id;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 1)]
            public string dummy3;
            public short rel_img_rate;        // 画像の相対拡大率
            public short img_dsp_id;          // 画像の表示フラグ(index)
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 2)]
            public uint[] dummy5;	/* ダミー */

            // 位置座標化
            public ushort pixel_X;      // img_x
            public ushort pixel_Y;      // img_y
            public ushort img_point_y2;
            public ushort img_point_x2;
            public short temp_value;          /**<  Dサーバー補正コメント取得用初期値(1レコード) */
            public short input_seq;           /**<  項目入力シーケンス設定用(1レコード) */
            public short pallet_no;          /**<  ランク情報  */
            public short sub_seq;            /**<  入力順追加情報  */
            public short partID;             /**<  分割帳票関連設定用part ID  */
            public short srcRecID;           /**<  元(分割前)項目のID  */

            public ushort alloc_size;                      /**<  冗長データ確保サイズ  */
            public ushort save_data_size;                  /**<  冗長データ保存サイズ  */
        }

        public struct FREC_ADD_EX
        {
            public byte FType;   
            public byte Page_No;  
            public byte FPos_X;   
            public byte FPos_Y;   
            public int FLen;  
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 20)]            
            public string sFName;   //Max 20  
            public int Hiki_Jun; 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]            
            public string sShoki; //Max 256  
            public int img_x;  
            public int img_y;  
            public int img_point_y1;  
            public int img_point_x1;  
            public int img_point_y2;  
            public int img_point_x2;                      
            public int img_rate;  
            public int img_angle;  
            public int InputSeq;  

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_01;   
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_02;  
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_03;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_04;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_05;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_06;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_07;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_08;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_09;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_10;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_11;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_12;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_13;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_14;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_15;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_16;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_17;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_18;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_19;
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]
            public string sEvent_20;
                        
            public byte attr_1;
            public byte attr_2;
            public byte attr_3;
            public byte attr_4;
            public byte sign;  
            public byte point;  
            public byte veri;  
            public byte pad;  
            public byte dkind;  
            public byte tab;  
            public byte jmp;  
            public byte bound;  
            public byte dup;  
            public byte modulo;  
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]            
            public string modulo_str;    //Max 256      
            public byte range_check;   
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
            public string range_str;   //Max 256  
            public byte keisan_mode;   
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
            public string keisan_str;  //Max 256  
            public byte db_ID; 
            public byte db_fld; 
            public short pallet_no;  
            public short sub_seq;  
            public short partID;  
            public short srcRecID; 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
            public string regular_exp_str;
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.RunButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.GetFmtButton = new System.Windows.Forms.Button();
            this.ClearButton = new System.Windows.Forms.Button();
            this.FmtLoadList = new System.Windows.Forms.ListBox();
            this.textBoxMergedFmtPath = new System.Windows.Forms.TextBox();
            this.FmtDestSelect = new System.Windows.Forms.Button();
            this.ForMerged = new System.Windows.Forms.Label();
            this.ForMaterials = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.UpItemButton = new System.Windows.Forms.Button();
            this.DownItemButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ButtonSort = new System.Windows.Forms.Button();
            this.txtSampleImage = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkWidth = new System.Windows.Forms.CheckBox();
            this.chkHeight = new System.Windows.Forms.CheckBox();
            this.txtValueWidth = new System.Windows.Forms.TextBox();
            this.txtValueHeight = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSampleImage = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RunButton
            // 
            this.RunButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.RunButton.Location = new System.Drawing.Point(340, 454);
            this.RunButton.Name = "RunButton";
            this.RunButton.Size = new System.Drawing.Size(88, 25);
            this.RunButton.TabIndex = 19;
            this.RunButton.Text = "実行";
            this.RunButton.UseVisualStyleBackColor = true;
            this.RunButton.Click += new System.EventHandler(this.RunButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.CloseButton.Location = new System.Drawing.Point(340, 504);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(88, 25);
            this.CloseButton.TabIndex = 20;
            this.CloseButton.Text = "閉じる";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // GetFmtButton
            // 
            this.GetFmtButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.GetFmtButton.Location = new System.Drawing.Point(340, 27);
            this.GetFmtButton.Name = "GetFmtButton";
            this.GetFmtButton.Size = new System.Drawing.Size(88, 25);
            this.GetFmtButton.TabIndex = 2;
            this.GetFmtButton.Text = "参照";
            this.GetFmtButton.UseVisualStyleBackColor = true;
            this.GetFmtButton.Click += new System.EventHandler(this.GetFmtButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.ClearButton.Location = new System.Drawing.Point(340, 206);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(88, 25);
            this.ClearButton.TabIndex = 9;
            this.ClearButton.Text = "全消去";
            this.ClearButton.UseVisualStyleBackColor = true;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // FmtLoadList
            // 
            this.FmtLoadList.AllowDrop = true;
            this.FmtLoadList.FormattingEnabled = true;
            this.FmtLoadList.HorizontalScrollbar = true;
            this.FmtLoadList.ItemHeight = 12;
            this.FmtLoadList.Location = new System.Drawing.Point(8, 27);
            this.FmtLoadList.Name = "FmtLoadList";
            this.FmtLoadList.Size = new System.Drawing.Size(326, 148);
            this.FmtLoadList.TabIndex = 1;
            this.FmtLoadList.DragDrop += new System.Windows.Forms.DragEventHandler(this.FmtLoadList_DragDrop);
            this.FmtLoadList.DragEnter += new System.Windows.Forms.DragEventHandler(this.FmtLoadList_DragEnter);
            // 
            // textBoxMergedFmtPath
            // 
            this.textBoxMergedFmtPath.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxMergedFmtPath.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.textBoxMergedFmtPath.Location = new System.Drawing.Point(8, 417);
            this.textBoxMergedFmtPath.Name = "textBoxMergedFmtPath";
            this.textBoxMergedFmtPath.Size = new System.Drawing.Size(326, 23);
            this.textBoxMergedFmtPath.TabIndex = 16;
            this.textBoxMergedFmtPath.TextChanged += new System.EventHandler(this.textBoxMergedFmtPath_TextChanged);
            // 
            // FmtDestSelect
            // 
            this.FmtDestSelect.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.FmtDestSelect.Location = new System.Drawing.Point(340, 416);
            this.FmtDestSelect.Name = "FmtDestSelect";
            this.FmtDestSelect.Size = new System.Drawing.Size(88, 25);
            this.FmtDestSelect.TabIndex = 18;
            this.FmtDestSelect.Text = "参照";
            this.FmtDestSelect.UseVisualStyleBackColor = true;
            this.FmtDestSelect.Click += new System.EventHandler(this.FmtDestSelect_Click);
            // 
            // ForMerged
            // 
            this.ForMerged.AutoSize = true;
            this.ForMerged.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.ForMerged.Location = new System.Drawing.Point(6, 397);
            this.ForMerged.Name = "ForMerged";
            this.ForMerged.Size = new System.Drawing.Size(239, 16);
            this.ForMerged.TabIndex = 15;
            this.ForMerged.Text = "③保存するフォーマットファイルの指定";
            // 
            // ForMaterials
            // 
            this.ForMaterials.AutoSize = true;
            this.ForMaterials.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.ForMaterials.Location = new System.Drawing.Point(6, 9);
            this.ForMaterials.Name = "ForMaterials";
            this.ForMaterials.Size = new System.Drawing.Size(239, 16);
            this.ForMaterials.TabIndex = 0;
            this.ForMaterials.Text = "①結合するフォーマットファイルの指定";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(97, 193);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "※リストの上から順に結合されます";
            // 
            // UpItemButton
            // 
            this.UpItemButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.UpItemButton.Location = new System.Drawing.Point(340, 89);
            this.UpItemButton.Name = "UpItemButton";
            this.UpItemButton.Size = new System.Drawing.Size(88, 25);
            this.UpItemButton.TabIndex = 4;
            this.UpItemButton.Text = "上に移動";
            this.UpItemButton.UseVisualStyleBackColor = true;
            this.UpItemButton.Click += new System.EventHandler(this.UpItemButton_Click);
            // 
            // DownItemButton
            // 
            this.DownItemButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.DownItemButton.Location = new System.Drawing.Point(340, 120);
            this.DownItemButton.Name = "DownItemButton";
            this.DownItemButton.Size = new System.Drawing.Size(88, 25);
            this.DownItemButton.TabIndex = 5;
            this.DownItemButton.Text = "下に移動";
            this.DownItemButton.UseVisualStyleBackColor = true;
            this.DownItemButton.Click += new System.EventHandler(this.DownItemButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.RemoveButton.Location = new System.Drawing.Point(340, 175);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(88, 25);
            this.RemoveButton.TabIndex = 8;
            this.RemoveButton.Text = "削除";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(97, 178);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "※結合できるフォーマットファイルは10個までです";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(184, 443);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(139, 12);
            this.label3.TabIndex = 17;
            this.label3.Text = "※フルパスで指定してください";
            // 
            // ButtonSort
            // 
            this.ButtonSort.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.ButtonSort.Location = new System.Drawing.Point(340, 58);
            this.ButtonSort.Name = "ButtonSort";
            this.ButtonSort.Size = new System.Drawing.Size(88, 25);
            this.ButtonSort.TabIndex = 3;
            this.ButtonSort.Text = "ソート";
            this.ButtonSort.UseVisualStyleBackColor = true;
            this.ButtonSort.Click += new System.EventHandler(this.ButtonSort_Click);
            // 
            // txtSampleImage
            // 
            this.txtSampleImage.AllowDrop = true;
            this.txtSampleImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSampleImage.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtSampleImage.Location = new System.Drawing.Point(8, 336);
            this.txtSampleImage.Name = "txtSampleImage";
            this.txtSampleImage.Size = new System.Drawing.Size(326, 23);
            this.txtSampleImage.TabIndex = 13;
            this.txtSampleImage.TextChanged += new System.EventHandler(this.txtSampleImage_TextChanged);
            this.txtSampleImage.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragDrop);
            this.txtSampleImage.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragEnter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.label4.Location = new System.Drawing.Point(6, 245);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(234, 16);
            this.label4.TabIndex = 10;
            this.label4.Text = "②画像関連付け・左上位置の増分";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtValueHeight);
            this.groupBox1.Controls.Add(this.txtValueWidth);
            this.groupBox1.Controls.Add(this.chkHeight);
            this.groupBox1.Controls.Add(this.chkWidth);
            this.groupBox1.Location = new System.Drawing.Point(12, 246);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(322, 71);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            this.groupBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragDrop);
            this.groupBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragEnter);
            // 
            // chkWidth
            // 
            this.chkWidth.AllowDrop = true;
            this.chkWidth.AutoSize = true;
            this.chkWidth.Location = new System.Drawing.Point(6, 24);
            this.chkWidth.Name = "chkWidth";
            this.chkWidth.Size = new System.Drawing.Size(90, 16);
            this.chkWidth.TabIndex = 0;
            this.chkWidth.Text = "右方向増分：";
            this.chkWidth.UseVisualStyleBackColor = true;
            this.chkWidth.CheckedChanged += new System.EventHandler(this.chkWidth_CheckedChanged);
            this.chkWidth.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragDrop);
            this.chkWidth.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragEnter);
            // 
            // chkHeight
            // 
            this.chkHeight.AllowDrop = true;
            this.chkHeight.AutoSize = true;
            this.chkHeight.Location = new System.Drawing.Point(6, 46);
            this.chkHeight.Name = "chkHeight";
            this.chkHeight.Size = new System.Drawing.Size(90, 16);
            this.chkHeight.TabIndex = 1;
            this.chkHeight.Text = "下方向増分：";
            this.chkHeight.UseVisualStyleBackColor = true;
            this.chkHeight.CheckedChanged += new System.EventHandler(this.chkHeight_CheckedChanged);
            this.chkHeight.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragDrop);
            this.chkHeight.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragEnter);
            // 
            // txtValueWidth
            // 
            this.txtValueWidth.AllowDrop = true;
            this.txtValueWidth.Enabled = false;
            this.txtValueWidth.Location = new System.Drawing.Point(102, 22);
            this.txtValueWidth.MaxLength = 5;
            this.txtValueWidth.Name = "txtValueWidth";
            this.txtValueWidth.Size = new System.Drawing.Size(100, 19);
            this.txtValueWidth.TabIndex = 2;
            this.txtValueWidth.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragDrop);
            this.txtValueWidth.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragEnter);
            // 
            // txtValueHeight
            // 
            this.txtValueHeight.AllowDrop = true;
            this.txtValueHeight.Enabled = false;
            this.txtValueHeight.Location = new System.Drawing.Point(102, 44);
            this.txtValueHeight.MaxLength = 5;
            this.txtValueHeight.Name = "txtValueHeight";
            this.txtValueHeight.Size = new System.Drawing.Size(100, 19);
            this.txtValueHeight.TabIndex = 3;
            this.txtValueHeight.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragDrop);
            this.txtValueHeight.DragEnter += new System.Windows.Forms.DragEventHandler(this.textBoxImage_DragEnter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 320);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "参考画像ファイル：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(70, 362);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(253, 12);
            this.label6.TabIndex = 21;
            this.label6.Text = "※ファイルをドロップするか、フルパスで指定してください";
            // 
            // btnSampleImage
            // 
            this.btnSampleImage.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.btnSampleImage.Location = new System.Drawing.Point(340, 335);
            this.btnSampleImage.Name = "btnSampleImage";
            this.btnSampleImage.Size = new System.Drawing.Size(88, 25);
            this.btnSampleImage.TabIndex = 14;
            this.btnSampleImage.Text = "参照";
            this.btnSampleImage.UseVisualStyleBackColor = true;
            this.btnSampleImage.Click += new System.EventHandler(this.btnSampleImage_Click);
            // 
            // FormatMerge
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(435, 538);
            this.Controls.Add(this.btnSampleImage);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtSampleImage);
            this.Controls.Add(this.ButtonSort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ForMaterials);
            this.Controls.Add(this.ForMerged);
            this.Controls.Add(this.FmtDestSelect);
            this.Controls.Add(this.textBoxMergedFmtPath);
            this.Controls.Add(this.FmtLoadList);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.DownItemButton);
            this.Controls.Add(this.UpItemButton);
            this.Controls.Add(this.GetFmtButton);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.RunButton);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormatMerge";
            this.Text = "FMT結合ツール";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button RunButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Button GetFmtButton;
        private System.Windows.Forms.Button ClearButton;
        private System.Windows.Forms.ListBox FmtLoadList;
        private System.Windows.Forms.TextBox textBoxMergedFmtPath;
        private System.Windows.Forms.Button FmtDestSelect;
        private System.Windows.Forms.Label ForMerged;
        private System.Windows.Forms.Label ForMaterials;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button UpItemButton;
        private System.Windows.Forms.Button DownItemButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ButtonSort;
        private System.Windows.Forms.TextBox txtSampleImage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtValueHeight;
        private System.Windows.Forms.TextBox txtValueWidth;
        private System.Windows.Forms.CheckBox chkHeight;
        private System.Windows.Forms.CheckBox chkWidth;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnSampleImage;
    }
}
