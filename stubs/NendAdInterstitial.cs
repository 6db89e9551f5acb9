// Stand-in for the nend ad SDK's interstitial (NendUnityPlugin.AD), written for this project:
// there is no ad network here, so a load only says which spot asked for an interstitial.
using System;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();

		public void Load(string apiKey, string spotId)
		{
			Console.WriteLine("ad: interstitial requested for spot " + spotId);
		}
	}
}
