/*
 * Holds the settings behind the Excel settings and form-creation tabs as public fields, along with
 * a list of accepted sheet types. The settings can be saved to and loaded from a key/value file
 * through Oedf. The overloads without an argument build the file path next to the per-user
 * application data folder, create that folder if needed, and then call the path overloads. The
 * read and write overloads use the same keys in the same order, so a setting added to one needs
 * the same key in the other. TemplateVer, UseFmtPropSize, AllOutputCheck, FmtName, the sheet-type
 * array and the lists are not saved.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

using BaseV5;

namespace excel2fmt
{
	partial class FMTProperty
	{
		public bool readIniFile;

		private const string defaultInitFile = "FMTProperty.ini";
		/// <summary>
		/// Starts as the bare file name; each call to an overload without an argument replaces it
		/// with the full path it builds.
		/// </summary>
		string initFile = defaultInitFile;

		// シートタイプ選択(参照ファイルのシートタイプは IsSelect()で判定する)
		// 		targetsheettype 	// FMT_SIT_XXX_
		// 		{
		// 			FMT_SIT_INPUTO  // 顧客照会　　　・・・　FMT_SIT_INPUTO_の入力帳票用として使用
		// 			FMT_SIT_INPUT   // 顧客登録　　　・・・　FMT_SIT_INPUT_の入力帳票用として使用
		// 			FMT_SIT_RIREKI  // 顧客照会履歴　・・・　FMT_SIT_RIREKI1_の印刷帳票用として使用
		// 		};	
		int[] targetsheettype = { 1, 3, 4 };

		/// <summary>
		/// Write-only: assigning replaces the whole array that IsSelect scans, so only the sheet
		/// types in the new array are accepted.
		/// </summary>
		public int[] TargetSheetType { set { targetsheettype = value; } }

		/// <summary>
		/// Scans the array in a straight line and reports whether sheettype appears in it; an empty
		/// array rejects every type. With the default {1, 3, 4}, IsSelect(3) is true and
		/// IsSelect(2) is false.
		/// </summary>
		public bool IsSelect(int sheettype)
		{
			for(int i = 0; i < targetsheettype.Length; i++){
				if(targetsheettype[i] == sheettype){
					return true;
				}
			}
			return false;
		}

		public const int FMT_MAXCOLUMN=2000;

		/// <summary>
		/// Marks a position, size or version field that has no value yet; several fields below
		/// start with it.
		/// </summary>
		public const int VAL_UNDEFINED=-1;

		// DIALOG前処理レイアウトチェック用定数
		public const int MODE_DISABLE = 0;
		public const int MODE_ENABLE = 1;

		// 画像のファイル配置存在チェックフラグ用定数
		public const int IF_NOP = 0;
		public const int IF_TOP = 1;
		public const int IF_BOTTOM = 2;

		// 個別書式(フォーム)情報のTreeNode作成チェック用フラグの定数
		public const string TEMP_FIXED = "標準のシート(固定)";


		// [エクセル設定]タブ用プロパティ

		
		// Basic設定
		public int ImageCheck;
		public int CommentCheck;

		// 位置固定設定
		public int TopLeftFlag;
		/// <summary>
		/// Both offsets stay VAL_UNDEFINED until they are set or read from the settings file.
		/// </summary>
		public int TopPos=VAL_UNDEFINED;
		public int LeftPos=VAL_UNDEFINED;

		// 水平レイアウト設定
		public int ColumnFlag;
		/// <summary>
		/// Column count and spacing start undefined, like the positions above.
		/// </summary>
		public int ColumnTimes=VAL_UNDEFINED;
		public int SpaceSize=VAL_UNDEFINED;
		/// <summary>
		/// Of these three, only the format size has a concrete default, 80 by 25; ImageSize stays
		/// undefined until set.
		/// </summary>
		public int FormatSize_X = 80,
				   FormatSize_Y = 25,
				   ImageSize = VAL_UNDEFINED;

		// 垂直レイアウト設定
		public int RowFlag;
		public int RowSize=VAL_UNDEFINED;

		// その他の設定
		public int ComWriteCheck;

		public bool UseFmtPropSize;	//エクセルファイルから読み込んだ設定ファイルのprop=x,yサイズ情報を、FormatSizeプロパティに配置サイズを上書きできるか？

		// [個別書式作成]タブ用プロパティ
		public string OutputFolder="";				// 出力フォルダパス
		/// <summary>
		/// Defaults to the TEMP_FIXED label.
		/// </summary>
		public string TemplateSheet = TEMP_FIXED;	// テンプレート帳票選択
		public int TemplateVer = VAL_UNDEFINED;		// テンプレートバージョン

		// エクセル書式選択ファイル情報
		private System.Collections.Generic.List<string> fmtFileList = new System.Collections.Generic.List<string>();
		/// <summary>
		/// The setter swaps in the caller's list object, so code that kept the old list will not
		/// see later changes.
		/// </summary>
		public System.Collections.Generic.List<string> FmtFileList { 
			get{ return fmtFileList; }
			set { fmtFileList = value; } 
		}

		private System.Collections.Generic.List<string> sheetnamelist = new System.Collections.Generic.List<string>();
		public System.Collections.Generic.List<string> Sheetnamelist { 
			get { return sheetnamelist; }
			set { sheetnamelist = value; } 
		}

		// 選択エクセル書式選択ファイル情報
		public string readExcelPath="";					// 作成元ファイルのパス
		// 作成した個別書式(フォーム)ファイルのパス
		public string writeExcelPath="";				// テンプレートから作成した書式ファイルパス

		// 作成される個別書式
		public ArrayList makeFmtList = new ArrayList();	// 個別書式複数作成用

		// その他
		public string FmtName;						// makeFmtList未使用時の作成予定書式名称

		// 全量作成モード
		public bool AllOutputCheck=false;			// 全量作成モード



		public bool ReadPropertyFromFile()
		{
			// GetDirectoryName drops the last segment of UserAppDataPath, so the settings file
			// sits one folder above that path.
			string appDir = Path.GetDirectoryName(System.Windows.Forms.Application.UserAppDataPath);
			initFile = Path.Combine( appDir, defaultInitFile);

			// Any error from CreateDirectory is swallowed; the read then goes ahead against a
			// folder that may still be missing.
			if(!Directory.Exists(appDir)){
				try{
					Directory.CreateDirectory(appDir);
				}catch {}
			}

			return ReadPropertyFromFile(initFile);
		}
		public bool ReadPropertyFromFile(string initFilePath)
		{
			// Every field below is assigned whatever Init returned, and the Init result becomes
			// this method's return value only after all fields are assigned.
			Oedf od = new Oedf();
			bool ret = od.Init(initFilePath, "[");

			// Each Get receives the field's current value as its second argument, so the defaults
			// above travel into the call.
			readExcelPath = od.Get("readExcelPath", readExcelPath);
			FormatSize_X = od.Get("FormatSize_X", FormatSize_X);
			FormatSize_Y = od.Get("FormatSize_Y", FormatSize_Y);
			ImageCheck = od.Get("ImageCheck", ImageCheck);
			ImageSize = od.Get("ImageSize", ImageSize);
			CommentCheck = od.Get("CommentCheck", CommentCheck);

			TopLeftFlag = od.Get("TopLeftFlag", TopLeftFlag);
			TopPos = od.Get("TopPos", TopPos);
			LeftPos = od.Get("LeftPos", LeftPos);

			ColumnFlag = od.Get("ColumnFlag", ColumnFlag);
			ColumnTimes = od.Get("ColumnTimes", ColumnTimes);
			SpaceSize = od.Get("SpaceSize", SpaceSize);

			RowFlag = od.Get("RowFlag", RowFlag);
			RowSize = od.Get("RowSize", RowSize);

			OutputFolder = od.Get("OutputFolder", OutputFolder);
			ComWriteCheck = od.Get("ComWriteCheck", ComWriteCheck);

			writeExcelPath = od.Get("writeExcelPath", writeExcelPath);
			TemplateSheet = od.Get("TemplateSheet", TemplateSheet);
			// Unlike the fields above, these five properties are given an empty string as the
			// second argument, not their current value.
			BoxExcelFile = od.Get("BoxExcelFile", "");
			BoxExcelFilePathForImage = od.Get("BoxExcelFilePathForImage", "");
			textBoxExcelPathForSp1 = od.Get("textBoxExcelPathForSp1", "");
			textBoxSp1PathForSp1Tab = od.Get("textBoxSp1PathForSp1Tab", "");
			textBoxMacPathForSp1Mac = od.Get("textBoxMacPathForSp1Mac", "");
			return ret;
		}
		public bool WritePropertyToFile()
		{
			// Builds the same path as ReadPropertyFromFile, so writes and reads without an
			// argument use the same file.
			string appDir = Path.GetDirectoryName(System.Windows.Forms.Application.UserAppDataPath);
			initFile = Path.Combine(appDir, defaultInitFile);

			if (!Directory.Exists(appDir))
			{
				try{
					Directory.CreateDirectory(appDir);
				} catch {}
			}

			return WritePropertyToFile(initFile);
		}
		public bool WritePropertyToFile(string initFilePath)
		{
			// The Oedf object is never given Init here, so only the keys set below go into the
			// Save call; the return value is Save's result.
			Oedf od = new Oedf();

			od.Set("readExcelPath", readExcelPath);
			od.Set("FormatSize_X", FormatSize_X);
			od.Set("FormatSize_Y", FormatSize_Y);
			od.Set("ImageCheck", ImageCheck);
			od.Set("ImageSize", ImageSize);
			od.Set("CommentCheck", CommentCheck);

			od.Set("TopLeftFlag", TopLeftFlag);
			od.Set("TopPos", TopPos);
			od.Set("LeftPos", LeftPos);

			od.Set("ColumnFlag", ColumnFlag);
			od.Set("ColumnTimes", ColumnTimes);
			od.Set("SpaceSize", SpaceSize);

			od.Set("RowFlag", RowFlag);
			od.Set("RowSize", RowSize);

			od.Set("OutputFolder", OutputFolder);
			od.Set("ComWriteCheck", ComWriteCheck);

			od.Set("writeExcelPath", writeExcelPath);
			od.Set("TemplateSheet", TemplateSheet); 
			od.Set("BoxExcelFile", BoxExcelFile); 
			od.Set("BoxExcelFilePathForImage", BoxExcelFilePathForImage);
			od.Set("textBoxExcelPathForSp1", textBoxExcelPathForSp1);
			od.Set("textBoxSp1PathForSp1Tab", textBoxSp1PathForSp1Tab);
			od.Set("textBoxMacPathForSp1Mac", textBoxMacPathForSp1Mac);
			return od.Save(initFilePath);
		}


		/// <summary>
		/// These auto-properties start as null and are saved and loaded under their own names,
		/// together with the fields above.
		/// </summary>
		public string BoxExcelFile { get; set; }
		public string BoxExcelFilePathForImage { get; set; }
		public string textBoxExcelPathForSp1 { get; set; }
		public string textBoxSp1PathForSp1Tab { get; set; }
		public string textBoxMacPathForSp1Mac { get; set; }
	}
}
