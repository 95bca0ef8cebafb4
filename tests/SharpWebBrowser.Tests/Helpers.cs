using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SharpWebBrowser.Tests
{
    /// <summary>
    /// Reads and calls the members the program keeps private, as its own handlers do.
    /// </summary>
    static class Private
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
                if (type.GetField(name, All) != null)
                    return (T)type.GetField(name, All).GetValue(owner);
        }

        public static void Set(Type type, string name, object value)
        {
            type.GetField(name, All).SetValue(null, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }
    }

    /// <summary>
    /// Answers the modal windows a command opens, in order: each answer acts on the next one that
    /// shows (a MessageBox is a Form too). Every answer must be used.
    /// </summary>
    static class Modal
    {
        public static void Run(Action command, params Action<Form>[] answers)
        {
            var queue = new Queue<Action<Form>>(answers);
            var seen = new HashSet<Form>();
            ExceptionDispatchInfo failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !seen.Contains(f));
                if (form == null)
                    return;
                seen.Add(form);
                // A window that no answer is left for fails the test instead of waiting forever.
                Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : f => Assert.Fail("Unexpected window: " + f.Text);
                // Answered from the window's own queue, so that a window the answer opens is
                // answered in turn.
                form.BeginInvoke((Action)delegate
                {
                    try
                    {
                        answer(form);
                    }
                    catch (Exception e)
                    {
                        // A failed check closes the window, so that the test ends and reports it.
                        failure = failure ?? ExceptionDispatchInfo.Capture(e);
                        form.DialogResult = DialogResult.Cancel;
                    }
                });
            };
            timer.Start();
            try
            {
                command();
            }
            finally
            {
                timer.Dispose();
            }
            if (failure != null)
                failure.Throw();
            Assert.Empty(queue);
        }

        public static Action<Form> Reply(DialogResult result)
        {
            return f => f.DialogResult = result;
        }

        /// <summary>
        /// Fills the named text boxes, then clicks the named button.
        /// </summary>
        public static Action<Form> Fill(string button, params string[] nameValues)
        {
            return f =>
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                    f.Controls.Find(nameValues[i], true)[0].Text = nameValues[i + 1];
                ((Button)f.Controls.Find(button, true)[0]).PerformClick();
            };
        }
    }

    /// <summary>
    /// Stands in for the web engine that Mono lacks, inside the tests only: it records what the
    /// program asks a tab's browser to do, and a page asked for counts as loaded (its Url is set).
    /// </summary>
    class Engine : RealProxy
    {
        public static List<string> Calls = new List<string>();
        private WebBrowser browser;

        private Engine(Type type, WebBrowser browser) : base(type)
        {
            this.browser = browser;
        }

        public static void Attach(WebBrowser browser)
        {
            FieldInfo host = typeof(WebBrowserBase).GetField("webHost", BindingFlags.Instance | BindingFlags.NonPublic);
            host.SetValue(browser, new Engine(host.FieldType, browser).GetTransparentProxy());
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            object result = null;
            if (method.ReturnType.IsInterface)
                result = new Engine(method.ReturnType, browser).GetTransparentProxy();
            else if (method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                result = Activator.CreateInstance(method.ReturnType);
            if (method.DeclaringType.Name == "INavigation")
            {
                Calls.Add(method.Name + (call.InArgCount > 0 && method.Name == "Go" ? " " + call.InArgs[0] : ""));
                if (method.Name == "Go")
                    typeof(WebBrowser).GetField("url", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(browser, call.InArgs[0]);
            }
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// The program as a user starts it, in the tests' folder (Application.StartupPath).
    /// </summary>
    class Browser : IDisposable
    {
        public static readonly string Dir = Application.StartupPath;
        public MainForm Form;
        public TabControl Tabs;

        public static void Clean()
        {
            foreach (string name in new[] { "SWBCore2.config", "SWBCore.config", "Bookmark.config", "SearchProvidersList.config" })
                File.Delete(Path.Combine(Dir, name));
        }

        public Browser(params string[] args)
        {
            // A new process would start with these empty.
            ConfigurationManagerBase.propsheet.Clear();
            Private.Set(typeof(Program), "OnSaveSettings", null);
            Private.Set(typeof(Program), "OnSaveBookmark", null);
            Program.isCalledThreadException = false;
            Engine.Calls.Clear();

            Form = new MainForm(args);
            Tabs = Form.tabControl1;
            Tabs.ControlAdded += (s, e) => Engine.Attach((WebBrowser)e.Control.Controls[0]);
            Form.Show();
            Application.DoEvents();
        }

        public WebBrowser Current
        {
            get { return (WebBrowser)Tabs.SelectedTab.Controls[0]; }
        }

        public ConfigurationManager Config
        {
            get { return Private.Get<ConfigurationManager>(Form, "cm"); }
        }

        public T Item<T>(string name) where T : ToolStripItem
        {
            return Private.Get<T>(Form, name);
        }

        public void Click(string name)
        {
            Item<ToolStripItem>(name).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Ends the program through File > Exit, answering its confirm with OK.
        /// </summary>
        public void Exit()
        {
            if (Form.IsDisposed)
                return;
            Modal.Run(() => Click("menuExitToolStripMenuItem"), Modal.Reply(DialogResult.OK));
        }

        public void Dispose()
        {
            // Nothing is saved on a test's way out: the next test starts clean.
            Program.isCalledThreadException = true;
            if (!Form.IsDisposed)
                Form.Close();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
