// Stand-in for the Heyzap ad SDK (namespace Heyzap), an ad service that is not to be had here: Show writes a line.
using System;

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start (string publisherId, int flags) {
		}
	}

	public static class HZInterstitialAd {
		public static void Show () {
			Console.WriteLine("HZInterstitialAd shown.");
		}
	}
}
