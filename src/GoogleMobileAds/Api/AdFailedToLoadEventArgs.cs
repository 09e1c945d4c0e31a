/*
 * Event argument types carrying a failure message or a custom native template ad.
 */
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public String Message
		{
			get;
			set;
		}
	}

	public class CustomNativeEventArgs : EventArgs
	{
		public CustomNativeTemplateAd nativeAd {
			get;
			set;
		}
	}
}
