/*
 * Makes sure the setting IsTwitterEnabled exists, adding it as false if it is missing. Only when
 * that setting is true does it create an SWB_TwitterAPI with the first of its two keys.
 */
using System;

namespace RenviRia.SharpWebBrowser.Plugin_Connecter
{
	class TwitterAPI
	{
		private SWB_TwitterAPI twitter;
		private SWB_Setting conf;
		private readonly Guid[] SWB_Plugin_AuthenticationKey = new Guid[]{
			new Guid("{00000000-0000-0000-0000-000000000001}"),
			new Guid("{00000000-0000-0000-0000-000000000003}")};

		public TwitterAPI(SWB_Setting config)
		{
			conf = config;
			bool flag = conf.IsContains("IsTwitterEnabled");
			if (!flag)
			{
				conf.AddValue("IsTwitterEnabled", false);
			}

			flag = !(bool)conf.GetValue("IsTwitterEnabled");
			if (!flag)
			{
                twitter = new SWB_TwitterAPI(SWB_Plugin_AuthenticationKey[0], this);
			}
		}
	}
}
