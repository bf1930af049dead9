// Stands in for the Google Mobile Ads plug-in. There is no ad server here: every request fails to
// load, unless a test sets InterstitialAd.servedForTests to have interstitials load.
using System;

namespace GoogleMobileAds.Api {
	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public enum AdPosition {
		Bottom
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest();
			}
		}
	}

	public class AdView {
		public event EventHandler<EventArgs> AdLoaded = delegate { };
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad = delegate { };
		public event EventHandler<EventArgs> AdOpened = delegate { };
		public event EventHandler<EventArgs> AdClosing = delegate { };
		public event EventHandler<EventArgs> AdClosed = delegate { };
		public event EventHandler<EventArgs> AdLeftApplication = delegate { };
		protected bool loaded;

		public void LoadAd (AdRequest request) {
			loaded = this is InterstitialAd && InterstitialAd.servedForTests;
			if (loaded)
				AdLoaded(this, EventArgs.Empty);
			else
				AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad could be loaded: there is no ad server here." });
		}

		// The ad covers the screen until the player dismisses it, at once here.
		protected void ShowAndDismiss () {
			AdOpened(this, EventArgs.Empty);
			AdClosing(this, EventArgs.Empty);
			AdClosed(this, EventArgs.Empty);
		}
	}

	public class BannerView : AdView {
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
		}
	}

	public class InterstitialAd : AdView {
		public static bool servedForTests;

		public InterstitialAd (string adUnitId) {
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			ShowAndDismiss();
		}

		public void Destroy () {
			loaded = false;
		}
	}
}
