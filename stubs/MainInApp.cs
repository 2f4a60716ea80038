// Stand-in for the in-app billing service: a purchase never completes (unpaid), so no coins are given.
using UnityEngine;

public class MainInApp
{
	public static readonly MainInApp Instance = new MainInApp();

	public void Buy1DollarCoin()
	{
		Buy("1 dollar coins");
	}

	public void Buy3DollarCoin()
	{
		Buy("3 dollar coins");
	}

	public void Buy5DollarCoin()
	{
		Buy("5 dollar coins");
	}

	void Buy(string product)
	{
		Debug.Log("Billing: purchase of " + product + " not completed (unpaid)");
	}
}
