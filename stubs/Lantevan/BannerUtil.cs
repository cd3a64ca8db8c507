// Stand-in of the Lantevan BannerAd SDK: BannerUtil (store pages; ads and stores are not rebuilt, the calls are logged).
using UnityEngine;

namespace Lantevan.BannerAd
{
	public static class BannerUtil
	{
		/// <summary>
		/// Opens the game's page in the app market.
		/// </summary>
		public static void toMarket()
		{
			Debug.Log("BannerUtil.toMarket: no app market here");
		}

		/// <summary>
		/// Opens the market's rating page.
		/// </summary>
		public static void ToRate()
		{
			Debug.Log("BannerUtil.ToRate: no app market here");
		}
	}
}
