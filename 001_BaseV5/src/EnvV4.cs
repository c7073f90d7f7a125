using System;
using Microsoft.Win32;
using System.IO;

namespace BaseV5
{
	/// <summary>
	/// レジストリから環境設定を読み込むクラス
	/// </summary>
	public class EnvV4
	{
		/// <summary>
		/// The current-user path is relative to HKEY_CURRENT_USER; the path below is relative to
		/// HKEY_USERS.
		/// </summary>
		private static string app_current_reg = @"Software\QuasaBex\SuperEntry";		//カレントユーザーでのレジストリ
		private static string app_users_reg = @".DEFAULT\Software\QuasaBex\SuperEntry";		//共通ユーザーでのレジストリ
		private string _entryInstallDir;	// スーパーエントリのパス名
		private string _entryCfgName;		// エントリファルの名前
		private int _TerminalNo;			// 端末番号
		private string _SETSYS;			// スーパーエントリのパス名
		private string _SETEXE;			//設定値
		private string _textFileExt;		// 新規フォーマットの拡張子
		private string _codeTable;		// 強制未入力文字
		private string _batFile;			// バッチファイル名

		/// <summary>
		/// ゲット/ファイル名
		/// </summary>
		public string CfgFileName
		{get{ return Path.Combine(_entryInstallDir, _entryCfgName) ;}}

		/// <summary>
		/// プロパティ/InstallProgramPath
		/// </summary>
		public string InstallProgramPath{get{ return _SETEXE ;}}

		/// <summary>
		/// プロパティ/InstallSystemPath
		/// </summary>
		public string InstallSystemPath{get{ return _SETSYS ;}}
		
		/// <summary>
		/// 新規フォーマットの拡張子
		/// </summary>
		public string ConvertDefaultExt{ get{return _textFileExt;} }
		/// <summary>
		/// プロパティ/TerminalNo
		/// </summary>
		public int TerminalNo
		{
			get{return _TerminalNo;}
		}
		/// <summary>
		/// EnvV4
		/// コンストラクタ
		/// </summary>
		public EnvV4()
		{
			_textFileExt = "";
			_codeTable = "";
			_batFile = "";
		}
		/// <summary>
		/// 初期化する
		/// </summary>
		public bool init()
		{
			// The shared copy runs only when InitRegCU returns true, which happens when the
			// current-user key is missing.
			if(InitRegCU() == true)
			{
				RegUSCopyToCU();
				if( InitRegCU() == true) return true;
				return false;
			}
			return false;
		}
		/// <summary>
		/// インターネットの初期設定をする
		/// </summary>
		/// <returns></returns>
		public bool DefaultInternetSetting(){
			RegistryKey regkey=null; try{
				// Opened writable (second argument true), because a value is set below.
				regkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings",true);
				//セキュリティの設定値を変更
				if(regkey!=null){
					regkey.SetValue("WarnOnZoneCrossing",0);
					regkey.Close();
				}
			}
			catch{}
			// Success here means only that the key could be opened; a failed SetValue is swallowed
			// by the catch.
			if(regkey==null){ return false; }
			return true;
		}
		////////////////////////////////////////////////////////////////////
		//	レジストリ（共通ユーザー用）を
		//	レジストリ（カレントユーザー用）にコピーする
		////////////////////////////////////////////////////////////////////
		private	void RegUSCopyToCU()
		{
			// Without a shared key there is nothing to copy.
			RegistryKey regkey=Registry.Users.OpenSubKey(app_users_reg);
			if(regkey == null) return;
			RegistryKey CUregkey=Registry.CurrentUser.CreateSubKey(app_current_reg);
			CUregkey.SetValue("SPCFG",regkey.GetValue("SPCFG"));
			CUregkey.SetValue("SYSDIR",regkey.GetValue("SYSDIR"));
			CUregkey.SetValue("TERM",regkey.GetValue("TERM"));
			CUregkey.SetValue("SETSYS",regkey.GetValue("SETSYS"));
			CUregkey.SetValue("SETEXE",regkey.GetValue("SETEXE"));
			CUregkey.Close();
			regkey.Close();
		}
		////////////////////////////////////////////////////////////////////
		//	SuperEntryに関連するレジストリ情報を得る
		////////////////////////////////////////////////////////////////////
		private	bool InitRegCU()
		{
			RegistryKey regkey = Registry.CurrentUser.OpenSubKey(app_current_reg);
			try{
				if(regkey != null){
					//システムのパスを読み出してルートパスとして利用
					this._entryInstallDir = regkey.GetValue("SYSDIR").ToString();
					//グローバル構成ファイル名を取得
					this._entryCfgName = regkey.GetValue("SPCFG").ToString();
					// TERM has to parse as an integer; otherwise the catch skips every value after
					// it and reports the key as not read.
					this._TerminalNo = Convert.ToInt32(regkey.GetValue("TERM").ToString());
					this._SETEXE = regkey.GetValue("SETEXE").ToString();
					this._SETSYS = regkey.GetValue("SETSYS").ToString();
					// BatFile, TextFileExt and CodeTable are optional, so their fields keep the
					// empty strings set in the constructor.
					object obj = regkey.GetValue("BatFile");
					if(obj != null)this._batFile = obj.ToString();
					obj = regkey.GetValue("TextFileExt");
					if(obj != null)this._textFileExt = obj.ToString();
					obj = regkey.GetValue("CodeTable");
					if(obj != null)this._codeTable = obj.ToString();
				}
			}
			catch{ return true; }
			finally{ if(regkey != null) regkey.Close(); }
			// Returns true when the key is missing or unreadable, and false when it was found and read.
			if(regkey == null) return true;
			return false;
		}
	}
}
