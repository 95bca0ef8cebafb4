/*
 * Plugins implement this to pass a GUID check, offer a settings page with its title, and report
 * their version strings.
 */
namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// SharpWebBrowser のプラグインです。コンストラクタで一つ目の鍵を、GuidAuth で二つ目の鍵を確かめます。
    /// </summary>
    public interface ISWBPlugin
    {
        bool GuidAuth(System.Guid guid);

        void ModifySetting();

        ISWBPropertySheet GetPropertySheet();

        string GetPropertyTitle();

        string[] GetPluginVersion();
    }
}
