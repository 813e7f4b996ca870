// Stand-in for the Appodeal ad service: no ad is fetched; an ad of an initialised type counts as loaded.
using System;

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public static int initialized;

		public static void disableNetwork(string network)
		{
			Console.WriteLine("Appodeal: network " + network + " off");
		}

		public static void disableLocationPermissionCheck()
		{
			Console.WriteLine("Appodeal: location check off");
		}

		public static void initialize(string appKey, int adTypes)
		{
			initialized |= adTypes;
			Console.WriteLine("Appodeal: initialised for ad type " + adTypes);
		}

		public static bool isLoaded(int adType)
		{
			return (initialized & adType) != 0;
		}

		public static void show(int adType)
		{
			Console.WriteLine("Appodeal: ad " + adType + " shown");
		}
	}
}
