namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// 言語が切り替わったときに画面の文字列を読み直すデリゲートです。
    /// </summary>
    public delegate void LmgrAppender();

    /// <summary>
    /// 言語ファイルから文字列を引く言語マネージャです。
    /// </summary>
    public interface ILangMgr
    {
        /// <summary>
        /// キーに対応する文字列を返します。
        /// </summary>
        string Get(string code);

        /// <summary>
        /// 言語の切り替え時に呼ぶデリゲートを登録します。
        /// </summary>
        void AppendDelegate(LmgrAppender ev);
    }
}
