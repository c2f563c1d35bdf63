/*
 * Declares platform calls that load an interstitial ad and show it.
 */
namespace Lines
{
	public interface IAdInterstitial
	{
		void LoadAd();
		void ShowAd();
	}
}
