namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// The main window as BookmarkManager sees it: opening a bookmark navigates its selected tab.
    /// </summary>
    public interface IMainControl
    {
        void WB_Navigate(string uri);
    }
}
