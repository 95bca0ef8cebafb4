using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    static class Program
    {
        internal const string strBranch = "trunk";

        public delegate bool SaveSettings();
        public delegate void SaveBookmark();

        /// <summary>
        /// Raised when an unhandled error ends the program, so that settings and bookmarks are kept.
        /// </summary>
        public static event SaveSettings OnSaveSettings;
        public static event SaveBookmark OnSaveBookmark;

        /// <summary>
        /// Set once an unhandled error has been reported; closing the window then asks nothing.
        /// </summary>
        internal static bool isCalledThreadException = false;

        /// <summary>
        /// The time the program was built: the write time of its own file.
        /// </summary>
        internal static DateTime BuildDateTime
        {
            get { return File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.Run(new MainForm(args));
        }

        /// <summary>
        /// An unhandled error on the UI thread: the user is told, settings and bookmarks are saved
        /// and the program ends.
        /// </summary>
        internal static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, MainForm.strName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (OnSaveSettings != null)
                OnSaveSettings();
            if (OnSaveBookmark != null)
                OnSaveBookmark();
            isCalledThreadException = true;
            Application.Exit();
        }
    }
}
