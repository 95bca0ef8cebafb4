/*
 * Supplies an empty property page for the language plugin. It builds its controls, does nothing on
 * Commit or Load, and identifies itself as "lnsel".
 */
using System;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
	public partial class LnPropertySheet : UserControl ,ISWBPropertySheet
	{
		public LnPropertySheet()
		{
			InitializeComponent();
		}

		public void Commit()
		{
		}

		public void Load()
		{
		}

		public String GetPropertySheetName()
		{
			return "lnsel";
		}
	}
}
