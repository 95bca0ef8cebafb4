namespace RenviRia.SharpWebBrowser
{
	partial class LnPropertySheet
	{
		/// <summary> 
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナーで生成されたコード

		/// <summary> 
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.gpLnSelGeneral = new System.Windows.Forms.GroupBox();
			this.chkEnableLocalize = new System.Windows.Forms.CheckBox();
			this.rbJapanese = new System.Windows.Forms.RadioButton();
			this.rbEnglish = new System.Windows.Forms.RadioButton();
			this.gpLnSelGeneral.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpLnSelGeneral
			// 
			this.gpLnSelGeneral.Controls.Add(this.rbEnglish);
			this.gpLnSelGeneral.Controls.Add(this.chkEnableLocalize);
			this.gpLnSelGeneral.Controls.Add(this.rbJapanese);
			this.gpLnSelGeneral.Location = new System.Drawing.Point(3, 3);
			this.gpLnSelGeneral.Name = "gpLnSelGeneral";
			this.gpLnSelGeneral.Size = new System.Drawing.Size(221, 95);
			this.gpLnSelGeneral.TabIndex = 0;
			this.gpLnSelGeneral.TabStop = false;
			this.gpLnSelGeneral.Text = "gpLnSelGeneral.Text";
			// 
			// chkEnableLocalize
			// 
			this.chkEnableLocalize.AutoSize = true;
			this.chkEnableLocalize.Location = new System.Drawing.Point(14, 18);
			this.chkEnableLocalize.Name = "chkEnableLocalize";
			this.chkEnableLocalize.Size = new System.Drawing.Size(142, 16);
			this.chkEnableLocalize.TabIndex = 1;
			this.chkEnableLocalize.Text = "chkEnableLocalize.Text";
			this.chkEnableLocalize.UseVisualStyleBackColor = true;
			// 
			// rbJapanese
			// 
			this.rbJapanese.AutoSize = true;
			this.rbJapanese.Location = new System.Drawing.Point(6, 56);
			this.rbJapanese.Name = "rbJapanese";
			this.rbJapanese.Size = new System.Drawing.Size(114, 16);
			this.rbJapanese.TabIndex = 0;
			this.rbJapanese.TabStop = true;
			this.rbJapanese.Text = "日本語/Japanese";
			this.rbJapanese.UseVisualStyleBackColor = true;
			// 
			// rbEnglish
			// 
			this.rbEnglish.AutoSize = true;
			this.rbEnglish.Location = new System.Drawing.Point(126, 56);
			this.rbEnglish.Name = "rbEnglish";
			this.rbEnglish.Size = new System.Drawing.Size(90, 16);
			this.rbEnglish.TabIndex = 2;
			this.rbEnglish.TabStop = true;
			this.rbEnglish.Text = "英語/English";
			this.rbEnglish.UseVisualStyleBackColor = true;
			// 
			// LnPropertySheet
			// 
			this.Controls.Add(this.gpLnSelGeneral);
			this.Location = new System.Drawing.Point(3, 15);
			this.Name = "PropertySheet";
			this.Size = new System.Drawing.Size(375, 358);
			this.gpLnSelGeneral.ResumeLayout(false);
			this.gpLnSelGeneral.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox gpLnSelGeneral;
		private System.Windows.Forms.CheckBox chkEnableLocalize;
		private System.Windows.Forms.RadioButton rbJapanese;
		private System.Windows.Forms.RadioButton rbEnglish;
	}
}
