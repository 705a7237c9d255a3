// Stand-in for the Google Mobile Ads plug-in (namespace GoogleMobileAds.Api), an ad service that is not to be had
// here: an ad loads blank at once and raises AdLoaded; Show and Destroy write a line.
using System;

namespace GoogleMobileAds.Api {
	public enum AdSize {
		SmartBanner
	}

	public enum AdPosition {
		Top
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class Ad {
		bool loaded;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public void LoadAd (AdRequest request) {
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			Console.WriteLine(GetType().Name + " shown.");
		}

		public void Destroy () {
			loaded = false;
			Console.WriteLine(GetType().Name + " destroyed.");
		}
	}

	public class BannerView : Ad {
		public BannerView (string adUnitId, AdSize size, AdPosition position) {
		}
	}

	public class InterstitialAd : Ad {
		public InterstitialAd (string adUnitId) {
		}
	}
}
