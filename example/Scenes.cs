// The scenes that Unity would load from the project's scene files, built in code with every field
// their scripts read. Art and sound are blank placeholders: sprites and clips with a name and a size.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		// Both machine scenes use the same builder, so loading either one produces the same
		// CherryPop machine under that scene's name.
		Engine.Scene("Lobby", Lobby);
		Engine.Scene("CherryPop", CherryPop);
		Engine.Scene("FruityManiaDx", CherryPop);
	}

	/// <summary>
	/// Sets the parent before the position, and passes no parent for a root object. Only cameras
	/// pass a z, of -10, to sit in front of the pictures at z 0.
	/// </summary>
	static GameObject Make (string name, float x, float y, Transform parent = null, float z = 0)
	{
		var made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	/// <summary>
	/// Builds the object and its TextMesh in one expression, so a label can be made and stored in
	/// the same statement.
	/// </summary>
	static TextMesh Text (string name, float x, float y, Transform parent = null, string text = "") => Add<TextMesh>(Make(name, x, y, parent), t => t.text = text);

	/// <summary>
	/// The sprite takes the object's name, and its width and height are its size in world units;
	/// the stub's SpriteRenderer.bounds scales that size by the object's localScale.
	/// </summary>
	static SpriteRenderer Picture (string name, float x, float y, Transform parent, float width = 1, float height = 1) => Add<SpriteRenderer>(Make(name, x, y, parent), s => s.sprite = new Sprite(name, width, height));

	/// <summary>
	/// Runs the setter on the new component before returning it, which lets Text, Picture and Bonus
	/// set a field inside an expression.
	/// </summary>
	static T Add<T> (GameObject to, System.Action<T> set) where T : Component
	{
		T component = to.AddComponent<T>();
		set(component);
		return component;
	}

	/// <summary>
	/// Every clip is half a second long and plays at full volume.
	/// </summary>
	static AudioInfo Sound (string name) => new AudioInfo { clipName = name, audioVolume = 1, audioClip = new AudioClip(name, 0.5f) };

	static void Lobby ()
	{
		var lobby = Make("Lobby", 0, 0).AddComponent<Lobby>();
		lobby.menuSkin = new GUISkin();
		lobby.lockTexture = new Texture("Lock");
		lobby.buttonSize = new Vector2(150, 150);
		lobby.lockSize = new Vector2(64, 64);
		lobby.lockOffset = new Vector2(43, 43);
		// Each slot's icon texture and scene name are the same string, one slot per entry in
		// order.
		lobby.slotData = new[] { "CherryPop", "FruityManiaDx", "ComingSoon Logo" }.Select(n => new LevelInfo { Icon = new Texture(n), sceneName = n }).ToArray();
		GameObject user = Make("UserData", 0, 0);
		user.tag = "Player";
		user.AddComponent<AudioSource>();
		var data = user.AddComponent<UserData>();
		data.coinText = Text("Coins", -5, 3.6f, user.transform);
		data.levelText = Text("Level", 3.5f, 3.6f, user.transform);
		data.expText = Text("Experience", 1, 3.6f, user.transform);
		data.expBar = Picture("ExpBar", -1, 3.3f, user.transform, 0.01f, 0.1f);
		data.audioInfo = new[] { Sound("CoinRoll") };
		Engine.Prefab(user);
		lobby.userData = user;
	}

	static void CherryPop ()
	{
		// At orthographic size 4 with the 1024x768 screen, the half width is 4 × 1024 / 768 ≈
		// 5.33. Centred at x -1.25, the view spans x from about -6.58 to 4.08 and y from -4 to 4.
		GameObject eye = Make("Main Camera", -1.25f, 0, null, -10);
		eye.tag = "MainCamera";
		eye.AddComponent<Camera>().orthographicSize = 4;
		eye.AddComponent<AudioSource>();
		GameObject machine = Make("CherryPop", 0, 0);
		machine.AddComponent<AudioSource>();
		var slots = machine.AddComponent<VegasSlots>();
		slots.iconsPerReel = 10;
		slots.iconsPerReelDifference = 3;
		slots.iconSize = 2.5f;
		slots.spinSpeed = 100;
		slots.reboundAmount = 1;
		slots.reboundSpeed = 10;
		slots.maxBet = 10;
		// The last four numbers of each call fill xTwo, xThree, xFour and xFive, in that order.
		slots.iconInfo = new[]
		{
			Icon("Cherry", IconInfo.IconType.Normal, IconInfo.Frequency.MostCommon, 1, 5, 20, 100),
			Icon("Lemon", IconInfo.IconType.Normal, IconInfo.Frequency.MostCommon, 0, 5, 20, 100),
			Icon("Orange", IconInfo.IconType.Normal, IconInfo.Frequency.Common, 0, 10, 40, 200),
			Icon("Plum", IconInfo.IconType.Normal, IconInfo.Frequency.Common, 0, 10, 40, 200),
			Icon("Bell", IconInfo.IconType.Normal, IconInfo.Frequency.LessCommon, 2, 20, 100, 500),
			Icon("Seven", IconInfo.IconType.Normal, IconInfo.Frequency.Rare, 5, 50, 250, 1000),
			Icon("Wild", IconInfo.IconType.Wild, IconInfo.Frequency.Rare, 5, 50, 250, 1000),
			Icon("Scatter", IconInfo.IconType.Scatter, IconInfo.Frequency.Rare, 0, 0, 0, 0),
			Icon("Bonus", IconInfo.IconType.Bonus, IconInfo.Frequency.LessCommon, 0, 0, 0, 0),
		};
		slots.audioInfo = new[] { "Spin", "ReelStop", "FreeSpins", "Bonus", "BonusStart", "BonusMusic", "Pick", "BonusEnd" }.Select(Sound).ToArray();
		slots.linesInfo = new LinesInfo { lineShader = new Shader(), lineWidth = 0.05f };
		// Each string holds one letter per reel, turned into a slot value by its place in "TMB": T
		// is 0, M is 1 and B is 2. For example, "TMBMT" is top, middle, bottom, middle, top. The
		// string at index i becomes line i + 1.
		slots.linesInfo.lineInfo = new[] { "MMMMM", "TTTTT", "BBBBB", "TMBMT", "BMTMB", "TTMBB", "BBMTT", "MTTTM", "MBBBM" }.Select((rows, i) => Line(i, rows)).ToArray();
		var functions = new[] { "Spin", "DecreaseLines", "IncreaseLines", "DecreaseBet", "IncreaseBet", "PayTable", "MaxBet", "Lobby" };
		// Enum.Parse throws unless each name matches a ButtonInfo.FunctionType member exactly. The
		// eight buttons sit at x = -6 + i × 1.3, so from -6 to 3.1, all inside the main camera's
		// view.
		slots.buttonInfo = functions.Select((f, i) => new ButtonInfo { functionType = (ButtonInfo.FunctionType)System.Enum.Parse(typeof(ButtonInfo.FunctionType), f), sprite = Button(f, -6 + i * 1.3f) }).ToArray();
		// The function type is cast from the index, so this name order must follow the order of
		// DisplayInfo.FunctionType. The texts land at x -5.5, -3, -0.5 and 2.
		slots.displayInfo = new[] { "LineCount", "BetAmount", "TotalBet", "TotalWin" }.Select((f, i) => new DisplayInfo { functionType = (DisplayInfo.FunctionType)i, textObject = Text(f, -5.5f + i * 2.5f, -2.8f) }).ToArray();
		slots.coinShower = Make("Coin Shower", -1.25f, 4).AddComponent<ParticleSystem>();
		slots.specialAudio = Make("Special Audio", 0, 0).AddComponent<AudioSource>();
		slots.scatterObject = Make("Free Spins", 3.5f, 2.9f);
		// The count text is a child of the Free Spins object, at the same spot.
		slots.scatterCountObject = Text("Free Spins Count", 3.5f, 2.9f, slots.scatterObject.transform);
		// The 13 by 8 machine frame becomes the bonus's only fade object.
		slots.bonusInfo = Bonus(Picture("Machine", -1.25f, 0, null, 13, 8));
		slots.uiSlots = Make("UI Slots", 0, 0);
		var hud = slots.uiSlots.AddComponent<UISlots>();
		// UISlots sends its messages each frame to this machine object.
		hud.slots = machine;
		// There are seven texts along y -3.9, starting at x -6.2 and spaced 1.6 apart. The indices
		// below bind each text to its field, so this name order must stay in step with them.
		TextMesh[] texts = new[] { "Current Bet", "Lines", "Total Bet", "Total Payout", "Player Coins", "Player Level", "Exp Bar Level" }.Select((n, i) => Text(n, -6.2f + i * 1.6f, -3.9f, slots.uiSlots.transform)).ToArray();
		hud.currentBetText = texts[0];
		hud.lineCountText = texts[1];
		hud.totalBetText = texts[2];
		hud.totalPayoutText = texts[3];
		hud.coinsText = texts[4];
		hud.levelText = texts[5];
		hud.expBarLevelText = texts[6];
		hud.bonus = Text("Bonus Round", -1.25f, 2.9f, slots.uiSlots.transform, "BONUS ROUND").gameObject;
		// The banner starts hidden; UISlots.EnableBonus and DisableBonus switch it.
		hud.bonus.SetActive(false);
		slots.uiBonus = Make("UI Bonus", 0, 0);
		var labels = slots.uiBonus.AddComponent<UIBonus>();
		// The labels use the bonus camera, so screen points map into the pick game near x 100
		// rather than onto the machine.
		labels.bonusCamera = slots.bonusInfo.bonusCamera;
		// There are five labels, one for each pick item, all hidden until UIBonus.ShowLabel places
		// them.
		labels.labels = Enumerable.Range(1, 5).Select(i => Text("Label " + i, 0, 0, slots.uiBonus.transform)).ToArray();
		foreach (TextMesh label in labels.labels)
			label.gameObject.SetActive(false);
		slots.miniGamesManager = Make("Mini Games Manager", 0, 0);
		slots.miniGamesManager.AddComponent<MiniGamesManager>().slots = slots;
	}

	// An icon that animates, when it wins, by lighting up for a quarter of a second.
	static IconInfo Icon (string name, IconInfo.IconType type, IconInfo.Frequency frequency, float two, float three, float four, float five)
	{
		var sprite = new Sprite(name, 1, 1);
		// The second frame is the lit form of the icon, named with a " Lit" suffix.
		var frames = new[] { sprite, new Sprite(name + " Lit", 1, 1) };
		return new IconInfo { Name = name, sprite = sprite, spriteAnimation = frames, animatedFramesPerSecond = 0.25f, iconType = type, frequency = frequency, xTwo = two, xThree = three, xFour = four, xFive = five };
	}

	// A pay line: rows is the row on each reel (Top, Middle, Bottom); every other line's box is on the right.
	static LineInfo Line (int index, string rows)
	{
		// A letter outside "TMB" gives IndexOf -1, which is cast as it stands.
		LineNumbersInfo.slot[] row = rows.Select(c => (LineNumbersInfo.slot)"TMB".IndexOf(c)).ToArray();
		GameObject parent = Make("Line " + (index + 1), 0, 0);
		parent.AddComponent<LineRenderer>();
		for (int i = 0; i < 5; i++)
			Make("Edge " + i, 0, 0, parent.transform).AddComponent<LineRenderer>();
		return new LineInfo
		{
			LineNumbers = new LineNumbersInfo { firstReel = row[0], secondReel = row[1], thirdReel = row[2], forthReel = row[3], fifthReel = row[4] },
			lineBoxPosition = new Vector3(index % 2 == 0 ? -5 : 3.5f, 1.5f - index * 0.4f, 0),
			lineParent = parent,
			thisColor = new Color(1, index / 9f, 0, 1),
		};
	}

	static GameObject Button (string function, float x)
	{
		SpriteRenderer button = Picture(function, x, -3.4f, null, 1.2f, 0.6f);
		// The collider has the sprite's size, so a ray hits exactly the drawn button.
		button.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.2f, 0.6f, 1);
		return button.gameObject;
	}

	// The pick game, away from the machine and seen by its own camera: five items to pick from.
	static BonusInfo Bonus (SpriteRenderer frame)
	{
		// At x 100 the pick game lies outside the main camera's view, which ends near x 4.08; only
		// the bonus camera, also at x 100, sees it.
		GameObject parent = Make("Bonus", 100, 0);
		GameObject eye = Make("Bonus Camera", 100, 0, parent.transform, -10);
		eye.AddComponent<AudioSource>();
		SpriteRenderer background = Picture("BonusBackground", 100, 0, parent.transform, 10, 8);
		background.gameObject.AddComponent<AudioSource>();
		background.gameObject.AddComponent<Animation>().clips = new[] { "BonusStart", "BonusEnd" };
		TextMesh word = Text("Bonus Word", 100, 3, parent.transform, "BONUS");
		word.gameObject.AddComponent<Animation>().clips = new[] { "ShowBonusWord" };
		return new BonusInfo
		{
			bonusText = word.gameObject,
			bonusBackground = background.gameObject,
			bonusInfoParent = parent,
			bonusAmountText = Text("Picks", 100, 2.4f, parent.transform),
			bonusCamera = Add<Camera>(eye, c => c.orthographicSize = 4),
			bonusItemInfo = Enumerable.Range(0, 5).Select(i => new BonusItemInfo { @object = Item(i, parent.transform) }).ToArray(),
			winningAmounts = new float[] { 1, 2, 3, 5, 10, 25 },
			fadeObjects = new[] { frame },
		};
	}

	static GameObject Item (int index, Transform parent)
	{
		// The items sit at x 96, 98, 100, 102 and 104. The bonus camera's view of x from about
		// 94.67 to 105.33 covers all five.
		SpriteRenderer item = Picture("Chest", 96 + index * 2, -1, parent);
		// Each item starts with its sprite hidden and its collider disabled, so Physics.Raycast
		// skips it until the collider is turned on.
		item.enabled = false;
		item.tag = "Item";
		item.gameObject.AddComponent<BoxCollider>().enabled = false;
		item.gameObject.AddComponent<BonusObjectValue>();
		return item.gameObject;
	}
}
