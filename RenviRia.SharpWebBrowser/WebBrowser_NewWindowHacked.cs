using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// ppDisp hands the browser that is to show the new window back to the ActiveX browser.
    /// </summary>
    public class WebBrowserNewWindow2EventArgs : CancelEventArgs
    {
        public WebBrowserNewWindow2EventArgs(object ppDisp, bool cancel)
            : base(cancel)
        {
            this.ppDisp = ppDisp;
        }

        public object ppDisp { get; set; }
    }

    public delegate void WebBrowserNewWindow2EventHandler(object sender, WebBrowserNewWindow2EventArgs e);

    /// <summary>
    /// A WebBrowser with the ActiveX browser's NewWindow2 event and its Application and
    /// RegisterAsBrowser properties, which the framework's WebBrowser does not offer. They reach
    /// the ActiveX browser once the framework attaches one (CreateSink); until then
    /// RegisterAsBrowser is only kept, and Application is null.
    /// </summary>
    public class WebBrowser_NewWindowHacked : WebBrowser
    {
        private IWebBrowser2 axBrowser;
        private AxHost.ConnectionPointCookie cookie;
        private bool registerAsBrowser;

        public event WebBrowserNewWindow2EventHandler NewWindow2;

        public object Application
        {
            get { return axBrowser == null ? null : axBrowser.Application; }
        }

        public bool RegisterAsBrowser
        {
            get { return registerAsBrowser; }
            set
            {
                registerAsBrowser = value;
                if (axBrowser != null)
                    axBrowser.RegisterAsBrowser = value;
            }
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            axBrowser = (IWebBrowser2)ActiveXInstance;
            axBrowser.RegisterAsBrowser = registerAsBrowser;
            cookie = new AxHost.ConnectionPointCookie(axBrowser, new EventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (cookie != null)
            {
                cookie.Disconnect();
                cookie = null;
            }
            axBrowser = null;
            base.DetachSink();
        }

        protected virtual void OnNewWindow2(WebBrowserNewWindow2EventArgs e)
        {
            if (NewWindow2 != null)
                NewWindow2(this, e);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private WebBrowser_NewWindowHacked browser;

            public EventSink(WebBrowser_NewWindowHacked browser)
            {
                this.browser = browser;
            }

            public void NewWindow2(ref object ppDisp, ref bool cancel)
            {
                var e = new WebBrowserNewWindow2EventArgs(ppDisp, cancel);
                browser.OnNewWindow2(e);
                ppDisp = e.ppDisp;
                cancel = e.Cancel;
            }
        }

        /// <summary>
        /// The members of the ActiveX browser's IWebBrowser2 that are used here, by dispatch ID.
        /// </summary>
        [ComImport, Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface IWebBrowser2
        {
            [DispId(200)]
            object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

            [DispId(552)]
            bool RegisterAsBrowser { get; set; }
        }

        /// <summary>
        /// The ActiveX browser's event interface; only NewWindow2 is handled.
        /// </summary>
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DWebBrowserEvents2
        {
            [DispId(251)]
            void NewWindow2([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool cancel);
        }
    }
}
