namespace RenviRia.SharpWebBrowser {
    /// <summary>
    /// 設定ダイアログ (Configure, Dialogs.Config) に並ぶ設定ページ
    /// </summary>
    public interface ISWBPropertySheet {
        /// <summary>
        /// 一覧に出すページ名
        /// </summary>
        string GetPropertySheetName();

        /// <summary>
        /// 画面の値を設定に書き込みます
        /// </summary>
        void Commit();

        /// <summary>
        /// 設定の値を画面に読み込みます
        /// </summary>
        void Load();
    }
}
