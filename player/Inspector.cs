// The inspector values that the scene file would hold and the game needs: Awake order, object names
// the code looks up, which classes are prefabs or per-object parts, the hierarchy (title side and
// game root), which objects start hidden, shared references, array lengths, sprite names and
// numbers. A path names a scene behaviour by class ("FirstLoad"), a field under it
// ("FirstLoad.game", "ListHeroContentMane.uiScrollC.content") or an element ("DougaAdKakuninWindow.textList[2]").
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
	// Unity's script execution order: these Awake before the rest.
	static readonly Type[] AwakeFirst = { typeof(InitInstMana), typeof(SaveDataVFennozoMana) };

	// Object names the code looks up (an object is otherwise named after its class or field).
	static readonly Dictionary<string, string> ObjectNames = new Dictionary<string, string>
	{
		{ "InitInstMana", "InitMana" },           // InitInstMana.StaticInit finds its object by name
		{ "InfoWindow.maskObj", "mask" },         // InfoWindow.infoSetItem keeps the children named moto and mask
	};

	// Classes that live in prefabs (copied by Instantiate or pools), not once in the scene.
	static readonly HashSet<Type> Prefabs = new HashSet<Type>
	{
		typeof(My), typeof(Enemy), typeof(FloorMatome), // MyManager.PMy, EnemyFloorManager.PEnemy, FloorMana.PFloor
		typeof(FloorNum),                         // the floor number inside each floor prefab
		typeof(GetCoin), typeof(GetItem), typeof(DamegeText), typeof(BlueSuisyouAnime_Crystal_Takarabako), // effect pools
		typeof(UIScrollContent),                  // a list row, copied by UIScroll.Awake
		typeof(HeroListContent), typeof(SoldierListContent), typeof(SoldierListContent_OnOff),
		typeof(ShopListContent), typeof(KakeraListContent), // the row holders inside a list row
	};

	// Per-object components: every reference to one is its own object, never a single scene instance.
	static readonly HashSet<Type> Parts = new HashSet<Type>
	{
		typeof(ButtonW), typeof(ButtonScript), typeof(ButtonScriptEnter), typeof(ButtonScriptUpDownClick),
		typeof(ButtonScriptUpDownExit),           // buttons
		typeof(TakarabakoBounsButton),            // LeftTopButtonUIMana's seven box buttons
		typeof(Syoukan), typeof(Wapu),            // Effect's summon and warp effects (five of each)
		typeof(UIScroll),                         // each list manager has its own scroll (its listContentMane points back to it)
		typeof(KuestHousyuBlock), typeof(LoguinBonusPlusDayPanalOne), typeof(InfoItem), // in-window templates that the window copies
	};

	// The title runs these from the start; every other scene behaviour belongs to the game, which
	// sits under GameRoot (hidden by FirstLoad.Awake, shown by startGame once the title is tapped).
	static readonly string GameRoot = "FirstLoad.game";
	static readonly HashSet<Type> TitleSide = new HashSet<Type>
	{
		// start-up chain: InitInstMana.Init, SaveDataVFennozoMana.Awake and its migrations
		typeof(InitInstMana), typeof(SaveDataVFennozoMana), typeof(UnityIAP_Mediator), typeof(LoadBackCanvas),
		typeof(DebugMana), typeof(StaticMana), typeof(DataVFennozo81Wrapper),
		// the title: state machine, language, server info, cloud backup, title windows, back key, sound
		typeof(FirstLoad), typeof(FisrtStartSceenCamera), typeof(GetLange), typeof(L), typeof(SarberInfo),
		typeof(WWWMana), typeof(CloudSaveLoadMana), typeof(CloudSaveLoadViewMana), typeof(TitlePopWindow),
		typeof(TitleCommonBlackBackWall), typeof(TitleLangeChWindow), typeof(DataStrSaveLoad), typeof(SavePHP),
		typeof(LoadPHP), typeof(ScreenTranslationOverRideWall), typeof(AndroidEscapeFunc), typeof(AudioMana),
		// the back key: its quit dialog, and MainTuchCheck with what IsGameTouch reads (AndroidEscapeFunc asks it)
		typeof(GameEndKakuninWindow), typeof(MainTuchCheck), typeof(OverloadWindowMana), typeof(AwakeInitMana),
		// the game camera: the title moves it; GameCamera itself starts disabled (startGame enables it)
		typeof(GameCamera), typeof(BackAnime_Thread),
		// network services that take SarberInfo's reply, which can come before the game starts
		typeof(GetTIME), typeof(GetMIDMana), typeof(UNM_AppUpd_AppNew_Mess),
	};

	// References the scene leaves empty.
	static readonly HashSet<string> Empty = new HashSet<string>
	{
		// A list's row prefab holds the row holder of that list only.
		"ListHeroContentMane.uiScrollC.content.shopListContent", "ListHeroContentMane.uiScrollC.content.soldierListContent", "ListHeroContentMane.uiScrollC.content.itemListContent",
		"ListSoldierContentMane.uiScrollC.content.shopListContent", "ListSoldierContentMane.uiScrollC.content.heroListContent", "ListSoldierContentMane.uiScrollC.content.itemListContent",
		"ListShopContentMane.uiScrollC.content.heroListContent", "ListShopContentMane.uiScrollC.content.soldierListContent", "ListShopContentMane.uiScrollC.content.itemListContent",
		"ListKakeraContentMane.uiScrollC.content.shopListContent", "ListKakeraContentMane.uiScrollC.content.heroListContent", "ListKakeraContentMane.uiScrollC.content.soldierListContent",
	};

	// References to what another path already holds (one camera, one canvas). A component type the
	// target object lacks is added to that object.
	static readonly (string path, string target)[] Same =
	{
		("GameCamera.gameCamera", "GameCamera"),  // GameCamera moves its own object: the camera is on it
		// everything that reads the game camera reads that one: taps (MainGame), the title sky,
		// the game sky, the reset animation, the screen bounds of the fitted sprites
		("MainGame.gameCamera", "GameCamera.gameCamera"),
		("FisrtStartSceenCamera.gameCamera", "GameCamera.gameCamera"),
		("BackAnime_Thread.gameCamera", "GameCamera.gameCamera"),
		("GameCamera_ResetAnime.gameCamera", "GameCamera.gameCamera"),
		("CamrraScriptExt.cameraCmponent", "GameCamera.gameCamera"),
		("MainGame.mainUIRT", "MainGameUI"),      // the main UI canvas (GameCamera reads mainUIC.transform)
		// a scroll moves the content view it fills with rows
		("ListHeroContentMane.uiScrollC.contentViewRT", "ListHeroContentMane.uiScrollC.contentView"),
		("ListSoldierContentMane.uiScrollC.contentViewRT", "ListSoldierContentMane.uiScrollC.contentView"),
		("ListShopContentMane.uiScrollC.contentViewRT", "ListShopContentMane.uiScrollC.contentView"),
		("ListKakeraContentMane.uiScrollC.contentViewRT", "ListKakeraContentMane.uiScrollC.contentView"),
		("FirstLoad.StartLoadImage", "FisrtStartSceenCamera.startLoadImage"), // the title's load image
		("FisrtStartSceenCamera.loadCanvasGroup", "FirstLoad.loadCanmpas"),  // the title canvas fades out on the tap
		// the option screen's sub-windows are those windows' objects
		("OptionMana.windowInfo", "InfoWindow"),
		("OptionMana.windowOuen", "OuenWindowC"),
		("OptionMana.windowHoukoku", "HuguaiHoukokuNet"),
		("OptionMana.optionBack", "OptionMana"),  // OptionMana is on the option screen it shows (its back-key entry hides with it)
		("MainTuchCheck.optionWindow", "OptionMana.optionBack"),     // taps are off while the option screen is open
		("MainTuchCheck.uiWallBackObj", "WindowUIMana.wallBackObj"), // and while a window's black wall is up
	};

	// Where objects sit in the hierarchy: (object, parent); a null parent is the scene root; "path/name"
	// is a plain child object of that name (a container the code reaches only through its children).
	static readonly (string path, string parent)[] Parents =
	{
		("FirstLoad.game", null),                 // the game root is its own object: startGame destroys FirstLoad's
		("FirstLoad.loadCanmpas", null),          // the title canvas, destroyed by startGame
		("FirstLoad.ads", null),                  // the banner ads, shown by startGame
		("BackAnime_Thread", "GameCamera"),       // the game sky follows the camera (it reads its own position)
		// the title's pictures, texts and buttons are on the title canvas
		("FisrtStartSceenCamera.startLoadImage", "FirstLoad.loadCanmpas"),
		("FisrtStartSceenCamera.startText", "FirstLoad.loadCanmpas"),
		("FisrtStartSceenCamera.imageA", "FirstLoad.loadCanmpas"),
		("FisrtStartSceenCamera.imageB", "FirstLoad.loadCanmpas"),
		("FisrtStartSceenCamera.backUpButtonImage", "FirstLoad.loadCanmpas"),
		("FisrtStartSceenCamera.backUpButtonText", "FirstLoad.loadCanmpas"),
		("FisrtStartSceenCamera.langeChButtonImage", "FisrtStartSceenCamera.langSelectButton"), // the language button, hidden on a Japanese device
		("FisrtStartSceenCamera.langeChButtonText", "FisrtStartSceenCamera.langSelectButton"),
		("FisrtStartSceenCamera.langSelectButton", "FirstLoad.loadCanmpas"),
		("OptionMana.labeTMPList", "OptionMana.windowOption"), // the option labels are in the option window
		("OptionMana.lvupButtonText", "OptionMana.windowOption"),
		// texts sit in the panel or button they belong to and hide with it: the ad window's plain
		// panel (its video button) and blue crystal panel (get, x 2~4, x 0~2, its video button),
		// the rating window's question, yes and no panels, the rows' x10/x100 and the popup's second button
		("DougaAdKakuninWindow.textList[2]", "DougaAdKakuninWindow.tuuzouObj"),
		("DougaAdKakuninWindow.textList[3]", "DougaAdKakuninWindow.aoiSuisyouObj"), ("DougaAdKakuninWindow.textList[4]", "DougaAdKakuninWindow.aoiSuisyouObj"),
		("DougaAdKakuninWindow.textList[5]", "DougaAdKakuninWindow.aoiSuisyouObj"), ("DougaAdKakuninWindow.textList[6]", "DougaAdKakuninWindow.aoiSuisyouObj"),
		("OuenWindowC.textLabelList1", "OuenWindowC.win1"), ("OuenWindowC.textLabelList2", "OuenWindowC.winYES"), ("OuenWindowC.textLabelList3", "OuenWindowC.winNO"),
		("OuenWindowC.yesSetumei", "OuenWindowC.winYES"), ("OuenWindowC.atodeText", "OuenWindowC.winYES"),
		("ListHeroContentMane.uiScrollC.content.heroListContent.textLVUP10", "ListHeroContentMane.uiScrollC.content.heroListContent.buttonLVUP10"),
		("ListHeroContentMane.uiScrollC.content.heroListContent.textLVUP100", "ListHeroContentMane.uiScrollC.content.heroListContent.buttonLVUP100"),
		("ListSoldierContentMane.uiScrollC.content.soldierListContent.textLVUP10", "ListSoldierContentMane.uiScrollC.content.soldierListContent.buttonLVUP10"),
		("ListSoldierContentMane.uiScrollC.content.soldierListContent.textLVUP100", "ListSoldierContentMane.uiScrollC.content.soldierListContent.buttonLVUP100"),
		("CommonPopWindow.button2TMP", "CommonPopWindow.button2"),
		// the records window's item grid: the template and the mask in a container that infoSetItem
		// clears and sizes; the small template has its own
		("InfoWindow.infoItemObj", "InfoWindow/itemList"),
		("InfoWindow.maskObj", "InfoWindow/itemList"),
		("InfoWindow.infoItemMiniObj", "InfoWindow/itemListMini"),
	};

	// Components that objects the code reaches by a path also carry.
	static readonly (string path, Type type)[] Components =
	{
		("FisrtStartSceenCamera.kumo", typeof(SpriteRenderer)), // the title clouds are sprites (Start reads their SpriteRenderer)
		("InfoWindow/itemList", typeof(RectTransform)),         // infoSetItem sizes the item grids
		("InfoWindow/itemListMini", typeof(RectTransform)),
		("InfoWindow.infoItemObj", typeof(InfoItem)),           // the grid templates are item slots
		("InfoWindow.infoItemMiniObj", typeof(InfoItem)),
	};

	// Objects that start hidden in the scene.
	static readonly string[] Inactive =
	{
		"FirstLoad.ads",                          // startGame shows the ads
		"TitlePopWindow", "TitleCommonBlackBackWall", "TitleLangeChWindow", // title popups; mode 6 ignores taps while one is open
		"FisrtStartSceenCamera.imageA", "FisrtStartSceenCamera.imageB", // the title logos: Awake shows the one for the language
		"LoadBackCanvas", "AllLoadingScreen",     // the loading overlays (input is off while they show)
		"DebugFPS",                               // the debug FPS overlay, off in the release scene
		// windows and popups, hidden until opened
		"CommonPopWindow", "GameEndKakuninWindow", "AutoHuinOpWindow", "DougaAdKakuninWindow", "ItemGetWindow",
		"KuestWindow", "SelectOneWindow_HousyuKakutokuWindow", "TimeRankingWindow_select", "TimeRankingWindow_housyu",
		"GoldItemGetWindow", "LoguinBonusPlusWindow", "MassageWindow", "SoldierDetailWindow",
		"InfoWindow", "Option_CreditMana", "OuenWindowC", "HuguaiHoukokuNet",
		// the option screen, closed
		"OptionMana.optionBack", "OptionMana.windowOption", "OptionMana.wallBackObj", "OptionMana.bottomMenuBlackWall",
		"WindowUIMana.wallBackObj",               // the black wall behind open windows
		"MainTuchCheck.kakinLoadBackObj",         // the purchase wait wall
		"ListHeroContentMane", "ListSoldierContentMane", "ListShopContentMane", "ListKakeraContentMane", // the bottom lists, opened by BottomMainListWindowMana
	};

	// Behaviours that start disabled (their object active).
	static readonly string[] Disabled =
	{
		"GameCamera",                             // startGame enables it
		"BackAnime_Thread",                       // GameCamera.Start enables it (init)
	};

	// Lengths of inspector arrays and lists, by Class.field or path.
	static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
	{
		{ "HeroGraMane.soldierInspectorDirect", 11 * 20 }, // 11 frames for each of the 20 DataMy soldiers
		{ "HeroGraMane.hero", 10 }, { "HeroGraMane.hero2", 10 }, { "HeroGraMane.hero3", 10 }, // hero animation frames
		{ "SkillTounokakeraGraMan.skill", 13 },   // hero list rows: ParameMane content ids 0-12
		{ "SkillTounokakeraGraMan.item", 59 },    // one icon per item id (DataItem rows)
		{ "SkillTounokakeraGraMan.shop", 8 },     // shop rows 0-7 (ListShopContentMane.setItemTimes(7))
		{ "SkillTounokakeraGraMan.shopScale", 8 }, // and their icon scales
		{ "Syoukan.syoukanSp", 10 },              // Syoukan.Update plays frames 0-9
		{ "Wapu.syoukanSp", 9 },                  // Wapu plays as many frames as it has
		{ "FloorMana.numSp", 10 },                // floor number digits 0-9
		{ "FisrtStartSceenCamera.kumo", 12 },     // title clouds: the last 9 start hidden
		{ "FisrtStartSceenCamera.kumoSP", 5 },    // getKumoSPNum rerolls until it differs from the last two: at least 3
		{ "BackAnime_Thread.kumoSR", 12 },        // game sky clouds: the last 11 start hidden
		{ "BackAnime_Thread.kumoSP", 5 },         // same reroll as the title's
		{ "OptionMana.labeTMPList", 13 },         // option labels 0-12 set in OptionMana.Start
		{ "OuenWindowC.textLabelList1", 3 }, { "OuenWindowC.textLabelList2", 2 }, { "OuenWindowC.textLabelList3", 3 }, // labels set in Start
		{ "TimeRankingWindow_housyu.labelTextList", 4 }, // labels 0-3 set in Start
		{ "SelectOneWindow_HousyuKakutokuWindow.textLabelList", 3 }, // labels 0-2
		{ "DougaAdKakuninWindow.textList", 7 },   // the ad window's labels 0-6
		{ "KuestWindow.getNum", 2 }, { "KuestWindow.getIco", 2 }, // the two quest reward totals
		{ "KuestHousyuBlock.ico", 4 },            // a quest row's four reward icons
		{ "LoguinBonusPlusDayPanalOne.icoImageA", 3 }, { "LoguinBonusPlusDayPanalOne.kazuTextA", 3 }, // a login bonus panel's three rewards
		{ "MainTuchCheck.skillButtonList", 4 },   // the four active skill buttons
		{ "ZikkouSkillManager.skillText", 4 }, { "ZikkouSkillManager.skillButton", 4 }, { "ZikkouSkillManager.skillImage", 4 }, // the four active skills
	};

	// Names of the placeholder sprites of an array or list, where the code looks them up by name.
	static readonly Dictionary<string, string[]> SpriteNames = new Dictionary<string, string[]>
	{
		// Effect.firstInit2 looks the damage digits up by name: 0-9, Japanese units j1-j4, K M B T, e1-e26
		{ "Effect.num1List", Names("Num1_", 10, 0).Concat(Names("Num1_j", 4, 1)).Concat(new[] { "Num1_K", "Num1_M", "Num1_B", "Num1_T" }).Concat(Names("Num1_e", 26, 1)).ToArray() },
		// num2NList is read by index, up to 44
		{ "Effect.num2NList", Names("Num2_", 45, 0) },
	};

	static string[] Names(string prefix, int count, int first) { return Enumerable.Range(first, count).Select(i => prefix + i).ToArray(); }

	static void SetInspectorValues()
	{
		// The game camera: 320 world units from the centre to the top, so the 340-unit tower
		// (MainGame summons for x in -170..170) fills the 360-unit-wide view of the 720x1280 screen.
		At<Camera>("GameCamera.gameCamera").orthographicSize = 320;
		// The main UI canvas is 720x1280 (MainGame and GameCamera scale the bottom menu lines from it).
		At<RectTransform>("MainGame.mainUIRT").sizeDelta = new Vector2(720, 1280);
		// The bottom lists: rows 100 high in a 400-high mask (UIScroll pools mask/(row+20)+3 rows).
		foreach (string list in new[] { "ListHeroContentMane", "ListSoldierContentMane", "ListShopContentMane", "ListKakeraContentMane" })
		{
			At<RectTransform>(list + ".uiScrollC.maskRT").sizeDelta = new Vector2(720, 400);
			At<RectTransform>(list + ".uiScrollC.contentViewRT").sizeDelta = new Vector2(720, 100);
		}
		// Shop icons at their natural size.
		float[] scale = At<float[]>("SkillTounokakeraGraMan.shopScale");
		for (int i = 0; i < scale.Length; i++) scale[i] = 1;
	}
}
