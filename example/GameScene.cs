// The host's part: builds the scene "Wolf Sim Env_02" in code (there are no scene files): the
// objects, tags, inspector fields, prefabs and animation clip events that the scripts look up.
// Art and sounds are blank placeholders named after what they stand for.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	/// <summary>
	/// The scene name that Register hands to the host and that Commands.Start loads; Program also
	/// prints it on start.
	/// </summary>
	public const string Name = "Wolf Sim Env_02";
	/// <summary>
	/// Build indexes this array with UserPrefs.playerID, so the order matters: for example,
	/// playerID 1 gives "Bear", which names the player "PlayerBear" and adds the jaw component. The
	/// player selection menu also builds one stats label per entry, in this same order.
	/// </summary>
	public static readonly string[] Players = { "Wolf", "Bear", "Sabertooth", "Elephant" };
	/// <summary>The prefabs by name, for a button's object argument.</summary>
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Only registers Build as the scene's builder with the host. Nothing is created until that
	/// scene is loaded.
	/// </summary>
	public static void Register () { Host.RegisterScene (Name, Build); }

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent when there
	/// is one and world coordinates when there is none.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject (name);
		if (tag != null)
			g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// Makes a blank asset of type T that carries only a name, so scripts and the screen dump can
	/// tell the placeholders apart.
	/// </summary>
	static T Art<T> (string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

	/// <summary>
	/// Builds a child object with a Text component. Commands.Screen prints its text whenever the
	/// object is visible and the text is not empty.
	/// </summary>
	static Text Label (string name, GameObject parent, string text = "", string tag = null)
	{
		Text t = Obj (name, parent, tag).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Commands.Visible treats a CanvasGroup alpha of 0 or below on the object or any ancestor as
	/// hidden. Passing alpha 0 therefore makes a panel that is active but starts out unseen.
	/// </summary>
	static GameObject Panel (string name, GameObject parent, string tag = null, float alpha = 1)
	{
		GameObject g = Obj (name, parent, tag);
		g.AddComponent<CanvasGroup> ().alpha = alpha;
		return g;
	}

	/// <summary>
	/// Commands.Screen reports an Image as a fill percentage only when the object's name ends with
	/// "Bar", so every bar built here must keep that suffix.
	/// </summary>
	static Image Bar (string name, GameObject parent, string tag = null) { return Obj (name, parent, tag).AddComponent<Image> (); }

	/// <summary>
	/// Stores Host.Prefab's result under the object's name and returns the object that was passed
	/// in, so callers keep configuring the object they built. A second prefab with the same name
	/// would replace the first entry.
	/// </summary>
	static GameObject Prefab (string path, GameObject g)
	{
		prefabs [g.name] = Host.Prefab (path, g);
		return g;
	}

	/// <summary>
	/// A SphereCollider takes size as its radius. Any other collider type is cast to BoxCollider
	/// with a square footprint: size 30 gives 30 by 1 by 30.
	/// </summary>
	static void Collider<T> (GameObject g, bool trigger, float size) where T : UnityEngine.Collider
	{
		T c = g.AddComponent<T> ();
		c.isTrigger = trigger;
		if (c is SphereCollider)
			(c as SphereCollider).radius = size;
		else
			(c as BoxCollider).size = new Vector3 (size, 1, size);
	}

	/// <summary>
	/// Places an NPC at ground height y 0 with the given health and attack damage, an Animator and
	/// a solid sphere collider of radius 1. Passing active false leaves the animal switched off
	/// until something activates it.
	/// </summary>
	static GameObject Prey<T> (string name, string tag, float health, float damage, float x, float z, bool active = true) where T : NPCAnimalController
	{
		GameObject g = Obj (name, null, tag, x, 0, z);
		g.AddComponent<Animator> ();
		T prey = g.AddComponent<T> ();
		prey.health = health;
		prey.attackDamage = damage;
		Collider<SphereCollider> (g, false, 1);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Creates the whole level in one pass. Prefabs come first, then the services, the manager, the
	/// world, the player and the HUD, and finally the manager's fields are wired to the HUD and
	/// world objects created before them.
	/// </summary>
	static void Build ()
	{
		// The level is built for the animal saved in the selection screen.
		UserPrefs.Load ();
		// Emptying the dictionary first means each build holds only what BuildPrefabs registers
		// during this build.
		prefabs.Clear ();
		// UserPrefs.playerID must be between 0 and 3 to index Players.
		string animal = Players [UserPrefs.playerID];
		// This has to run before anything below, because the sub-menus, the fish buttons, the
		// power-up items and the spawn list all look up prefabs by name.
		BuildPrefabs ();

		// Singletons and services.
		Obj ("GameManager").AddComponent<GameManager> ();
		GameObject soundObject = Obj ("SoundManager");
		AudioSource music = soundObject.AddComponent<AudioSource> ();
		music.clip = Art<AudioClip> ("music");
		music.volume = 0.5f;
		SoundManager sound = soundObject.AddComponent<SoundManager> ();
		// Creates one placeholder clip per GameManager.SoundState name, in the enum's declared
		// order, each clip named after its state.
		sound.sounds = Enum.GetNames (typeof (GameManager.SoundState)).Select (n => Art<AudioClip> (n)).ToArray ();
		// Creates 26 prey clips, named preySound0 through preySound25.
		sound.preySounds = Enumerable.Range (0, 26).Select (i => Art<AudioClip> ("preySound" + i)).ToArray ();
		Obj ("GAManager").AddComponent<GAManager> ();
		SubMenuManager subMenus = Obj ("SubMenuManager").AddComponent<SubMenuManager> ();
		// The array has one slot per GameState value, but only the five states set below get a
		// menu; every other slot stays null.
		subMenus.menus = new GameObject[Enum.GetNames (typeof (GameManager.GameState)).Length];
		subMenus.menus [(int)GameManager.GameState.MAINMENU] = prefabs ["MainMenu"];
		subMenus.menus [(int)GameManager.GameState.STORE] = prefabs ["StoreMenu"];
		subMenus.menus [(int)GameManager.GameState.RATEUS] = prefabs ["RateUs"];
		subMenus.menus [(int)GameManager.GameState.PLAYERSELECTIONMENU] = prefabs ["PlayerSelection"];
		subMenus.menus [(int)GameManager.GameState.LOADING] = prefabs ["Loading"];
		Obj ("MenuManager").AddComponent<MenuManager> ();
		Obj ("AdsManager").AddComponent<AdsManager> ();
		Obj ("StoreManager").AddComponent<StoreManager> ();
		Obj ("GCManager").AddComponent<GCManager> ();

		// The manager starts before the HUD, which reads the progress it loads.
		GameObject manager = Obj ("Manager", null, "Manager");
		// The EventHandler's bars, level label and run status are assigned near the end of Build,
		// once the HUD objects exist.
		manager.AddComponent<EventHandler> ();
		manager.AddComponent<ExperienceManager> ();
		manager.AddComponent<QuestManager> ();
		manager.AddComponent<AnimalUnlockManger> ();
		manager.AddComponent<DigHandler> ();
		manager.AddComponent<DrinkHandler> ();
		manager.AddComponent<SleepManager> ();
		manager.AddComponent<MateManager> ();
		manager.AddComponent<SpawnManager> ();
		manager.AddComponent<StealthManager> ();

		// The world: ground, water, places and prey.
		GameObject ground = Obj ("SnowTerrain", null, "SnowTerrain", 1000, -0.5f, -300);
		// A 2400 by 2000 box centred at x 1000, z -300, sitting just below y 0.
		ground.AddComponent<BoxCollider> ().size = new Vector3 (2400, 1, 2000);
		GameObject grass = Obj ("GrassTerrain", null, "GrassTerrain", 60, -0.45f, -60);
		Collider<BoxCollider> (grass, false, 30);
		// The water plane has two box colliders: a solid 20 by 1 by 20 one, and a trigger raised
		// 0.5 and 2 high, so anything just above the surface enters the trigger.
		GameObject water = Obj ("WaterPlane", null, "WaterPlaneMesh", 0, -0.48f, -60);
		Collider<BoxCollider> (water, false, 20);
		BoxCollider waterTrigger = water.AddComponent<BoxCollider> ();
		waterTrigger.isTrigger = true;
		waterTrigger.center = new Vector3 (0, 0.5f, 0);
		waterTrigger.size = new Vector3 (20, 2, 20);
		// A child tagged "Water" with its own 20 by 1 by 20 trigger.
		Collider<BoxCollider> (Obj ("ShallowWater", water, "Water"), true, 20);
		Obj ("Fish", null, null, 0, -0.3f, -60).AddComponent<FishAI> ();

		// The prey stand in two rows, at z 15 and z 45, spaced 30 apart along x.
		Prey<Type2NPCAnimalController> ("Deer", "Type2Animal", 50, 0, 0, 15);
		Prey<Type2NPCAnimalController> ("Wolf", "Type2Animal", 100, 10, 30, 15);
		Prey<Type3NPCAnimalController> ("Hare", "Type3Animal", 25, 0, -30, 15);
		Prey<Type1NPCAnimalController> ("Cyclop", "Type1Animal", 150, 20, 60, 15);
		Prey<Type1NPCAnimalController> ("Buffalo", "Type1Animal", 100, 10, -60, 15);
		Prey<Type1NPCAnimalController> ("Bear", "Type1Animal", 150, 20, 90, 15);
		Prey<Type3NPCAnimalController> ("IceAgeMan", "Type3Animal", 75, 10, -90, 15);
		Prey<Type1NPCAnimalController> ("Elephant", "Type1Animal", 200, 20, 0, 45);
		Prey<Type2NPCAnimalController> ("Fox", "Type2Animal", 50, 5, 30, 45);
		Prey<Type2NPCAnimalController> ("Civilian02_StickAttack", "Type2Animal", 75, 10, -30, 45);
		Prey<Type1NPCAnimalController> ("Sabertooth", "Type1Animal", 150, 20, 60, 45);
		// Stag, lion and rhino start inactive. AnimalUnlockManger receives them below and switches
		// on any that are unlocked, and it also asks the radar to search again.
		GameObject stag = Prey<Type2NPCAnimalController> ("Stag", "Type2Animal", 100, 10, -60, 45, false);
		GameObject lion = Prey<Type1NPCAnimalController> ("Lion", "Type1Animal", 150, 20, 90, 45, false);
		GameObject rhino = Prey<Type1NPCAnimalController> ("Rhino", "Type1Animal", 200, 20, -90, 45, false);

		GameObject carrion = Obj ("Carrion", null, "DeadAnimal", 40, 0, -20);
		carrion.AddComponent<CarrionController> ();
		Collider<SphereCollider> (carrion, false, 1);
		GameObject cage = Obj ("WolfCage", null, "Cage", 20, 0, 0);
		cage.AddComponent<Animator> ();
		cage.AddComponent<CageController> ();
		Collider<SphereCollider> (cage, false, 1);
		GameObject burrow = Obj ("Burrow", null, null, -20, 0, 0);
		Collider<SphereCollider> (burrow, true, 2);
		GameObject pool = Obj ("Pool", null, null, -20, 0, -20);
		Collider<SphereCollider> (pool, true, 3);
		GameObject sleepingPlace = Obj ("SleepingPlace", null, "SleepingPlace", 20, 0, -20);
		sleepingPlace.AddComponent<SleepController> ();
		Collider<SphereCollider> (sleepingPlace, true, 3);
		GameObject jumpTrigger = Obj ("JumpTrigger", null, null, -40, 0, -20);
		jumpTrigger.AddComponent<PlayerSpecificController> ();
		Collider<SphereCollider> (jumpTrigger, true, 3);
		// The attack item copies the prefab's rotation, -90 degrees about z, which is set in
		// BuildPrefabs. The stealth item uses no rotation.
		UnityEngine.Object.Instantiate (prefabs ["AttackBuffItem"], new Vector3 (40, 0.5f, 0), prefabs ["AttackBuffItem"].transform.rotation);
		UnityEngine.Object.Instantiate (prefabs ["StealthModeItem"], new Vector3 (-40, 0.5f, 0), Quaternion.identity);
		Obj ("Rain", null, null, 0, 20, 3).AddComponent<RainPositionController> ();
		Obj ("Thunder", null, null, 0, 50, 0).AddComponent<ThunderRotation> ();
		Obj ("LightningPos", null, "LightningPos", 10, 50, 10).transform.rotation = Quaternion.Euler (0, 45, 0);

		// The player, its camera body and its companions.
		GameObject player = Obj ("Player" + animal, null, "Player");
		player.AddComponent<CharacterController> ();
		Animator anim = player.AddComponent<Animator> ();
		// Attaches the player's methods to these animation clips, so attacking, eating, digging,
		// sleeping, the jump reset, the hit sound and the running snow effects are driven by clip
		// events.
		anim.AddClipEvent ("IsAttack1", "deliverAttack", 0.3f);
		anim.AddClipEvent ("IsAttack2", "deliverAttack", 0.3f);
		anim.AddClipEvent ("IsEat", "isEatFalse", 1.5f);
		anim.AddClipEvent ("IsDig", "isDigFalse", 4f);
		anim.AddClipEvent ("IsSleep", "SleepEffect", 2f);
		anim.AddClipEvent ("IsYes", "setJumpFalse", 0.3f);
		anim.AddClipEvent ("IsHit2", "PlayHitSound", 0.1f);
		anim.AddClipEvent ("IsLocomotion", "showFrontSnowOnRun", 0.2f, 0.6f);
		anim.AddClipEvent ("IsLocomotion", "showBackSnowOnRun", 0.4f, 0.6f);
		Obj ("SnowEffect1", player).AddComponent<ParticleSystem> ();
		Obj ("SnowEffect2", player).AddComponent<ParticleSystem> ();
		Obj ("SupportPosition1", player, "SupportPosition", -2, 0, -2);
		Obj ("SupportPosition2", player, "SupportPosition", 2, 0, -2);
		// The camera hangs under this empty object, 3 units above and 6 behind the player, so it
		// follows the player.
		GameObject body = Obj ("EmptyBody", player, null, 0, 3, -6);
		GameObject camera = Obj ("Main Camera", body, "MainCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<OcclusionController> ();
		camera.AddComponent<ScreenShot> ();
		// Only the Bear gets the jaw component, together with a "Jaw" child one unit up and one
		// unit forward.
		if (animal == "Bear")
			player.AddComponent<jaw> ().Jaw = Obj ("Jaw", player, null, 0, 1, 1);
		player.AddComponent<PlayerController> ();
		// Companion i is created only when UserPrefs.supportAnimal1 or supportAnimal2 is set.
		// Companion 1 stands at x -2 and companion 2 at x 2, both at z -4 in world space, and each
		// is tagged SupportPlayer plus its number.
		for (int i = 1; i <= 2; i++) {
			if (!(i == 1 ? UserPrefs.supportAnimal1 : UserPrefs.supportAnimal2))
				continue;
			GameObject companion = Obj ("SupportPlayer" + animal + i, null, "SupportPlayer" + i, i == 1 ? -2 : 2, 0, -4);
			Animator companionAnim = companion.AddComponent<Animator> ();
			companionAnim.AddClipEvent ("IsAttack1", "deliverAttack", 0.5f);
			companionAnim.AddClipEvent ("IsAttack2", "deliverAttack", 0.5f);
			companion.AddComponent<Rigidbody> ();
			Collider<SphereCollider> (companion, false, 0.5f);
			companion.AddComponent<SupportController> ();
		}

		// The HUD.
		GameObject hud = Obj ("HUD");
		Obj ("Joystick", hud, "Joystick").AddComponent<EasyMobileJoystick> ();
		GameObject runButton = Panel ("btn_Run", hud);
		GameObject attackButton = Panel ("btn_Attack", hud);
		GameObject pauseButton = Panel ("btn_Pause", hud);
		GameObject stinkButton = Panel ("btn_Stinkbomb", hud);
		// The running label starts switched off; EventHandler.setPlayerRunStatus switches it on
		// and off.
		GameObject runStatus = Label ("RunStatus", hud, "Running").gameObject;
		runStatus.SetActive (false);
		Text stealthCount = Label ("lbl_StealthCount", hud);
		GameObject digPanel = Panel ("DigButtonPanel", hud, "DigButtonPanel");
		Panel ("btn_Dig", digPanel);
		Bar ("DigProgressBar", digPanel, "DigProgressBar");
		GameObject drinkPanel = Panel ("DrinkButtonPanel", hud, "DrinkButtonPanel");
		Panel ("btn_Drink", drinkPanel);
		Bar ("DrinkProgressBar", drinkPanel, "DrinkProgressBar");
		GameObject sleepPanel = Panel ("SleepButtonPanel", hud, "SleepButtonPanel");
		Panel ("btn_Sleep", sleepPanel);
		GameObject specificPanel = Panel ("PlayerSpecificButtonPanel", hud, "PlayerSpecificButtonPanel");
		// The player-specific button and the fish button both take the fish1 prefab and the player
		// object, assigned to their position field.
		PlayerSpecifcTaskManager task = Panel ("btn_PlayerSpecific", specificPanel).AddComponent<PlayerSpecifcTaskManager> ();
		task.fish = prefabs ["fish1"];
		task.position = player;
		EatFishhANDLER fishButton = Panel ("btn_Fish", specificPanel).AddComponent<EatFishhANDLER> ();
		fishButton.fish = prefabs ["fish1"];
		fishButton.position = player;
		GameObject sleepText = Label ("SleepText", hud, "Find a sleeping place to sleep.").gameObject;
		Text mateExperience = Label ("MateExperienceText", hud, "");
		Text mateFind = Label ("MateFindText", hud, "");

		// Built after the player-specific panel and before the referrer, so the quest panel sits
		// among the HUD's children in that order.
		BuildQuestPanels (hud);

		GameObject referrer = Obj ("Referrer", hud, "Referrer");
		// Creates 26 placeholder sprites, one per name in this list and in the same order.
		referrer.AddComponent<ReferenceScript> ().sprites = new[] { "lion", "lioness", "bear", "buffalo", "zebra", "Rhino", "elephant", "fox", "cat", "deer", "snake", "wolf", "goat", "stag", "rabbit", "mouse", "sheep", "diplodocus", "parasaurolophus", "sabertooth", "stegosaurus", "velociraptor", "compsognathus", "Civilian02_StickAttack", "native", "mintour" }.Select (n => Art<Sprite> (n)).ToArray ();

		RadarNew radar = Obj ("Radar", hud, "radar").AddComponent<RadarNew> ();
		radar.radarZoom = 0.5f;
		radar.radarMaxDistance = 150;
		radar.radarBG = Art<Texture> ("radarBG");
		radar.blipFOV = Art<Texture> ("radar_arrow");
		radar.blipSleepingArea = Art<Texture> ("sleep");
		radar.blipMate = Art<Texture> ("mate");
		radar.blipPlayer1 = Art<Texture> ("radarPlayerWolf");
		radar.blipPlayer2 = Art<Texture> ("radarPlayerBear");
		radar.blipPlayer3 = Art<Texture> ("radarPlayerSabertooth");
		radar.blipPlayer4 = Art<Texture> ("radarPlayerMammoth");
		// Every public Texture field of RadarNew still null after the assignments above gets a
		// placeholder named after the field, with "blip" removed and the rest lowercased; for
		// example, a field blipFoo would get "foo". Fields already set are left as they are.
		foreach (var f in typeof (RadarNew).GetFields ().Where (f => f.FieldType == typeof (Texture) && f.GetValue (radar) == null))
			f.SetValue (radar, Art<Texture> (f.Name.Replace ("blip", "").ToLower ()));

		GameObject dayNight = Obj ("DayNightManager", null, "DayNightManager");
		DayNightController dayNightController = dayNight.AddComponent<DayNightController> ();
		// The night effect starts off, which matches DayNightController's default phase of Day.
		dayNightController.nightEffect = Obj ("NightEffect", dayNight);
		dayNightController.nightEffect.SetActive (false);

		PauseResume pauseMenu = Obj ("PauseMenu", hud).AddComponent<PauseResume> ();
		Obj ("btn_Resume", pauseMenu.gameObject).AddComponent<Resume> ();
		GameObject tutorial = Obj ("Tutorial", hud, "Tutorial");
		tutorial.AddComponent<TutorialController> ();
		// The pause menu and the tutorial each get their own PauseResume with the same four HUD
		// buttons. CancelTutorial finds the tutorial by its tag and calls resumeGame on the
		// tutorial's copy.
		foreach (PauseResume p in new[] { pauseMenu, tutorial.AddComponent<PauseResume> () }) {
			p.runbtn = runButton;
			p.attackbtn = attackButton;
			p.pausebtn = pauseButton;
			p.stinkbombbtn = stinkButton;
		}
		tutorial.AddComponent<TutorialScript> ().steps = new[] {
			Label ("TutorialStep1", tutorial, "Drag the joystick forward to walk.").gameObject,
			Label ("TutorialStep2", tutorial, "Find a deer on the radar and attack it.").gameObject
		};
		// Hides the second step so that only the first one shows at the start.
		tutorial.GetComponent<TutorialScript> ().steps [1].SetActive (false);
		Obj ("btn_CloseTutorial", tutorial).AddComponent<CancelTutorial> ();

		// The manager's fields point at the HUD and the world.
		EventHandler events = manager.GetComponent<EventHandler> ();
		events.healthBar = Bar ("HealthBar", hud);
		events.expBar = Bar ("ExpBar", hud);
		events.lbl_level = Label ("lbl_Level", hud);
		events.runStatus = runStatus;
		AnimalUnlockManger unlock = manager.GetComponent<AnimalUnlockManger> ();
		unlock.stag = stag;
		unlock.lion = lion;
		unlock.rhino = rhino;
		manager.GetComponent<SleepManager> ().sleepText = sleepText;
		manager.GetComponent<MateManager> ().mateExperienceText = mateExperience.gameObject;
		manager.GetComponent<MateManager> ().mateFindText = mateFind.gameObject;
		// The spawn list holds the prefabs themselves, the same entries used for the two items
		// placed in the world.
		manager.GetComponent<SpawnManager> ().powerUps = new[] { prefabs ["AttackBuffItem"], prefabs ["StealthModeItem"] };
		manager.GetComponent<StealthManager> ().lbl_stealthCount = stealthCount;
		// Handlers that look up the HUD and the manager when they start.
		burrow.AddComponent<BurrowsHandler> ().digBtn = digPanel.transform.FindChild ("btn_Dig").gameObject;
		pool.AddComponent<PoolHandler> ().digBtn = drinkPanel.transform.FindChild ("btn_Drink").gameObject;
	}

	/// <summary>
	/// Builds the quest panel and its description. Both sit directly under the HUD and get matching
	/// sets of images and labels, with the description's names prefixed "qd".
	/// </summary>
	static void BuildQuestPanels (GameObject hud)
	{
		// The "QuestPanel" tag lets other scripts find the quest panel.
		GameObject questPanel = Panel ("QuestPanel", hud, "QuestPanel");
		GameObject description = Obj ("QuestDescription", hud, "QuestDescription");
		// Its default clip keeps the description hidden until ShowDescriptionPanel.
		description.AddComponent<Animator> ().SetBool ("goHide", true);
		description.AddComponent<InstantiatePendingMenu> ();
		description.AddComponent<DestroyQuestDetailPanel> ();
		QuestUIListener q = questPanel.AddComponent<QuestUIListener> ();
		q.questDetail = description;
		// Builds six slots: i from 0 to 2 go under the quest panel as image_1 to image_3, and i
		// from 3 to 5 go under the description with the "qd" prefix. For example, i equal to 4
		// gives "qdimage_2" and "qdlbl_2".
		Image[] images = new Image[6];
		Text[] labels = new Text[6];
		for (int i = 0; i < 6; i++) {
			GameObject parent = i < 3 ? questPanel : description;
			string prefix = i < 3 ? "" : "qd";
			GameObject slot = Panel (prefix + "image_" + (i % 3 + 1), parent);
			// Each slot gets a CanvasGroup from Panel and an Image added here, with its label as a
			// child.
			images [i] = slot.AddComponent<Image> ();
			labels [i] = Label (prefix + "lbl_" + (i % 3 + 1), slot);
		}
		q.image_1 = images [0]; q.image_2 = images [1]; q.image_3 = images [2];
		q.qdimage_1 = images [3]; q.qdimage_2 = images [4]; q.qdimage_3 = images [5];
		q.lbl_1 = labels [0]; q.lbl_2 = labels [1]; q.lbl_3 = labels [2];
		q.qdlbl_1 = labels [3]; q.qdlbl_2 = labels [4]; q.qdlbl_3 = labels [5];
		q.lbl_reward = Label ("lbl_reward", questPanel);
		q.qdlbl_reward = Label ("qdlbl_reward", description);
		q.lbl_questNumber = Label ("lbl_questNumber", questPanel);
		q.qdlbl_questNumber = Label ("qdlbl_questNumber", description);
		// Both next-quest panels start at alpha 0, so Visible hides them and their labels until
		// the alpha is raised.
		q.panel_nextQuest = Panel ("panel_nextQuest", questPanel, null, 0);
		q.lbl_nextQuest = Label ("lbl_nextQuest", q.panel_nextQuest);
		q.qdpanel_nextQuest = Panel ("qdpanel_nextQuest", description, null, 0);
		q.qdlbl_nextQuest = Label ("qdlbl_nextQuest", q.qdpanel_nextQuest);
		q.panel_specialQuest = Panel ("panel_specialQuest", questPanel).GetComponent<CanvasGroup> ();
		q.lbl_specialQuest = Label ("lbl_specialQuest", q.panel_specialQuest.gameObject);
		q.qdpanel_specialQuest = Panel ("qdpanel_specialQuest", description).GetComponent<CanvasGroup> ();
		q.qdlbl_specialQuest = Label ("qdlbl_specialQuest", q.qdpanel_specialQuest.gameObject);
		GameObject callout = Obj ("QuestCallout", questPanel);
		callout.AddComponent<QuestPanelCalloutController> ();
		// The callout's label is named "Camera" and starts switched off.
		Label ("Camera", callout, "Your quest: tap the quest panel to read it.").gameObject.SetActive (false);
	}

	/// <summary>Effects and menus that the scripts load, or that buttons open.</summary>
	static void BuildPrefabs ()
	{
		// IndexOf returns -1 when there is no slash, so "BloodSplat" keeps its full name, while
		// "Effects/ClawEffect" becomes "ClawEffect".
		foreach (string splat in new[] { "BloodSplat", "Effects/ClawEffect", "Effects/WaterSplashEffect" })
			Prefab (splat, Obj (splat.Substring (splat.IndexOf ('/') + 1))).AddComponent<SplatDestroy> ();
		foreach (string effect in new[] { "Effects/SleepEffect", "Effects/LevelUpEffect", "Effects/Stealth1UpEffect", "Effects/StealthEffect1", "Effects/DigEffect" }) {
			// Substring(8) removes the 8-character "Effects/" prefix; every path in this list
			// starts with it.
			GameObject g = Prefab (effect, Obj (effect.Substring (8)));
			g.AddComponent<Animator> ().AddClipEvent (null, "DestroyEffect", 1f);
			g.AddComponent<DestroyPaticles> ();
		}
		Prefab ("Effects/WaterSurfaceSplash", Obj ("WaterSurfaceSplash"));
		Prefab ("Effects/AttackBuffEffect", Obj ("AttackBuffEffect", null, "AttackBuff")).AddComponent<AttackBuffEffectController> ();
		Prefab ("fish1", Obj ("fish1"));
		GameObject attackItem = Prefab ("AttackBuffItem", Obj ("AttackBuffItem", null, "AttackBuffItem"));
		// Instantiate in Build copies this rotation onto the placed attack item.
		attackItem.transform.rotation = Quaternion.Euler (0, 0, -90);
		Collider<SphereCollider> (attackItem, true, 1);
		attackItem.AddComponent<AttackBuffItemController> ();
		Collider<SphereCollider> (Prefab ("StealthModeItem", Obj ("StealthModeItem", null, "StealthModeItem")), true, 1);

		// The tags on these menus and labels are how scripts find them after the menus are
		// spawned.
		GameObject unlocked = Prefab ("uGUIMenus/LevelAnimalUnlock", Panel ("LevelAnimalUnlock", null, "LevelAnimalUnlock"));
		Label ("lbl_LevelAnimalUnlock", unlocked, "Congratulations! A new animal is unlocked.", "lbl_LevelAnimalUnlock");
		Label ("lbl_LevelComplete", Prefab ("uGUIMenus/LevelComplete", Panel ("LevelComplete", null)), "Level up!");
		Label ("lbl_Congratulations", Prefab ("uGUIMenus/CongratulationsMenu", Panel ("CongratulationsMenu", null)), "Well done!");

		GameObject main = Prefab ("uGUIMenus/MainMenu", Panel ("MainMenu", null));
		// Each of the four main menu buttons gets its own OnClickHandlerScript.
		foreach (string button in new[] { "btn_OpenStore", "btn_OpenUnlock", "btn_OpenRateUs", "btn_OpenPlayerSelection" })
			Panel (button, main).AddComponent<OnClickHandlerScript> ();

		GameObject store = Prefab ("uGUIMenus/StoreMenu", Panel ("StoreMenu", null, "StoreMenu"));
		Label ("lbl_CoinsStoreMenu", store, "", "lbl_CoinsStoreMenu");
		Label ("sprite_PurchaseAddRemove", store, "Remove ads", "sprite_PurchaseAddRemove");
		// All seven store buttons, including "removAds" and "btn_Back", get a StoreMenuListener.
		foreach (string button in new[] { "btn_Package1", "btn_Package2", "btn_Package3", "btn_Package4", "btn_Package5", "removAds", "btn_Back" })
			Panel (button, store).AddComponent<StoreMenuListener> ();

		GameObject unlockMenu = Prefab ("uGUIMenus/UnlockMenu", Panel ("UnlockMenu", null));
		GameObject[] panels = new GameObject[4];
		GameObject[] unlockPanels = new GameObject[4];
		GameObject[] locks = new GameObject[4];
		string[] animals = { "Stag", "Lion", "Rhino", "Elephant" };
		// For each animal in turn (Stag, Lion, Rhino, Elephant), builds a panel at alpha 0 with an
		// Animator, a tagged price label, an unlock panel and a lock object. All three arrays
		// share that same index order.
		for (int i = 0; i < 4; i++) {
			panels [i] = Panel ("panel_" + animals [i], unlockMenu, null, 0);
			panels [i].AddComponent<Animator> ();
			Label ("lbl_" + animals [i] + "UnlockPrice", panels [i], "", "lbl_" + animals [i] + "UnlockPrice");
			unlockPanels [i] = Panel ("panelUnlock" + animals [i], panels [i]);
			locks [i] = Panel ("lock" + animals [i], panels [i]);
		}
		// The Back button starts at alpha 0, so it is hidden, while Next starts visible.
		GameObject back = Panel ("btn_Back", unlockMenu, null, 0);
		GameObject next = Panel ("btn_Next", unlockMenu);
		// Back, Next and Unlock each get an OptionsUnlockMenu that points to the same panel,
		// unlock and lock objects.
		foreach (GameObject button in new[] { back, next, Panel ("btn_Unlock", unlockMenu) }) {
			OptionsUnlockMenu o = button.AddComponent<OptionsUnlockMenu> ();
			o.animalPanels = panels;
			o.btn_Back = back;
			o.btn_Next = next;
			o.panelUnlockStag = unlockPanels [0]; o.panelUnlockLion = unlockPanels [1]; o.panelUnlockRhino = unlockPanels [2]; o.panelUnlockElephant = unlockPanels [3];
			o.lockStag = locks [0]; o.lockLion = locks [1]; o.lockRhino = locks [2]; o.lockElephant = locks [3];
		}

		GameObject rate = Prefab ("uGUIMenus/RateUs", Panel ("RateUs", null, "RateUs"));
		// Builds five filled stars that start switched off, five empty stars that stay on, and a
		// Star button from 1 to 5 for each.
		GameObject filled = Obj ("FilledStars", rate), empty = Obj ("EmptyStars", rate);
		for (int i = 1; i <= 5; i++) {
			Obj ("Image" + i, filled).SetActive (false);
			Obj ("Image" + i, empty);
			Panel ("Star" + i, rate).AddComponent<RateUsContoller> ();
		}

		GameObject selection = Prefab ("uGUIMenus/PlayerSelection", Panel ("PlayerSelection", null, "PlayerSelectionMenu"));
		// One label per Players entry, showing the animal's name and kept in Players order.
		selection.AddComponent<PlayerSelectionListener> ().statsPanels = Players.Select (p => Label ("Stats" + p, selection, p).gameObject).ToArray ();
		selection.AddComponent<PlayMenuAnimalSounds> ();
		PlayerSelectionScriptNew selector = Obj ("Selector", selection).AddComponent<PlayerSelectionScriptNew> ();
		selector.panel1 = Panel ("btn_NextPlayer", selection);
		selector.panel2 = Panel ("btn_PreviousPlayer", selection);
		foreach (GameObject button in new[] { selector.panel1, selector.panel2 }) {
			button.AddComponent<Image> ();
			button.AddComponent<Button> ();
		}
		// Places pos1 to pos4 at x 10, 20, 30 and 40, all at y 2 and z -5 under the selection
		// menu.
		for (int i = 1; i <= 4; i++)
			Obj ("pos" + i, selection, null, 10 * i, 2, -5);

		GameObject loading = Prefab ("uGUIMenus/Loading", Panel ("Loading", null));
		// The Loading prefab gives its TipLoader the label to write tips into.
		loading.AddComponent<TipLoader> ().lbl_Tip = Label ("lbl_Tip", loading);
	}
}
