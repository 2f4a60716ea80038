/*
 * Holds shared static values: counters set at run time, shop ball names compared with
 * ShopHandler's selected item, PlayerPrefs keys, prize amounts, and row positions and speeds. The
 * fields are static but not readonly, so any code can change them.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
	public static int BoomCoin;

	public static int IntersialAdsCounter;
  	/// <summary>
  	/// Set by GUIrush to the number of rush balls drawn by its slot, from 20 to 50.
  	/// </summary>
  	public static int RushBalls;

    /// <summary>
    /// Clock and Coin compare these with ShopHandler.instance.shopItemToUse.name to choose damage
    /// and sticky behaviour, so they must match the item names exactly.
    /// </summary>
    public static string NameOfDoublehitBall = "X2 Power";
    public static string NameOfFloorBall = "Floor";
    public static string NameOfIronBall = "Iron";
    public static string NameOfDirectionBall = "Dizzy";
    public static string NameOfStickyBall = "Sticky";
    public static string NameOfLowerBound = "BugHandleBound";
    public static string NameOfUpperBound = "UpperBound";
    public static string NameOfLeftBound = "LeftBound";
    public static string NameOfRightBound = "RightBound";
    public static string NameOfMegaBall = "Mega";

    public static string NameOfGoldBall = "Golden";

    public static string Prefs_BOOMIE_CURENT = "CurrentBoommie";

    public static string NameOfBigBrick = "LargeBrick";
    public static string NameOfLongBrick = "LongBrick";
    public static float LongBrickPercentage = 0.2f;

    public static float MAX_IRON_BAR = 100;
    public static float MAX_IMPACT_BAR = 100;
    public static float MAX_TIMER = 180;

    public static float MAX_SHAKE_BAR = 12f;
    public static float SHAKE_BAR_FILL_MIN = 1f;


    public static int One_More_Chance_Prize = 250;
    public static int Ball10x_Prize = 100;
    public static int PrizeOfPaidAds = 300;

    public static string SoundPrefsName = "SOUND";
    /// <summary>
    /// PlayerPrefs key: Coin requests a save through RowsManager when it holds 1, and GUIslot sets
    /// it to 0 when a slot spin starts.
    /// </summary>
    public static string ResumeGame = "RESUME_GAME";
    public static string GenerateResumeRow = "Generate_Save_Row";
    public static string RemoveAdsPrefas = "REMOVE_ADS_DONE";
    public static string SaveCoinValue = "SAVE_COIN_VALUE";
    public static string saveAllGift = "SAVE_ALL_GIFT";
    public static string saveGiftAvailable = "SAVE_AVAILABLE";
    public static string RateusPrefas = "RATE_US";
    public static string AppsflyerRate = "AppsflyerRate";
    public static string AppsflyeShare = "AppsflyeShare";
    public static string PlayerName = "PlayerName";
    public static string Google_ID = "Google_ID";

    public static string AdsNormal = "ADS_NORMAL";
    public static string AdsCoin = "ADS_COIN";
    public static string AdsGetFreeRush = "ADS_GET_FREE_RUSH";
    public static string AdsForContinue = "ADS_FOR_CONTINUE";

    /// <summary>
    /// World y below which Clock, Coin and Empty_block objects are removed when the game continues.
    /// </summary>
    public static float LastRowPosition = 2.25f;
    public static float RushRowSpeed = .13f;
    public static float NormalRowSpeed = .16f;
    public static string gameoverCount = "GAME OVER COUNT";
}
