/*
 * Keeps settings as key and value pairs in `conf`, read from and written to an XML file at
 * `apppath + fname` whose root element is `elename`. `Load` reads each child element as a string
 * and turns the `WindowState` and `NewTabOpenMode` values into enums. When there is no file,
 * `Load` seeds the `defaultset` pair and calls `Save` to create one. Getters work by key or by
 * position in the dictionary's enumeration order, and most of them log the exception and return
 * null, empty, -1 or false on failure. A static list of property sheets, shared by every instance,
 * fills the list box of the owned `Configure` dialog.
 */
namespace RenviRia.SharpWebBrowser {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Xml;
    using System.Windows.Forms;

    /// <summary>
    /// 設定マネージャの基底クラス
    /// </summary>
    public abstract class ConfigurationManagerBase {
        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManagerBase"/> クラスのインスタンスを初期化します。
        /// </summary>
        public ConfigurationManagerBase() {
        }

        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManagerBase"/> クラスのインスタンスを指定したパス <paramref name="path"/> で初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        public ConfigurationManagerBase( string path ) {
            apppath = path;
            // `Load` runs with the `fname`, `elename` and `defaultset` values from the field
            // initializers, because initializers run before this constructor body.
            Load();
        }

        /// <summary>
        /// 設定マネージャ <see cref="ConfigurationManagerBase"/> クラスのインスタンスをパス <paramref name="path"/>、ファイル名 <paramref name="filename"/>、局所名 <paramref name="element"/>、初期値設定 <paramref name="isdefault"/> で初期化します。
        /// </summary>
        /// <param name="path">設定ファイルの存在するディレクトリのパス</param>
        /// <param name="filename">設定ファイルのファイル名</param>
        /// <param name="element">設定ファイルのルート要素名</param>
        /// <param name="isdefault">初期設定</param>
        public ConfigurationManagerBase( string path, string filename, string element, string[] isdefault ) {
            apppath = path;
            fname = filename;
            elename = element;
            defaultset = isdefault;
            // All four fields are assigned before `Load`, because `Load` reads every one of them
            // to find and parse the file.
            Load();
        }

        /// <summary>
        /// 例外処理：コンソールに出力
        /// </summary>
        /// <param name="ex">例外</param>
        internal void WriteConsoleError( Exception ex ) {
            // This is the common failure path: members call it and then return their fallback
            // value instead of rethrowing.
            Console.WriteLine( ex.Message + "\r\n" + ex.StackTrace );
        }

        /// <summary>
        /// ディスクから設定を読み込みます
        /// </summary>
        /// <returns>設定の読み込みが成功した場合 true、失敗した場合 false</returns>
        public bool Load() {
            FileStream fs = null;
            // The path is plain string concatenation with no separator added, so `apppath` and
            // `fname` must join into a valid path themselves.
            if( File.Exists( apppath + fname ) == true ) {
                try {
                    // An `IOException` here, for example from a file held open elsewhere, is
                    // logged and `Load` returns false before `conf` is touched, so the earlier
                    // values stay.
                    fs = new FileStream( apppath + fname, FileMode.Open );
                } catch( IOException ex ) {
                    WriteConsoleError( ex );
                    return false;
                }
                XmlReader xmlreader = XmlReader.Create( fs );
                // Exactly five nodes are skipped before the settings are read. If the reader is
                // not then on an element, the loop below adds nothing and `conf` ends up empty.
                for( int i = 0; i < 5; i++ ) {
                    xmlreader.Read();
                }
                // Clearing happens only after the file has opened, so a failed open never wipes
                // the settings already held.
                conf.Clear();
                _count = 0;

                while( xmlreader.NodeType == XmlNodeType.Element ) {
                    // `ReadElementString` takes the element's text content, so every value goes in
                    // as a string, and the element name becomes the key.
                    conf.Add( xmlreader.Name, xmlreader.ReadElementString() );
                    // `Last()` is taken to be the key just added. `Set` then finds that key
                    // already present and overwrites the string with an enum without changing the
                    // count.
                    switch( conf.Keys.Last() ) {
                        case "WindowState": {
                                switch( conf.Values.Last().ToString() ) {
                                    case "Normal":
                                        this.Set( "WindowState", FormWindowState.Normal );
                                        break;
                                    case "Maximized":
                                        this.Set( "WindowState", FormWindowState.Maximized );
                                        break;
                                    default:
                                        // Any other text, including an empty one, falls to
                                        // `Minimized`; for example `Maximised` loads as
                                        // `Minimized`.
                                        this.Set( "WindowState", FormWindowState.Minimized );
                                        break;
                                }
                                break;
                            }
                        case "NewTabOpenMode": {
                                switch( conf.Values.Last().ToString() ) {
                                    case "hp":
                                    case "Homepage":
                                    case "eDefaultConfig":
                                    case "AddressToCopy":
                                        this.Set( "NewTabOpenMode", TabOpenMode.Homepage );
                                        break;
                                    case "blank":
                                    case "Blank":
                                    case "eEmpty":
                                        this.Set( "NewTabOpenMode", TabOpenMode.Blank );
                                        break;
                                    default:
                                        // Four spellings map to `Homepage` and three to `Blank`.
                                        // Everything else, such as an empty value, becomes
                                        // `Search`.
                                        this.Set( "NewTabOpenMode", TabOpenMode.Search );
                                        break;
                                }
                                break;
                            }
                    }
                    // The count rises once per element read. `conf.Add` above does not raise it,
                    // so the count is kept here instead.
                    this._count++;
                    // `ReadElementString` already leaves the reader after the end tag. This `Read`
                    // moves one node further, which lands on the next element only if exactly one
                    // node, such as indentation whitespace, lies between siblings.
                    xmlreader.Read();
                }

                xmlreader.Close();
                fs.Close();
            } else {
                // Only the first two entries of `defaultset` are used, as key and value. A null
                // `defaultset` creates the file with an empty root.
                if( defaultset != null ) {
                    conf.Add( defaultset[0], defaultset[1] );
                }
                Save();
            }
            // True is returned on both the read path and the create path, whatever `Save` reports.
            return true;
        }

        /// <summary>
        /// ディスクに設定を保存します
        /// </summary>
        /// <returns>設定の保存が成功した場合 true、失敗した場合 false</returns>
        public bool Save() {
            FileStream fs = null;
            try {
                if( File.Exists( apppath + fname ) == true ) {
                    // `Truncate` empties an existing file so that fewer settings than before leave
                    // no trailing old content. `Create` makes a new file.
                    fs = new FileStream( apppath + fname, FileMode.Truncate );
                } else {
                    fs = new FileStream( apppath + fname, FileMode.Create );
                }
            } catch( IOException ex ) {
                WriteConsoleError( ex );
                return false;
            }

            // Indenting puts each setting on its own line under the root.
            var setting = new XmlWriterSettings() { Indent = true };
            try {
                XmlWriter xmlWriter = XmlWriter.Create( fs, setting );

                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement( elename );

                foreach( var key in conf.Keys ) {
                    // Each value is written through `ToString`, so enums become names such as
                    // `Maximized`, which `Load` maps back, and booleans become `True` or `False`.
                    // A key that is not a valid XML name makes this throw, which the catch below
                    // turns into false.
                    xmlWriter.WriteElementString( key, ( conf[key] ).ToString() );
                }

                xmlWriter.WriteEndElement();

                xmlWriter.Flush();
                xmlWriter.Close();
                fs.Close();
            } catch( Exception ex ) {
                // Any writer failure is logged and the stream is closed before returning false.
                WriteConsoleError( ex );
                fs.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 項目の存在を確認します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <returns>存在すれば真</returns>
        public bool IsContains( string key ) {
            return ( conf.ContainsKey( key ) );
        }

        /// <summary>
        /// 項目の値を取得します
        /// </summary>
        /// <param name="key">項目名</param>
        public object Get( string key ) {
            try {
                // A missing key is logged and gives null, so null cannot be told apart from a
                // stored null value.
                return ( conf[key] );
            } catch( KeyNotFoundException ex ) {
                WriteConsoleError( ex );
                return null;
            }
        }

        /// <summary>
        /// 項目の値を取得します
        /// </summary>
        /// <param name="id">ID</param>
        public object Get( int id ) {
            try {
                // `id` is a position in the dictionary's value enumeration, and `ToList` copies
                // every value on each call. A negative `id`, or one equal to or above the count,
                // is caught and gives null.
                return ( conf.Values.ToList()[id] );
            } catch( ArgumentOutOfRangeException ex ) {
                WriteConsoleError( ex );
                return null;
            }
        }

        /// <summary>
        /// 項目の値を Type によって変換します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <param name="type">型</param>
        /// <returns>型</returns> 
        public object GetObj( string key, Type type ) {
            switch( key ) {
                // For these two keys `type` is ignored and the same mapping as `Load` is applied,
                // whether the stored value is an enum or its text. The lookup sits outside any
                // try, so the key must exist.
                case "WindowState": {
                        switch( ( conf[key] ).ToString() ) {
                            case "Normal":
                                return FormWindowState.Normal;
                            case "Maximized":
                                return FormWindowState.Maximized;
                            default:
                                return FormWindowState.Minimized;
                        }
                    }
                case "NewTabOpenMode": {
                        switch( ( conf[key] ).ToString() ) {
                            case "hp":
                            case "Homepage":
                            case "eDefaultConfig":
                            case "AddressToCopy":
                                return TabOpenMode.Homepage;
                            case "blank":
                            case "Blank":
                            case "eEmpty":
                                return TabOpenMode.Blank;
                            default:
                                return TabOpenMode.Search;
                        }
                    }
                default:
                    try {
                        // The value must convert through `IConvertible`: the string "42" with
                        // `typeof(int)` gives 42, while "abc" fails, is logged and gives null. A
                        // missing key also lands in this catch.
                        return Convert.ChangeType( ( conf[key] ), type );
                    } catch( Exception ex ) {
                        WriteConsoleError( ex );
                        return null;
                    }
            }
        }

        /// <summary>
        /// 項目の値を Type によって変換します
        /// </summary>
        /// <param name="id">ID</param>
        /// <param name="type">型</param>
        /// <returns>型</returns> 
        public object GetObj( int id, Type type ) {
            try {
                // Same conversion as the key overload, with any failure, out-of-range positions
                // included, giving null.
                return Convert.ChangeType( ( conf.Values.ToList()[id] ), type );
            } catch( Exception ex ) {
                WriteConsoleError( ex );
                return null;
            }
        }

        /// <summary>
        /// 項目の値を文字列に変換します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <returns>文字列</returns>
        public string GetStr( string key ) {
            // まずはオブジェクトで取得
            object obj = null;
            try {
                obj = conf[key];
            } catch( KeyNotFoundException ex ) {
                WriteConsoleError( ex );
                return String.Empty;
            }

            // それを文字列に変換
            try {
                // This is a cast, not a conversion, so an enum stored by `Load` or a bool written
                // back by `GetBool` fails here, is logged and gives an empty string.
                return (string)obj;
            } catch( InvalidCastException ex ) {
                WriteConsoleError( ex );
                return String.Empty;
            }
        }

        /// <summary>
        /// 項目の値を文字列に変換します
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>文字列</returns>
        public string GetStr( int id ) {
            // まずはオブジェクトで取得
            object obj = null;
            try {
                obj = conf.Values.ToList()[id];
            } catch( ArgumentOutOfRangeException ex ) {
                WriteConsoleError( ex );
                return String.Empty;
            }

            // それを文字列に変換
            try {
                // Same cast rule as the key overload: a non-string value gives an empty string.
                return (string)obj;
            } catch( InvalidCastException ex ) {
                WriteConsoleError( ex );
                return String.Empty;
            }
        }

        /// <summary>
        /// 項目の値を整数型に変換します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <returns>整数型</returns>
        public int GetInt32( string key ) {
            // まずはオブジェクトで取得
            object obj = null;
            try {
                // A missing key gives -1 before any conversion is tried.
                obj = conf[key];
            } catch( KeyNotFoundException ex ) {
                WriteConsoleError( ex );
                return -1;
            }

            // それを整数型に変換
            try {
                // -1 stands for both a bad key or id and a failed conversion, so a stored -1 cannot be
                // told apart from them.
                return Convert.ToInt32( obj );
            } catch( Exception ex ) {
                WriteConsoleError( ex );
                return -1;
            }
        }

        /// <summary>
        /// 項目の値を整数型に変換します
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>整数型</returns>
        public int GetInt32( int id ) {
            // まずはオブジェクトで取得
            object obj = null;
            try {
                obj = conf.Values.ToList()[id];
            } catch( ArgumentOutOfRangeException ex ) {
                WriteConsoleError( ex );
                return -1;
            }

            // それを整数型に変換
            try {
                // `Convert.ToInt32` parses text such as "42" and accepts enums and numbers. Text
                // such as "4.5" fails and gives -1.
                return Convert.ToInt32( obj );
            } catch( Exception ex ) {
                WriteConsoleError( ex );
                return -1;
            }
        }

        /// <summary>
        /// 項目の値を論理型に変換します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <returns>論理型</returns>
        public bool GetBool( string key ) {
            // まずはオブジェクトで取得
            object obj = null;
            try {
                obj = conf[key];
            } catch( KeyNotFoundException ex ) {
                WriteConsoleError( ex );

                return false;
            }

            // Six spellings are accepted. The parsed bool is written back into `conf`, so a later
            // `Save` writes `True` or `False`, and `GetStr` on this key then fails its cast.
            switch( obj.ToString() ) {
                case "1":
                case "True":
                case "true":
                    conf[key] = true;
                    return true;
                case "0":
                case "false":
                case "False":
                    conf[key] = false;
                    return false;
                default:
                    // Unlike the positional overload, unrecognised text throws to the caller
                    // instead of returning false.
                    throw new InvalidCastException();
            }

        }

        /// <summary>
        /// 項目の値を論理型に変換します
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>論理型</returns>
        public bool GetBool( int id ) {
            // まずはオブジェクトで取得
            object obj = null;
            try {
                obj = conf.Values.ToList()[id];
            } catch( ArgumentOutOfRangeException ex ) {
                WriteConsoleError( ex );
                return false;
            }

            // それを論理型に変換
            if( obj.ToString() == "1" || obj.ToString() == "0" || obj.ToString() == "True" || obj.ToString() == "False" || obj.ToString() == "true" || obj.ToString() == "false" ) {
                return obj.ToString() == "1" || obj.ToString() == "True" || obj.ToString() == "true";
            } else {
                WriteConsoleError( new ArgumentException() );
                return false;
            }
        }

        /// <summary>
        /// 項目を追加します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <param name="value">項目の値</param>
        /// <returns>追加に成功した場合 真、失敗した場合 偽</returns>
        public bool Add( string key, object value ) {
            try {
                // A duplicate key throws `ArgumentException`, which is logged and returns false.
                // The count rises only when the add succeeds.
                conf.Add( key, value );
                _count++;
            } catch( ArgumentException ex ) {
                WriteConsoleError( ex );
                return false;
            }
            return true;
        }

        /// <summary>
        /// 項目を追加・変更します。
        /// </summary>
        /// <param name="key">項目名</param>
        /// <param name="value">項目の値</param>
        public bool Set( string key, object value ) {
            try {
                // An existing key is overwritten with the count unchanged. A new key goes through
                // `Add`, which counts it.
                if( conf.ContainsKey( key ) == true ) {
                    conf[key] = value;
                } else {
                    // `this.Add` binds to this class's `Add` even on a derived instance whose
                    // `Add` hides it with `new`, so a read-only check there is not reached from
                    // here.
                    this.Add( key, value );
                }
            } catch( Exception ex ) {
                WriteConsoleError( ex );
                return false;
            }
            return true;
        }

        /// <summary>
        /// 項目を削除します
        /// </summary>
        /// <param name="key">項目名</param>
        /// <returns>削除に成功した場合 真、失敗した場合 偽</returns>
        public bool Remove( string key ) {
            try {
                // An absent key returns false, and the count falls only when an entry was actually
                // removed.
                if( !conf.Remove( key ) ) {
                    return false;
                }
                _count--;
                return true;
            } catch( NullReferenceException ex ) {
                WriteConsoleError( ex );
                return false;
            }
        }

        /// <summary>
        /// 含まれる項目の数
        /// </summary>
        public int Count { get { return _count; } }

        /// <summary>
        /// Static, so every manager instance and every `Configure` dialog share one list. Its order
        /// must match `listBox1`, because the dialog maps the selected index straight into this
        /// list.
        /// </summary>
        static internal List<ISWBPropertySheet> propsheet = new List<ISWBPropertySheet>();
        /// <summary>
        /// Values are strings after `Load`, except the two enum keys and any bool written back by
        /// `GetBool` or stored by callers.
        /// </summary>
        internal SerializableDictionary<string, object> conf = new SerializableDictionary<string, object>();
        /// <summary>
        /// Each manager owns one dialog, created along with the manager.
        /// </summary>
        protected Configure frmConfig = new Configure();

        public DialogResult ShowConfigDialog() {
            // The list box is filled only while it is empty, in list order, so item i names
            // `propsheet[i]`.
            if( this.frmConfig.listBox1.Items.Count == 0 ) {
                for( int i = 0; i < propsheet.Count; i++ ) {
                    this.frmConfig.listBox1.Items.Add( propsheet[i].GetPropertySheetName() );
                }
            }
            return this.frmConfig.ShowDialog();
        }

        public void AddPropertySheet( ISWBPropertySheet prop ) {
            propsheet.Add( prop );
            // A sheet is added to the list box only if it is already filled. An empty list box
            // gets every sheet on the next `ShowConfigDialog`, so no name appears twice.
            if( this.frmConfig.listBox1.Items.Count != 0 ) {
                this.frmConfig.listBox1.Items.Add( prop.GetPropertySheetName() );
            }
        }

        public void ResetConfigDialog() {
            // The old dialog is disposed and replaced, and the new one's empty list box is
            // refilled from `propsheet` by `ShowConfigDialog`.
            this.frmConfig.Dispose();
            this.frmConfig = new Configure();
            this.ShowConfigDialog();
        }

        public void ResetPropertyList() {
            // This replaces the shared list for every instance. List boxes that are already filled
            // keep their items.
            propsheet = new List<ISWBPropertySheet>();
        }

        public string SolveIndex( Object value ) {
            // Returns the first key, in enumeration order, whose value `Equals` the argument. A
            // stored string "True" does not match the bool true. Null means no match.
            for( int i = 0; i < conf.Count; i++ ) {
                if( conf.Values.ToList()[i].Equals( value ) == true )
                    return conf.Keys.ToList()[i];
            }
            return null;
        }

        public bool ChangeIndex( string oldindex, string newindex ) {
            object obj = null;
            try {
                // A missing old key is logged and returns false with nothing changed.
                obj = conf[oldindex];
            } catch( KeyNotFoundException ex ) {
                WriteConsoleError( ex );
                return false;
            }

            // Adding before removing means the old entry is dropped only once the new key is in
            // place. A new key that is already taken, the old one included, changes nothing.
            try {
                conf.Add( newindex, obj );
            } catch( ArgumentException ex ) {
                WriteConsoleError( ex );
                return false;
            }
            // The count is not touched, since one entry was added and one removed.
            conf.Remove( oldindex );

            return true;
        }

        protected string apppath;
        /// <summary>
        /// The leading backslash means `apppath` is joined without a trailing separator; for
        /// example `C:\App` gives `C:\App\SWBCore2.config`.
        /// </summary>
        protected string fname = "\\SWBCore2.config";
        protected string elename = "SWBCoreConfiguration";
        /// <summary>
        /// This pair is written to a file created by `Load`: the key `IsFirstRun` with the string
        /// value `True`.
        /// </summary>
        protected string[] defaultset = new String[] { "IsFirstRun", "True" };
        /// <summary>
        /// `Add`, `Remove` and `Load` keep this count themselves, apart from the dictionary's own
        /// count.
        /// </summary>
        int _count = 0;
    }
}
