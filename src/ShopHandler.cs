using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball skins and the one in use, kept across sessions.
/// </summary>
public class ShopHandler : MonoBehaviour
{
	public static ShopHandler instance;

	public List<ShopItem> shopItems;
	public ShopItem shopItemToUse;

	void Awake()
	{
		instance = this;
		shopItemToUse = shopItems[PlayerPrefs.GetInt("SHOP_ITEM_TO_USE")];
	}

	public void OnShopItemClick(int index)
	{
		SoundsManager.instance.PlayButtonAudio();
		shopItemToUse = shopItems[index];
		PlayerPrefs.SetInt("SHOP_ITEM_TO_USE", index);
	}

	public void OnBackButtonClick()
	{
		SoundsManager.instance.PlayButtonAudio();
		GUIManager.instance.ShowMainMenuGUI();
	}
}
