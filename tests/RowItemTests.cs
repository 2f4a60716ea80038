/*
 * Tests each row item's effect. The constructor starts a round, Board swaps the random board for
 * hand-built rows, and items are placed by column. Tests then shoot and step frames until a
 * condition holds. Until runs up to a frame budget and returns the last check, so a timeout fails
 * its assert. Fx finds spawned effect clones in the effects container by name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RowItemTests : SceneTest
{
	public RowItemTests()
	{
		MainMenuGUI.instance.OnPlayButtonClick();
		Host.RunFrames(1);
	}

	static RowsGenerator Gen => RowsGenerator.instance;
	static ScoreHandler Score => ScoreHandler.instance;
	static int Balls => BallsContainer.instance.childCount();
	/// <summary>
	/// Centre x of a column: left edge + gap + side/2 + col × (side + gap).
	/// </summary>
	static float X(int col) => GameBounds.instance.topLeftCorner().x + Gen.spaceBetweenEachBrick + Gen.brickSideSize() / 2 + col * (Gen.brickSideSize() + Gen.spaceBetweenEachBrick);

	/// The random board goes; an empty row at height y takes its place.
	static Row Board(float y)
	{
		foreach (Row r in Rows) r.DestroyThisRow();
		return AddRow(y);
	}

	static Row AddRow(float y)
	{
		// Registers the row with the manager and points RowGenerateBound at it, with y as its
		// start value.
		Row row = Object.Instantiate(Gen.rowPrefab, new Vector3(GameBounds.instance.topLeftCorner().x, y, 0), Quaternion.identity).GetComponent<Row>();
		RowsManager.instance.rows.Add(row);
		RowGenerateBound.instance.rowobject = row.gameObject;
		RowGenerateBound.instance.StartValue = y;
		return row;
	}

	static GameObject Put(Row row, string name, int col = 3)
	{
		// "Brick" uses the plain brick prefab; other names are looked up in items, then pickups,
		// and First throws if none matches.
		GameObject p = name == "Brick" ? Gen.brickPrefab : Gen.itemPrefabs.Concat(Gen.pickupPrefabs).First(g => g.name == name);
		return Put(p, X(col), row.transform.position.y, row);
	}

	static T Put<T>(Row row, string name, int col = 3) => Put(row, name, col).GetComponent<T>();

	static bool Until(Func<bool> f, int frames = 100)
	{
		for (int i = 0; i < frames && !f(); i++) Host.RunFrames(1);
		return f();
	}

	/// <summary>
	/// Instantiated objects carry the "(Clone)" suffix.
	/// </summary>
	static Transform Fx(string name) => GraphicEffectsContainer.instance.transform.Cast<Transform>().FirstOrDefault(t => t.name == name + "(Clone)");

	static Ball Fire(Vector2 target)
	{
		// Clones MainBall's first child and shoots it at the target, skipping the aim drag.
		GameObject b = MainBall.instance.transform.GetChild(0).gameObject, n = Object.Instantiate(b, b.transform.position, Quaternion.identity);
		n.transform.SetParent(BallsContainer.instance.transform);
		n.GetComponent<Ball>().Shoot(target);
		return n.GetComponent<Ball>();
	}

	/// The floating text shows in the effects container, rises and fades, and goes after its time.
	static void Floats(string name)
	{
		Transform t = Fx(name);
		Assert.NotNull(t);
		// After 0.3 s the text is higher and fainter; by 1.1 s it is gone.
		float y = t.position.y, a = t.GetComponent<TextMesh>().color.a;
		Wait(0.3f);
		Assert.True(t.position.y > y && t.GetComponent<TextMesh>().color.a < a);
		Wait(0.8f);
		Assert.Null(Fx(name));
	}

	[Theory]
	[InlineData("Brick", "WhiteParticle")]
	[InlineData("LongBrick", "BlastLongBrick")]
	[InlineData("Coin", "CoinParticle")]
	public void BrokenBlockBurstsIntoItsParticleThatGoesAfterItsTime(string block, string fx)
	{
		Row row = Board(0);
		Put(row, block);
		Aim(0, 0);
		Assert.True(Until(() => Fx(fx) != null));
		Assert.Empty(row.rowObjects);
		// The particle is still there at 0.5 s and gone by 1.1 s.
		Wait(0.5f);
		Assert.NotNull(Fx(fx));
		Wait(0.6f);
		Assert.Null(Fx(fx));
	}

	[Fact]
	public void LargeBrickKeepsItsPresetLifeShakesThenBursts()
	{
		Row row = Board(0);
		Score.score = 5;
		Brick b = Put<Brick>(row, Constant.NameOfBigBrick);
		// A preset life of 1 wins over the score of 5, so the kill scores 1.
		b.BigBrickLife = 1;
		Aim(0, 0);
		// A hit first shakes the sprite; by 0.7 s the blast shows, the sprite is hidden and the
		// brick is still in its row, and 1.1 s later it is gone.
		Assert.True(Until(() => b.spriteRenderer.transform.localPosition.x != 0));
		Assert.False(b.LargeBoom.activeSelf);
		Wait(0.7f);
		Assert.True(b.LargeBoom.activeSelf && !b.spriteRenderer.enabled);
		Assert.Contains(b.GetComponent<RowObject>(), row.rowObjects);
		Wait(1.1f);
		Assert.True(b == null);
		Assert.Equal(1, Score.UserScore);
	}

	[Theory]
	[InlineData(4, 1)]
	[InlineData(3, 2)]
	public void LongBrickShowsWornSpriteAtSeventyAndFortyPercentLife(int life, int sprite)
	{
		Brick b = Put<Brick>(Board(0), Constant.NameOfLongBrick);
		Host.RunFrames(1);
		// Against a full life of 5, a hit from 4 leaves 3 (60%, sprite 1) and a hit from 3 leaves
		// 2 (40%, sprite 2).
		b.lifelast = 5;
		b.life = life;
		Aim(0, 0);
		Assert.True(Until(() => b.life < life));
		Host.RunFrames(1);
		Assert.Same(b.splongbrick[sprite], b.spriteRenderer.sprite);
		Assert.False(b.lifeText.gameObject.activeSelf);
		Assert.NotNull(Fx("HitLongBrick"));
	}

	[Fact]
	public void MovingBrickTurnsAtTheWallAndAtBricks()
	{
		Row row = Board(0);
		// The moving brick travels between the brick in column 5 and the right wall, and reaches
		// each end within 60 frames.
		Put(row, "Brick", 5);
		Transform t = Put(row, "MovingBrick", 6).transform;
		float lo = t.position.x, hi = lo;
		for (int i = 0; i < 150; i++)
		{
			Host.RunFrames(1);
			lo = Math.Min(lo, t.position.x);
			hi = Math.Max(hi, t.position.x);
		}
		Assert.True(hi - lo > 0.04f);
		Assert.True(hi + Gen.brickSideSize() / 2 < 3.31f && lo - Gen.brickSideSize() / 2 > X(5) + Gen.brickSideSize() / 2 - 0.01f);
		Assert.True(Until(() => t.position.x >= hi - 0.005f, 60) && Until(() => t.position.x <= lo + 0.005f, 60));
	}

	[Fact]
	public void CoinBlockLifeIsScoreDoubledOnTensTripledOnFifties()
	{
		Row row = Board(0);
		// Score-to-life pairs; e.g. 30 gives 60 and 50 gives 150.
		foreach ((int score, int life) in new[] { (7, 7), (10, 10), (20, 20), (30, 60), (50, 150), (100, 300) })
		{
			Score.score = score;
			Coin c = Put<Coin>(row, "Coin", 0);
			Host.RunFrames(1);
			Assert.Equal(life, c.life);
			Assert.Equal(life.ToString(), c.lifeText.text);
		}
	}

	[Fact]
	public void ClockBreaksOnFirstHitAndStopsTheRowsAWhile()
	{
		Score.score = 5;
		Clock c = Put<Clock>(Board(0), "Clock");
		Aim(0, 0);
		Assert.True(Until(() => c == null));
		// Rows stay stopped for between 4.5 and 5.1 s, then return to normal speed.
		Assert.Equal(0, RowsManager.instance.RowsMoveSpeed);
		Wait(4.5f);
		Assert.Equal(0, RowsManager.instance.RowsMoveSpeed);
		Wait(0.6f);
		Assert.Equal(Constant.NormalRowSpeed, RowsManager.instance.RowsMoveSpeed);
	}

	[Fact]
	public void ItemsGoAfterTheirNumberOfRowUpdates()
	{
		Row row = Board(1);
		GameObject clock = Put(row, "Clock", 0), plus5 = Put(row, "Plus5Bonus", 1), plus = Put(row, "PlusBonus", 2);
		void Rows(int n)
		{
			for (int i = 0; i < n; i++) RowsManager.instance.CreateRowRush();
			Host.RunFrames(2);
		}
		// PlusBonus survives one row update and goes at the second, after its row is moved to y
		// 0.25.
		Rows(1);
		Assert.True(plus);
		row.transform.position = new Vector3(row.transform.position.x, 0.25f, 0);
		Rows(1);
		Assert.False(plus);
		// Plus5Bonus survives nine updates and goes at the tenth; the clock survives eleven and
		// goes at the twelfth.
		Rows(7);
		Assert.True(plus5);
		Rows(1);
		Assert.False(plus5);
		Assert.True(clock);
		Rows(1);
		Assert.True(clock);
		Rows(1);
		Assert.False(clock);
	}

	[Fact]
	public void SingleCoinAddsACoinAndShowsRisingFadingText()
	{
		GameObject coin = Put(Board(0), "SingleCoin");
		Aim(0, 0);
		Assert.True(Until(() => coin == null));
		Assert.Equal(1, PlayerPrefs.GetInt("SPECIALPOINTS"));
		Floats("CoinPlus1");
	}

	[Theory]
	[InlineData("PlusBonus", 2)]
	[InlineData("Plus5Bonus", 6)]
	public void PlusPickupAddsBallsAndShowsItsText(string item, int ammos)
	{
		GameObject p = Put(Board(0), item);
		Aim(0, 0);
		Assert.True(Until(() => p == null));
		// Starting from one ball, PlusBonus gives 2 and Plus5Bonus gives 6.
		Assert.Equal(ammos, ShootHandler.instance.ammos);
		Floats("BallPlus1");
	}

	[Theory]
	[InlineData(1, 10, 7, "Ballminus3")]
	[InlineData(101, 5, 1, "Ballminus7")]
	[InlineData(251, 20, 5, "Ballminus15")]
	[InlineData(501, 60, 10, null)]
	public void MinusBallTakesBallsByScoreNeverBelowOne(int score, int ammos, int left, string text)
	{
		Score.score = score;
		GameObject m = Put(Board(0), "MinusBall");
		Aim(0, 0);
		// Set after the shot, so the launched ball is not counted.
		ShootHandler.instance.ammos = ammos;
		Assert.True(Until(() => m == null));
		Host.RunFrames(1);
		// Traced: 10 - 3 = 7; 5 - 7 stops at 1; 20 - 15 = 5; at score 501, 60 becomes 10 with no
		// text.
		Assert.Equal(left, ShootHandler.instance.ammos);
		if (text != null) Assert.NotNull(Fx(text));
	}

	[Fact]
	public void HorizontalBonusDamagesItsRowWithAGrowingLaserFlash()
	{
		Score.score = 3;
		Row row = Board(0), other = AddRow(2);
		Brick a = Put<Brick>(row, "Brick", 0), b = Put<Brick>(row, "Brick", 6), c = Put<Brick>(other, "Brick", 0);
		SpriteRenderer laser = Put<LaserEffect>(row, "HorizontalBonus").laserSprite;
		float full = laser.transform.localScale.x;
		Aim(0, 0);
		Assert.True(Until(() => laser.enabled));
		Assert.True(laser.transform.localScale.x < full);
		// With score 3 the bricks start at life 3; the laser hits both bricks in its row once but
		// not the one in the other row.
		Assert.True(a.life == 2 && b.life == 2 && c.life == 3);
		// While on, the laser is scaled below full; within five frames it is off at full scale.
		Host.RunFrames(5);
		Assert.False(laser.enabled);
		Assert.Equal(full, laser.transform.localScale.x, 3);
	}

	[Fact]
	public void VerticalBonusDamagesItsColumnAndItsRow()
	{
		Score.score = 3;
		Row row = Board(0), other = AddRow(2);
		Brick a = Put<Brick>(row, "Brick", 0), up = Put<Brick>(other, "Brick"), side = Put<Brick>(other, "Brick", 0);
		LaserEffect fx = Put<LaserEffect>(row, "VerticalBonus");
		Aim(0, 0);
		Assert.True(Until(() => fx.laserSprite.enabled && fx.laserSprite2.enabled));
		// Hits its own row and the brick above in its column, but not the other row's column 0.
		Assert.True(a.life == 2 && up.life == 2 && side.life == 3);
	}

	[Fact]
	public void BombBlastBreaksItsNeighbours()
	{
		Score.score = 9;
		Row row = Board(0);
		GameObject left = Put(row, "Brick", 2), right = Put(row, "Brick", 4), bomb = Put(row, "BombBonus");
		Brick far = Put<Brick>(row, "Brick", 0);
		Aim(0, 0);
		// With score 9, the neighbours in columns 2 and 4 break for 18 points, column 0 stays at
		// 9, and the bomb goes within 50 frames.
		Assert.True(Until(() => left == null && right == null));
		Assert.Equal(18, Score.UserScore);
		Assert.Equal(9, far.life);
		Assert.True(Until(() => bomb == null, 50));
	}

	[Fact]
	public void BounceBonusSendsTheBallANewWay()
	{
		RowObject p = Put<RowObject>(Board(0), "BounceBonus", 5);
		Ball ball = Fire(p.transform.position);
		Vector2 v = ball.rigidBody.velocity.normalized;
		Assert.True(Until(() => p.hasToBeDestroyedAtNextRowMoveDown));
		Vector2 w = ball.rigidBody.velocity.normalized;
		Vector2[] ways = { Vector2.up, (Vector2.up + Vector2.right).normalized, (Vector2.up + Vector2.left).normalized, (Vector2.left + Vector2.down * 0.1f).normalized, (Vector2.right + Vector2.down * 0.1f).normalized };
		// The new direction is one of the five listed and differs from the incoming one.
		Assert.Contains(ways, d => Vector2.Distance(d, w) < 0.01f);
		Assert.True(Vector2.Distance(v, w) > 0.1f);
	}

	[Fact]
	public void HyperSplitsTheBallOnceWithAPinkCopy()
	{
		Put(Board(0), "Hyper");
		Aim(0, 0);
		Assert.True(Until(() => Balls == 2));
		Ball copy = BallsContainer.instance.transform.GetChild(1).GetComponent<Ball>();
		Assert.Equal(new Color(255, 20f / 255, 147f / 255, 255), copy.rigidBody.GetComponent<SpriteRenderer>().color);
		// The pink copy appears only once; no third ball within 80 frames.
		Assert.False(Until(() => Balls > 2, 80));
	}

	[Fact]
	public void IronBallPickupCopiesTheBallAtItsPlace()
	{
		Iron_ball p = Put<Iron_ball>(Board(1), "Iron_ball");
		Aim(0, 1);
		Assert.True(Until(() => Balls == 2));
		Ball copy = BallsContainer.instance.transform.GetChild(1).GetComponent<Ball>();
		// The copy appears within 0.3 of the pickup.
		Assert.True(Vector2.Distance(copy.rigidBody.transform.position, p.transform.position) < 0.3f);
	}

	[Fact]
	public void KillerTakesTheLastBallAndTheLauncherIsReadyAgain()
	{
		Row row = Board(0);
		GameObject k = Put(row, "Killer");
		Aim(0, 0);
		// The ball is taken within 40 frames; a second later the cannon is ready and the row has
		// stepped down below -0.9.
		Assert.True(Until(() => Balls == 0, 40));
		Wait(1);
		Assert.True(CanonClock.Instance.IsFire);
		Assert.True(row.transform.position.y < -0.9f);
		Assert.False(k);
	}

	[Fact]
	public void GiftLeavesAPickupInItsRow()
	{
		Row row = Board(0);
		GameObject gift = Put(row, "Gift");
		Aim(0, 0);
		Assert.True(Until(() => gift == null));
		RowObject p = Assert.Single(row.rowObjects);
		Assert.Contains(p.name, Gen.pickupPrefabs.Select(g => g.name));
		// The one pickup left sits in the gift's column 3.
		Assert.Equal(X(3), p.transform.position.x, 3);
	}

	[Fact]
	public void EmptyBlockGoesBelowOneAndAHalf()
	{
		GameObject e = Put(Board(-1), "Empty_block");
		Host.RunFrames(5);
		Assert.True(e);
		// At y -1 the block stays; once the rows move down, it goes.
		RowsManager.instance.MoveRowsDown();
		Assert.True(Until(() => e == null));
	}

	[Theory]
	[InlineData("Coin", 2)]
	[InlineData("Brick", 1)]
	public void NextRowComesAtOnceWhenNoBrickIsLeft(string other, int score)
	{
		Row row = Board(0);
		Put(row, "Brick");
		Put(row, other, 0);
		Aim(0, 0);
		// Once the brick breaks, a row holding only a coin brings the next row at once (score 2);
		// with another brick left, the score stays 1.
		Assert.True(Until(() => row.rowObjects.Count == 1));
		Host.RunFrames(1);
		Assert.Equal(1, Balls);
		Assert.Equal(score, Score.score);
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(4, false)]
	public void FiveBricksBrokenInAQuickChainShowWow(int bricks, bool wow)
	{
		Row row = Board(0);
		foreach (int col in new[] { 0, 1, 2, 4, 5 }.Take(bricks)) Put(row, "Brick", col);
		LaserEffect fx = Put<LaserEffect>(row, "HorizontalBonus");
		Aim(0, 0);
		Assert.True(Until(() => fx.laserSprite.enabled));
		Host.RunFrames(3);
		// Five bricks broken within the laser's chain show Wow; four do not.
		Assert.Equal(wow, Obj("Wow").activeSelf);
	}
}
