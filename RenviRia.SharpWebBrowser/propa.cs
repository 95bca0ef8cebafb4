/*
 * Defines an empty WinForms user control whose setup only creates a component container and sets
 * font-based auto scaling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    public class propa : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public propa()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Components are disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
