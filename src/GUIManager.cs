/*
 * Switches the UI between the main menu, the shop and the one-more-chance prompt. Each switch also
 * sets GameManager's game state and the shop camera to match. The continue and give-up buttons
 * close the prompt, mark the chance as used and then either resume play or end the game.
 */
using UnityEngine;

/// <summary>
/// Switches between the menu, shop and one-more-chance panels.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public static GUIManager instance;

	public GameObject mainMenuObj;
	public GameObject shopObj;
	public GameObject oneMoreChanceObj;

	void Awake()
	{
		instance = this;
	}

	public void ShowMainMenuGUI()
	{
		// The state is set before the panels change; the shop panel and shop camera are turned off
		// together.
		GameManager.instance.gameState = GameManager.GameState.menu;
		mainMenuObj.SetActive(true);
		shopObj.SetActive(false);
		ShopCamera.instance.CameraActive(false);
	}

	public void ShowShopGUI()
	{
		GameManager.instance.gameState = GameManager.GameState.shop;
		// The main menu is not hidden here.
		shopObj.SetActive(true);
		ShopCamera.instance.CameraActive(true);
	}

	public void ShowOneMoreChanceGUI()
	{
		oneMoreChanceObj.SetActive(true);
	}

	public void OnContinueButtonClick()
	{
		SoundsManager.instance.PlayButtonAudio();
		oneMoreChanceObj.SetActive(false);
		// Marked used before resuming, so the same game cannot offer the chance again.
		GameManager.instance.oneMoreChanceUsed = true;
		GameManager.instance.gameState = GameManager.GameState.game;
		// The game state is already back to game when FireOnContinue runs.
		GameManager.FireOnContinue();
	}

	public void OnGiveUpButtonClick()
	{
		SoundsManager.instance.PlayButtonAudio();
		oneMoreChanceObj.SetActive(false);
		GameManager.instance.oneMoreChanceUsed = true;
		// Ends the game through GameManager.GameOver(true).
		GameManager.instance.GameOver(true);
	}
}
