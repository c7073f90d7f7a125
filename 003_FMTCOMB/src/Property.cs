/*
 * Keeps four integer size settings and an output folder, and moves them to and from a key file
 * through Oedf. The parameterless read and write methods build a path one level above the per-user
 * application data folder, create that folder if it is missing, and pass the path to the overloads
 * that take a path. Reading copies each stored value over its field, and writing stores every
 * field before saving.
 */
using System.IO;
using System.Windows.Forms;
using BaseV5;

namespace FMTCOMB
{
    internal class Property
    {
        public bool readIniFile;

        public const int MODE_DISABLE = 0;
        public const int MODE_ENABLE = 1;

        public int enableWidth;
        public int enableHeight;
        public int valueWidth;
        public int valueHeight;

        private string initFile = defaultInitFile;

        public string outputFolder = "";

        public Property()
        {
        }

        /// <summary>
        /// プロパティをファイルから読み込む
        /// このメソッドではユーザーのアプリケーションデータフォルダのファイルを使用します
        /// </summary>
        /// <returns>
        /// 読込が正常に行われた場合true</returns>
        public bool ReadPropertyFromFile()
        {
            // GetDirectoryName drops the last segment of UserAppDataPath, so the file sits in that
            // folder's parent.
            string directoryPath = Path.GetDirectoryName(Application.UserAppDataPath);
            initFile = Path.Combine(directoryPath, defaultInitFile);

            if (!Directory.Exists(directoryPath))
            {
                // A failed create is ignored; the missing file then makes Init or Save return
                // false.
                try { Directory.CreateDirectory(directoryPath); }
                catch { }
            }
            return ReadPropertyFromFile(initFile);
        }

        /// <summary>
        /// プロパティをファイルから読み込む
        /// 読み込みファイルのパスを指定する
        /// </summary>
        /// <param name="initFilePath">読み込みファイルのパス</param>
        /// <returns>読込が正常に行われた場合true</returns>
        public bool ReadPropertyFromFile(string initFilePath)
        {
            Oedf oedf = new Oedf();
            // Init returns false for a missing or unreadable file, but the Get calls below still
            // run, and with nothing loaded each field keeps its current value.
            bool ret = oedf.Init(initFilePath);

            enableWidth = oedf.Get("enableWidth", enableWidth);
            enableHeight = oedf.Get("enableHeight", enableHeight);
            valueWidth = oedf.Get("valueWidth", valueWidth);
            valueHeight = oedf.Get("valueHeight", valueHeight);
            outputFolder = oedf.Get("outputFolder", outputFolder);
            return ret;
        }

        /// <summary>
        /// プロパティをファイルに書き込む
        /// このメソッドではユーザーのアプリケーションデータフォルダに保存されます
        /// </summary>
        public bool WritePropertyToFile()
        {
            string directoryPath = Path.GetDirectoryName(Application.UserAppDataPath);
            initFile = Path.Combine(directoryPath, defaultInitFile);

            if (!Directory.Exists(directoryPath))
            {
                try { Directory.CreateDirectory(directoryPath); }
                catch
                {
                }
            }
            return WritePropertyToFile(initFile);
        }

        /// <summary>
        /// プロパティをファイルに書き込む
        /// 書き込みファイルのパスを指定する
        /// </summary>
        /// <param name="initFilePath">書き込みファイルのパス</param>
        /// <returns>書込が正常に行われた場合true</returns>
        public bool WritePropertyToFile(string initFilePath)
        {
            Oedf oedf = new Oedf();
            oedf.Set("enableWidth", enableWidth);
            oedf.Set("enableHeight", enableHeight);
            oedf.Set("valueWidth", valueWidth);
            oedf.Set("valueHeight", valueHeight);
            // Oedf.Set skips an empty string, so an empty outputFolder is not written and reads
            // back as the field's current value.
            oedf.Set("outputFolder", outputFolder);

            return oedf.Save(initFilePath);
        }

        private const string defaultInitFile = "FMTCOMBProperty.ini";
    }
}
