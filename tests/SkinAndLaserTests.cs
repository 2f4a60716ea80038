/*
 * Tests for shop ball skins and for the shake bar, rush laser and triple laser, each starting from
 * the base class's reset prefs and freshly built scene. Most tests pick a skin, press Play, clear
 * the top row and place bricks with set lives, then shoot and step frames or seconds before
 * checking lives, score, colliders and flags. The helpers work through the scene's static
 * instances, so their effects carry across steps within a test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkinAndLaserTests : SceneTest
{
	static void Use(string skin)
	{
		// Selects a skin as a shop click would, by the index of the item with that name; tests
		// call it from the menu without opening the shop.
		ShopHandler.instance.OnShopItemClick(ShopHandler.instance.shopItems.FindIndex(s => s.name == skin));
	}

	/// Empties the first row but for a tough brick in the corner, so no new row comes when a test brick breaks.
	static void Clear()
	{
		// The list is copied first, so objects leaving the row during the loop can't break the
		// enumeration.
		foreach (RowObject o in Rows[0].rowObjects.ToList()) o.DestroySelf();
		// A 999-life brick in the top-left corner keeps the row from going empty while the test's
		// own bricks break.
		B(-2.8f, 3.5f, 999);
	}

	/// BigBrickLife, set before Start, wins over the life from the score.
	static Brick B(float x, float y, int life)
	{
		// The life is set right after placing and before the next frame runs Start, which is why
		// tests step one frame before aiming.
		Brick b = Put(RowsGenerator.instance.brickPrefab, x, y).GetComponent<Brick>();
		b.BigBrickLife = life;
		return b;
	}

	static Transform Balls => BallsContainer.instance.transform;

	/// <summary>
	/// Null once every ball has left the container.
	/// </summary>
	static Ball Shot => Balls.childCount > 0 ? Balls.GetChild(0).GetComponent<Ball>() : null;

	static GameObject Skin(GameObject ball) => ball.GetComponentInChildren<BallSprite>().gameObject;

	static void Shake()
	{
		// Calls IncreaseShakeBar MAX_SHAKE_BAR times, one call past the level the full-bar test
		// reads as MAX_SHAKE_BAR - 1, which fills the bar.
		for (int i = 0; i < Constant.MAX_SHAKE_BAR; i++) ScoreHandler.instance.IncreaseShakeBar();
	}

	[Fact]
	public void ShopButtonOpensShopAndBackReturnsToMenu()
	{
		MainMenuGUI.instance.OnShopButtonClick();
		Host.RunFrames(1);
		Assert.Equal(GameManager.GameState.shop, GameManager.instance.gameState);
		Assert.True(ShopCamera.instance.currentCamera.enabled);
		Assert.True(Obj("Shop").activeSelf);
		Assert.False(Obj("MainMenu").activeSelf);
		ShopHandler.instance.OnBackButtonClick();
		Host.RunFrames(1);
		Assert.Equal(GameManager.GameState.menu, GameManager.instance.gameState);
		Assert.False(ShopCamera.instance.currentCamera.enabled);
		Assert.False(Obj("Shop").activeSelf);
		Assert.True(Obj("MainMenu").activeSelf);
	}

	[Fact]
	public void ChosenSkinIsSavedAndWornByLauncherAndShotBalls()
	{
		int i = ShopHandler.instance.shopItems.FindIndex(s => s.name == Constant.NameOfMegaBall);
		MainMenuGUI.instance.OnShopButtonClick();
		ShopHandler.instance.OnShopItemClick(i);
		// Two frames let the launcher swap its skin; a child count of one shows the old skin was
		// replaced, not joined.
		Host.RunFrames(2);
		Assert.Equal(Constant.NameOfMegaBall, ShopHandler.instance.shopItemToUse.name);
		Assert.Equal(i, PlayerPrefs.GetInt("SHOP_ITEM_TO_USE"));
		Assert.Equal(Constant.NameOfMegaBall, Skin(MainBall.instance.BallObj).name);
		Assert.Equal(1, MainBall.instance.BallObj.transform.childCount);
		ShopHandler.instance.OnBackButtonClick();
		Play();
		Aim(0, 2);
		Assert.Equal(Constant.NameOfMegaBall, Skin(Shot.gameObject).name);
	}

	[Fact]
	public void ChosenSkinIsKeptOnNextLaunch()
	{
		Use(Constant.NameOfStickyBall);
		// Rebuilding without clearing prefs acts as a relaunch, so the skin has to come back from
		// the saved index.
		SceneBuilder.Build();
		Host.RunFrames(2);
		Assert.Equal(Constant.NameOfStickyBall, ShopHandler.instance.shopItemToUse.name);
		Assert.Equal(Constant.NameOfStickyBall, Skin(MainBall.instance.BallObj).name);
	}

	[Theory]
	[InlineData("X2 Power", 2)]
	[InlineData("Mega", 3)]
	[InlineData("Golden", 1)]
	public void SkinSetsDamageAndGoldenDropsCoin(string skin, int hit)
	{
		// One hit on a 10-life brick leaves 8, 7 or 9 for these skins; a coin particle is expected
		// only when the skin is NameOfGoldBall.
		Use(skin);
		Play();
		Clear();
		Brick b = B(0, 0, 10);
		Host.RunFrames(1);
		Aim(0, 0);
		Wait(0.4f);
		Assert.Equal(10 - hit, b.life);
		Assert.Equal(skin == Constant.NameOfGoldBall, Find<CoinParticle>() != null);
	}

	/// The brick moved into the ball's way after the roof hit shows the colliders are solid again.
	[Fact]
	public void IronPassesThroughUntilRoofHitThenCollidesForFive()
	{
		Use(Constant.NameOfIronBall);
		Play();
		Clear();
		// a sits in the shot's path and later off to the side, both with 50 life, plus a coin
		// above and a gift to the left.
		Brick a = B(0, 0, 50), later = B(2, 0, 50);
		Coin coin = Put(RowsGenerator.instance.itemPrefabs[0], 0, 1.5f).GetComponent<Coin>();
		coin.LongCoinLife = 50;
		Collider2D gift = Put(RowsGenerator.instance.pickupPrefabs.First(p => p.name == "Gift"), -2, 0).GetComponent<Collider2D>();
		Host.RunFrames(1);
		Aim(0, 0);
		Assert.True(a.GetComponent<Collider2D>().isTrigger && coin.GetComponent<Collider2D>().isTrigger && gift.isTrigger);
		// Steps up to 150 frames until the ball reaches the roof.
		for (int i = 0; i < 150 && !ShootHandler.instance.IsRoofHit; i++) Host.RunFrames(1);
		Assert.True(ShootHandler.instance.IsRoofHit);
		Assert.False(a || coin);
		// By then a and the coin are gone and the score is 50, the life given to a.
		Assert.Equal(50, ScoreHandler.instance.UserScore);
		Assert.False(later.GetComponent<Collider2D>().isTrigger || gift.isTrigger);
		later.transform.position = new Vector3(0, 0, 0);
		Wait(0.6f);
		// With colliders solid again, the ball takes 5 of later's 50 life and heads upward again
		// after the hit.
		Assert.Equal(45, later.life);
		Assert.True(Shot.rigidBody.velocity.y > 0);
	}

	[Fact]
	public void StickyBallHoldsBlockThatBreaksASecondLaterAndLaterBallsReturn()
	{
		Use(Constant.NameOfStickyBall);
		Play();
		Clear();
		Brick b = B(0, 0, 7);
		Host.RunFrames(1);
		// Two balls are loaded, yet only one stays in the container after half a second.
		ShootHandler.instance.ammos = 2;
		Aim(0, 0);
		Wait(0.5f);
		Assert.Equal(1, Balls.childCount);
		// The ball's body is switched off and a Stick copy hangs under the brick, whose 7 life is
		// still whole.
		Assert.False(Shot.rigidBody.gameObject.activeSelf);
		Assert.Contains(b.transform.Cast<Transform>(), t => t.name == "Stick(Clone)");
		Assert.Equal(7, b.life);
		Wait(1);
		Assert.False(b);
		// A second later the brick is gone and the score matches its 7 life, with no balls left.
		Assert.Equal(7, ScoreHandler.instance.UserScore);
		Assert.Equal(0, Balls.childCount);
	}

	[Fact]
	public void FloorBallBouncesOffFloorOnceWithNewSpriteThenReturns()
	{
		Use(Constant.NameOfFloorBall);
		Play();
		Clear();
		B(0, 0, 10);
		Host.RunFrames(1);
		Aim(0, 0);
		Ball ball = Shot;
		SpriteRenderer sr = ball.rigidBody.GetComponent<SpriteRenderer>();
		// low starts above any y the ball can reach; a bounce counts once it has been below -4.6
		// and is moving up.
		float low = 9;
		bool bounced = false;
		for (int i = 0; i < 200 && ball; i++)
		{
			Host.RunFrames(1);
			if (!ball) break;
			low = Mathf.Min(low, ball.rigidBody.transform.position.y);
			bounced |= low < -4.6f && ball.rigidBody.velocity.y > 0;
		}
		Assert.True(bounced);
		// Staying above -5.1 shows the ball turned at the floor instead of falling through, and it
		// ends on the first item's sprite.
		Assert.True(low > -5.1f);
		Assert.Equal(ShopHandler.instance.shopItems[0].sprite.sprite, sr.sprite);
		Assert.False(ball);
	}

	[Fact]
	public void BricksThatLasersKillFillShakeBar()
	{
		Play();
		Clear();
		B(-1.5f, 1, 1);
		B(1.5f, 1, 1);
		B(2.5f, 1, 5);
		Put(RowsGenerator.instance.pickupPrefabs.First(p => p.name == "HorizontalBonus"), 0, 1);
		Host.RunFrames(1);
		Aim(0, 1);
		Wait(2);
		// Only the two 1-life bricks die to the lasers, so the bar reaches 2; the 5-life brick
		// adds nothing.
		Assert.Equal(2f, ScoreHandler.instance.ShakeBarAmount);
	}

	/// Twenty balls keep the shot running past the 1.5 s delay; the cannon can't fire while they fly.
	[Fact]
	public void FullShakeBarResetsShakesAndStartsRushLaserAfterTheShot()
	{
		Play();
		ShootHandler.instance.ammos = 20;
		Aim(0, 2);
		for (int i = 1; i < Constant.MAX_SHAKE_BAR; i++) ScoreHandler.instance.IncreaseShakeBar();
		Assert.Equal(Constant.MAX_SHAKE_BAR - 1, ScoreHandler.instance.ShakeBarAmount);
		ScoreHandler.instance.IncreaseShakeBar();
		Assert.Equal(0f, ScoreHandler.instance.ShakeBarAmount);
		Transform cam = Camera.main.transform;
		// At 1.46 s the camera is still level; by 1.52 s it has turned, so the shake starts near
		// 1.5 s.
		Wait(1.46f);
		Assert.True(cam.localRotation == Quaternion.identity);
		Wait(0.06f);
		Assert.False(cam.localRotation == Quaternion.identity);
		Assert.True(ShootHandler.instance.isShooting);
		Assert.False(GameManager.instance.RushLazerObj.activeSelf);
		// The rush laser waits for the shot to finish, then starts two frames later while the
		// cannon stays idle.
		for (int i = 0; i < 100 && ShootHandler.instance.isShooting; i++) Host.RunFrames(1);
		Host.RunFrames(2);
		Assert.True(GameManager.instance.RushLazerRun && GameManager.instance.RushLazerObj.activeSelf);
		Assert.True(GameBar.Instance.ElectroAnim.gameObject.activeSelf && GameBar.Instance.ElectroAnim.HasTrigger("Anim"));
		Assert.False(CanonClock.Instance.IsFire);
		Host.Press(new Vector2(1, 1));
		Host.RunFrames(2);
		Assert.True(DragHandler.instance.isDragging);
	}

	[Fact]
	public void RushLaserHurtsOverlappingBricksEveryStepAndHandHintShowsFirstTimeOnly()
	{
		Play();
		Clear();
		Brick b = B(0, 1, 500), aside = B(0.94f, -2, 500), offLine = B(1.87f, 3, 500);
		Shake();
		Wait(1.6f);
		Assert.True(GameManager.instance.RushLazerRun);
		int life = b.life;
		Host.RunFrames(10);
		// The brick on the upright beam loses one life per frame, while the one at (0.94, -2) is
		// missed.
		Assert.Equal(life - 10, b.life);
		Assert.Equal(500, aside.life);
		Assert.True(GameManager.instance.RushHandObj.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("RUSH_HAND_FIRST"));
		// the beam turns toward the touch; then it hurts what lies along it, not an upright strip
		Host.Press(new Vector2(0.94f, -2));
		Host.RunFrames(10);
		Assert.True(DragHandler.instance.isDragging);
		Assert.False(GameManager.instance.RushHandObj.activeSelf);
		life = aside.life;
		int offLife = offLine.life;
		Host.RunFrames(10);
		Assert.Equal(life - 10, aside.life);
		Assert.Equal(offLife, offLine.life);
		GameManager.instance.RushLazerStop();
		// Restarting shows no hand, since the saved flag marks the hint as seen.
		GameManager.instance.RushLazerStart();
		Host.RunFrames(2);
		Assert.True(GameManager.instance.RushLazerObj.activeSelf);
		Assert.False(GameManager.instance.RushHandObj.activeSelf);
	}

	[Theory]
	[InlineData(1, 8f)]
	[InlineData(102, 10f)]
	public void RushLaserStopsAfterEightSecondsOrTenFromScore102(int score, float time)
	{
		Play();
		ScoreHandler.instance.score = score;
		GameManager.instance.RushLazerStart();
		// Checks 0.1 s before and after the expected end: 8 s at score 1, 10 s at score 102.
		Wait(time - 0.1f);
		Assert.True(GameManager.instance.RushLazerObj.activeSelf);
		Wait(0.2f);
		Assert.False(GameManager.instance.RushLazerRun || GameManager.instance.RushLazerObj.activeSelf);
	}

	[Fact]
	public void ReleaseDuringRushLaserFiresTripleLaserOnBricksBelowMinusOne()
	{
		Play();
		Clear();
		Brick low = B(-2, -2, 3), dying = B(2, -2, 1), high = B(-2, 0, 3);
		GameManager.instance.RushLazerStart();
		Host.RunFrames(2);
		// A release shoots no balls but fires the triple laser, which hits only bricks below y -1:
		// low drops from 3 to 2, while high, at y 0, keeps its 3.
		Aim(0, 2);
		Assert.True(GameManager.instance.TripleLazerObj.activeSelf);
		Assert.Equal(0, Balls.childCount);
		Assert.Equal(2, low.life);
		Assert.Equal(3, high.life);
		// The 1-life brick's kill adds 1 to the bar, and five frames later it is gone along with
		// the laser.
		Assert.Equal(1f, ScoreHandler.instance.ShakeBarAmount);
		Host.RunFrames(5);
		Assert.False(GameManager.instance.TripleLazerObj.activeSelf);
		Assert.False(dying);
	}
}
