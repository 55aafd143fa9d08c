// Stand-in for the game's ad service (ADScript): it shows no ad and prints each request.
using System;

public class ADScript
{
	public static readonly ADScript Instance = new ADScript();

	public void ShowChartbost() { Console.WriteLine("ad: Chartboost"); }
	public void ShowIntestitial() { Console.WriteLine("ad: interstitial"); }
	public void loadInterstitial() { Console.WriteLine("ad: load interstitial"); }
}
