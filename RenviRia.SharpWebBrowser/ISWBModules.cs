namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// プラグイン情報に並ぶモジュールです。
    /// </summary>
    public interface ISWBModules
    {
        /// <summary>
        /// { 名前, バージョン, 作成者, ファイル名 } を返します。
        /// </summary>
        string[] GetVersion();
    }
}
