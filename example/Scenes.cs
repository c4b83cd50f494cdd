/*
 * Builds each scene as a tree of GameObjects when EngineHost asks for it by name. Small helpers
 * make an object under a parent or add a text, a picture, a button wired to a handler or a
 * renderer with a named material, and one writes a private field by reflection. Home and Home_PC
 * share one builder that differs by the PC flag; Shop lays out nine cars with their shop controls,
 * and MainGame builds the road, the player car, pooled enemies, spawners with their prefabs and
 * the in-game UI. Every sprite and material is made from a name only, which is what Show prints.
 * Creation order fixes child indices, such as the player car's shield at child 2.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace EndlessRunner.Host
{
	/// <summary>
	/// Builds the scenes Home, Home_PC, Shop and MainGame in code, as the editor would have: the
	/// objects, their components, wired fields and the prefabs the scripts instantiate. Art is
	/// blank placeholders named for what they show.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// The same Home builder serves both home scenes, with the PC flag choosing between the
		/// quit popup and the mobile extras.
		/// </summary>
		public static void Register()
		{
			EngineHost.RegisterScene("Home", () => Home(false));
			EngineHost.RegisterScene("Home_PC", () => Home(true));
			EngineHost.RegisterScene("Shop", Shop);
			EngineHost.RegisterScene("MainGame", MainGame);
		}

		// ---- building blocks ----

		static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3? position = null, Vector3? scale = null)
		{
			// The parent is set before the local position, rotation and scale, so those are
			// relative to it; with no position or scale the object sits at its parent's origin at
			// unit scale.
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = position ?? Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = scale ?? Vector3.one;
			// Activation comes last, after the object is placed; an inactive object stays hidden
			// until a script shows it.
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// A sprite is only a name here, which is what Show and ShowObject print.
		/// </summary>
		static Sprite Art(string name) => new Sprite(name);

		static Text Label(string name, GameObject parent, string text = "")
		{
			Text label = Obj(name, parent).AddComponent<Text>();
			label.text = text;
			return label;
		}

		static Image Picture(string name, GameObject parent, bool active = true)
		{
			// The picture's sprite takes the object's name, so a "BtnPlay" object shows as "image
			// BtnPlay".
			Image image = Obj(name, parent, active).AddComponent<Image>();
			image.sprite = Art(name);
			return image;
		}

		static Button Btn(string name, GameObject parent, Action click, bool active = true)
		{
			// A button sits on a picture, so each button also shows its image, and the given
			// handler runs on click.
			Button button = Picture(name, parent, active).gameObject.AddComponent<Button>();
			button.onClick.AddListener(click);
			return button;
		}

		static T Mesh<T>(GameObject go, string material) where T : Renderer
		{
			T renderer = go.AddComponent<T>();
			renderer.material = new Material(material);
			// A SpriteRenderer also gets a sprite of the material's name, so ShowObject prints
			// both.
			if (renderer is SpriteRenderer sprite) sprite.sprite = Art(material);
			return renderer;
		}

		static AudioSource Audio(string name, GameObject parent) => Obj(name, parent).AddComponent<AudioSource>();

		static Animator Anim(GameObject go) => go.AddComponent<Animator>();

		/// <summary>A serialized private field, as the editor sets it.</summary>
		static void Set(object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

		static void Toast(GameObject canvas)
		{
			Toast toast = Obj("Toast", canvas).AddComponent<Toast>();
			// The panel starts hidden with the text inside it, so hiding the panel hides the text
			// too.
			toast.tempPanel = Picture("ToastPanel", toast.gameObject, false).gameObject;
			toast.tempText = Label("ToastText", toast.tempPanel);
		}

		// ---- Home and Home_PC ----

		static void Home(bool pc)
		{
			Obj("UserRecord").AddComponent<UserRecord>();

			GameObject sound = Obj("SoundManager");
			SoundManager manager = sound.AddComponent<SoundManager>();
			// Two background tracks; each sound lives on its own child of SoundManager.
			manager.audioBGM = new[] { Audio("Music0", sound), Audio("Music1", sound) };
			manager.audioBtnTap = Audio("SfxBtnTap", sound);
			manager.audioBulletFire = Audio("SfxBulletFire", sound);
			manager.audioBulletHit = Audio("SfxBulletHit", sound);
			manager.audioCarAccident = Audio("SfxCarAccident", sound);
			manager.audioCarBlast = Audio("SfxCarBlast", sound);
			manager.audioNitro = Audio("SfxNitro", sound);
			manager.audioCoin = Audio("SfxCoin", sound);
			manager.audioPower = Audio("SfxPower", sound);

			GameObject canvas = Obj("Canvas");
			Toast(canvas);
			HomeEvent events = Obj("HomeEvent", canvas).AddComponent<HomeEvent>();
			HomeScrenAnimLogic look = Obj("HomeScreen", canvas).AddComponent<HomeScrenAnimLogic>();

			// Logo and button group each get an Animator for HomeScrenAnimLogic.
			look.tempLogo = Picture("Logo", canvas).gameObject;
			Anim(look.tempLogo);
			look.tempBtnGroup = Obj("BtnGroup", canvas);
			Anim(look.tempBtnGroup);
			Btn("BtnPlay", look.tempBtnGroup, events.BtnPlay);
			// The shop button is kept so that the hidden notification holder and its text sit
			// inside it.
			GameObject shop = Btn("BtnShop", look.tempBtnGroup, events.BtnShop).gameObject;
			events.tempNotiHolder = Picture("NotiHolder", shop, false).gameObject;
			events.tempNotiText = Label("NotiText", events.tempNotiHolder).gameObject;
			Btn("BtnShare", look.tempBtnGroup, events.BtnShare);
			Btn("BtnRate", look.tempBtnGroup, events.BtnRate);
			Btn("BtnInfo", look.tempBtnGroup, events.BtnInfo);
			Btn("BtnSetting", look.tempBtnGroup, events.BtnSetting);

			// The settings and control panels start hidden and hold their own close buttons.
			events.tempSetting = Picture("SettingPanel", canvas, false).gameObject;
			look.btnSound = Btn("BtnSound", events.tempSetting, events.BtnSound);
			Slider music = Obj("MusicSlider", events.tempSetting).AddComponent<Slider>();
			// The listener passes the slider itself rather than the new value, so BtnMusicSlider
			// reads the value from it.
			music.onValueChanged.AddListener(value => events.BtnMusicSlider(music));
			// HomeEvent and HomeScrenAnimLogic hold the same slider object.
			events.sliderMusic = look.tempMusicSlider = music.gameObject;
			Btn("BtnSettingClose", events.tempSetting, events.BtnSettingClose);

			events.tempControl = Picture("ControlPanel", canvas, false).gameObject;
			look.btnTap = Btn("BtnTap", events.tempControl, events.BtnTap);
			look.btnTilt = Btn("BtnTilt", events.tempControl, events.BtnTilt);
			Btn("BtnControlClose", events.tempControl, events.BtnControlClose);

			// 0 and 3 show tilt chosen, 1 and 2 tap chosen.
			look.tempControllSprite = new[] { Art("TiltOn"), Art("TiltOff"), Art("TapOn"), Art("TapOff") };
			look.tempSoundSprite = new[] { Art("SoundOn"), Art("SoundOff") };

			if (pc)
			{
				// On PC a PcControl owns a hidden quit popup with yes and no buttons; on mobile an
				// fps object and a TapToPlay label with TextAnim are made instead.
				PcControl control = Obj("PcControl").AddComponent<PcControl>();
				control.tempQuit = Picture("QuitPopup", control.gameObject, false).gameObject;
				Label("QuitText", control.tempQuit, "Do you want to quit?");
				Btn("BtnYes", control.tempQuit, control.BtnYes);
				Btn("BtnNo", control.tempQuit, control.BtnNo);
			}
			else
			{
				Obj("fps").AddComponent<fps>();
				Label("TapToPlay", canvas, "TAP PLAY TO RACE").gameObject.AddComponent<TextAnim>();
			}
		}

		// ---- Shop ----

		static void Shop()
		{
			// Tagged MainCamera so Camera.main finds it, and orthographic so Show can give screen
			// points for the shop's colliders.
			GameObject camera = Obj("ShopCamera", null, true, new Vector3(0f, 0f, -10f));
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>().orthographic = true;
			// The background sits at z 10, behind the cars at z 0 and the camera at z -10.
			GameObject background = Obj("Background", null, true, new Vector3(0f, 0f, 10f));
			Mesh<MeshRenderer>(background, "ShopBackground");
			// The light has only a transform; ShopEvent gets it along with the camera and
			// background.
			GameObject light = Obj("Light", null, true, new Vector3(0f, 3.05f, -0.5f));

			// Nine cars, one per entry of Constant's car tables.
			GameObject[] cars = new GameObject[9];
			for (int i = 0; i < cars.Length; i++)
			{
				GameObject car = cars[i] = Obj("Car" + i);
				Mesh<MeshRenderer>(car, "Car" + i);
				// Two stars sit 1.5 above the car's Body child, at x -1 and 1.
				GameObject stars = Obj("Stars", Obj("Body", car), true, new Vector3(0f, 1.5f, 0f));
				Mesh<SpriteRenderer>(Obj("Star0", stars, true, new Vector3(-1f, 0f, 0f)), "Star");
				Mesh<SpriteRenderer>(Obj("Star1", stars, true, new Vector3(1f, 0f, 0f)), "Star");
				CarInfo info = car.AddComponent<CarInfo>();
				car.AddComponent<StarLogic>();
				// Title, name, health and price are stacked from y 3.2 down to -3 around the car.
				info.tempTitle = Obj("Title", car, true, new Vector3(0f, 3.2f, 0f)).AddComponent<TextMesh>();
				info.tempName = Obj("Name", car, true, new Vector3(0f, 2.5f, 0f)).AddComponent<TextMesh>();
				info.tempHealth = Obj("Health", car, true, new Vector3(0f, -1.2f, 0f)).AddComponent<TextMesh>();
				info.tempPrice = Obj("Price", car, true, new Vector3(0f, -3f, 0f));
				// The rate text is a child of the price object, so CarInfo.PriceOption hides both
				// at once.
				info.tempRate = Obj("Rate", info.tempPrice).AddComponent<TextMesh>();
				// The three buttons share one position, so CarInfo shows one at a time with
				// BuyOption, SelectOption and PlayOption.
				info.tempBuyBtn = ShopButton("BuyBtn", car, "BtnBuy");
				info.tempSelectBtn = ShopButton("SelectBtn", car, "BtnSelect");
				info.tempPlayBtn = ShopButton("PlayBtn", car, "BtnPlay");
			}

			GameObject canvas = Obj("Canvas");
			ShopEvent events = Obj("ShopEvent", canvas).AddComponent<ShopEvent>();
			events.tempTotalCoin = Label("TotalCoin", canvas).gameObject;
			events.tempCamera = camera;
			events.tempBg = background;
			events.tempLight = light;
			Btn("BtnBack", canvas, events.BtnBack);
			// The arrows are kept so ShopSlider holds them as its left and right pair.
			GameObject left = Btn("BtnLeft", canvas, events.BtnLeft).gameObject;
			GameObject right = Btn("BtnRight", canvas, events.BtnRight).gameObject;

			ShopSlider slider = Obj("ShopSlider").AddComponent<ShopSlider>();
			slider.tempCar = cars;
			slider.tempArrow = new[] { left, right };
			slider.tempCoin = new GameObject[9];
			// Nine hidden flying coins, each with a CoinFloat.
			for (int i = 0; i < 9; i++)
			{
				slider.tempCoin[i] = Picture("FlyingCoin" + i, canvas, false).gameObject;
				slider.tempCoin[i].AddComponent<CoinFloat>();
			}
			// Pairs of normal and pressed sprites for buy, select and play, in that order.
			slider.tempBtn = new[] { Art("BtnBuy"), Art("BtnBuyPressed"), Art("BtnSelect"), Art("BtnSelectPressed"), Art("BtnPlay"), Art("BtnPlayPressed") };
			// The sprite CarInfo.BuyNoCoin can put on a buy button.
			slider.spriteNoCoin = Art("BtnBuyNoCoin");
			// CoinPos at y -3 matches the height of each car's price.
			slider.coinPos = Obj("CoinPos", null, true, new Vector3(0f, -3f, 0f)).transform;
			slider.tempPopup = Picture("NoCoinPopup", canvas, false).transform;
			Label("NoCoinText", slider.tempPopup.gameObject, "Not enough coins");
			Obj("SwipeDetector").AddComponent<SwipeDetector>();
		}

		static GameObject ShopButton(string name, GameObject car, string sprite)
		{
			// Placed at z -1, in front of the car, at 2.5 by 0.8; the BoxCollider makes Show print
			// where to touch it.
			GameObject button = Obj(name, car, true, new Vector3(0f, -2f, -1f), new Vector3(2.5f, 0.8f, 0.2f));
			Mesh<SpriteRenderer>(button, sprite);
			button.AddComponent<BoxCollider>();
			return button;
		}

		// ---- MainGame ----

		static void MainGame()
		{
			// The road is 10 wide and 200 long, centred at z 50 so it spans z -50 to 150;
			// GroundScroll's private divider is set to 10 through Set.
			GameObject road = Obj("Road", null, true, new Vector3(0f, 0f, 50f), new Vector3(10f, 0.1f, 200f));
			Mesh<MeshRenderer>(road, "Road");
			Set(road.AddComponent<GroundScroll>(), "m_scrollDivider", 10f);
			// The base is 60 wide and sits 0.2 below the road, so it shows on both sides of it.
			GameObject ground = Obj("Base", null, true, new Vector3(0f, -0.2f, 50f), new Vector3(60f, 0.1f, 200f));
			Mesh<MeshRenderer>(ground, "Base");
			// A 40 by 10 trigger 15 behind the player car at z 0.
			GameObject exit = Obj("Exit", null, true, new Vector3(0f, 1f, -15f), new Vector3(40f, 10f, 1f));
			exit.AddComponent<BoxCollider>().isTrigger = true;

			GameObject player = PlayerCar();

			GameObject canvas = Obj("Canvas");
			Toast(canvas);
			// ui is still null here; the lambda reads it only when clicked, after it is assigned
			// below.
			InGameUI ui = null;
			Button pause = Btn("BtnPause", canvas, () => ui.BtnPause());
			GameObject[] controls = new GameObject[4];
			string[] names = { "BtnLeft", "BtnRight", "BtnNitro", "BtnFire" };
			// The four controls are plain pictures with UIController; only BtnFire, index 3, is
			// marked as the shoot control.
			for (int i = 0; i < 4; i++)
			{
				controls[i] = Picture(names[i], canvas).gameObject;
				controls[i].AddComponent<UIController>().isShoot = i == 3;
			}

			GameObject spawner = Obj("ItemSpawner", null, true, new Vector3(0f, 0f, 100f));
			spawner.AddComponent<ItemSpawner>();
			// Enemy bullets hit for 5, the player's for 20.
			GameObject enemyBullet = Bullet("AiBullet", 5f);
			// Six pooled enemies under the spawner: indices 0 to 3 use Obstacle_0 and 4 and 5 use
			// Obstacle_1; all start hidden.
			for (int i = 0; i < 6; i++) EnemyCar(i < 4 ? "Obstacle_0" : "Obstacle_1", spawner, enemyBullet);

			PowerSpawner powers = Obj("PowerSpawner", null, true, new Vector3(0f, 0.5f, 100f)).AddComponent<PowerSpawner>();
			// Pickup order is health, shield, nitro, invisible.
			powers.prefabPower = new[] { Pickup("Item_Health"), Pickup("Item_Shield"), Pickup("Item_Nitro"), Pickup("Item_Invisible") };
			GameObject[] scenery = { Scenery("Tree"), Scenery("Rock"), Scenery("Building") };
			SideItemSpawner leftSide = Obj("SideSpawnerLeft", null, true, new Vector3(-8f, 0f, 100f)).AddComponent<SideItemSpawner>();
			leftSide.tempBlock = scenery;
			// Both side spawners share one scenery array, at x -8 and 8; only the left one has its
			// private isLeft set.
			Set(leftSide, "isLeft", true);
			Obj("SideSpawnerRight", null, true, new Vector3(8f, 0f, 100f)).AddComponent<SideItemSpawner>().tempBlock = scenery;

			PlaneManager planes = Obj("PlaneManager").AddComponent<PlaneManager>();
			// Planes start hidden 40 to either side at height 15; the left one is flagged left to
			// right.
			planes.tempPlane = new[] { Plane("Plane0", -40f, true), Plane("Plane1", 40f, false) };
			Explosion explosion = Obj("Explosion").AddComponent<Explosion>();
			// The blast gets its Animator after it is made into a prefab.
			explosion.explosionPrefab = EngineHost.MakePrefab(Obj("Blast"));
			Anim(explosion.explosionPrefab);

			ThemeLogic theme = Obj("ThemeLogic").AddComponent<ThemeLogic>();
			theme.tempTheme = new GameObject[6];
			// Integer division pairs the themes: i 0 gives "Theme0Left", 1 "Theme0Right", 5
			// "Theme2Right"; all start hidden.
			for (int i = 0; i < 6; i++) theme.tempTheme[i] = Obj("Theme" + i / 2 + (i % 2 == 0 ? "Left" : "Right"), null, false);
			theme.tempBase = ground;
			theme.tempRoad = road;
			// Base and road materials share the grass, sand, snow order; the sky has two.
			theme.tempBaseMaterial = new[] { new Material("BaseGrass"), new Material("BaseSand"), new Material("BaseSnow") };
			theme.tempRoadMaterial = new[] { new Material("RoadGrass"), new Material("RoadSand"), new Material("RoadSnow") };
			theme.tempSkyMaterial = new[] { new Material("SkyDusk"), new Material("SkyDay") };

			ui = Obj("InGameUI", canvas).AddComponent<InGameUI>();
			// Indices follow the names: 2 is BtnNitro, 3 BtnFire, while 0 and 1 steer.
			ui.btnNitro = controls[2].GetComponent<Image>();
			ui.btnShoot = controls[3].GetComponent<Image>();
			ui.spritePress = Art("BtnPressed");
			ui.spriteRelease = Art("BtnReleased");
			ui.tempLeftBtn = controls[0].transform;
			ui.tempRightBtn = controls[1].transform;
			ui.tempNitroBtn = controls[2].transform;
			ui.tempGunBtn = controls[3].transform;
			ui.tempNitroMeter = Picture("NitroMeter", canvas).transform;
			ui.tempGunMeter = Picture("GunMeter", canvas).transform;
			ui.tempUserHealth = Picture("HealthMeter", canvas).transform;
			ui.textScore = Label("Score", canvas);
			ui.textDistance = Label("Distance", canvas);
			// The knockdown count starts as "0000".
			ui.textKnowDown = Label("KnockDowns", canvas, "0000");

			string[] icons = { "ArrowLeftIcon", "ArrowRightIcon", "TiltLeftIcon", "TiltRightIcon", "HelpLeftIcon", "HelpRightIcon", "PcHelpLeftIcon", "PcHelpRightIcon" };
			ui.tempLRIcon = new GameObject[8];
			// Eight hidden animated icons in left and right pairs: arrows, tilt, help, PC help.
			for (int i = 0; i < 8; i++)
			{
				ui.tempLRIcon[i] = Picture(icons[i], canvas, false).gameObject;
				Anim(ui.tempLRIcon[i]);
			}
			ui.tempCoin = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				ui.tempCoin[i] = Picture("FlyingCoin" + i, canvas, false).gameObject;
				ui.tempCoin[i].AddComponent<CoinFloat>();
			}
			// A one-element prefab array; its renderer is added after the prefab is made.
			ui.preFab = new[] { EngineHost.MakePrefab(Obj("HealthEffect")) };
			Mesh<MeshRenderer>(ui.preFab[0], "HealthGlow");

			ui.tempKnockDownFive = Picture("KnockDownFive", canvas, false).transform;
			ui.tempKnockDownTen = Picture("KnockDownTen", canvas, false).transform;
			ui.tempRedBlink = Picture("RedBlink", canvas, false).transform;
			// Red, so Show prints its colour; CarBlink turns this overlay on and off through
			// InGameUI.
			ui.tempRedBlink.GetComponent<Image>().color = Color.red;

			GameObject pauseScreen = Picture("PauseScreen", canvas, false).gameObject;
			ui.tempPauseScreen = pauseScreen.transform;
			Btn("BtnResume", pauseScreen, ui.BtnResume);
			Btn("BtnReStart", pauseScreen, ui.BtnReStart);

			GameObject result = Picture("ResultScreen", canvas, false).gameObject;
			ui.tempResultScreen = result.transform;
			// Result labels in order: distance, best, coins, knockdowns.
			ui.resultText = new[] { Label("ResultDistance", result), Label("ResultBest", result), Label("ResultCoins", result), Label("ResultKnockDowns", result) };
			Btn("BtnReplay", result, ui.BtnReplay);
			Btn("BtnHome", result, ui.BtnHome);
			Btn("BtnRateUs", result, ui.BtnRate);
			ui.tempUnLockCar = Btn("BtnUnLockCar", result, ui.BtnUnLockCar).transform;

			GameObject rate = Picture("RateScreen", canvas, false).gameObject;
			ui.tempRateScreen = rate.transform;
			Anim(Picture("RatePanel", rate).gameObject);
			Btn("BtnRateNow", rate, ui.BtnRateNow);
			Btn("BtnRateLater", rate, ui.BtnRateLater);
		}

		/// <summary>Child 0's child 0 is the gun, child 2 the shield; two cameras ride on the car.</summary>
		static GameObject PlayerCar()
		{
			// Tagged Player; it sits at y 0.5 and measures 1.2 by 1 by 2.
			GameObject car = Obj("Player_Car", null, true, new Vector3(0f, 0.5f, 0f), new Vector3(1.2f, 1f, 2f));
			car.tag = "Player";
			Mesh<MeshRenderer>(car, "PlayerCar");
			car.AddComponent<BoxCollider>();

			// GunMount is the car's first child, which puts the gun at child 0's child 0.
			GameObject gunObject = Obj("Gun", Obj("GunMount", car));
			Gun gun = gunObject.AddComponent<Gun>();
			gun.isPlayer = true;
			gun.car = car.transform;
			// The fire point is 0.6 ahead of the gun; enemy guns put theirs 0.6 behind.
			gun.firePoint = Obj("FirePoint", gunObject, true, new Vector3(0f, 0f, 0.6f)).transform;
			gun.bulletPlayer = Bullet("PlayerBullet", 20f);

			// Camera0 is made before the shield, so the shield lands at child 2 after GunMount and
			// Camera0; Camera1 is made after it.
			GameObject[] cameras = { Obj("Camera0", car, true, new Vector3(0f, 3f, -3f)), null, null };
			GameObject shield = Obj("Shield", car, false, Vector3.zero, new Vector3(1.3f, 1.3f, 1.3f));
			Mesh<MeshRenderer>(shield, "ShieldGlow");
			// Two materials: the shield glow and the invisible glow.
			shield.AddComponent<ShieldEffect>().tempMaterial = new[] { new Material("ShieldGlow"), new Material("InvisibleGlow") };
			cameras[1] = Obj("Camera1", car, true, new Vector3(0f, 2.5f, -2.5f));
			foreach (GameObject camera in new[] { cameras[0], cameras[1] })
			{
				camera.tag = "MainCamera";
				camera.AddComponent<Camera>();
				// Each camera gets a Skybox and an Animator; ShowObject prints the skybox
				// material's name.
				camera.AddComponent<Skybox>();
				Anim(camera);
			}

			// The player carries an Enemy component marked as player, which Bullet checks to tell
			// it from enemy cars.
			Enemy health = car.AddComponent<Enemy>();
			health.isPlayer = true;
			car.AddComponent<CarBlink>();
			PlayerController controller = car.AddComponent<PlayerController>();
			controller.tempShield = shield;
			controller.tempCam = new[] { cameras[0], cameras[1] };
			return car;
		}

		static GameObject Bullet(string name, float hit)
		{
			GameObject bullet = Obj(name, null, true, Vector3.zero, new Vector3(0.3f, 0.3f, 1f));
			Mesh<MeshRenderer>(bullet, name);
			bullet.AddComponent<Rigidbody>();
			BoxCollider box = bullet.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// The trigger collider starts disabled.
			box.enabled = false;
			bullet.AddComponent<Bullet>().hitCount = hit;
			return EngineHost.MakePrefab(bullet);
		}

		/// <summary>A pooled enemy car: health bar (child 1 its fill) and a gun of its own.</summary>
		static void EnemyCar(string name, GameObject spawner, GameObject bullet)
		{
			// Enemy cars start hidden at the spawner's origin, as its children.
			GameObject car = Obj(name, spawner, false, Vector3.zero, new Vector3(1.5f, 1f, 2.5f));
			Mesh<MeshRenderer>(car, name);
			car.AddComponent<BoxCollider>();
			GameObject bar = Obj("HealthBar", car, true, new Vector3(0f, 1.2f, 0f));
			bar.AddComponent<HealthBar>();
			Mesh<SpriteRenderer>(Obj("HealthBack", bar), "HealthBack");
			Mesh<SpriteRenderer>(Obj("HealthFill", bar), "HealthFill");

			GameObject gunObject = Obj("EnemyGun", car);
			Gun gun = gunObject.AddComponent<Gun>();
			gun.car = car.transform;
			// The fire point is 0.6 behind the gun, facing back toward the player, who is nearer z
			// 0 than the spawner at z 100.
			gun.firePoint = Obj("FirePoint", gunObject, true, new Vector3(0f, 0f, -0.6f)).transform;
			// The muzzle object starts hidden.
			gun.particle = Obj("Muzzle", gunObject, false);
			gun.bulletEnemy = bullet;

			car.AddComponent<ItemObstacle>();
			car.AddComponent<Enemy>().healthBar = bar.transform;
		}

		/// <summary>A pickup: its box drops after a second, its trigger stays to be collected.</summary>
		static GameObject Pickup(string name)
		{
			// Each pickup is a unit cube with a Rigidbody, a box collider and a separate trigger
			// collider.
			GameObject item = Obj(name, null, true, Vector3.zero, new Vector3(1f, 1f, 1f));
			Mesh<MeshRenderer>(item, name);
			item.AddComponent<Rigidbody>();
			item.AddComponent<BoxCollider>();
			item.AddComponent<Collider>().isTrigger = true;
			item.AddComponent<ItemSpecial>();
			return EngineHost.MakePrefab(item);
		}

		static GameObject Scenery(string name)
		{
			// Scenery gets no collider or Rigidbody, only its renderer and ItemSpecial.
			GameObject block = Obj(name, null, true, Vector3.zero, new Vector3(2f, 3f, 2f));
			Mesh<MeshRenderer>(block, name);
			block.AddComponent<ItemSpecial>();
			return EngineHost.MakePrefab(block);
		}

		static GameObject Plane(string name, float x, bool leftToRight)
		{
			// A plane starts hidden, 15 up and 60 along the road, with a Stunt child carrying its
			// Animator.
			GameObject plane = Obj(name, null, false, new Vector3(x, 15f, 60f));
			Mesh<MeshRenderer>(plane, "Plane");
			plane.AddComponent<PlaneLogic>().isDirectionLR = leftToRight;
			Anim(Obj("Stunt", plane));
			return plane;
		}
	}
}
