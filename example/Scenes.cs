/*
 * Builds the menu scene and the ten race scenes in code, wiring the game's components to
 * placeholder objects, textures, clips and colliders. Register hands the engine two builder
 * callbacks. Each builder first empties named, then creates every object through Obj so it is
 * registered by name, and later steps and the session code look objects up through Get. Build
 * order therefore matters: an object must exist before Get fetches it, and screens are filled in
 * while active and switched off at the end. Race geometry is laid out on a circle of trackRadius
 * by OnTrack and Along.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's scene builders: what the engine would load from the game's two scenes, made in code
/// with blank art. Every object made here is also kept by name in named, so that the host and the
/// tests can reach inactive ones.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Layer the race buttons are put on; the race UI camera's culling mask is built from it, 1
	/// &lt;&lt; 5 = 32.
	/// </summary>
	public const int uiLayer = 5;
	/// <summary>
	/// Waypoints per lap; the session counts a lap whenever the checkpoint total is a multiple of
	/// this.
	/// </summary>
	public const int waypointCount = 12;
	public const float trackRadius = 80f;
	/// <summary>
	/// Name-to-object index filled by Obj. A later object with a name already present replaces the
	/// earlier entry, and each builder clears it, so only the current scene's objects can be found.
	/// </summary>
	public static Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

	/// <summary>
	/// Scene 0 is the menu and scenes 1 to 10 are the levels, all built by the same BuildRace, so
	/// every level gets the same track.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("Main Menu", 0, BuildMenu);
		for (int n = 1; n <= 10; n++) {
			Engine.RegisterScene("Level " + n, n, BuildRace);
		}
	}

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for an unknown name; callers that may ask
	/// for a missing name check named first.
	/// </summary>
	public static GameObject Get(string name) {
		return named[name];
	}

	/// <summary>
	/// Returns null when the object has no component of type T, but still throws for an unknown
	/// name.
	/// </summary>
	public static T Get<T>(string name) where T : class {
		return named[name].GetComponent<T>();
	}

	/// <summary>
	/// Every builder helper goes through here, which is what registers the object by name. A child
	/// is placed at its parent's origin; the overload below moves it afterwards.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		named[name] = go;
		return go;
	}

	/// <summary>
	/// The world position is set after parenting, so the given position is absolute rather than
	/// relative to the parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, Vector3 position) {
		GameObject go = Obj(name, parent);
		go.transform.position = position;
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text) {
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The label child is named name plus Label, which is how the session reads button text such as
	/// Pick Weapon Label and how the FX button's label is found later.
	/// </summary>
	static GameObject Button(string name, GameObject parent, string text) {
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		go.AddComponent<ButtonResizer>();
		Label(name + " Label", go, text);
		return go;
	}

	/// <summary>NGUI's button message: a click also tells the menu camera what to frame.</summary>
	static void CameraMessage(GameObject button, string function) {
		// Uses Get on Main Camera, so the menu camera must be built before any button calls this;
		// BuildMenu creates it first.
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = Get("Main Camera");
		message.functionName = function;
	}

	/// <summary>
	/// The foreground child is registered too, as name plus Foreground.
	/// </summary>
	static UISlider Slider(string name, GameObject parent) {
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		slider.foreground = Obj(name + " Foreground", slider.gameObject).transform;
		slider.foreground.gameObject.AddComponent<UISlicedSprite>();
		return slider;
	}

	/// <summary>
	/// Each call gives the renderer its own new material rather than a shared one.
	/// </summary>
	static MeshRenderer Renderer(GameObject go) {
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = new Material();
		return renderer;
	}

	/// <summary>
	/// Texture names count from 1: Textures("Bike 1 Colour", 3) yields Bike 1 Colour 1, 2 and 3,
	/// the names the session prints after a colour change.
	/// </summary>
	static Texture[] Textures(string name, int count) {
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++) {
			textures[i] = new Texture2D(4, 4);
			textures[i].name = name + " " + (i + 1);
		}
		return textures;
	}

	/// <summary>
	/// Only drive-loop and idle loop; every other clip plays once. Lengths are 2 seconds for
	/// stoppie 180, wheelie and flamingo, half a second for punch-left, kick-right, wobble and any
	/// clip starting drive-hit, and 1 second otherwise, so drive-hit2 gets 0.5 and Once.
	/// </summary>
	static Animation Clips(GameObject go, params string[] names) {
		Animation animation = go.AddComponent<Animation>();
		foreach (string clip in names) {
			bool loops = clip == "drive-loop" || clip == "idle";
			float length = clip == "stoppie 180" || clip == "wheelie" || clip == "flamingo" ? 2f : clip == "punch-left" || clip == "kick-right" || clip.StartsWith("drive-hit") || clip == "wobble" ? 0.5f : 1f;
			animation.AddClip(new AnimationClip(clip, length, loops ? WrapMode.Loop : WrapMode.Once), clip);
		}
		return animation;
	}

	// ---------------------------------------------------------------- Main Menu

	public static void BuildMenu() {
		// Clearing first drops the previous scene's objects, which include names such as Main
		// Camera and UI Camera that are built again here.
		named.Clear();
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 5, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The stands double as camera targets: the menu stand is the starting target, with bike
		// stands in a row at z = 20 and level stands at z = 40.
		carselection carSelection = cam.AddComponent<carselection>();
		carSelection.mainmenu = Obj("Menu Stand").transform;
		carSelection.loading = Obj("Loading Stand", null, new Vector3(0, 0, 50)).transform;
		carSelection.bikeTargets = new Transform[] { Obj("Bike Stand 1", null, new Vector3(-10, 0, 20)).transform, Obj("Bike Stand 2", null, new Vector3(0, 0, 20)).transform, Obj("Bike Stand 3", null, new Vector3(10, 0, 20)).transform };
		carSelection.levelTargets = new Transform[] { Obj("Level Stand 1", null, new Vector3(-10, 0, 40)).transform, Obj("Level Stand 2", null, new Vector3(10, 0, 40)).transform };
		carSelection.target = carSelection.mainmenu;

		GameObject init = Obj("Menu Init");
		init.AddComponent<MainMenuInit>();
		init.AddComponent<MainMenuManager>();
		GameObject listeners = Obj("Store Listeners");
		listeners.AddComponent<ACEtceteraAndroidEventListener>();
		listeners.AddComponent<ACEtceteraEventListener>();
		listeners.AddComponent<ACIABAndroidEventListener>();
		listeners.AddComponent<ACAmazonIAPEventListener>();
		listeners.AddComponent<AdHelper>();

		GameObject ui = Obj("UI Camera");
		ui.AddComponent<Camera>();
		ui.AddComponent<UICamera>();

		GameObject bar = Obj("Global Bar", ui);
		// The text starts at 0; the BonusBucksLabel on this object drives what the session reads
		// as Global Bucks Label.
		Label("Global Bucks Label", bar, "0").gameObject.AddComponent<BonusBucksLabel>();
		GameObject getBucks = Button("Global Get Bucks", bar, "GET BONUS $");

		GameObject main = Obj("Main Screen", ui);
		main.AddComponent<ShowAdsOnEnable>();
		Label("Career Score Label", main, "").gameObject.AddComponent<ScoreLabel>();
		GameObject help = Button("Main Help", main, "HELP");
		// Key, Header and Content make up the first-visit alert; its header is the Welcome title
		// the session checks.
		TutorialButton tutorial = help.AddComponent<TutorialButton>();
		tutorial.Key = "MenuTutorial";
		tutorial.Header = "Welcome";
		tutorial.Content = new TextAsset("Pick a rider, upgrade it, choose a bike and a weapon, then race!");
		Button("Game Center", main, "GAME CENTER").AddComponent<OnClickGameCenter>();
		Button("Quit", main, "QUIT").AddComponent<OnClickQuit>();
		Button("Website", main, "WEBSITE").AddComponent<OnClickURL>().URL = "https://www.studio.example/";
		OnClickURLBasic rate = Button("Rate", main, "RATE US").AddComponent<OnClickURLBasic>();
		rate.GooglePlayURL = "market://details?id=com.studio.bikegame";
		rate.AmazonURL = "amzn://apps/android?p=com.studio.bikegame";
		rate.DefaultURL = "https://www.studio.example/bikegame";
		Button("More Games", main, "MORE GAMES").AddComponent<DisableOnAmazon>();
		Button("Remove Ads", main, "REMOVE ADS").AddComponent<OnClickBuyRemoveAds>();
		Button("Hide Ads", main, "NO BANNER").AddComponent<HideAdsOnClick>();
		GameObject options = Obj("Options Screen", ui);
		GameObject fighting = Obj("Bikes Fighting");
		// Three fight children are made under Bikes Fighting and handed to RandomOnEnable as its
		// choices.
		fighting.AddComponent<RandomOnEnable>().gameObjs = new GameObject[] { Obj("Fight 1", fighting), Obj("Fight 2", fighting), Obj("Fight 3", fighting) };
		GameObject menuItem = Obj("Menu Item Bike", null, new Vector3(0, 0, 3));
		Renderer(menuItem);
		menuItem.AddComponent<BoxCollider>();
		menuItem.AddComponent<MenuItems>();

		// Riders 1 and 2 are free, rider 3 is bought with bonus bucks.
		RiderManager riderManager = Obj("Rider Manager").AddComponent<RiderManager>();
		// The screen arrays are sized here and filled by the rider and level loops below, at index
		// n - 1.
		riderManager.totalRiders = 3;
		riderManager.riderScreens = new GameObject[3];
		BikeManager bikeManager = Obj("Bike Manager").AddComponent<BikeManager>();
		bikeManager.bikeScreens = new GameObject[3];
		GameObject weaponScreen = Obj("Weapon Screen", ui);
		LevelManager levelManager = Obj("Level Manager").AddComponent<LevelManager>();
		levelManager.totalLevels = 10;
		levelManager.levelScreens = new GameObject[10];
		// For each n from 1 to 3 this builds a rider screen and its matching bike screen, so PICK
		// RIDER on rider n leads to bike screen n, and BACK on bike n returns to rider screen n.
		for (int n = 1; n <= 3; n++) {
			GameObject screen = Obj("Rider " + n + " Screen", ui);
			riderManager.riderScreens[n - 1] = screen;
			RiderStatsManager stats = screen.AddComponent<RiderStatsManager>();
			GameObject upgrades = Obj("Rider " + n + " Upgrades", screen);
			stats.staminaSlider = Slider("Rider " + n + " Stamina", upgrades);
			stats.stuntsSlider = Slider("Rider " + n + " Stunts", upgrades);
			stats.offenseSlider = Slider("Rider " + n + " Offense", upgrades);
			stats.defenseSlider = Slider("Rider " + n + " Defense", upgrades);
			foreach (string stat in new string[] { "Stamina", "Stunts", "Offense", "Defense", "Reset", "Confirm" }) {
				// Each stat button gets a RiderStatClick whose function is OnClick plus the stat
				// name, for example OnClickStamina on Rider 1 Stamina Button.
				RiderStatClick click = Button("Rider " + n + " " + stat + " Button", upgrades, stat.ToUpper()).AddComponent<RiderStatClick>();
				click.target = stats;
				click.function = "OnClick" + stat;
			}
			Button("Rider " + n + " Next", screen, ">").AddComponent<SelectNextRider>().currentScreen = screen;
			Button("Rider " + n + " Previous", screen, "<").AddComponent<SelectPreviousRider>().currentScreen = screen;
			UILabel nameLabel = Label("Rider " + n + " Name", screen, "RIDER " + n);
			GameObject pick = Button("Rider " + n + " Pick", screen, "PICK RIDER");
			SelectBike selectBike = pick.AddComponent<SelectBike>();
			CameraMessage(pick, "carselections");
			selectBike.currentScreen = screen;
			selectBike.riderStatsManager = stats;
			// Only rider 3's pick button carries a purchase, under key r3 for 15 bucks, and it is
			// given the upgrades group, the name label and a light to act on.
			if (n == 3) {
				OnClickBuyWithBucks buy = pick.AddComponent<OnClickBuyWithBucks>();
				buy.purchaseKey = "r3";
				buy.bonusBucksPrice = 15;
				buy.gameObjectToHide = upgrades;
				buy.moreObjectsToHide = new GameObject[0];
				buy.otherLabel = nameLabel;
				buy.lightToDisable = Obj("Rider 3 Light", screen).AddComponent<Light>();
			}
			SwitchMenus riderBack = Button("Rider " + n + " Back", screen, "BACK").AddComponent<SwitchMenus>();
			riderBack.currentObject = screen;
			riderBack.nextObject = main;
			CameraMessage(riderBack.gameObject, "setmainmenu");

			GameObject bikeScreen = Obj("Bike " + n + " Screen", ui);
			bikeManager.bikeScreens[n - 1] = bikeScreen;
			BikeStatsManager bikeStats = bikeScreen.AddComponent<BikeStatsManager>();
			bikeStats.engineSlider = Slider("Bike " + n + " Engine", bikeScreen);
			bikeStats.nitroSlider = Slider("Bike " + n + " Nitro", bikeScreen);
			bikeStats.handlingSlider = Slider("Bike " + n + " Handling", bikeScreen);
			bikeStats.exhaustSlider = Slider("Bike " + n + " Exhaust", bikeScreen);
			bikeStats.tiresSlider = Slider("Bike " + n + " Tires", bikeScreen);
			foreach (string stat in new string[] { "Engine", "Nitro", "Handling", "Exhaust", "Tires", "Reset", "Confirm" }) {
				BikeStatClick click = Button("Bike " + n + " " + stat + " Button", bikeScreen, stat.ToUpper()).AddComponent<BikeStatClick>();
				click.target = bikeStats;
				click.function = "OnClick" + stat;
			}
			GameObject model = Obj("Bike " + n + " Model", bikeScreen);
			BikeColorSelector colors = bikeScreen.AddComponent<BikeColorSelector>();
			colors.bikeRenderers = new Renderer[] { Renderer(model) };
			colors.bikeTextures = Textures("Bike " + n + " Colour", 3);
			Button("Bike " + n + " Next Colour", bikeScreen, ">").AddComponent<SelectNextBike>().bikeColorSelector = colors;
			Button("Bike " + n + " Previous Colour", bikeScreen, "<").AddComponent<SelectPreviousBike>().bikeColorSelector = colors;
			SelectWeapon toWeapons = Button("Bike " + n + " Pick", bikeScreen, "PICK BIKE").AddComponent<SelectWeapon>();
			toWeapons.currentScreen = bikeScreen;
			toWeapons.bikeStatsManager = bikeStats;
			SwitchMenus bikeBack = Button("Bike " + n + " Back", bikeScreen, "BACK").AddComponent<SwitchMenus>();
			bikeBack.currentObject = bikeScreen;
			bikeBack.nextObject = screen;
			// Both screens start hidden, which leaves the main screen as the first active name the
			// session's screen lookup finds.
			screen.SetActive(false);
			bikeScreen.SetActive(false);
		}
		// PLAY is added after the loop, once the rider screens exist.
		Button("Play", main, "PLAY").AddComponent<SelectRider>().currentScreen = main;
		SwitchMenus toOptions = Button("Options", main, "OPTIONS").AddComponent<SwitchMenus>();
		toOptions.currentObject = main;
		toOptions.nextObject = options;

		// Weapons: riders 1 and 3 ride street bikes, rider 2 a harley.
		WeaponManager weapons = Obj("Weapon Manager").AddComponent<WeaponManager>();
		weapons.weaponScreen = weaponScreen;
		// Bike numbers map to weapon sets: bikes 1 and 3 use the street bike list, bike 2 the
		// harley list, and the cop list is empty.
		weapons.streetbikeNumbers = new List<int> { 1, 3 };
		weapons.harleyNumbers = new List<int> { 2 };
		weapons.copNumbers = new List<int>();
		// Fists comes first in the street bike list; the session looks it up by name on the weapon
		// screen.
		weapons.streetbikeWeapons = new GameObject[] { Obj("Fists", weaponScreen), Obj("Bat", weaponScreen), Obj("Chain", weaponScreen) };
		weapons.harleyWeapons = new GameObject[] { Obj("Harley Fists", weaponScreen), Obj("Harley Pipe", weaponScreen) };
		weapons.copWeapons = new GameObject[0];
		Clips(Get("Bat"), "bat-show");
		// NEXT WEAPON reuses SelectWeapon with the weapon screen as its current screen.
		SelectWeapon nextWeapon = Button("Next Weapon", weaponScreen, "NEXT WEAPON").AddComponent<SelectWeapon>();
		nextWeapon.currentScreen = weaponScreen;
		GameObject pickWeapon = Button("Pick Weapon", weaponScreen, "RACE");
		OnClickBuyWeapon buyWeapon = pickWeapon.AddComponent<OnClickBuyWeapon>();
		buyWeapon.currentScreen = weaponScreen;
		buyWeapon.hideObjectOnPurchased = Obj("Weapon Price Tag", weaponScreen);
		weapons.pickWeaponButton = pickWeapon;
		// The RACE button also moves the menu camera to the level stands.
		CameraMessage(pickWeapon, "levelselections");
		weaponScreen.SetActive(false);

		// Level 1 is open, the others are bought or won; level 10 is not bundled and is downloaded.
		GameObject loadingScreen = Obj("Loading Screen", ui);
		Obj("Loading Spinner", loadingScreen).SetActive(false);
		// The spinner starts off and is handed to SetActiveOnEnable on the loading screen.
		loadingScreen.AddComponent<SetActiveOnEnable>().gameObj = Get("Loading Spinner");
		GameObject loadButton = Obj("Loading Panel", loadingScreen);
		Label("Loading Label", loadButton, "");
		// LoadSelectedLevel sits on the panel that holds the Loading Label the session prints.
		loadButton.AddComponent<LoadSelectedLevel>();
		loadingScreen.SetActive(false);
		// Each level screen gets a best-score label, next and previous buttons, a reselect button
		// showing TRACK n, and a RACE button that switches to the loading screen and moves the
		// camera there.
		for (int n = 1; n <= 10; n++) {
			GameObject screen = Obj("Level " + n + " Screen", ui);
			levelManager.levelScreens[n - 1] = screen;
			Label("Level " + n + " Best", screen, "").gameObject.AddComponent<LevelScoreLabel>();
			Button("Level " + n + " Next", screen, ">").AddComponent<SelectNextLevel>().currentScreen = screen;
			Button("Level " + n + " Previous", screen, "<").AddComponent<SelectPreviousLevel>().currentScreen = screen;
			Button("Level " + n + " Reselect", screen, "TRACK " + n).AddComponent<SelectLevel>().currentScreen = screen;
			GameObject race = Button("Level " + n + " Race", screen, "RACE");
			SwitchMenus toLoading = race.AddComponent<SwitchMenus>();
			toLoading.currentObject = screen;
			toLoading.nextObject = loadingScreen;
			CameraMessage(race, "setLoading");
			// Level 1 carries no purchase; each later race button is bought under key l plus its
			// number, for example l2, for 10 bucks.
			if (n > 1) {
				OnClickBuyWithBucks buy = race.AddComponent<OnClickBuyWithBucks>();
				buy.purchaseKey = "l" + n;
				buy.bonusBucksPrice = 10;
			}
			screen.SetActive(false);
		}

		// Options.
		foreach (SetQuality.ACQuality quality in new SetQuality.ACQuality[] { SetQuality.ACQuality.HIGH, SetQuality.ACQuality.MEDIUM, SetQuality.ACQuality.LOW }) {
			SetQuality setQuality = Button("Quality " + quality, options, quality.ToString()).AddComponent<SetQuality>();
			setQuality.quality = quality;
			setQuality.currentObject = options;
			setQuality.nextObject = main;
			CameraMessage(setQuality.gameObject, "setmainmenu");
		}
		GameObject fx = Button("FX", options, "");
		// FX Label exists because Button made it for the FX button just above; any other order or
		// name would make Get throw.
		fx.AddComponent<SetFX>().label = Get<UILabel>("FX Label");
		Button("Music", options, "MUSIC").AddComponent<MusicButton>();
		GameObject credits = Obj("Credits Panel", options);
		Button("Credits", options, "CREDITS").AddComponent<SetInactiveOnEnableActiveOnClick>().gameObj = credits;
		SwitchMenus closeOptions = Button("Close Options", options, "BACK").AddComponent<SwitchMenus>();
		closeOptions.currentObject = options;
		closeOptions.nextObject = main;
		CameraMessage(closeOptions.gameObject, "setmainmenu");
		options.SetActive(false);

		// The bonus bucks store opens over whichever screen is up and gives it back on closing.
		GameObject store = Obj("Global Bucks Store", ui);
		// The saver is given the UI camera and the fight group.
		BonusBucksMenuSaver saver = store.AddComponent<BonusBucksMenuSaver>();
		saver.cameraObject = ui;
		saver.bikesFighting = fighting;
		// The store hides the GET BONUS $ button when enabled; SwitchBuckMenus on that button is
		// what opens the store.
		store.AddComponent<SetInactiveOnlyOnEnable>().gameObj = getBucks;
		SwitchBuckMenus openStore = getBucks.AddComponent<SwitchBuckMenus>();
		openStore.currentObject = getBucks;
		openStore.nextObject = store;
		// The three smaller packs use OnClickBuySimple; the largest uses OnClickBuy, which is also
		// given the store object.
		foreach (string product in new string[] { "20bonusbucks", "75bonusbucks", "200bonusbucks" }) {
			Button("Buy " + product, store, product.ToUpper()).AddComponent<OnClickBuySimple>().productString = product;
		}
		OnClickBuy bigBuy = Button("Buy 999bonusbucks", store, "999 BONUS $").AddComponent<OnClickBuy>();
		bigBuy.productString = "999bonusbucks";
		bigBuy.currentObject = store;
		Button("Restore Purchases", store, "RESTORE").AddComponent<OnClickRestorePurchases>();
		Button("Close Store", store, "BACK").AddComponent<DisableMenu>().currentObject = store;
		store.SetActive(false);

		// Web builds: the portal's user info and the social profile.
		GameObject web = Obj("KongregateAPI");
		web.AddComponent<kongapi>();
		WebCommunication social = Obj("Web Communication").AddComponent<WebCommunication>();
		social.m_guiText = Obj("Profile Name").AddComponent<GUIText>();
		social.m_guiTexture = Obj("Profile Photo").AddComponent<GUITexture>();
		loading loadingText = Obj("Loading Text").AddComponent<loading>();
		loadingText.loadingGUiText = loadingText.gameObject.AddComponent<GUIText>();
		// whichlevel is set to 1 on the loading text.
		loadingText.whichlevel = 1;
	}

	// ---------------------------------------------------------------- Race

	static Vector3 OnTrack(float degrees, float radius, float height = 0f) {
		float a = degrees * Mathf.Deg2Rad;
		return new Vector3(radius * Mathf.Cos(a), height, radius * Mathf.Sin(a));
	}

	/// <summary>
	/// Faces along the circle's tangent toward increasing angle: Along(0) looks toward +z and
	/// Along(90) toward -x.
	/// </summary>
	static Quaternion Along(float degrees) {
		float a = degrees * Mathf.Deg2Rad;
		return Quaternion.LookRotation(new Vector3(-Mathf.Sin(a), 0, Mathf.Cos(a)));
	}

	/// <summary>
	/// trigger chooses between a trigger volume and a solid collider.
	/// </summary>
	static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, bool trigger) {
		GameObject go = Obj(name, parent, position);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// x and y are screen coordinates from the bottom-left; subtracting half the screen size
	/// centres them on the UI camera, so on a screen 800 wide x = 100 sits 300 units left of it.
	/// Each button is an 80 by 80 trigger 10 units in front, on the UI layer.
	/// </summary>
	static ACInputButton RaceButton(string name, GameObject parent, float x, float y) {
		GameObject anchor = Obj(name + " Anchor", parent);
		anchor.AddComponent<UIAnchor>();
		GameObject go = Box(name, anchor, Get("UI Camera").transform.position + new Vector3(x - Screen.width / 2f, y - Screen.height / 2f, 10), new Vector3(80, 80, 1), true);
		go.layer = uiLayer;
		Label(name + " Label", go, name.ToUpper());
		return go.AddComponent<ACInputButton>();
	}

	static ACInputButton PauseButton(string name, GameObject parent) {
		GameObject go = Button(name, parent, name.ToUpper());
		return go.AddComponent<ACInputButton>();
	}

	/// <summary>
	/// The rider clip set; Clips picks each clip's length and wrap mode from these names.
	/// </summary>
	static string[] riderClips = { "mount-bike", "idle", "drive-loop", "drive-left", "drive-right", "drive-hit1", "drive-hit2", "wobble", "punch-left", "kick-right", "drive-nitro", "backwards", "stoppie 180", "drive-crash-standup", "wheelie", "flamingo", "swing-left", "swing-right", "crash" };

	static GameObject Rider(string name, GameObject bike) {
		GameObject rider = Obj(name, bike);
		// One unit above the bike's origin, after Obj placed it at zero.
		rider.transform.localPosition = new Vector3(0, 1, 0);
		Renderer(rider);
		Clips(rider, riderClips);
		return rider;
	}

	static GameObject Ragdoll(string name, GameObject prefabs) {
		// A loose cube with a rigidbody, kept under the prefabs object.
		GameObject ragdoll = Box(name, prefabs, Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f), false);
		ragdoll.AddComponent<Rigidbody>().drag = 0.5f;
		Renderer(ragdoll);
		return ragdoll;
	}

	/// <summary>A player bike prefab: the body, its wheels, the rider and the camera mounts.</summary>
	static GameObject PlayerBike(string name, GameObject prefabs, int[] riders, bool carControl) {
		// The body collider is centred half a unit up so its bottom sits at the bike's origin.
		GameObject bike = Box(name, prefabs, Vector3.zero, new Vector3(1, 1, 2), false);
		bike.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		bike.tag = "player";
		bike.AddComponent<Rigidbody>();
		// Wheels are indexed FL, FR, RL, RR: even indices are on the left at x = -0.4, and the
		// first two are in front at z = 0.8.
		WheelCollider[] wheels = new WheelCollider[4];
		string[] wheelNames = { "FL", "FR", "RL", "RR" };
		for (int i = 0; i < 4; i++) {
			GameObject wheel = Obj(name + " Wheel " + wheelNames[i], bike);
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -0.4f : 0.4f, 0.3f, i < 2 ? 0.8f : -0.8f);
			wheels[i] = wheel.AddComponent<WheelCollider>();
		}
		ACPlayer player = bike.AddComponent<ACPlayer>();
		player.riderRagdoll = Ragdoll(name + " Rider Ragdoll", prefabs);
		player.bikeRagdoll = Ragdoll(name + " Bike Ragdoll", prefabs);
		player.camPositions = new Transform[4];
		// Mounts step back and up with i: mount 0 at (0, 2, -4), mount 3 at (0, 5, -10).
		for (int i = 0; i < 4; i++) {
			player.camPositions[i] = Obj(name + " Cam Mount " + i, bike).transform;
			player.camPositions[i].localPosition = new Vector3(0, 2 + i, -4 - 2 * i);
		}
		AudioSource engine = bike.AddComponent<AudioSource>();
		SoundController sound = bike.AddComponent<SoundController>();
		sound.engineAudio = engine;
		sound.engineClip = new AudioClip("engine");
		sound.tunnelClip = new AudioClip("engine tunnel");
		GameObject body = Obj(name + " Body", bike);
		GameObject rider = Rider(name + " Rider", bike);
		// riders lists the rider numbers this bike is used for; the skin and colour textures are
		// for the rider and body renderers.
		RiderBikeSelector selector = bike.AddComponent<RiderBikeSelector>();
		selector.applicableRiders = riders;
		selector.riderRenderer = rider.GetComponent<Renderer>();
		selector.riderTextures = Textures("Rider Skin", 3);
		selector.bikeRenderers = new Renderer[] { Renderer(body) };
		selector.bikeTextures = Textures(name + " Colour", 3);

		// The attack parts go on the rider, with the bike's CarDamage as its deform script.
		ACAttack attack = rider.AddComponent<ACAttack>();
		attack.tricks = new string[] { "wheelie", "flamingo", "stoppie 180", "ride" };
		attack.DeformScript = bike.AddComponent<CarDamage>();
		attack.m_PunchClip = new AudioClip("punch");
		attack.m_KickClip = new AudioClip("kick");
		attack.m_TrickClip = new AudioClip("trick");
		attack.leftWeaponAnimations = new Animation[2];
		attack.rightWeaponAnimations = new Animation[2];
		// Two weapon slots per side, each with its own renderer, sound and one-clip animation; the
		// parallel arrays below give both slots the same swing animation and an attack moment of
		// 0.3.
		for (int i = 0; i < 2; i++) {
			GameObject left = Obj(name + " Left Weapon " + i, rider);
			Renderer(left);
			left.AddComponent<AudioSource>();
			attack.leftWeaponAnimations[i] = Clips(left, "weapon-left");
			GameObject right = Obj(name + " Right Weapon " + i, rider);
			Renderer(right);
			right.AddComponent<AudioSource>();
			attack.rightWeaponAnimations[i] = Clips(right, "weapon-right");
		}
		attack.leftWeaponRiderAnimations = new string[] { "swing-left", "swing-left" };
		attack.rightWeaponRiderAnimations = new string[] { "swing-right", "swing-right" };
		attack.leftWeaponAttackMoments = new float[] { 0.3f, 0.3f };
		attack.rightWeaponAttackMoments = new float[] { 0.3f, 0.3f };

		// carControl picks the drive model: true adds BikeControl and CarControl with a CarWheel
		// on each wheel, false adds Car on the WheelColliders with a top speed of 40 and the left
		// rear wheel as contact patch.
		if (carControl) {
			bike.AddComponent<BikeControl>();
			CarControl control = bike.AddComponent<CarControl>();
			CarWheel[] carWheels = new CarWheel[4];
			for (int i = 0; i < 4; i++) carWheels[i] = wheels[i].gameObject.AddComponent<CarWheel>();
			control.WheelFL = carWheels[0];
			control.WheelFR = carWheels[1];
			control.WheelRL = carWheels[2];
			control.WheelRR = carWheels[3];
		} else {
			Car car = bike.AddComponent<Car>();
			car.FrontLeftWheel = wheels[0];
			car.FrontRightWheel = wheels[1];
			car.RearLeftWheel = wheels[2];
			car.RearRightWheel = wheels[3];
			car.topSpeed = 40f;
			car.rearContactPatch = wheels[2].transform;
		}
		return bike;
	}

	/// <summary>A computer racer: kinematic body that follows the waypoints, with its rider on top.</summary>
	static ACComputerControl Racer(string name, Vector3 position, GameObject waypoints) {
		// Racers are not parented, so they stay active while the bikes under the prefabs object
		// are off.
		GameObject racer = Box(name, null, position, new Vector3(1, 1, 2), false);
		racer.transform.rotation = Along(0);
		racer.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		racer.tag = "Enemy";
		racer.AddComponent<Rigidbody>().drag = 0.1f;
		ACComputerControl control = racer.AddComponent<ACComputerControl>();
		control.waypointContainer = waypoints;
		control.doLaps = true;
		// Speed settings for ACComputerControl: a minimum target of 60, and waypoint caps of 30
		// ahead, 42 behind and 30 in general.
		control.minimumTargetSpeed = 60f;
		control.waypointMaxSpeedAhead = 30f;
		control.waypointMaxSpeedBehind = 42f;
		control.waypointMaxSpeed = 30f;
		GameObject rider = Rider(name + " Rider", racer);
		// The enemy logic sits on the rider, with reaction times from 0.8 to 1.2, its own health
		// bar slider and three sound sources.
		ACEnemy enemy = rider.AddComponent<ACEnemy>();
		enemy.tricks = new string[] { "wheelie", "flamingo" };
		enemy.m_MinimumReactionTime = 0.8f;
		enemy.m_MaximumReactionTime = 1.2f;
		enemy.m_HealthBar = Obj(name + " Health", rider);
		Slider(name + " Health Slider", enemy.m_HealthBar);
		enemy.m_PunchSound = rider.AddComponent<AudioSource>();
		enemy.m_KickSound = rider.AddComponent<AudioSource>();
		enemy.m_CrashSound = rider.AddComponent<AudioSource>();
		return control;
	}

	public static void BuildRace() {
		// Clears the menu's names first, as BuildMenu does.
		named.Clear();
		GameObject prefabs = Obj("Prefabs");
		// Switched off at once, so everything parented under it, bikes, ragdolls, effects and the
		// bullet, stays inactive as a template.
		prefabs.SetActive(false);
		GameObject ui = Obj("UI Camera", null, new Vector3(0, 1000, 0));
		Camera uiCamera = ui.AddComponent<Camera>();
		// This camera draws only layer 5, the layer RaceButton puts the race buttons on; it sits
		// 1000 units up, far above the track.
		uiCamera.cullingMask = 1 << uiLayer;
		ui.AddComponent<UICamera>();

		// The overlay: pause buttons, the race buttons under their anchors, labels, bars and effects.
		GameObject overlay = Obj("Game Overlay", ui);
		GameOverlayObject overlayObject = overlay.AddComponent<GameOverlayObject>();
		overlayObject.overlayBG = Obj("Overlay Background", overlay);
		GameObject pause = Obj("Pause Buttons", overlay);
		PauseButtonsObject pauseButtons = pause.AddComponent<PauseButtonsObject>();
		// The pause panel buttons are ordinary buttons with an ACInputButton; their labels, such
		// as Middle Button Label, are what the session reads on the result screen.
		pauseButtons.leftButton = PauseButton("Left Button", pause);
		pauseButtons.middleButton = PauseButton("Middle Button", pause);
		pauseButtons.rightButton = PauseButton("Right Button", pause);
		pauseButtons.musicButton = PauseButton("Music Button", pause);
		pauseButtons.musicButton.gameObject.AddComponent<MusicButton>();
		pauseButtons.helpButton = PauseButton("Help Button", pause);
		pauseButtons.helpButton.gameObject.AddComponent<HelpButton>();
		pauseButtons.headerLabel = Label("Header Label", pause, "");
		pauseButtons.scoreLabel = Label("Result Score Label", pause, "");
		pauseButtons.highScoreLabel = Label("High Score Label", pause, "");
		pauseButtons.careerScoreLabel = Label("Career Score Label", pause, "");
		pauseButtons.notificationLabel = Label("Notification Label", pause, "");
		overlayObject.pauseButtons = pauseButtons;
		GameObject inputs = Obj("Inputs", overlay);
		overlayObject.inputs = inputs;
		ACInput input = inputs.AddComponent<ACInput>();
		input.attackButton = RaceButton("Attack Button", inputs, 100, 100);
		input.stuntButton = RaceButton("Stunt Button", inputs, 700, 100);
		input.brakeButton = RaceButton("Brake Button", inputs, 700, 220);
		input.nitroButton = RaceButton("Nitro Button", inputs, 580, 100);
		input.pauseButton = RaceButton("Pause Button", inputs, 760, 440);
		// The nitro button starts hidden; the session prints whether it shows after the pickup.
		input.nitroButton.gameObject.SetActive(false);
		overlayObject.scoreLabel = Label("Score Label", overlay, "");
		overlayObject.timerLabel = Label("Timer Label", overlay, "");
		overlayObject.positionLabel = Label("Position Label", overlay, "");
		overlayObject.bonusLabel = Label("Bonus Label", overlay, "");
		// Each name must match a public field of GameOverlayObject: GetField returns null for an
		// unknown name and the SetValue call then throws. Each effect template gets a particle
		// system and a renderer under the inactive prefabs.
		foreach (string effect in new string[] { "checkpointEffect", "finalCheckpointEffect", "heartEffect", "nitroEffect", "invincibilityEffect", "extraLifeEffect", "respawnEffect", "invincibilityVision", "nitroVision", "bonusVision", "bloodSpatterEffect", "smokeEffect", "soulEscapeEffect", "bloodPoolEffect", "nitroFlameEffect" }) {
			GameObject prefab = Obj(effect, prefabs);
			prefab.AddComponent<ParticleSystem>();
			Renderer(prefab);
			typeof(GameOverlayObject).GetField(effect).SetValue(overlayObject, prefab);
		}
		Slider("Health Bar", overlay).gameObject.AddComponent<HealthBarSlider>();
		BonusBarSlider bonusBar = Slider("Bonus Bar", overlay).gameObject.AddComponent<BonusBarSlider>();
		// The bonus bar reuses the checkpoint effect template.
		bonusBar.bonus1Effect = Get("checkpointEffect");
		LifeSetter lifeSetter = Obj("Lives", overlay).AddComponent<LifeSetter>();
		lifeSetter.extraLives = new GameObject[5];
		NitroSetter nitroSetter = Obj("Nitros", overlay).AddComponent<NitroSetter>();
		nitroSetter.nitros = new GameObject[5];
		// Five life icons and five nitro icons, numbered from 1.
		for (int i = 0; i < 5; i++) {
			lifeSetter.extraLives[i] = Obj("Life Icon " + (i + 1), lifeSetter.gameObject);
			nitroSetter.nitros[i] = Obj("Nitro Icon " + (i + 1), nitroSetter.gameObject);
		}

		// The track: one road under everything, waypoints round a circle, the start on its right.
		GameObject road = Box("Road", null, new Vector3(0, -1, 0), new Vector3(400, 2, 400), false);
		road.AddComponent<RoadSurface>();
		GameObject waypoints = Obj("Waypoints");
		for (int k = 0; k < waypointCount; k++) {
			// Waypoint k sits at (k + 1) times 30 degrees, so the first is at 30 and the last at
			// 360, back on the start line at 0 where the respawn point is; a lap ends where it
			// began. Each is a 30 by 12 by 8 trigger four units up, turned along the track.
			float degrees = (k + 1) * 360f / waypointCount;
			GameObject waypoint = Box("Waypoint " + k, waypoints, OnTrack(degrees, trackRadius, 4), new Vector3(30, 12, 8), true);
			waypoint.transform.rotation = Along(degrees);
			Renderer(waypoint);
			waypoint.AddComponent<ACCheckpoint>();
		}
		GameObject respawn = Obj("Respawn", null, OnTrack(0, trackRadius));
		respawn.tag = "Respawn";
		respawn.transform.rotation = Along(0);

		GameObject control = Obj("LevelControl");
		control.tag = "level control";
		ranking rank = control.AddComponent<ranking>();
		rank.waypointContainer = waypoints;
		pauseMenu menu = control.AddComponent<pauseMenu>();
		// Three laps; the session marks each one when the checkpoint total reaches a multiple of
		// waypointCount.
		menu.lapCount = 3;
		menu.m_WinAudio = new AudioClip("win");
		menu.m_LoseAudio = new AudioClip("lose");
		control.AddComponent<ACEtceteraAndroidEventListener>();

		GameObject cam = Obj("Main Camera", null, new Vector3(trackRadius, 5, -10));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		SmoothFollowNew follow = cam.AddComponent<SmoothFollowNew>();
		// The player bike is taken from this list: the street bike for riders 1 and 3 with the Car
		// model, the chopper for rider 2 with CarControl.
		follow.playerBikes = new GameObject[] { PlayerBike("Street Bike", prefabs, new int[] { 1, 3 }, false), PlayerBike("Chopper", prefabs, new int[] { 2 }, true) };

		// The two racers start four units inside and outside the line, 4 degrees behind the start,
		// both facing along Along(0).
		Racer("Racer 1", OnTrack(-4, trackRadius + 4), waypoints);
		Racer("Racer 2", OnTrack(-4, trackRadius - 4), waypoints);
		// The parked car sits at 14 degrees, 20 units inside the line, with no player targeting,
		// no catch-up and a waypoint speed of 20; the trigger at 5 degrees lists it in its cars
		// array.
		ACComputerControl parked = Racer("Parked Car", OnTrack(14, trackRadius - 20), waypoints);
		parked.isCar = true;
		parked.canTargetPlayer = false;
		parked.catchUp = false;
		parked.waypointMaxSpeed = 20f;
		Box("Car Trigger", null, OnTrack(5, trackRadius - 2, 2), new Vector3(12, 6, 4), true).AddComponent<ACCarTrigger>().cars = new ACComputerControl[] { parked };

		// Pickups and hazards: nitro, audio and tunnel on the racing line, the rest beside it.
		GameObject nitro = Box("Nitro", null, OnTrack(45, trackRadius - 2, 1), new Vector3(8, 4, 8), true);
		nitro.AddComponent<ACItemNitroTrigger>();
		nitro.AddComponent<ObjectRotator>();
		GameObject glow = Obj("Nitro Glow", nitro);
		glow.AddComponent<FuelCellGlowLookAt>();
		// Heart, invincibility and extra-life pickups, and the ragdoll hazard, sit 20 units
		// outside the line between 90 and 120 degrees.
		Box("Heart", null, OnTrack(100, trackRadius + 20, 1), new Vector3(4, 4, 4), true).AddComponent<ACItemHeartTrigger>();
		Box("Invincible", null, OnTrack(110, trackRadius + 20, 1), new Vector3(4, 4, 4), true).AddComponent<ACItemInvincibleTrigger>();
		Box("Extra Life", null, OnTrack(120, trackRadius + 20, 1), new Vector3(4, 4, 4), true).AddComponent<ACItemLifeTrigger>();
		Box("Hazard", null, OnTrack(90, trackRadius + 20, 1), new Vector3(4, 4, 4), true).AddComponent<ACRagdollTrigger>();
		// The stunt ramp straddles the line at 135 degrees, two units up.
		Box("Stunt Ramp", null, OnTrack(135, trackRadius - 2, 2), new Vector3(14, 6, 14), true).AddComponent<ACStuntTrigger>();
		GameObject siren = Box("Siren", null, OnTrack(160, trackRadius - 2, 2), new Vector3(12, 8, 12), true);
		siren.AddComponent<AudioSource>().clip = new AudioClip("siren");
		siren.AddComponent<ACAudioTrigger>().LoopUntilExit = true;
		GameObject tunnel = Box("Tunnel", null, OnTrack(200, trackRadius - 2, 2), new Vector3(16, 8, 16), true);
		tunnel.AddComponent<ACTunnelAudioTrigger>();
		GameObject roof = Obj("Tunnel Roof", tunnel);
		Renderer(roof);
		// DisableObjects on the tunnel is given the roof child.
		tunnel.AddComponent<DisableObjects>().theObject = roof;
		Box("Wall", null, OnTrack(300, trackRadius + 25, 1), new Vector3(6, 6, 6), false);

		// Scenery.
		GameObject sky = Obj("Sky Dome");
		sky.AddComponent<MeshFilter>();
		Renderer(sky);
		SkyDomeManager dome = sky.AddComponent<SkyDomeManager>();
		dome.radius = 500;
		dome.divisionsAround = 16;
		dome.divisionsUp = 8;
		GameObject trees = Obj("Trees");
		Material leaves = new Material();
		// Three one-triangle meshes share one material, 10 units apart, under the parent that
		// carries CombineChildren.
		for (int i = 0; i < 3; i++) {
			GameObject tree = Obj("Tree " + i, trees, new Vector3(-150 + 10 * i, 0, 150));
			Mesh mesh = new Mesh();
			mesh.vertices = new Vector3[] { Vector3.zero, Vector3.up, Vector3.right };
			mesh.triangles = new int[] { 0, 1, 2 };
			tree.AddComponent<MeshFilter>().sharedMesh = mesh;
			tree.AddComponent<MeshRenderer>().sharedMaterial = leaves;
		}
		trees.AddComponent<CombineChildren>();
		GameObject screen = Obj("Billboard", null, new Vector3(0, 10, 120));
		Renderer(screen);
		screen.AddComponent<directorAnim>();
		Obj("Player Light").AddComponent<ACPlayerFollower>().offset = new Vector3(0, 5, 0);
		GameObject brakeLight = Obj("Brake Light");
		Renderer(brakeLight);
		brakeLight.AddComponent<brakes>();
		GameObject flyPath = Obj("Fly Path");
		// Four fly points at 0, 90, 180 and 270 degrees, 120 units out and 30 up.
		for (int i = 0; i < 4; i++) Obj("Fly Point " + i, flyPath, OnTrack(90 * i, 120, 30));
		flyPath.AddComponent<WaypointCam>();
		GameObject flyCam = Obj("Fly Camera", null, new Vector3(0, 30, 0));
		flyCam.AddComponent<FlyCam>().moveSpeed = 20;

		// Extras: a turret that fires on G at a wall that sparks, and checkpoint cubes.
		GameObject sparkWall = Box("Spark Wall", null, new Vector3(-150, 1, -130), new Vector3(10, 6, 2), false);
		sparkWall.tag = "collision";
		GameObject bullet = Box("Bullet", prefabs, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), false);
		Rigidbody bulletBody = bullet.AddComponent<Rigidbody>();
		// Kinematic and without gravity; ACBullet is given speed 50 and a two-second life.
		bulletBody.isKinematic = true;
		bulletBody.useGravity = false;
		ACBullet bulletScript = bullet.AddComponent<ACBullet>();
		bulletScript.speed = 50;
		bulletScript.lifeInSeconds = 2;
		// The sparks template is a plain object under the inactive prefabs.
		bullet.AddComponent<cSparks>().explosionPrefab = Obj("Sparks", prefabs);
		GameObject turret = Obj("Turret", null, new Vector3(-150, 1, -150));
		turret.AddComponent<ACTurret>().bulletPrefab = bulletScript;
		// Cube1 is a trigger at 250 degrees with no script.
		Box("Cube1", null, OnTrack(250, trackRadius - 2, 2), new Vector3(12, 8, 12), true);
		// Both checkpoint scripts go on Racer 1 only.
		Get("Racer 1").AddComponent<ACComputerCheckpoints>();
		Get("Racer 1").AddComponent<playerCheckpoints>();
	}
}
