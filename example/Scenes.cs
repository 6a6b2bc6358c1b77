// The game's scenes in build order, built in code with the objects, names, tags, colliders and
// prefabs their scripts look up, and plain placeholder art. Taps go where a camera's ray hits, so
// the Menu and result screens sit around y 100, Main's interface around y 500 and the ranking
// kit's windows at the origin.
using System.Linq;
using Facebook;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// The audio prefab; Audio reuses an object tagged Audio if the scene has one and otherwise
	/// instantiates this.
	/// </summary>
	static GameObject audioPre;
	/// <summary>
	/// Both ranking windows are made once in Register and handed to each Menu scene's ScoreBoard.
	/// </summary>
	static ScoreBoardEntry entryWindow;
	static ScoreBoardList listWindow;
	/// <summary>
	/// Five monster prefabs, MonsterParentA to MonsterParentE, built from the letters of "ABCDE".
	/// </summary>
	static GameObject[] kaijus;
	static GameObject highWay, bgPre, middlePre, frontPre;

	/// <summary>Registers the scenes in build order and makes the prefabs they share.</summary>
	public static void Register()
	{
		// The shared prefabs are built before any AddScene, so every builder finds them set; each
		// Register builds a fresh set.
		audioPre = AudioPrefab();
		entryWindow = EntryWindow();
		listWindow = ListWindow();
		kaijus = "ABCDE".Select(c => Monster("MonsterParent" + c)).ToArray();
		highWay = HighWay();
		// The three rows differ in depth, 52, 51 and 50, so with cameras at z -10 the BG row sits
		// furthest back and BuilFront nearest; heights shrink from 12 to 4 and rows move lower.
		bgPre = Prefab("BG", 0, 0, 52, 20, 12);
		middlePre = Prefab("BuilMiddle", 0, -2, 51, 20, 6);
		frontPre = Prefab("BuilFront", 0, -3.5f, 50, 20, 4);
		// Scenes are added in build order, and Clear and Fail share one builder, so both show the
		// same result screen.
		Host.AddScene("Splash", BuildSplash);
		Host.AddScene("ProjectSplash", BuildProjectSplash);
		Host.AddScene("Top", BuildTop);
		Host.AddScene("Title", BuildTitle);
		Host.AddScene("Menu", BuildMenu);
		Host.AddScene("Main", BuildMain);
		Host.AddScene("Clear", BuildResult);
		Host.AddScene("Fail", BuildResult);
		Host.AddScene("Sample", BuildSample);
		Host.AddScene("Test", BuildTest);
	}

	/// <summary>
	/// Each material carries a name so LookAt can report which one a renderer holds; Mats suffixes
	/// an index, so Mats("help", 2) gives help0 and help1.
	/// </summary>
	static Material Mat(string name) { return new Material((Shader)null) { name = name }; }
	static Material[] Mats(string name, int count) { return Enumerable.Range(0, count).Select(i => Mat(name + i)).ToArray(); }

	/// <summary>
	/// The parent is set before localPosition, so coordinates are relative to the parent; a null
	/// parent makes them world coordinates.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The box collider is added after scaling, so its unit box covers the full width by height;
	/// only planes meant to be tapped get one, as Aim's raycast needs it.
	/// </summary>
	static GameObject Plane(string name, Transform parent, float x, float y, float z, float width, float height, bool collider)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.transform.localScale = new Vector3(width, height, 1);
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		if (collider) go.AddComponent<BoxCollider>();
		return go;
	}

	static TextMesh Text(string name, Transform parent, float x, float y, float z, string text)
	{
		TextMesh t = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Every scene camera sits at z -10, in front of all the content, and carries the MainCamera
	/// tag.
	/// </summary>
	static Camera Cam(string name, float x, float y, float size)
	{
		GameObject go = Obj(name, null, x, y, -10);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = size;
		return cam;
	}

	/// <summary>
	/// Returns the same object, so it can wrap a creating call inline.
	/// </summary>
	static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

	static GameObject Prefab(string name, float x, float y, float z, float width, float height)
	{
		return Host.Asset(Plane(name, null, x, y, z, width, height, true));
	}

	/// <summary>
	/// The Audio tag is what Audio finds with FindWithTag; there are 4 BGM clips of length 60 and
	/// 13 SE clips of length 0.5, apart from SE8, which is 2.
	/// </summary>
	static GameObject AudioPrefab()
	{
		GameObject go = Host.Asset(new GameObject("AudioObject"));
		go.tag = "Audio";
		AudioScript audio = go.AddComponent<AudioScript>();
		audio.BGMSource = Obj("BGMSource", go.transform, 0, 0, 0).AddComponent<AudioSource>();
		audio.SESource = Obj("SESource", go.transform, 0, 0, 0).AddComponent<AudioSource>();
		audio.BGM = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "BGM" + i, length = 60 }).ToArray();
		audio.SE = Enumerable.Range(0, 13).Select(i => new AudioClip { name = "SE" + i, length = i == 8 ? 2f : 0.5f }).ToArray();
		return go;
	}

	static GameObject Audio()
	{
		return GameObject.FindWithTag("Audio") ?? (GameObject)Object.Instantiate(audioPre);
	}

	static void BuildSplash()
	{
		Cam("Main Camera", 0, 0, 5);
		// The Curtain in front at z -5 has no collider, so rays still reach the Splash plane
		// behind it.
		GameObject splash = Plane("Splash", null, 0, 0, 0, 6, 9, true);
		splash.AddComponent<DalrimexSplashScript>();
		splash.AddComponent<FPSScript>();
		new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		// The phone's app listens to the ad helper's events.
		WPAds ads = new GameObject("WPAds").AddComponent<WPAds>();
		ads.CreateWPAds += () => Debug.Log("[WPAds app] create ads");
		ads.DestroyWPAds += () => Debug.Log("[WPAds app] destroy ads");
		new GameObject("IOSFacebookLoader").AddComponent<IOSFacebookLoader>();
		Plane("Curtain", null, 0, 0, -5, 6, 9, false).AddComponent<FrameScript>();
	}

	static void BuildProjectSplash()
	{
		Cam("Main Camera", 0, 0, 5);
		Plane("ProjectSplash", null, 0, 0, 0, 6, 9, true).AddComponent<FSAScript>();
	}

	static void BuildTop()
	{
		Cam("Main Camera", 0, 0, 5);
		Plane("TopLogo", null, 0, 0, 0, 6, 9, true).AddComponent<TopScript>().audioObj = Audio();
	}

	static void BuildTitle()
	{
		// The title camera is centred on the logo at x 6.4; the three layers tile along x at 0,
		// 6.8 and 13.6, each 6.8 wide.
		Cam("Main Camera", 6.4f, 0, 5);
		Plane("TitleLogo", null, 6.4f, 0, 2, 8, 12, true).AddComponent<TitleScript>().audioPre = audioPre;
		for (int i = 0; i < 3; i++) Plane("Layer" + (i + 1), null, i * 6.8f, -3, 1, 6.8f, 3, false).AddComponent<LayerScript>();
	}

	static void BuildMenu()
	{
		ScoreBoardObject();
		Camera cam = Cam("Main Camera", 2.71f, 100, 5);
		MenuScript menu = cam.gameObject.AddComponent<MenuScript>();
		menu.audioPre = audioPre;
		// The background at z 5 sits behind the buttons at z 0, so a ray aimed at a button hits
		// the button first.
		Plane("BG", null, 5.4f, 100, 5, 20, 12, true);
		menu.startButton = Plane("StartButton", null, 2.71f, 99, 0, 2, 0.8f, true);
		menu.helpButton = Plane("HelpButton", null, 1.6f, 97.9f, 0, 1.6f, 0.8f, true);
		menu.rankingButton = Plane("RankingButton", null, 3.8f, 97.9f, 0, 1.6f, 0.8f, true);
		menu.moreButton = Plane("MoreGame", null, 2.71f, 96.8f, 0, 2, 0.8f, true);
		// The logo sits in front of MoreGame but has no collider, so it does not block taps on the
		// button.
		Plane("MoreGameLogo", null, 3.5f, 96.8f, -0.5f, 0.3f, 0.3f, false).AddComponent<MoreGameLogoScript>().target = menu.moreButton;
		Plane("MiddleBoy", null, 0.3f, 95.6f, 0, 1.2f, 0.6f, true);
		Plane("Monhape", null, 5.1f, 95.6f, 0, 1.2f, 0.6f, true);
		menu.galleryLogo = Plane("GalleryLogo", null, 5.2f, 103.8f, 0, 1.2f, 0.6f, true);
		menu.icon1 = Plane("Icon1", null, 0.6f, 103.8f, 0, 0.8f, 0.8f, false);
		menu.icon2 = Plane("Icon2", null, 1.6f, 103.8f, 0, 0.8f, 0.8f, false);
		menu.icon1.AddComponent<IconScript>();
		menu.icon2.AddComponent<IconScript>();
		menu.IconObject = new[] { menu.icon1, menu.icon2 };
		menu.streakCountPlane = Text("StreakCount", null, 2.71f, 102.5f, -0.1f, "0").gameObject;
		menu.bestScore = Text("BestScore", null, 2.71f, 101.7f, -0.1f, "0").gameObject;
		menu.rankingLogo = Plane("RankingLogo", null, 0.6f, 101.7f, 0, 1, 0.5f, false);
		menu.rankingCountPlane = Text("RankingCount", null, 1.2f, 101.7f, -0.1f, string.Empty).gameObject;
		// The beam, help page and close button start hidden; the help plane at z -1 and its close
		// button at -1.5 are in front of the buttons, so while shown they take the taps.
		menu.beam = Inactive(Plane("GalleryBeam", null, 9, 100, 1, 6, 1, false));
		menu.helpPlane = Inactive(Plane("HelpPlane", null, 2.71f, 100, -1, 6, 9, true));
		menu.helpCloseButton = Inactive(Plane("HelpCloseButton", null, 5.4f, 104.2f, -1.5f, 0.6f, 0.6f, true));
		menu.more = Mats("more", 2);
		menu.help = Mats("help", 2);
		menu.ranking = Mats("ranking", 2);
		menu.play = Mats("play", 2);
		menu.gallery = Mats("gallery", 2);
		// Three help pages, matching HelpMax.
		menu.HelpMaterial = Mats("HelpPage", 3);
		menu.HelpMax = 3;
		// The tutorial at z -2 is in front of every Menu element; it has one step and one
		// material.
		TutorialScript tutorial = Tutorial(new Vector3(2.71f, 100, -2), 1, 1);
		tutorial.BeamObj = menu.beam;
		menu.tutorialObj = tutorial.gameObject;
		new GameObject("SocialPlugin").AddComponent<SocialPlugin>();
		Text("GameCenterScore", null, 4.5f, 102.5f, -0.1f, string.Empty);
		SwipeCtrl swipe = Plane("SwipeCard", null, 4.9f, 100.8f, 0, 0.9f, 1.2f, true).AddComponent<SwipeCtrl>();
		swipe.comfortZone = 300;
		swipe.minSwipeDist = 100;
		swipe.maxSwipeTime = 0.5f;
	}

	// The ranking kit, kept across loads; its camera looks at the windows it opens at the origin.
	static void ScoreBoardObject()
	{
		GameObject go = new GameObject("ScoreBoard");
		ScoreBoard board = go.AddComponent<ScoreBoard>();
		// The board is given both window prefabs, a hidden BackBoard at z 20 behind them and its
		// own camera at the origin, with orthographicSize 6.
		board._Crypt = true;
		board._DebugView = true;
		board._EntryWindow = entryWindow;
		board._ListWindow = listWindow;
		Inactive(Plane("BackBoard", go.transform, 0, 0, 20, 24, 24, true));
		Obj("Camera", go.transform, 0, 0, 0).AddComponent<Camera>().orthographicSize = 6;
	}

	static ScoreBoardEntry EntryWindow()
	{
		GameObject go = Host.Asset(new GameObject("EntryWindow"));
		ScoreBoardEntry entry = go.AddComponent<ScoreBoardEntry>();
		// Labels sit at z -1.2, just in front of the planes at -1, and have no colliders, so a ray
		// aimed at InputField or BtnInput still reaches them; the back board is behind at z 1.
		entry._LblTitle = Text("LblTitle", go.transform, 0, 3, -1, string.Empty);
		entry._LblComment = Text("LblComment", go.transform, 0, 2, -1, string.Empty);
		entry._InputField = Plane("InputField", go.transform, 0, 0.5f, -1, 5, 1, true);
		entry._TxtName = Text("TxtName", go.transform, 0, 0.5f, -1.2f, string.Empty);
		entry._BtnInput = Plane("BtnInput", go.transform, 0, -2, -1, 3, 1, true);
		entry._LblBtnInput = Text("LblBtnInput", go.transform, 0, -2, -1.2f, string.Empty);
		entry._BackBoard = Plane("EntryBackBoard", go.transform, 0, 0, 1, 8, 12, true);
		return entry;
	}

	/// <summary>
	/// The rank, name and score texts sit at x -2.5, 0 and 2.5, the same columns as the RANK, NAME
	/// and SCORE headers of the list window.
	/// </summary>
	static ScoreBoardItem Item(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<SpriteRenderer>().sharedMaterial = Mat(name);
		ScoreBoardItem item = go.AddComponent<ScoreBoardItem>();
		item._TxtRank = Text("TxtRank", go.transform, -2.5f, 0, -0.1f, string.Empty);
		item._TxtName = Text("TxtName", go.transform, 0, 0, -0.1f, string.Empty);
		item._TxtScore = Text("TxtScore", go.transform, 2.5f, 0, -0.1f, string.Empty);
		return item;
	}

	static ScoreBoardList ListWindow()
	{
		GameObject go = Host.Asset(new GameObject("ListWindow"));
		ScoreBoardList list = go.AddComponent<ScoreBoardList>();
		list._AppTitle = Text("AppTitle", go.transform, 0, 5.2f, -1, string.Empty);
		list._TxtUserTitle = Text("TxtUserTitle", go.transform, -2, 4.5f, -1, "YOU");
		list._TxtListTitle = Text("TxtListTitle", go.transform, -2, 3.1f, -1, "RANKING");
		list._TxTUserRank = Text("TxTUserRank", go.transform, -2.5f, 4.5f, -1, "RANK");
		list._TxTUserName = Text("TxTUserName", go.transform, 0, 4.5f, -1, "NAME");
		list._TxTUserScore = Text("TxTUserScore", go.transform, 2.5f, 4.5f, -1, "SCORE");
		list._UserItem = Item("UserItem", go.transform, 0, 3.8f, -1);
		// The line prefab has no parent, unlike the user row built into the window.
		list._LineItem = Host.Asset(Item("LineItem", null, 0, 0, 0));
		// The Scroll object carries the Rigidbody and ScrollCtrl, and the list box rides under it.
		GameObject scroll = Obj("Scroll", go.transform, 0, 0, 0);
		scroll.AddComponent<Rigidbody>();
		list._ScrollCtrl = scroll.AddComponent<ScrollCtrl>();
		list._ScrollCtrl._TopRange = new Vector3(0, 0, 10);
		// With cell height 1.2 and the box at y 2.5, SBGrid puts rows at window y 2.5, 1.3, 0.1
		// and so on down.
		list._ListBox = Obj("ListBox", scroll.transform, 0, 2.5f, 0).AddComponent<SBGrid>();
		list._ListBox._CellHeight = 1.2f;
		// The menu list sits at z -3, in front of the rest of the window; with cell height 1 its
		// items fall at y 4, 3, 2.
		list._MenuListBox = Obj("MenuListBox", go.transform, 2, 4, -3).AddComponent<SBGrid>();
		list._MenuListBox._CellHeight = 1;
		list._MenuItem = Host.Asset(Plane("MenuItem", null, 0, 0, 0, 2, 0.8f, true));
		// Each menu item carries a TxtValue label as a child.
		Text("TxtValue", list._MenuItem.transform, 0, 0, -0.1f, string.Empty);
		Plane("BtnClose", go.transform, 3.2f, 5.2f, -1, 1, 0.6f, true);
		Plane("BtnMenu", go.transform, -3.2f, 5.2f, -1, 1.2f, 0.6f, true);
		list._SelectColor = new Color(1, 0.8f, 0.2f);
		return list;
	}

	// The tutorial overlay: a clear Center window and four blockers, all tapped as "Tutorial".
	static TutorialScript Tutorial(Vector3 position, int max, int materials)
	{
		// The overlay starts hidden; its parts are unit planes at its local origin.
		GameObject go = Inactive(Obj("Tutorial", null, position.x, position.y, position.z));
		TutorialScript tutorial = go.AddComponent<TutorialScript>();
		// The names are in the order of the indexes assigned below: Center 0, Right 1, Left 2, Top
		// 3, Bottom 4.
		GameObject[] parts = new[] { "Center", "Right", "Left", "Top", "Bottom" }.Select(n => Plane(n, go.transform, 0, 0, 0, 1, 1, true)).ToArray();
		// Each part gets the Tutorial tag, so all five are found under one tag.
		foreach (GameObject part in parts) part.tag = "Tutorial";
		tutorial.Center = parts[0];
		tutorial.Right = parts[1];
		tutorial.Left = parts[2];
		tutorial.Top = parts[3];
		tutorial.Bottom = parts[4];
		tutorial.TutorialText = Plane("TutorialText", go.transform, 0, 0, -0.5f, 5, 2, false);
		// The arrow starts hidden.
		tutorial.Arrow = Inactive(Plane("Arrow", go.transform, 0, 0, -0.1f, 1, 1, false));
		tutorial.TutorialMaterial = Mats("TutorialText", materials);
		tutorial.TutorialMax = max;
		return tutorial;
	}

	static GameObject Monster(string name)
	{
		GameObject go = Host.Asset(new GameObject(name));
		// Each monster prefab starts at x 5.5 with its collider on the parent, a visible Body and
		// hidden Upper and Lower planes above and below its centre.
		go.transform.position = new Vector3(5.5f, 0, 0);
		go.AddComponent<BoxCollider>();
		MonsterScript monster = go.AddComponent<MonsterScript>();
		monster.allMonster = Plane("Body", go.transform, 0, 0, 0, 1, 1, false);
		monster.u_monster = Inactive(Plane("Upper", go.transform, 0, 0.5f, 0, 1, 0.5f, false));
		monster.t_monster = Inactive(Plane("Lower", go.transform, 0, -0.5f, 0, 1, 0.5f, false));
		return go;
	}

	static GameObject HighWay()
	{
		GameObject go = Host.Asset(new GameObject("HighWay"));
		go.transform.position = new Vector3(0, -1, 0);
		HighWayScript script = go.AddComponent<HighWayScript>();
		// Part i sits at x i - 3.5, so eight unit-wide parts tile x -4 to 4; the loop below hides
		// the first seven, leaving only Part7 shown, and the Bomb starts hidden.
		script.highwayParts = Enumerable.Range(0, 8).Select(i => Plane("Part" + i, go.transform, i - 3.5f, 0, 0, 1, 0.5f, false)).ToArray();
		for (int i = 0; i < 7; i++) script.highwayParts[i].SetActive(false);
		script.Bomb = Inactive(Plane("Bomb", go.transform, 0, 1, -0.5f, 4, 4, false));
		return go;
	}

	static void BuildMain()
	{
		// The manager comes first, so it reads the beam's scale before the beam pulses that frame.
		GameManagerScript game = new GameObject("GameManager").AddComponent<GameManagerScript>();
		Camera cam = Cam("Main Camera", 0, 0, 5);
		// The UI camera looks at y 500, where the interface is built, far from the play area
		// around the origin.
		Camera ui = Obj("UICamera", null, 0, 500, -10).AddComponent<Camera>();
		ui.orthographicSize = 12;
		game.uiCamera = ui;
		game.moveObject = cam.gameObject;
		game.AudioPre = audioPre;
		game.MaxStage = 16;
		game.createCount = 100;
		game.kaijuCount = 1;
		game.kaijus = kaijus;
		game.highWayPre = highWay;
		game.MonsterFolder = Obj("MonsterFolder", null, 0, 0, 0);

		// The background rows, wrapped by a trigger that rides a row's width left of the view.
		BackGroundScript bg = cam.gameObject.AddComponent<BackGroundScript>();
		bg.bgPre = bgPre;
		bg.builMiddlePre = middlePre;
		bg.builFrontPre = frontPre;
		bg.backGroundFolder = Obj("BackGround", null, 0, 0, 0);
		bg.CreateCount = 3;
		// The materials come from the three row prefabs in the order BG, BuilMiddle, BuilFront.
		bg.StageMaterials = new[] { bgPre, middlePre, frontPre }.Select(p => p.GetComponent<Renderer>().sharedMaterial).ToArray();
		// Three textures per listed stage in the order BG, Middle, Front: Stage1BG, Stage1Middle,
		// Stage1Front, then the same for 6 and 11, nine in all.
		bg.StageTexturs = new[] { 1, 6, 11 }.SelectMany(s => new[] { "BG", "Middle", "Front" }.Select(r => (Texture)new Texture2D(1, 1) { name = "Stage" + s + r })).ToArray();
		// At local z 61 under the camera at z -10 the wrap sits at world z 51, and its depth of 10
		// spans z 46 to 56, covering all three rows at z 50 to 52; a height of 30 covers them
		// vertically.
		GameObject wrap = Obj("BGWrap", cam.transform, -23.9f, 0, 61);
		wrap.transform.localScale = new Vector3(1, 30, 10);
		wrap.AddComponent<BoxCollider>();
		// Unity reports contacts only when one of the two bodies has a Rigidbody, so the wrap
		// carries one itself.
		wrap.AddComponent<Rigidbody>();
		wrap.AddComponent<BGMoveScript>();

		GameObject beamParent = game.beamParent = Obj("BeamParent", null, 0, 0, 0);
		GameObject beam = game.beam = Plane("Beam", beamParent.transform, 0, 0, 0, 3, 3, false);
		// The collider is 0.1 wide before the plane's scale of 3, a thin slice 0.3 across in world
		// units.
		beam.AddComponent<BoxCollider>().size = new Vector3(0.1f, 1, 1);
		beam.AddComponent<Rigidbody>();
		// The beam's scale pulses between 0.06 and 6 at speed 3.
		AlphaScript pulse = beam.AddComponent<AlphaScript>();
		pulse.scale = true;
		pulse.scaleSpeed = 3;
		pulse.minScale = 0.06f;
		pulse.maxScale = 6;
		BeamScript beamScript = beam.AddComponent<BeamScript>();
		game.beamSprite = Plane("BeamSprite", beamParent.transform, 0, 0, -0.2f, 1, 1, false);
		game.moveBeamSprite = Plane("MoveBeamSprite", beamParent.transform, 0, 0, -0.3f, 1, 1, false);
		// This sprite's renderer starts off.
		game.moveBeamSprite.GetComponent<Renderer>().enabled = false;
		game.moveBeamSprite.AddComponent<BeamSpriteScript>();
		game.robot = Plane("Robot", null, -2.5f, 0, 0, 1.5f, 1.5f, false);
		game.robot_on = Mat("robot_on");
		game.robot_off = Mat("robot_off");
		// A Boss plane far ahead at x 60 gets a DistanceCheck aimed at the beam's parent.
		DistanceCheck distance = Plane("Boss", null, 60, 2, 0, 2, 2, false).AddComponent<DistanceCheck>();
		distance.target = beamParent;

		// The interface, seen by the UI camera.
		Transform uiRoot = ui.transform;
		// The active plane starts hidden, in front of the cut-in at z 0.
		game.ActivePlane = Inactive(Plane("ActivePlane", null, 0, 500, 0, 6, 7, true));
		GameObject cutin = game.stageStartCutin = Plane("StageCutin", null, 0, 500, -1, 6, 4, true);
		game.stageStartCutinParent = cutin;
		cutin.AddComponent<Animation>();
		// The cut-in's Animation component is added here, and its in and out clips, each of length
		// 1, go to the manager.
		game.starCutinAnimation = new[] { new AnimationClip { name = "StageStartIn", length = 1 }, new AnimationClip { name = "StageStartOut", length = 1 } };
		game.roboCutin = new AnimationClip { name = "RoboCutin", length = 1.5f };
		game.MissionNumber = Plane("MissionNumber", cutin.transform, 0, 0.35f, -0.1f, 0.3f, 0.2f, false);
		game.MissionMaterial = Mats("Mission", 6);
		Plane("CutinMonster", null, 0, 520, 0, 1, 1, false).AddComponent<MonstarStartScript>();
		game.pauseButton = Plane("PauseButton", null, 2.8f, 504.2f, 0, 0.8f, 0.8f, true);
		// The pause buttons share a hidden parent at z -2, in front of the interface, stacked 1.2
		// apart.
		game.pauseObjects = Inactive(Obj("PauseObjects", null, 0, 500, -2));
		game.continueButton = Plane("ContinueButton", game.pauseObjects.transform, 0, 1.2f, 0, 3, 1, true);
		game.retryButton = Plane("RetryButton", game.pauseObjects.transform, 0, 0, 0, 3, 1, true);
		game.menuButton = Plane("MenuButton", game.pauseObjects.transform, 0, -1.2f, 0, 3, 1, true);
		game.pause_on = Mat("pause_on"); game.pause_off = Mat("pause_off");
		game.continue_on = Mat("continue_on"); game.continue_off = Mat("continue_off");
		game.retry_on = Mat("retry_on"); game.retry_off = Mat("retry_off");
		game.menu_on = Mat("menu_on"); game.menu_off = Mat("menu_off");

		ScoreManagerScript score = game._scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManagerScript>();
		// The three start numbers sit under the cut-in at x -1, 0 and 1.
		score.StartNumbers = new[] { "StartTarget", "StartMin", "StartMax" }.Select((n, i) => Text(n, cutin.transform, i - 1, -0.3f, -0.1f, string.Empty).gameObject).ToArray();
		// Five numbers in a row at y 503.2, at x -2.5 + 1.2i: -2.5, -1.3, -0.1, 1.1 and 2.3.
		score.MainNumbers = new[] { "TotalScore", "MainNumber1", "MinNumber", "MaxNumber", "TargetNumber" }.Select((n, i) => Text(n, null, -2.5f + i * 1.2f, 503.2f, 0, string.Empty).gameObject).ToArray();
		beamScript.KillCounter = Text("KillCounter", null, 0, 496, 0, "0").gameObject;
		// The four result cut-ins start hidden at y 502; the field names are the manager's own
		// spellings.
		game.missCutin = Inactive(Plane("MissCutin", null, 0, 502, -0.5f, 4, 1, false));
		game.suscessCutin = Inactive(Plane("SuccessCutin", null, 0, 502, -0.5f, 4, 1, false));
		game.perfectCutin = Inactive(Plane("PerfectCutin", null, 0, 502, -0.5f, 4, 1, false));
		game.perfetctRobotCutin = Inactive(Plane("PerfectRobotCutin", null, 0, 502, -0.5f, 4, 1, false));
		score.MissCutinNumbers = new[] { Text("MissKill", game.missCutin.transform, 0, 0, -0.1f, string.Empty).gameObject };
		// Two numbers per cut-in, at x i - 0.5, that is -0.5 and 0.5.
		score.SuccessCutinNumbers = new[] { "SuccessKill", "SuccessScore" }.Select((n, i) => Text(n, game.suscessCutin.transform, i - 0.5f, 0, -0.1f, string.Empty).gameObject).ToArray();
		score.PerfectCutinNumbers = new[] { "PerfectKill", "PerfectScore" }.Select((n, i) => Text(n, game.perfectCutin.transform, i - 0.5f, 0, -0.1f, string.Empty).gameObject).ToArray();
		game.perfetctExplosion = Plane("PerfectExplosion", null, 0, 502, -0.6f, 3, 3, false);
		// The explosion's renderer starts off.
		game.perfetctExplosion.GetComponent<Renderer>().enabled = false;
		game.perfetctExplosion.AddComponent<CutinExplosionScript>();
		GameObject hit = Plane("HitCutin", null, 0, 498, -0.7f, 2, 1, false);
		hit.AddComponent<Animation>().clip = new AnimationClip { name = "HitCutIn", length = 0.5f };
		hit.AddComponent<HitCutInScript>();
		// The tap sign's alpha pulses between 0.2 and 1 at speed 2.
		AlphaScript sign = Plane("TapSign", null, 0, 497, -0.2f, 2, 0.5f, false).AddComponent<AlphaScript>();
		sign.alpha = true;
		sign.alphaSpeed = 2;
		sign.maxAlpha = 1;
		sign.minAlpha = 0.2f;
		Plane("Shine", null, -2.5f, 1, -0.1f, 1.5f, 0.5f, false).AddComponent<MaterialtestScript>();

		// Main's tutorial sits at z -3 in front of the interface, with 11 steps and 8 text
		// materials.
		TutorialScript tutorial = Tutorial(new Vector3(0, 500, -3), 11, 8);
		tutorial.BeamObj = beam;
		TutorialTarget target = Plane("TutorialTarget", tutorial.transform, 0, -3, -0.4f, 1, 1, false).AddComponent<TutorialTarget>();
		target.speed = 1;
		target.alphaMax = 1;
		game.tutorialObj = tutorial.gameObject;

		// UIScript's own pause menu: its Pause rides the main camera, its buttons face the UI camera.
		UIScript uiScript = ui.gameObject.AddComponent<UIScript>();
		uiScript.gameManager = game.gameObject;
		// The Pause object is a child of the main camera, at local x -2.8 and y 4.5 and scaled to
		// 0.6, and carries a GUITexture and a collider.
		GameObject pause = Obj("Pause", cam.transform, -2.8f, 4.5f, 5);
		pause.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		pause.AddComponent<BoxCollider>();
		uiScript.pauseButton = pause.AddComponent<GUITexture>();
		uiScript.pause_on = new Texture2D(1, 1) { name = "pause_on" };
		uiScript.pause_off = new Texture2D(1, 1) { name = "pause_off" };
		// This menu starts hidden at z -2.5, just in front of the manager's own pause objects at
		// -2.
		uiScript.pauseMenu = Inactive(Obj("PauseMenu", null, 0, 500, -2.5f));
		uiScript.reopeningButton = Plane("Reopening", uiScript.pauseMenu.transform, 0, 1.2f, 0, 3, 1, true);
		uiScript.retryButton = Plane("Retry", uiScript.pauseMenu.transform, 0, 0, 0, 3, 1, true);
		uiScript.titleButton = Plane("Title", uiScript.pauseMenu.transform, 0, -1.2f, 0, 3, 1, true);
		uiScript.reopening_on = Mat("reopening_on"); uiScript.reopening_off = Mat("reopening_off");
		uiScript.retry_on = Mat("retry_on"); uiScript.retry_off = Mat("retry_off");
		uiScript.title_on = Mat("title_on"); uiScript.title_off = Mat("title_off");
	}

	static void BuildResult()
	{
		Cam("Main Camera", 0, 100, 5);
		GameObject go = new GameObject("Result");
		go.AddComponent<FBPostPlugin>();
		ResultScript result = go.AddComponent<ResultScript>();
		result.audioPre = audioPre;
		// The result screen uses the Menu's height, y 100, and a collider-backed background at z 5
		// behind its buttons at z 0.
		Plane("BG", null, 0, 100, 5, 8, 12, true);
		result.totalScorePlane = Text("TotalScore", null, 0, 103, -0.1f, "0").gameObject;
		result.bestScorePlane = Text("BestScore", null, 0, 102, -0.1f, "0").gameObject;
		// The new-record text starts hidden.
		result.newRecored = Inactive(Text("NewRecord", null, 1.5f, 102, -0.1f, "NEW RECORD!").gameObject);
		result.again = Plane("PlayAgain", null, -1.2f, 100, 0, 2, 0.8f, true);
		result.menu = Plane("MainMenu", null, 1.2f, 100, 0, 2, 0.8f, true);
		result.ranking = Plane("Ranking", null, -1.2f, 98.8f, 0, 2, 0.8f, true);
		result.more = Plane("MoreGames", null, 1.2f, 98.8f, 0, 2, 0.8f, true);
		// These four buttons are built with colliders but are not assigned to any ResultScript
		// field.
		Plane("Facebook", null, -1.2f, 97.6f, 0, 2, 0.8f, true);
		Plane("Twitter", null, 1.2f, 97.6f, 0, 2, 0.8f, true);
		Plane("MiddleBoy", null, -1.2f, 96.4f, 0, 2, 0.8f, true);
		Plane("Monhape", null, 1.2f, 96.4f, 0, 2, 0.8f, true);
		// The icon has no collider.
		result.Icon = Plane("Icon", null, 0, 104.2f, 0, 0.8f, 0.8f, false);
		result.ranking_on = Mat("ranking_on"); result.ranking_off = Mat("ranking_off");
		result.more_on = Mat("more_on"); result.more_off = Mat("more_off");
		result.menu_on = Mat("menu_on"); result.menu_off = Mat("menu_off");
		result.again_on = Mat("again_on"); result.again_off = Mat("again_off");
	}

	static void BuildSample()
	{
		Cam("Main Camera", 0, 0, 5);
		// The Sample scene is given a StatusText object of its own.
		Text("StatusText", null, 0, 0, 0, string.Empty);
		GameObject go = new GameObject("Sample");
		go.AddComponent<FBPostPlugin>();
		go.AddComponent<Sample>();
	}

	static void BuildTest()
	{
		Cam("Main Camera", 0, 0, 5);
		Plane("TestBG", null, 0, 0, 0, 6, 9, true);
		GameObject go = new GameObject("Test");
		go.AddComponent<FBPostPlugin>();
		go.AddComponent<Test>();
	}
}
