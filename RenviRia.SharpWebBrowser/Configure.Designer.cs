namespace RenviRia.SharpWebBrowser
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    ///     Configure dialog class
    /// </summary>
    public partial class Configure : Form
    {
        private ILangMgr lang;

        #region Constructor

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Configure()
        {
            this.InitializeComponent();
            this.AcceptButton = this.OKbutton;
        }

        #endregion

        #region OK Button Event


        /// <summary>
        ///     Handles the Click event of the OKbutton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            this.Applybutton_Click(sender, e);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Cancel Button Event

        /// <summary>
        ///     Handles the Click event of the Cancelbutton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            // ダイアログを閉じる
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        #region Apply Button Event

        /// <summary>
        ///     Handles the Click event of the Applybutton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Applybutton_Click(object sender, EventArgs e)
        {
            foreach (var item in ConfigurationManagerBase.propsheet)
            {
                item.Commit();
            }
        }

        #endregion

        #region SelectedListItemChanged

        /// <summary>
        ///     ページ一覧の選択が変更された
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ページが選択された
            if (this.listBox1.SelectedItem != null)
            {
                this.groupBox1.Controls.Clear();
                this.groupBox1.Text = this.listBox1.SelectedItem.ToString();
                this.groupBox1.Controls.Add((Control) ConfigurationManagerBase.propsheet[this.listBox1.SelectedIndex]);
            }
        }

        #endregion

        #region OnLoad

        /// <summary>
        ///     Handles the Load event of the Configure control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void Configure_Load(object sender, EventArgs e)
        {
            // 初期値設定
            this.listBox1.SelectedIndex = 0;
            foreach (var item in ConfigurationManagerBase.propsheet)
            {
                item.Load();
            }
        }

        #endregion

        #region Language loader

        /// <summary>
        ///     ロケールローダ
        /// </summary>
        /// <param name="language">使用するロケールの<see cref="ILangMgr" />オブジェクト</param>
        internal void SetLanguageManager(ILangMgr language)
        {
            this.lang = language;
            this.lang.AppendDelegate(new LmgrAppender(this.loadLanguage));
            this.loadLanguage();
        }

        /// <summary>
        ///     Locale の読み込み
        /// </summary>
        private void loadLanguage()
        {
            this.OKbutton.Text = this.lang.Get("Generic_OK");
            this.Cancelbutton.Text = this.lang.Get("Generic_Cancel");
            this.Applybutton.Text = this.lang.Get("Generic_Apply");
            this.Text = this.lang.Get("ConfigurationManager_FormName");
        }

        #endregion
    }
}
