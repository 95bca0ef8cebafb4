namespace RenviRia.SharpWebBrowser {
    using System;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// 設定マネージャクラス
    /// </summary>
    public class ConfigurationManager : ConfigurationManagerBase {
        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManager"/> クラスのインスタンスを初期化します。
        /// </summary>
        public ConfigurationManager() {
        }

        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManager"/> クラスのインスタンスを指定したパス <paramref name="path"/> で初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        public ConfigurationManager( string path ) {
            // The base parameterless constructor runs first and does not load, so Load runs once
            // per construction.
            apppath = path;
            Load();
        }

        /// <summary>
        /// 使用する言語データ
        /// </summary>
        public void SetLangMgr( ILangMgr lang ) {
            this.frmConfig.SetLanguageManager( lang );
        }


        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManager"/> クラスのインスタンスを指定したパス <paramref name="path"/>、ファイル名 <paramref name="filename"/>、局所名 <paramref name="element"/>、保存した場合に保持する項目名・値の組み合わせ <paramref name="isdefault"/> で初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        /// <param name="filename">設定ファイルのファイル名</param>
        /// <param name="element">設定ファイルのルート要素名</param>
        /// <param name="isdefault">保存した場合に保持する項目名・値の組み合わせ</param>
        public ConfigurationManager( string path, string filename, string element, string[] isdefault ) {
            apppath = path;
            fname = filename;
            elename = element;
            defaultset = isdefault;
            Load();
        }

        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManager"/> クラスのインスタンスを指定したパス <paramref name="path"/>、読み取り専用であるかどうか <paramref name="isReadOnly"/> で初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        /// <param name="isReadOnly">読み取り専用であるかどうか</param>
        public ConfigurationManager( string path, bool isReadOnly ) {
            // Set before Load. The Set calls inside the base Load bind to the base method, so
            // loading is never blocked by the read-only flag.
            _readonly = isReadOnly;
            apppath = path;
            Load();
        }

        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManager"/> クラスのインスタンスを指定したパス <paramref name="path"/>、ファイル名 <paramref name="filename"/>、局所名 <paramref name="element"/>、保存した場合に保持する項目名・値の組み合わせ <paramref name="isdefault"/>、読み取り専用であるかどうか <paramref name="isReadOnly" /> で初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        /// <param name="filename">設定ファイルのファイル名</param>
        /// <param name="element">設定ファイルのルート要素名</param>
        /// <param name="isdefault">保存した場合に保持する項目名・値の組み合わせ</param>
        /// <param name="isReadOnly">読み取り専用であるかどうか</param>
        public ConfigurationManager( string path, string filename, string element, string[] isdefault, bool isReadOnly ) {
            _readonly = isReadOnly;
            apppath = path;
            fname = filename;
            elename = element;
            defaultset = isdefault;
            Load();
        }

        /// <summary>
        /// <see cref="ConfigurationManager"/> クラスのインスタンスが読み取り専用であるかどうかを取得します。
        /// </summary>
        public bool ReadOnly { get { return _readonly; } }

        /// <summary>
        /// 項目を追加します。読み取り専用であれば例外を投げます。
        /// </summary>
        /// <param name="key">項目名</param>
        /// <param name="value">項目の値</param>
        /// <returns>追加に成功した場合 true、失敗した場合 false</returns>
        new public bool Add( string key, object value ) {
            // These members hide the base ones rather than override them. A call made through a
            // ConfigurationManagerBase reference skips the read-only check.
            if( ReadOnly ) {
                throw new ReadOnlyException();
            }
            return base.Add( key, value );
        }

        /// <summary>
        /// 項目を追加・変更します。読み取り専用であれば例外を投げます。
        /// </summary>
        /// <param name="key">項目名</param>
        /// <param name="value">項目の値</param>
        new public bool Set( string key, object value ) {
            if( ReadOnly ) {
                throw new ReadOnlyException();
            }
            return base.Set( key, value );
        }

        /// <summary>
        /// 項目を削除します。読み取り専用であれば例外を投げます。
        /// </summary>
        /// <param name="key">項目名</param>
        /// <returns>削除に成功した場合 true、失敗した場合 false</returns>
        new public bool Remove( string key ) {
            if( ReadOnly ) {
                throw new ReadOnlyException();
            }
            return base.Remove( key );
        }

        /// <summary>
        /// パス、ファイル名、局所名、保存した場合に保持する項目名・値の組み合わせが現在のインスタンスのものと同一で、現在の設定内容と同一の <see cref="ConfigurationManager"/> クラスのインスタンスを作ります
        /// </summary>
        /// <returns><see cref="ConfigurationManager"/> クラスのインスタンス</returns>
        public ConfigurationManager Current2ReadOnly() {
            // The constructor first loads the file from disk. Clear then discards that, so the
            // copy holds only the current in-memory values. Values are copied by reference, through
            // the base Add, which the read-only check does not guard.
            ConfigurationManager rval = new ConfigurationManager( apppath, fname, elename, defaultset, true );
            rval.Clear();
            foreach( var item in conf.Keys ) {
                ( (ConfigurationManagerBase)rval ).Add( item, conf[item] );
            }
            return rval;
        }

        /// <summary>
        /// 現在値を削除します。
        /// </summary>
        public void Clear() {
            this.conf.Clear();
        }


        /// <summary>
        /// UAC 昇格用のシールドを付けます
        /// </summary>
        public void SetButtonUac() {
            ( (Button)this.frmConfig.AcceptButton ).FlatStyle = FlatStyle.System;
            // The shield only appears on a system-drawn button, so FlatStyle is set before the
            // message. Reading Handle creates the window handle if it does not exist yet. True in
            // lParam shows the shield.
            SendMessage( ( (Button)frmConfig.AcceptButton ).Handle, BCM_SETSHIELD, 0, true );
        }

        [DllImport( "user32.dll", EntryPoint = "SendMessage" )]
        internal extern static int SendMessage( IntPtr hWnd, uint msg, int wParam, bool lParam );
        const uint BCM_SETSHIELD = 0x0000160C;

        /// <summary>
        /// このアセンブリのバージョン情報を返します（テスト機能）
        /// </summary>
        /// <returns>{ Assembly の名前, バージョン情報, 作成者情報, モジュール名 } のリスト</returns>
        public string[] GetVersion() {
            Assembly asm = Assembly.GetExecutingAssembly();

            string[] vinfo = new string[4];
            // For example, "Foo.dll" becomes "Foo".
            vinfo[0] = asm.ManifestModule.Name.Replace( ".dll", "" );
            vinfo[1] = asm.GetName().Version.ToString();
            vinfo[2] = "tortato";
            vinfo[3] = asm.ManifestModule.Name;
            return vinfo;
        }

        bool _readonly;
    }

    /// <summary>
    /// 設定を XML として書き出すことができる <see cref="ConfigurationManager"/> クラスを表します。（テスト機能）
    /// </summary>
    public class ConfigurationManagerWithXmlSerializer : ConfigurationManager {
        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManagerWithXmlSerializer"/> クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        /// <param name="filename">設定ファイルのファイル名</param>
        /// <param name="element">設定ファイルのルート要素名</param>
        public ConfigurationManagerWithXmlSerializer( string path, string filename, string element ) {
            // These assign the fields declared in this class, which hide the base ones. The settings
            // themselves are the base conf, so Get and Set reach what Load and Save read and write.
            apppath = path;
            fname = filename;
            elename = element;
        }

        /// <summary>
        /// ディスクから設定を読み込みます。
        /// </summary>
        new public void Load() {
            FileStream fs = null;
            if( File.Exists( apppath + fname ) == true ) {
                fs = new FileStream( apppath + fname, FileMode.Open );
            } else {
                // A new file starts with empty settings: Save writes the empty root element.
                Save();
                return;
            }

            XmlReader xmlReader = XmlReader.Create( fs );

            try {
                // Throws unless the root element is named elename, and leaves the reader inside it
                // for the dictionary to read.
                xmlReader.ReadStartElement( elename );


                conf.ReadXml( xmlReader );
            } finally {
                xmlReader.Close();

                fs.Close();
            }
        }

        /// <summary>
        /// ディスクに設定を保存します。
        /// </summary>
        new public void Save() {
            FileStream fs = null;
            if( File.Exists( apppath + fname ) == true ) {
                fs = new FileStream( apppath + fname, FileMode.Truncate );
            } else {
                fs = new FileStream( apppath + fname, FileMode.Create );
            }

            XmlWriter xmlwriter = XmlWriter.Create( fs );

            xmlwriter.WriteStartDocument();
            xmlwriter.WriteStartElement( elename );

            conf.WriteXml( xmlwriter );

            // Closing the writer also ends the open root element and flushes it before the stream
            // is closed.
            xmlwriter.Close();

            fs.Close();

        }

        new string apppath, fname, elename;
    }
}
