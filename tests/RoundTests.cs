/*
 * Covers the first-launch tutorial round and in-round mechanics: aiming, shooting, bounces, brick
 * damage and scoring, balls returning, rows stepping down, game over with continue or give-up,
 * life scaling of new rows, and cannon recharge. Most tests empty the first row of a started round
 * with PlayEmpty and place bricks at world coordinates with Brk or Spawn. WaitBack polls until the
 * launcher has settled, so the next shot starts clean. A brick is often kept at (-2.81, 4.01)
 * because an emptied board brings the next row at once, as the row-item tests show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FirstLaunchTests : SceneTest
{
	public FirstLaunchTests() : base(false) { }

	[Fact]
	public void FirstLaunchStartsTutorialRoundLaterLaunchOpensMenu()
	{
		Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
		// First launch starts a round at once: tap guide shown, one row of life-1 bricks, and
		// TUTORIALSHOWN set to 100.
		Assert.True(Obj("FirstTapGuide").activeSelf);
		Assert.Single(Rows);
		Brick[] bricks = Rows[0].rowObjects.Select(o => o.GetComponent<Brick>()).Where(b => b).ToArray();
		Assert.NotEmpty(bricks);
		Assert.All(bricks, b => Assert.Equal(1, b.life));
		Assert.Equal(100, PlayerPrefs.GetInt("TUTORIALSHOWN"));
		// A second build reads that pref and opens the menu instead.
		SceneBuilder.Build();
		Host.RunFrames(1);
		Assert.Equal(GameManager.GameState.menu, GameManager.instance.gameState);
		Assert.True(Obj("MainMenu").activeSelf);
		Assert.False(Obj("FirstTapGuide").activeSelf);
	}
}

public class RoundTests : SceneTest
{
	/// <summary>
	/// Vertical distance of one row step: brick side plus gap.
	/// </summary>
	static float Step => RowsGenerator.instance.brickSideSize() + RowsGenerator.instance.spaceBetweenEachBrick;

	/// Starts a round and empties its first row, keeping the row for the items the test puts.
	static void PlayEmpty()
	{
		Play();
		// Iterates a copy, since destroying an object removes it from rowObjects.
		foreach (RowObject o in Rows[0].rowObjects.ToArray()) o.DestroySelf();
	}

	static Brick Brk(float x, float y) => Put(RowsGenerator.instance.brickPrefab, x, y).GetComponent<Brick>();

	static Ball Spawn(float x, float y, Vector2 v)
	{
		// Clones the launcher's ball and parents it to the container so it counts in Balls;
		// velocity is set directly, with no aiming.
		GameObject g = Object.Instantiate(MainBall.instance.BallObj, new Vector3(x, y, 0), Quaternion.identity);
		g.transform.SetParent(BallsContainer.instance.transform);
		Ball b = g.GetComponent<Ball>();
		b.rigidBody.velocity = v;
		return b;
	}

	static int Balls => BallsContainer.instance.childCount();

	static void WaitBack()
	{
		// Polls for up to 6 simulated seconds until no ball is out, shooting has ended and rows
		// have stopped scrolling.
		for (float t = 0; t < 6 && (Balls > 0 || ShootHandler.instance.isShooting || RowsManager.instance.isScrollingRows); t += 0.1f) Wait(0.1f);
	}

	[Fact]
	public void AimTurnsPointerWithinLimitDrawsLineAndLightsBrick()
	{
		PlayEmpty();
		Brick b = Brk(0, 2);
		Transform aim = Pointer.instance.PointerObj;
		// Pressing at (2, -2.9) turns the pointer to about 303 degrees; moving further down-right
		// keeps it at 303, the limit.
		Host.Press(new Vector2(2, -2.9f));
		Host.RunFrames(10);
		Assert.Equal(303, aim.eulerAngles.z, 1f);
		Host.Move(new Vector2(3.2f, -4.1f));
		Host.RunFrames(10);
		Assert.Equal(303, aim.eulerAngles.z, 1f);
		Assert.False(b.IsShine);
		// Aiming at the centre lights the brick at (0, 2), and the target is its bottom edge, 2 -
		// side/2.
		Host.Move(new Vector2(0, 0));
		Host.RunFrames(10);
		Assert.True(b.IsShine);
		Assert.True(b.ShineSprite.enabled);
		Assert.True(Pointer.instance.GetComponent<LineRenderer>().enabled);
		Assert.Equal(2 - RowsGenerator.instance.brickSideSize() / 2, Pointer.instance.TargetPosition.y, 0.05f);
		Host.Release();
		Host.RunFrames(2);
		Assert.False(b.IsShine);
		Assert.False(b.ShineSprite.enabled);
		Assert.False(Pointer.instance.GetComponent<LineRenderer>().enabled);
	}

	[Fact]
	public void ReleaseShootsAmmosBallsAndGaugeRefillsBeforeNextDrag()
	{
		PlayEmpty();
		Brk(-2.81f, 4.01f);
		ShootHandler.instance.ammos = 3;
		Aim(1, 0);
		Assert.False(CanonClock.Instance.IsFire);
		Assert.False(Obj("Blink").activeSelf);
		Ball first = BallsContainer.instance.transform.GetChild(0).GetComponent<Ball>();
		// The first ball heads for the target at a speed of 8.
		Vector2 dir = (Pointer.instance.TargetPosition - (Vector2)MainBall.instance.BallObj.transform.position).normalized;
		Assert.Equal(dir.x, first.rigidBody.velocity.normalized.x, 0.02f);
		Assert.Equal(8, first.rigidBody.velocity.magnitude, 0.1f);
		// By 0.3 s all three balls are out, the count reads x0 and the gauge is under 0.3.
		Wait(0.3f);
		Assert.Equal(3, Balls);
		Assert.Equal("x0", AvailableBallsText.instance.text.text);
		Assert.True(CanonClock.Instance.ImageClock.fillAmount < 0.3f);
		Wait(0.3f);
		Assert.False(ShootHandler.instance.isShooting);
		Assert.Equal(3, Balls);
		// With balls still out, a press does not start a drag.
		Host.Press(new Vector2(0, 0));
		Host.RunFrames(2);
		Assert.False(DragHandler.instance.isDragging);
		Host.Release();
		Host.RunFrames(1);
		WaitBack();
		Assert.Equal(0, Balls);
		// Once every ball is back, the cannon is ready, the gauge is full and the count is back to
		// x3.
		Assert.True(CanonClock.Instance.IsFire);
		Assert.InRange(CanonClock.Instance.ImageClock.fillAmount, 0.9f, 1f);
		Assert.Equal("x3", AvailableBallsText.instance.text.text);
		Host.Press(new Vector2(0, 0));
		Host.RunFrames(2);
		Assert.True(DragHandler.instance.isDragging);
	}

	[Fact]
	public void BallsBounceOffBricksWhichLoseLifeAndBreakForPoints()
	{
		PlayEmpty();
		Brk(-2.81f, 4.01f);
		// With score 2 the new brick starts at life 2, so one hit leaves it at 1 and scores
		// nothing yet.
		ScoreHandler.instance.score = 2;
		Brick b = Brk(0, 0);
		Host.RunFrames(1);
		Aim(0, 0);
		Ball ball = BallsContainer.instance.transform.GetChild(0).GetComponent<Ball>();
		Wait(0.5f);
		Assert.True(ball.rigidBody.velocity.y < 0);
		Assert.Equal(1, b.life);
		Assert.Equal("1", b.lifeText.text);
		Assert.Equal(0, ScoreHandler.instance.UserScore);
		WaitBack();
		// The second hit breaks it for 2 points, and high score, HIGHSCORE and both labels follow.
		Aim(0, b.transform.position.y);
		Wait(0.5f);
		Assert.False(b);
		Assert.Equal(2, ScoreHandler.instance.UserScore);
		Assert.Equal(2, ScoreHandler.instance.highScore);
		Assert.Equal(2, PlayerPrefs.GetInt("HIGHSCORE"));
		Assert.Equal("2", Obj("ScoreText").GetComponent<Text>().text);
		Assert.Equal("2", Obj("HighScoreText").GetComponent<Text>().text);
	}

	[Fact]
	public void BallsReturnThenRowsStepDownMarkedPickupsGoAndNewRowComes()
	{
		PlayEmpty();
		Brick keep = Brk(-2.81f, 4.01f);
		// Two empty blocks; only the one marked to be destroyed at the next move down must go.
		GameObject empty = RowsGenerator.instance.pickupPrefabs.Find(p => p.name == "Empty_block");
		GameObject marked = Put(empty, 2.81f, 3.5f), kept = Put(empty, 1.87f, 3.5f);
		marked.GetComponent<RowObject>().hasToBeDestroyedAtNextRowMoveDown = true;
		float y = keep.transform.position.y;
		// Aimed right, the ball hits the right wall and its x velocity flips.
		Aim(3.2f, 1);
		Ball ball = BallsContainer.instance.transform.GetChild(0).GetComponent<Ball>();
		Assert.True(ball.rigidBody.velocity.x > 0);
		Wait(1);
		Assert.True(ball.rigidBody.velocity.x < 0);
		// When the ball starts returning, it is already below the pointer.
		for (int i = 0; i < 200 && !ball.returningToPointer; i++) Host.RunFrames(1);
		Assert.True(ball.rigidBody.transform.position.y < Pointer.instance.transform.position.y);
		WaitBack();
		Wait(0.1f);
		Assert.False(ball);
		// The kept brick moved down one Step, with at most 0.6 of extra travel.
		Assert.InRange(keep.transform.position.y, y - Step - 0.6f, y - Step);
		Assert.False(marked);
		Assert.True(kept);
		// A new row now sits at the old top y, and creating it raised the score to 2.
		Assert.Equal(2, Rows.Length);
		Assert.InRange(Rows[0].transform.position.y, y - 0.05f, y);
		Assert.Equal(2, ScoreHandler.instance.score);
		Host.RunFrames(1);
		// The new row's bricks take life 2 from that score.
		Assert.All(Rows[0].rowObjects.Select(o => o.GetComponent<Brick>()).Where(b => b), b => Assert.Equal(2, b.life));
	}

	[Fact]
	public void BallStuckInBottomTriggerGoesAfterThreeSeconds()
	{
		PlayEmpty();
		Brk(-2.81f, 4.01f);
		// A ball creeping along y -4.6 is still there at 2.9 s and removed by 3.1 s without
		// returning to the pointer.
		Ball b = Spawn(-1, -4.6f, new Vector2(0.5f, 0));
		Wait(2.9f);
		Assert.True(b);
		Assert.False(b.returningToPointer);
		Wait(0.2f);
		Assert.False(b);
	}

	[Fact]
	public void RowsSlideAfterFirstShotAndBoundAddsRowsAsTheyGo()
	{
		PlayEmpty();
		Brick keep = Brk(-2.81f, 4.01f);
		float y = keep.transform.position.y;
		Wait(1);
		// Rows stay still until the first shot, then move 0.07 to 0.1 in half a second.
		Assert.Equal(y, keep.transform.position.y);
		Aim(0, 0);
		Wait(0.5f);
		Assert.InRange(y - keep.transform.position.y, 0.07f, 0.1f);
		Assert.Single(Rows);
		// Faster rows make the bound add a row, which raises the score to 2.
		RowsManager.instance.RowsMoveSpeed = 2;
		Wait(0.5f);
		Assert.Equal(2, Rows.Length);
		Assert.Equal(2, ScoreHandler.instance.score);
	}

	[Fact]
	public void BrickOnGameOverLineOffersOneMoreChanceAndContinueClearsLowItems()
	{
		PlayEmpty();
		Brick high = Brk(-2.81f, 3.5f), low = Brk(0, 1);
		GameObject plus = Put(RowsGenerator.instance.pickupPrefabs.Find(p => p.name == "PlusBonus"), -1, 1);
		// A brick at y -3.2 triggers game over within two frames.
		Brick line = Brk(2.81f, -3.2f);
		Host.RunFrames(2);
		Assert.Equal(GameManager.GameState.gameover, GameManager.instance.gameState);
		Assert.True(Obj("OneMoreChance").activeSelf);
		// Continue removes the low items at y 1 and -3.2 but keeps the brick at 3.5, and shooting
		// works again.
		GUIManager.instance.OnContinueButtonClick();
		Host.RunFrames(1);
		Assert.False(Obj("OneMoreChance").activeSelf);
		Assert.Equal(GameManager.GameState.game, GameManager.instance.gameState);
		Assert.False(low);
		Assert.False(line);
		Assert.False(plus);
		Assert.True(high);
		Aim(0, 0);
		Assert.Equal(1, Balls);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void GiveUpOrSecondGameOverEndsGameKeepingScores(bool giveUp)
	{
		// Seeded and rebuilt so the stored best of 10 is loaded before the round.
		PlayerPrefs.SetInt("HIGHSCORE", 10);
		SceneBuilder.Build();
		Host.RunFrames(1);
		PlayEmpty();
		Brk(-2.81f, 4.01f);
		Brk(0, 0);
		Aim(0, 0);
		Wait(0.5f);
		Brk(2.81f, -3.2f);
		Host.RunFrames(2);
		// Both paths end the game: giving up, or a second game over after continuing.
		if (giveUp) GUIManager.instance.OnGiveUpButtonClick();
		else
		{
			GUIManager.instance.OnContinueButtonClick();
			Host.RunFrames(1);
			Brk(2.81f, -3.2f);
			Host.RunFrames(2);
		}
		Assert.True(Obj("GameOver").activeSelf);
		Assert.True(Obj("GameOver").GetComponent<Animator>().HasTrigger("Anim"));
		// After 2.5 s the menu shows, the last score is 1 and the best stays 10.
		Wait(2.5f);
		Assert.False(Obj("GameOver").activeSelf);
		Assert.Equal(GameManager.GameState.menu, GameManager.instance.gameState);
		Assert.True(Obj("MainMenu").activeSelf);
		Assert.Empty(Rows);
		Assert.Equal(1, PlayerPrefs.GetInt("NUMBEROFGAMES"));
		Assert.Equal(1, PlayerPrefs.GetInt("SECONDARYSCORE"));
		Assert.Equal(10, PlayerPrefs.GetInt("HIGHSCORE"));
		Assert.Equal("10", Obj("BestScore").GetComponent<Text>().text);
		Assert.Equal("1", Obj("LastScore").GetComponent<Text>().text);
	}

	static int[] NewRowLives(int score)
	{
		// Set one lower, since creating a row raises the score by one before its bricks take their
		// lives.
		ScoreHandler.instance.score = score - 1;
		RowsManager.instance.CreateRowRush();
		Host.RunFrames(1);
		return RowsManager.instance.rows.Last().rowObjects.Select(o => o.GetComponent<Brick>()).Where(b => b).Select(b => b.life).Distinct().ToArray();
	}

	[Fact]
	public void BrickLifeIsScoreTripledOnFiftiesAfterFirstShot()
	{
		MainMenuGUI.instance.OnPlayButtonClick();
		Host.RunFrames(1);
		// Before the first shot, life equals the score (50); after it, 49 and 20 stay, while 50
		// becomes 150 and 100 becomes 300.
		Assert.Equal(new[] { 50 }, NewRowLives(50));
		RowsManager.instance.IsShootStart = true;
		Assert.Equal(new[] { 49 }, NewRowLives(49));
		Assert.Equal(new[] { 20 }, NewRowLives(20));
		Assert.Equal(new[] { 150 }, NewRowLives(50));
		Assert.Equal(new[] { 300 }, NewRowLives(100));
	}

	/// The cannon may fire again once half of the shot's balls are back and shooting is over, or when none is left.
	[Fact]
	public void CannonFiresAgainOnceHalfTheBallsAreBack()
	{
		PlayEmpty();
		Brk(-2.81f, 4.01f);
		CanonClock c = CanonClock.Instance;
		// Four balls per shot; with three out, one stays in reserve (x1).
		ShootHandler.instance.ammos = ShootHandler.instance.BallLoopAmount = 4;
		c.EmptyCanonClock();
		Ball[] b = Enumerable.Range(0, 3).Select(i => Spawn(i - 1, 0, Vector2.zero)).ToArray();
		c.UpdateCanonClock();
		Wait(0.12f);
		Assert.False(c.IsFire);
		Assert.Equal("x1", AvailableBallsText.instance.text.text);
		// One ball back makes x2, half of four, so the cannon may fire.
		b[0].DestroyBall();
		Wait(0.12f);
		Assert.True(c.IsFire);
		Assert.Equal("x2", AvailableBallsText.instance.text.text);
		// While shooting is on, it may not fire; once all balls are back, it fires and shows
		// "Shot".
		ShootHandler.instance.isShooting = true;
		c.UpdateCanonClock();
		Wait(0.12f);
		Assert.False(c.IsFire);
		b[1].DestroyBall();
		b[2].DestroyBall();
		Wait(0.12f);
		Assert.True(c.IsFire);
		Assert.Equal("Shot", c.TXTCanonBall.text);
	}

	/// A ball below the cannon line returns only once it has hit something.
	[Fact]
	public void BallBelowCannonReturnsOnlyAfterItHitSomething()
	{
		PlayEmpty();
		Brk(-2.81f, 4.01f);
		// Spawned below the cannon line moving left, the ball starts returning only after a hit
		// within about 0.6 s, then goes.
		Ball b = Spawn(-1.5f, -4.5f, new Vector2(-4, 0));
		Wait(0.2f);
		Assert.False(b.returningToPointer);
		Wait(0.4f);
		Assert.True(b.collidedWithSomething);
		Assert.True(b.returningToPointer);
		Wait(1);
		Assert.False(b);
	}
}
