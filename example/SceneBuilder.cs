/*
 * Builds the whole scene from code in one Build call, wiring every script's fields by name through
 * the helpers O, A, W, U and the rest. Prefabs and resources come first, then the camera, sounds,
 * walls, cannon, HUD, screens and menu, and last the manager components on the GameManager object,
 * because those are handed everything made before them. W does the wiring by reflection and
 * converts values to fit each field's type. Hidden screens and the menu are collected in Panels
 * for Program.Show. The canvas field must be set before any U call with no parent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Makes what the game's Unity scene holds, wired as the scripts expect: managers, camera, walls,
/// cannon and ball, menu, HUD and panels, and the prefabs and resources the scripts instantiate.
/// </summary>
public static class SceneBuilder
{
	/// The screens and effects that start hidden, plus the menu.
	public static readonly List<GameObject> Panels = new List<GameObject>();
	/// <summary>
	/// Layer indices looked up by name at the start of each Build.
	/// </summary>
	static int HIT, BALL;
	/// <summary>
	/// Default parent for U; set partway through Build before the first HUD element is made.
	/// </summary>
	static GameObject canvas;

	// helpers
	static GameObject O(string n, GameObject p = null, float x = 0, float y = 0, bool ui = false)
	{
		// With ui set, the object gets a RectTransform at creation instead of a plain Transform.
		GameObject g = ui ? new GameObject(n, typeof(RectTransform)) : new GameObject(n);
		// worldPositionStays false keeps x and y as local coordinates under the parent.
		if (p) g.transform.SetParent(p.transform, false);
		g.transform.localPosition = new Vector3(x, y);
		return g;
	}

	/// <summary>
	/// Adds the component, then sets its fields from the name/value pairs through W.
	/// </summary>
	static T A<T>(GameObject g, params object[] kv) where T : Component => W(g.AddComponent<T>(), kv);

	/// Sets fields by name, public or not: a GameObject given for a component field gives its component.
	static T W<T>(T t, params object[] kv)
	{
		// kv alternates a field name and its value, so it steps by two.
		for (int i = 0; i < kv.Length; i += 2)
		{
			// Looks on the component's runtime type; an unknown name throws MissingFieldException
			// instead of being ignored, so a misspelt field stops Build.
			FieldInfo f = t.GetType().GetField((string)kv[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new MissingFieldException(t.GetType().Name, (string)kv[i]);
			object v = kv[i + 1];
			// A GameObject given for a component-typed field becomes that object's component of
			// the field's type. A component given for a GameObject field becomes its gameObject. A
			// string for an enum field is parsed, e.g. "BRICK" for RowObject.objectType. A
			// convertible value for a primitive field is converted, e.g. the string "1" for an int
			// field.
			if (v is GameObject g && f.FieldType != typeof(GameObject)) v = g.GetComponent(f.FieldType);
			else if (v is Component c && f.FieldType == typeof(GameObject)) v = c.gameObject;
			else if (v is string s && f.FieldType.IsEnum) v = Enum.Parse(f.FieldType, s);
			else if (v is IConvertible && f.FieldType.IsPrimitive) v = Convert.ChangeType(v, f.FieldType);
			// Any other value is stored as given; FieldInfo.SetValue throws if its type does not
			// fit the field.
			f.SetValue(t, v);
		}
		return t;
	}

	/// <summary>
	/// A child object named n, scaled sx by sy, with a blank sprite named after it.
	/// </summary>
	static SpriteRenderer SR(string n, GameObject p, float sx = 1, float sy = 1)
	{
		GameObject g = O(n, p);
		g.transform.localScale = new Vector3(sx, sy, 1);
		return A<SpriteRenderer>(g, "sprite", Host.BlankSprite(n));
	}

	/// <summary>
	/// k blank sprites named n0 to n(k-1), e.g. "Body0", "Body1", "Body2".
	/// </summary>
	static List<Sprite> Sprites(string n, int k)
	{
		var l = new List<Sprite>();
		for (int i = 0; i < k; i++) l.Add(Host.BlankSprite(n + i));
		return l;
	}

	/// <summary>
	/// For a circle, w is the radius and h is unused. The kinematic flag adds a kinematic
	/// Rigidbody2D.
	/// </summary>
	static Collider2D Col(GameObject g, float w, float h, bool trigger, bool kinematic = false, bool circle = false)
	{
		Collider2D c = circle ? A<CircleCollider2D>(g, "radius", w) : A<BoxCollider2D>(g, "size", new Vector2(w, h));
		c.isTrigger = trigger;
		if (kinematic) g.AddComponent<Rigidbody2D>().isKinematic = true;
		return c;
	}

	/// <summary>
	/// Deactivates the object and records it in Panels.
	/// </summary>
	static GameObject Hide(GameObject g)
	{
		g.SetActive(false);
		Panels.Add(g);
		return g;
	}

	/// A UI element (RectTransform, CanvasRenderer) with the given components.
	static GameObject U(string n, GameObject p, params Type[] types)
	{
		// With no parent given, the element goes under the canvas.
		GameObject g = O(n, p ?? canvas, 0, 0, true);
		g.AddComponent<CanvasRenderer>();
		foreach (Type t in types) g.AddComponent(t);
		return g;
	}

	static Text Tx(string n, GameObject p, string s = "") => A<Text>(U(n, p), "text", s);

	/// A hidden screen with its Animator.
	static GameObject Panel(string n) => Hide(U(n, null, typeof(Animator)));

	/// A prefab with a sprite, also a resource under its name.
	static GameObject Pf(string n)
	{
		// The prefab also gets a SpriteRenderer and is registered as a resource under its own
		// name.
		GameObject g = Host.Prefab(n);
		g.AddComponent<SpriteRenderer>();
		Host.RegisterResource(n, g);
		return g;
	}

	/// <summary>
	/// A TextMesh child named "Life" with the MeshRenderer it draws through.
	/// </summary>
	static TextMesh Life(GameObject p)
	{
		GameObject g = O("Life", p);
		g.AddComponent<MeshRenderer>();
		return g.AddComponent<TextMesh>();
	}

	public static void Build()
	{
		// Host and Panels are reset first, so Build can be called again without stale objects.
		Host.Reset();
		Panels.Clear();
		HIT = LayerMask.NameToLayer("HIT");
		BALL = LayerMask.NameToLayer("Ball");
		// Objects on the Ball layer do not collide with each other.
		Physics2D.IgnoreLayerCollision(BALL, BALL);

		// effects and resources
		GameObject Fx(string n)
		{
			GameObject g = Pf(n);
			// Each effect gets a time of 1 and its own AudioSource.
			A<HitParticle>(g, "time", 1f, "audioSource", g.AddComponent<AudioSource>());
			return g;
		}
		// red, white and coinFx are reused below as the particle objects of bricks, coins, clocks
		// and pickups.
		GameObject red = Fx("RedParticle"), white = Fx("WhiteParticle"), coinFx = Pf("CoinParticle");
		Fx("BlastLongBrick");
		Fx("HitLongBrick");
		Pf("Stick");
		coinFx.AddComponent<AudioSource>();
		A<CoinParticle>(coinFx, "DestryTime", 1f);
		A<GiftMover>(Pf("GiftMover"), "ParticleObj", white);
		void Float<T>(string n, string s) where T : Component
		{
			// Floating text prefabs: a TextMesh with the given text and a destroyTime of 1 on the
			// T component.
			GameObject g = Host.Prefab(n);
			g.AddComponent<MeshRenderer>();
			A<TextMesh>(g, "text", s);
			A<T>(g, "destroyTime", 1f);
			Host.RegisterResource(n, g);
		}
		Float<CoinPlus1>("CoinPlus1", "+1");
		Float<BallPlus1>("BallPlus1", "+1");
		// Makes Ballminus3, Ballminus7 and Ballminus15, showing "-3", "-7" and "-15", all with
		// BallPlus1.
		foreach (string m in new[] { "3", "7", "15" }) Float<BallPlus1>("Ballminus" + m, "-" + m);

		// ball skins: the default first, then the named ones
		var skins = new List<ShopItem>();
		// The order matters. skins[0], Classic, is copied onto the launcher ball below, and
		// skins[3] is the Constant.NameOfIronBall prefab, which is also registered as the "Iron"
		// resource.
		foreach (string n in new[] { "Classic", Constant.NameOfDoublehitBall, Constant.NameOfFloorBall, Constant.NameOfIronBall, Constant.NameOfDirectionBall, Constant.NameOfStickyBall, Constant.NameOfMegaBall, Constant.NameOfGoldBall })
		{
			GameObject g = Host.Prefab(n);
			g.layer = BALL;
			g.AddComponent<BallSprite>();
			A<Rigidbody2D>(g, "gravityScale", 0f);
			// A solid circle of radius 0.1.
			Col(g, 0.1f, 0, false, false, true);
			g.AddComponent<BallCollisionListener>();
			skins.Add(A<ShopItem>(g, "originalScale", Vector3.one, "sprite", A<SpriteRenderer>(g, "sprite", Host.BlankSprite(n))));
		}
		Host.RegisterResource("Iron", skins[3].gameObject);

		// row items: one brick side at scale 1; solid ones stop the aim ray, pickups are triggers
		GameObject Item(string n, string type, int collider = 1)
		{
			// collider code 0 gives no collider. Code 1 gives a trigger circle of radius 0.35.
			// Code 2 gives a solid 1 by 1 box on the HIT layer.
			GameObject g = Host.Prefab(n);
			A<RowObject>(g, "objectType", type);
			if (collider == 2) g.layer = HIT;
			if (collider > 0) Col(g, collider == 2 ? 1 : 0.35f, 1, collider == 1, false, collider == 1);
			return g;
		}
		Brick Brk(string n)
		{
			GameObject g = Item(n, "BRICK", 2);
			g.tag = "Brick";
			SpriteRenderer s = SR("Sprite", g);
			// The shine renderer starts disabled, and every brick shares the red, white and coin
			// effect prefabs.
			return A<Brick>(g, "spriteRenderer", s, "SpriteScale", s, "ShineSprite", W(SR("Shine", g), "enabled", false), "lifeText", Life(g), "RedPartObj", red, "WhitePartObj", white, "SingleCoinObj", coinFx);
		}
		Brick brick = Brk("Brick"), large = Brk(Constant.NameOfBigBrick);
		// The big brick's LargeBoom child starts inactive.
		GameObject boom = O("LargeBoom", large.gameObject);
		boom.SetActive(false);
		W(large, "isLargeBrick", true, "LargeBoom", boom);
		// Coin and clock are solid, like bricks; the single coin is a trigger.
		GameObject coin = Item("Coin", "COIN", 2), clock = Item("Clock", "CLOCK", 2), single = Item("SingleCoin", "SINGLECOIN");
		A<Coin>(coin, "YellowPartObj", coinFx, "yellow_animation_sound", coin.AddComponent<AudioSource>(), "spriteRenderer", SR("Sprite", coin), "lifeText", Life(coin));
		A<Clock>(clock, "RedPartObj", red, "spriteRenderer", SR("Sprite", clock), "lifeText", Life(clock));
		SR("Sprite", single);
		single.AddComponent<SingleCoin>();
		// The long brick gets three long sprites and the moving brick its flag. The list order is
		// the order the RowsGenerator receives.
		var items = new List<GameObject> { coin, single, clock, large.gameObject, W(Brk(Constant.NameOfLongBrick), "IsLongBrick", true, "splongbrick", Sprites("LongBrick", 3)).gameObject, W(Brk("MovingBrick"), "IsMoving", true).gameObject };
		var pickups = new List<GameObject>();
		GameObject P<T>(string n, string type, params object[] kv) where T : Component
		{
			// Gift pickups are solid, empty blocks have no collider, and every other pickup is a
			// trigger.
			GameObject g = Item(n, type, type == "GIFT" ? 2 : type == "EMPTY" ? 0 : 1);
			SR("Sprite", g);
			A<T>(g, kv);
			pickups.Add(g);
			return g;
		}
		P<PlusBonus>("PlusBonus", "PLUS");
		P<Pluse5Bonous>("Plus5Bonus", "PLUS5");
		GameObject minus = P<MinusBall>("MinusBall", "MINUS");
		W(minus.GetComponent<MinusBall>(), "minusImage", minus.GetComponentInChildren<SpriteRenderer>(), "minus_3", Host.BlankSprite("-3"), "minus_7", Host.BlankSprite("-7"), "minus_15", Host.BlankSprite("-15"), "minus_50", Host.BlankSprite("-50"));
		GameObject hor = P<HorizontalBonus>("HorizontalBonus", "HORIZONTAL"), ver = P<VerticalBonus>("VerticalBonus", "VERTICAL");
		// The horizontal laser is 10 wide and 0.2 tall. The vertical one is 0.2 by 15, plus a
		// second 10 by 0.2 sprite.
		A<LaserEffect>(hor, "laserSprite", SR("Laser", hor, 10, 0.2f));
		A<LaserEffect>(ver, "laserSprite", SR("Laser", ver, 0.2f, 15), "laserSprite2", SR("Laser2", ver, 10, 0.2f));
		// The bomb's blast area is a hidden kinematic trigger square of 3.2, tagged "Bomb", with
		// its effect sprite also hidden.
		GameObject bomb = P<BombBonus>("BombBonus", "BOMB"), blast = O("ColliderObj", bomb), blastFx = SR("BlastObj", bomb).gameObject;
		blast.tag = "Bomb";
		Col(blast, 3.2f, 3.2f, true, true);
		blast.SetActive(false);
		blastFx.SetActive(false);
		W(bomb.GetComponent<BombBonus>(), "ColliderObj", blast, "BlastObj", blastFx, "MainSprite", bomb.GetComponentInChildren<SpriteRenderer>());
		P<BounceBonus>("BounceBonus", "BOUNCE");
		P<Hyper>("Hyper", "HYPER");
		P<Iron_ball>("Iron_ball", "IRON", "RedPartObj", red);
		P<Killer>("Killer", "KILLER");
		P<Gift>("Gift", "GIFT", "RedPartObj", red, "WhitePartObj", white);
		P<Empty_block>("Empty_block", "EMPTY");
		GameObject row = Host.Prefab("Row");
		row.AddComponent<Row>();

		// scene: managers first, so their Awake runs first
		GameObject gm = O("GameManager"), cam = O("Main Camera"), sc = O("ShopCamera");
		// At z -10 the camera looks toward the scene at z 0. An orthographic size of 6.4 shows
		// 12.8 units of height.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		A<Camera>(cam, "orthographicSize", 6.4f);
		cam.AddComponent<CameraShake>();
		// The shop camera starts disabled.
		sc.AddComponent<Camera>().enabled = false;
		sc.AddComponent<ShopCamera>();
		GameObject snd = O("SoundsManager");
		SoundsManager sm = snd.AddComponent<SoundsManager>();
		// Each public AudioSource field of SoundsManager gets its own AudioSource.
		foreach (FieldInfo f in typeof(SoundsManager).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sm, snd.AddComponent<AudioSource>());
		sm.loobyAudio.loop = true;

		// walls: inner field x -3.3..3.3, top 4.5; the floor below the cannon
		GameObject bounds = O("GameBounds");
		GameObject Wall(string n, float x, float y, float w, float h)
		{
			GameObject g = O(n, bounds, x, y);
			g.layer = HIT;
			Col(g, w, h, false);
			return g;
		}
		// Side walls 1 wide at x ±3.8 have inner faces at ±(3.8 − 0.5). The top wall, 1 tall at y
		// 5, has its lower face at 4.5.
		GameObject left = Wall(Constant.NameOfLeftBound, -3.8f, 0, 1, 14), right = Wall(Constant.NameOfRightBound, 3.8f, 0, 1, 14);
		left.tag = right.tag = "Obstacle";
		// "uppderBound" is the field name as GameBounds declares it.
		A<GameBounds>(bounds, "leftBound", left, "rightBound", right, "uppderBound", Wall(Constant.NameOfUpperBound, 0, 5, 8.6f, 1), "bottomBound", Wall(Constant.NameOfLowerBound, 0, -5.5f, 8.6f, 1));
		// Two trigger lines: GameOverBound at y -3.3 and BottomBound at y -4.65, just below the
		// pointer at -4.2.
		GameObject over = O("GameOverBound", bounds, 0, -3.3f), bottom = O("BottomBound", bounds, 0, -4.65f);
		Col(over, 6.5f, 0.1f, true, true);
		over.AddComponent<GameOverBound>();
		Col(bottom, 6.6f, 0.7f, true, true);
		A<BottomBound>(bottom, "spriteRenderer", bottom.AddComponent<SpriteRenderer>());
		// Placed at y 4.5, the upper wall's inner face.
		O("RowGenerateBound", null, 0, 4.5f).AddComponent<RowGenerateBound>();

		// cannon: pointer, aim line, lasers, figure and the launcher ball
		GameObject pointer = O("Pointer", null, 0, -4.2f), aim = O("PointerObj", pointer), help = O("HelpLine", aim);
		pointer.AddComponent<LineRenderer>();
		SR("Line", help);
		help.AddComponent<HelpLine>();
		A<Pointer>(pointer, "PointerObj", aim, "DummyObj", O("DummyObj", pointer), "LineObj", SR("LineObj", aim));
		// Both lasers start hidden, 5 above the aim object; the rush laser is a kinematic trigger
		// 10 long.
		GameObject rush = Hide(O("RushLazer", aim, 0, 5)), triple = Hide(O("TripleLazer", aim, 0, 5));
		rush.tag = "RushLazer";
		Col(rush, 0.3f, 10, true, true);
		SR("Beam", rush);
		Col(triple, 1, 10, true);
		GameObject figure = O("Character", pointer);
		Character chr = figure.AddComponent<Character>();
		// Sets Character's Boomie_Head, Boomie_Body and the other fields to sprite children of the
		// same names.
		foreach (string n in new[] { "Head", "Body", "lefthand", "righthand", "Cannon" }) W(chr, "Boomie_" + n, SR("Boomie_" + n, figure));
		GameObject mainBall = O("MainBall", pointer, 0, 0.787f), ball = O("Ball", mainBall);
		ball.tag = "Ball";
		ball.layer = BALL;
		// The launcher ball carries a copy of the Classic skin. Renaming it keeps the prefab's
		// name, without "(Clone)".
		GameObject skin = Object.Instantiate(skins[0].gameObject);
		skin.name = skins[0].name;
		skin.transform.SetParent(ball.transform, false);
		ball.AddComponent<Ball>();
		A<MainBall>(mainBall, "BallObj", ball, "SpriteObj", skin);
		A<BallsContainer>(O("BallsContainer"));
		A<GraphicEffectsContainer>(O("GraphicEffectsContainer"));

		// HUD
		canvas = O("Canvas", null, 0, 0, true);
		GameObject hud = U("HUD", null), clockUi = U("CanonClock", hud);
		Tx("ScoreText", hud).gameObject.AddComponent<ScoreText>();
		A<HighScoreText>(Tx("HighScoreText", hud).gameObject, "IsGameMenu", true);
		Tx("CoinText", hud).gameObject.AddComponent<CoinText>();
		Tx("AvailableBallsText", hud).gameObject.AddComponent<AvailableBallsText>();
		GameObject blink = U("Blink", clockUi, typeof(Image));
		A<IntermittentVisibility>(blink, "visibleDuration", 0.5f, "hiddenDuration", 0.5f);
		A<CanonClock>(clockUi, "ImageClock", U("ClockImage", clockUi, typeof(Image)), "TXTCanonBall", Tx("TXTCanonBall", clockUi), "BlinkObj", blink);
		// HUD effects that start hidden and are recorded in Panels.
		GameObject electro = Hide(U("ElectroAnim", hud, typeof(Animator))), tap = Hide(U("FirstTapGuide", hud, typeof(ConstantFadeEffect))), hand = Hide(U("RushHand", hud, typeof(Image)));
		Tx("TapText", tap, "Tap, drag and release to shoot");
		A<ShakingEffect>(hand, "shakingPower", 5f, "shakingVelocity", 0.1f);
		GameObject wow = Hide(Tx("Wow", hud, "WOW!").gameObject);

		// screens, hidden at start
		GameObject pause = Panel("Pause"), tutorial = Panel("Tutorial"), inApp = Panel("InApp"), oops = Panel("Ooopsy"), select = Panel("BoomieSelect"),
			rate = Panel("RateUs"), promo = Panel("Promo"), free = Panel("FreeCoins"), rushUi = Panel("Rush"), slot = Panel("Slot"), slotEnd = Panel("SlotFinish"),
			chance = Panel("OneMoreChance"), shop = Panel("Shop"), gameOver = Panel("GameOver");
		tutorial.AddComponent<TutorialGUI>();
		// tutorial is a GameObject; W turns it into the TutorialGUI component if the field has
		// that type.
		A<PauseGUI>(pause, "music_on", U("MusicOn", pause), "music_off", U("MusicOff", pause), "exp_on", U("EffectsOn", pause), "exp_off", U("EffectsOff", pause),
			"tutorialGUI", tutorial, "SoundOnObj", U("PauseSoundOn", pause), "SoundOffObj", U("PauseSoundOff", pause));
		A<InApp>(inApp, "ShopAnim", inApp, "MainObj", U("InAppMain", inApp));
		oops.AddComponent<Ooopsy>();
		A<guiBommieSelect>(select, "ShopAnim", select, "MainObj", U("SelectMain", select), "Bommie", U("Bommie", select, typeof(Image)),
			"Button_Next", U("Next", select, typeof(Button)), "Button_Previous", U("Previous", select, typeof(Button)));
		rate.AddComponent<RateUs>();
		promo.AddComponent<BoomBricksADS>();
		A<FreeeCoins>(free, "TXTtime", Tx("TXTtime", free));
		A<GUIrush>(rushUi, "TXTballs", Tx("TXTballs", rushUi, "0"), "TXTballs2", Tx("TXTballs2", rushUi, "0"), "AnimHandle", rushUi, "BTgo", U("BTgo", rushUi, typeof(Button)));
		GUIslot slotGui = A<GUIslot>(slot, "AnimHandle", slot, "BTslot", U("BTslot", slot), "BTallright", U("BTallright", slot), "TXTrush", Tx("TXTrush", slot));
		// Three reels wired to Slotreel1 to Slotreel3, each with an icon whose id is "1" to "3".
		for (int i = 1; i <= 3; i++)
		{
			GameObject reel = U("Reel" + i, slot, typeof(Animator), typeof(SlotReel));
			A<SlotReelIcon>(U("Icon" + i, reel, typeof(Image)), "id", "" + i);
			W(slotGui, "Slotreel" + i, reel);
		}
		A<GUIslotFinish>(slotEnd, "animatorobj", slotEnd, "TXTbonus", Tx("TXTbonus", slotEnd));
		Tx("ChanceText", chance, "One more chance?");
		Tx("ShopTitle", shop, "Shop");

		// menu, shown at start
		GameObject menu = U("MainMenu", null, typeof(Animator)), bonus = U("BonusButton", menu, typeof(Image), typeof(Animator));
		// The menu goes into Panels without Hide, so it stays active at start.
		Panels.Add(menu);
		// The rush screen moves under the menu but keeps its hidden state.
		rushUi.transform.SetParent(menu.transform, false);
		A<ObjectRotator>(U("Rays", bonus, typeof(Image)), "Rotate_Z", 1f);
		A<HighScoreText>(Tx("BestScore", menu).gameObject, "IsMainMenu", true);
		A<HighScoreText>(Tx("LastScore", menu).gameObject, "IsSecondaryScore", true);
		A<MainMenuGUI>(menu, "superStartTutorial", Hide(U("SuperStartTutorial", menu)), "Looby_Anim", menu, "SoundOnObj", U("SoundOn", menu), "SoundOffObj", U("SoundOff", menu),
			"FreeCoinspopupObj", free, "RushGUIobj", rushUi, "Timer", Tx("Timer", menu), "bonus_y", Host.BlankSprite("bonus_y"), "bonus_n", Host.BlankSprite("bonus_n"),
			"change_bonusImage", bonus, "Bonus_obj", U("Bonus_obj", bonus), "FirstTapGuideObj", tap, "OriginalCanon", chr.Boomie_Cannon, "SlotScript", slotGui,
			"BTFreeCoins", U("BTFreeCoins", menu), "BTBonus", U("BTBonus", menu), "AnimBonus", bonus, "TextBonus", Tx("TextBonus", menu), "TXTRushbalance", Tx("TXTRushbalance", menu));

		// the managers' components
		gm.AddComponent<Constant>();
		A<ColorsManager>(gm, "brickColorOnMaxLife", Color.red, "brickColorOnMinLife", Color.yellow);
		gm.AddComponent<ScoreHandler>();
		A<RowsManager>(gm, "RowsMoveSpeed", Constant.NormalRowSpeed, "WowObj", wow);
		// The brick prefab is passed apart from the item and pickup lists, which RowsGenerator
		// draws from.
		A<RowsGenerator>(gm, "rowPrefab", row, "brickPrefab", brick.gameObject, "itemPrefabs", items, "pickupPrefabs", pickups);
		gm.AddComponent<ShootHandler>();
		// The shop items are the ball skins in the order made above.
		A<ShopHandler>(gm, "shopItems", skins);
		A<GUIManager>(gm, "mainMenuObj", menu, "shopObj", shop, "oneMoreChanceObj", chance);
		gm.AddComponent<MatrixManager>();
		gm.AddComponent<MarkovCollectingDataManager>();
		gm.AddComponent<BranchDeepLinkDataGet>();
		A<DragHandler>(gm, "FirstTapGuideObj", tap, "OriginalCanon", chr.Boomie_Cannon);
		A<GameBar>(gm, "ElectroAnim", electro);
		// GameManager is added last and gets most of the screens, lasers and sprite lists made
		// above.
		A<GameManager>(gm, "InAppObj", inApp, "opsyObj", oops, "TutorialObj", tutorial, "PauseObj", pause, "TripleLazerObj", triple, "RateusObj", rate,
			"gameadsobj", promo, "BoomieSelectObj", select, "GameoverObj", gameOver, "BommiesList", Sprites("Boomie", 3), "Arr_Body", Sprites("Body", 3),
			"Arr_Head", Sprites("Head", 3), "Arr_LeftHand", Sprites("LeftHand", 3), "Arr_RightHand", Sprites("RightHand", 3), "Arr_Cannon", Sprites("Cannon", 3),
			"FirstTapGuideObj", tap, "OriginalCanon", chr.Boomie_Cannon, "RushLazerObj", rush, "RushHandObj", hand);
	}
}
