// Stand-in for the StartApp ad SDK: shows no ads; each call prints what it was asked to do.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }
		public enum BannerPosition { BOTTOM }

		public static void addBanner (BannerType type, BannerPosition position) {
			MonoBehaviour.print ("ad addBanner " + type + " " + position);
		}

		public static void removeBanner (BannerPosition position) {
			MonoBehaviour.print ("ad removeBanner " + position);
		}

		public static void loadAd () {
			MonoBehaviour.print ("ad loadAd");
		}

		public static void showAd () {
			MonoBehaviour.print ("ad showAd");
		}
	}
}
