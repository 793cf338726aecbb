// The five levels of the build, laid out in code in place of Unity's scene files: each holds what its scripts use.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// These are pairs of level name and the method that lays out that level's objects. Program
	/// hands the whole array to Engine.SetLevels, in this order.
	/// </summary>
	public static readonly (string, System.Action)[] Build = {
		("MenuScene", Menu), ("RoomSelectionScene", RoomSelection), ("HomeScene", Home), ("ClinicScene", Clinic), ("BabyScene", Baby)
	};

	// An object with a sprite renderer.
	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged")
	{
		// The tag is set in the initializer, so it is already in place when any code searches by
		// tag.
		var go = new GameObject (name) { tag = tag };
		go.AddComponent<SpriteRenderer> ();
		// A null parent leaves the object at the root of the hierarchy.
		go.transform.parent = parent?.transform;
		return go;
	}

	// The level's camera, and its manager with the manager's fields filled.
	static T Manager<T> (string name) where T : MonoBehaviour, new()
	{
		// Each level gets its own camera, tagged MainCamera so Camera.main finds it, placed at z =
		// -10. With the stub's ScreenToWorldPoint, a depth d therefore maps to world z = d - 10.
		new GameObject ("Camera") { tag = "MainCamera" }.AddComponent<Camera> ().transform.localPosition = new Vector3 (0, 0, -10);
		var manager = new GameObject (name).AddComponent<T> ();
		// Fill runs after AddComponent, so any field the manager's own initializers already set is
		// left alone and only null fields are filled.
		Fill (manager);
		return manager;
	}

	// Every unset GameObject, Sprite and AudioSource field: an object or a blank placeholder named after the field.
	static void Fill (MonoBehaviour m, GameObject parent = null)
	{
		// Only public fields that are still null are considered. Array fields and any other types
		// stay unset here, which is why the level methods assign arrays such as Rhymes or Fruits
		// by hand.
		foreach (var f in m.GetType ().GetFields ().Where (f => f.GetValue (m) == null)) {
			// A GameObject field gets a new object named after the field. The object is a root
			// object unless a parent is given.
			if (f.FieldType == typeof (GameObject))
				f.SetValue (m, Make (f.Name, parent));
			else if (f.FieldType == typeof (Sprite))
				f.SetValue (m, new Sprite (f.Name));
			else if (f.FieldType == typeof (AudioSource)) {
				var source = new GameObject (f.Name).AddComponent<AudioSource> ();
				// Audio sources are parented under the manager, so they share its place in the
				// hierarchy.
				source.transform.parent = m.transform;
				// BackGroundMusic gets a 600-second clip and every other field a 3-second clip.
				// The stub AudioSource reports isPlaying for exactly that long after Play.
				source.clip = new AudioClip (f.Name, f.Name == "BackGroundMusic" ? 600 : 3);
				f.SetValue (m, source);
			}
		}
	}

	// A pressable object: a collider, and a ToolButton that tells the manager.
	static BoxCollider2D Tool (GameObject go, ToolButton.ButtonType type, Component onClick, bool draggable = false)
	{
		// The collider is what makes the object pressable from the console. It is returned so that
		// callers can disable it, leaving the object unclickable until something enables it, or
		// store it in a field.
		var collider = go.AddComponent<BoxCollider2D> ();
		var button = go.AddComponent<ToolButton> ();
		button.buttonType = type;
		// OnClick gets the manager's GameObject rather than the component, so the manager is
		// reached through its object.
		button.OnClick = onClick.gameObject;
		button.Draggable = draggable;
		return collider;
	}

	static GameObject Target (string tag, float x, float y)
	{
		// The object's name equals its tag, so the drag command can name the target by the same
		// word the tag uses.
		var go = Make (tag, null, tag);
		// The collider is needed because Drag sends trigger messages only when both the dragged
		// object and the target are touchable.
		go.AddComponent<BoxCollider2D> ();
		go.transform.localPosition = new Vector3 (x, y);
		return go;
	}

	static void Hide (params GameObject[] objects)
	{
		// A hidden object is skipped by GameObject.Find, so the console cannot press it, or
		// anything under it, until it is shown.
		foreach (var go in objects)
			go.SetActive (false);
	}

	static void In (GameObject parent, params GameObject[] children)
	{
		// Only the parent changes; localPosition stays as it was and is now measured from the new
		// parent.
		foreach (var go in children)
			go.transform.parent = parent.transform;
	}

	static GameObject[] Objects (string name, int count, GameObject parent = null)
	{
		// Names are numbered from 0: Objects("Fruits", 3) makes Fruits0, Fruits1 and Fruits2.
		return Enumerable.Range (0, count).Select (i => Make (name + i, parent)).ToArray ();
	}

	static T[] Placeholders<T> (string name, int count, System.Func<string, T> make)
	{
		return Enumerable.Range (0, count).Select (i => make (name + i)).ToArray ();
	}

	static void Menu ()
	{
		var sound = Manager<SoundManager> ("SoundManager");
		// The manager is tagged after Manager returns, because Manager only names objects.
		sound.gameObject.tag = "SoundManager";
		sound.BackGroundMusic.gameObject.tag = "DontDestroyMusic";
		sound.Rhymes = Placeholders ("Rhymes", 3, n => new AudioClip (n, 10));
		sound.Cry = Placeholders ("Cry", 2, n => new AudioClip (n, 5));
		sound.Laugh = Placeholders ("Laugh", 2, n => new AudioClip (n, 3));
		sound.RhymesPhoto = Placeholders ("RhymesPhoto", 3, n => new Sprite (n));

		var gui = new GameObject ("GUIManager").AddComponent<GUIManager> ();
		var buttons = new [] {
			Tool (Make ("Play"), ToolButton.ButtonType.PlayButton, gui),
			Tool (Make ("Rate"), ToolButton.ButtonType.RateButton, gui),
			Tool (Make ("Share"), ToolButton.ButtonType.ShareButton, gui),
			Tool (Make ("FBLike"), ToolButton.ButtonType.FBLikeButton, gui)
		};
		var rate = Make ("RatePanel").AddComponent<RatePanel> ();
		gui.RatePanel = rate.gameObject;
		// The panel's own object is passed as parent, so the stars and buttons Fill creates sit
		// under the panel and are hidden along with it.
		Fill (rate, rate.gameObject);
		// All seven objects, including Close and RateContactButton, get a collider and a
		// TouchOnStar that points back to the panel's object.
		foreach (var star in new [] { rate.Star1, rate.Star2, rate.Star3, rate.Star4, rate.Star5, rate.Close, rate.RateContactButton }) {
			star.AddComponent<BoxCollider2D> ();
			star.AddComponent<TouchOnStar> ().OnClick = rate.gameObject;
		}
		rate.RateContactButton.GetComponent<SpriteRenderer> ().sprite = rate.Rate;
		rate.FillStarY = 0.2f;
		// The panel is given the four menu buttons' colliders, which Tool returned above.
		rate.CollidersToDeactivate = buttons;
		// The panel is hidden only after its children are set up, so the menu starts with just
		// Play, Rate, Share and FBLike pressable.
		Hide (rate.gameObject);
	}

	static void RoomSelection ()
	{
		var room = Manager<RoomSelectionManager> ("RoomSelectionManager");
		// HomeIcon and BackButton are made fresh here, while ClinicIcon and BabyIcon come from the
		// manager's filled fields.
		Tool (Make ("HomeIcon"), ToolButton.ButtonType.HomeIcon, room);
		Tool (room.ClinicIcon, ToolButton.ButtonType.ClinicIcon, room);
		Tool (room.BabyIcon, ToolButton.ButtonType.BabyIcon, room);
		Tool (Make ("BackButton"), ToolButton.ButtonType.BackButton, room);
		room.ClinicIcon.AddComponent<Animator> ().enabled = false;
		room.BabyIcon.AddComponent<Animator> ().enabled = false;
	}

	static void Home ()
	{
		var home = Manager<HomeScreenManager> ("HomeScreenManager");
		// Fill named this object "MedicinePill" after its field. The rename means the console must
		// use "MedicinePillToEat".
		home.MedicinePill.name = "MedicinePillToEat";
		home.FaceExpressionObj.GetComponent<SpriteRenderer> ().sprite = home.NormalFace;
		home.LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = home.NormalLips;
		Hide (home.HeadPhoneOnBelly, home.iPodSystemPanel, home.iPodNextPressed, home.iPodBackPressed, home.iPodVolumeUpPressed, home.iPodVolumeDownPressed,
			home.JuiceLid, home.GlassParent, home.GlassDrink, home.HandIconJuiceGlass, home.TutorialGlowInBelly, home.TutorialGlowInMouth,
			home.TutorialGlowInJuiceMachine, home.HandIcon, home.NeedCheckUpPanel, home.ClosedEye);
		// The iPodSystem object exists only here, tagged "iPodSystem", with no field pointing to
		// it.
		foreach (var animated in new [] { home.iPodSystemPanel, home.MixtureMachineParent, home.GlassParent, home.Lips, home.FadeInOut, Make ("iPodSystem", null, "iPodSystem") })
			animated.AddComponent<Animator> ();
		// Targets have no parent, so their local positions are their world positions, which Drag
		// copies to the mouse.
		Target ("FaceCollider", 0, 3);
		Target ("BellyCollider", 0, 0);

		Tool (home.HeadPhoneOnTable, ToolButton.ButtonType.HeadPhone, home, true);
		Tool (home.CakePastryOnTable, ToolButton.ButtonType.CakePastry, home, true);
		Tool (home.MedicinePill, ToolButton.ButtonType.MedicinePill, home, true);
		// The collider Tool returns is kept in the manager's FruitBasketCollider field.
		home.FruitBasketCollider = Tool (Make ("FruitBasket"), ToolButton.ButtonType.FruitBasket, home);
		// Tools are set up first and reparented afterwards. Positions set later, such as the
		// cake's (4, -2), are therefore relative to TableStaffs.
		In (home.TableStaffs, home.HeadPhoneOnTable, home.iPodOnTable, home.CakePastryOnTable, home.MedicinePill, home.FruitBasketCollider.gameObject);
		home.CakePastryOnTable.transform.localPosition = new Vector3 (4, -2);
		home.MedicinePill.transform.localPosition = new Vector3 (5, -2);

		var panel = home.iPodSystemPanel;
		Tool (Make ("Next", panel), ToolButton.ButtonType.iPodNext, home);
		Tool (Make ("Previous", panel), ToolButton.ButtonType.iPodPrevious, home);
		Tool (Make ("VolumeUp", panel), ToolButton.ButtonType.iPodVolumeUp, home);
		Tool (Make ("VolumeDown", panel), ToolButton.ButtonType.iPodVolumeDown, home);
		Tool (Make ("Stop", panel), ToolButton.ButtonType.iPodStop, home);
		In (panel, home.iPodNextPressed, home.iPodBackPressed, home.iPodVolumeUpPressed, home.iPodVolumeDownPressed);
		home.VolumeBar = Objects ("VolumeBar", 6, panel);
		Make ("RhymesPhoto", panel, "RhymesPhoto");
		var progress = Make ("ProgressBar", panel).AddComponent<RhymesLengthShow> ();
		// The progress bar's ProgressBar field points to its own transform.
		progress.ProgressBar = progress.transform;

		var kitchen = home.KitchenStaffs;
		home.Fruits = Objects ("Fruits", 3, kitchen);
		foreach (var fruit in home.Fruits)
			Tool (fruit, ToolButton.ButtonType.Fruit, home, true);
		var juicer = home.MixtureMachineParent;
		// The juicer's collider starts disabled, so it cannot be clicked until something enables
		// it.
		Tool (juicer, ToolButton.ButtonType.MixtureMachine, home).enabled = false;
		// This target is a child of the juicer, so its world position is the juicer's position
		// plus (0, 1).
		Target ("MixtureMachine", 0, 1).transform.parent = juicer.transform;
		home.SlicedFruits = Objects ("SlicedFruits", 3, juicer);
		Hide (home.SlicedFruits);
		In (juicer, home.JuiceInMachine, home.JuiceLid);
		// The glass starts both hidden and with its collider off.
		Tool (home.GlassParent, ToolButton.ButtonType.JuiceGlass, home, true).enabled = false;
		In (home.GlassParent, home.JuiceInGlass);
		In (kitchen, juicer, home.GlassParent, home.HandIconJuiceGlass);

		Tool (home.AppleInHand, ToolButton.ButtonType.AppleInHand, home);
		Tool (Make ("BellyColliderForFaceExpression"), ToolButton.ButtonType.BellyColliderForFaceExpression, home);
		Tool (Make ("BackButton"), ToolButton.ButtonType.BackButton, home);
		// This PlayButton sits under NeedCheckUpPanel, which is hidden above, so it cannot be
		// found until that panel is shown.
		Tool (Make ("PlayButton", home.NeedCheckUpPanel), ToolButton.ButtonType.PlayButton, home);
	}

	static void Clinic ()
	{
		var clinic = Manager<ClinicSceneManager> ("ClinicSceneManager");
		clinic.MedicinePill.name = "MedicinePillToEat";
		clinic.FaceExpressionObj.GetComponent<SpriteRenderer> ().sprite = clinic.NormalFace;
		clinic.LipsExpressionObj.GetComponent<SpriteRenderer> ().sprite = clinic.NormalLips;
		Hide (clinic.OxygenMaskInMouth, clinic.BPCheckSystem, clinic.StethoCheckUpSystem, clinic.GelInsideTube, clinic.UltraSonoLongWire, clinic.UltraSonoSystem,
			clinic.UltraSonoIndicator, clinic.CongratsBabyPanel, clinic.TutorialGlowInMouth, clinic.TutorialGlowInBelly, clinic.TutorialGlowInHand, clinic.HandIconGelRub);
		clinic.Chair.AddComponent<Animator> ().enabled = false;
		clinic.BPCheckSystem.AddComponent<Animator> ();
		// Fill never creates a TextMesh, so BPText is built by hand and placed under the BP
		// checker, which starts hidden.
		clinic.BPText = new GameObject ("BPText").AddComponent<TextMesh> ();
		clinic.BPText.transform.parent = clinic.BPCheckSystem.transform;
		Target ("FaceCollider", 0, 3);
		Target ("HandCollider", 2, 1);
		Target ("BellyCollider", 0, 0);
		Tool (clinic.Chair, ToolButton.ButtonType.Chair, clinic);
		Tool (Make ("BellyColliderForFaceExpression"), ToolButton.ButtonType.BellyColliderForFaceExpression, clinic);
		Tool (Make ("BackButton"), ToolButton.ButtonType.BackButton, clinic);

		var items = new GameObject ("MoveClinicItems").AddComponent<MoveClinicItems> ();
		items.ClinicItems = Objects ("ClinicItems", 6);
		// XPos is six zeros, one per clinic item.
		items.XPos = new float[6];
		var probe = Make ("UltraSono");
		// The probe and the small wire go under the sixth item. The loop below reparents the probe
		// to that same item; the parent setter removes it first, so it is not listed twice.
		In (items.ClinicItems [5], clinic.UltraSonoSmallWire, probe);
		var tools = new [] { (clinic.OxygenMaskInCylinder, ToolButton.ButtonType.OxygenMask), (clinic.BPCheckerInTable, ToolButton.ButtonType.BPCheck),
			(clinic.MedicinePill, ToolButton.ButtonType.MedicinePill), (clinic.StethoInTable, ToolButton.ButtonType.StethoScope),
			(clinic.TubeGel, ToolButton.ButtonType.TubeGel), (probe, ToolButton.ButtonType.UltraSono) };
		// The order of tools matches ClinicItems by index, and each collider is kept in
		// ClinicUsableItems.
		items.ClinicUsableItems = tools.Select (t => Tool (t.Item1, t.Item2, clinic, true)).ToArray ();
		for (int i = 0; i < 6; i++) {
			// Item i sits at (2i, -3); for example, item 5 is at (10, -3).
			items.ClinicItems [i].transform.localPosition = new Vector3 (2 * i, -3);
			In (items.ClinicItems [i], tools [i].Item1);
			// Only the oxygen mask starts usable. Every other item's collider is off, and its
			// children are tinted to half grey.
			items.ClinicUsableItems [i].enabled = i == 0;
			for (int c = 0; c < items.ClinicItems [i].transform.childCount; c++)
				items.ClinicItems [i].transform.GetChild (c).GetComponent<SpriteRenderer> ().color = i == 0 ? new Color (1, 1, 1, 1) : new Color (0.5f, 0.5f, 0.5f, 1);
		}

		var lights = Make ("Lights");
		var room = Make ("Room");
		var interactive = lights.AddComponent<InteractiveManager> ();
		// The room carries both a GUITexture and its sprite renderer, listed as what the lights
		// affect.
		interactive.TexturesInLightOff = new [] { room.AddComponent<GUITexture> () };
		interactive.SpritesInLightOff = new [] { room.GetComponent<SpriteRenderer> () };
		interactive.ClosedEye = Make ("ClosedEye");
		Hide (interactive.ClosedEye);
		interactive.FaceExpression = clinic.FaceExpressionObj;
		interactive.NormalFaceExpression = clinic.NormalFace;
		// With its renderer disabled, Lights still shows its name in the show command but no
		// sprite.
		lights.GetComponent<SpriteRenderer> ().enabled = false;
		// The Lights tool reports to the InteractiveManager on the same object.
		Tool (lights, ToolButton.ButtonType.Lights, interactive);
	}

	static void Baby ()
	{
		var baby = Manager<BabyManager> ("BabyManager");
		baby.Toys = Placeholders ("Toys", 3, n => new Sprite (n));
		Target ("FaceCollider", 0, 2);
		Target ("NappyCollider", 0, -2);
		// Each tear is a child of CryingFace, which is hidden on the next line, so the tears start
		// unreachable.
		foreach (var tear in Objects ("Tear", 2, baby.CryingFace))
			Tool (tear, ToolButton.ButtonType.EyeWater, baby);
		Hide (baby.CryingFace, baby.WetNappy, baby.BabyCryOnly, baby.ClosedEye, baby.OddFaceEXpression, baby.DrinkMilkExpression, baby.EffectOnNappy,
			baby.HappyEffect, baby.PowderEffect, baby.GlowOnNappy, baby.GlowInMouth, baby.MouthPieceOnMouth, baby.MilkBottleOnMouth, baby.GameCompletePanel);
		// The tissue has no field of its own and is tagged "TissueSingle".
		Tool (Make ("Tissue", null, "TissueSingle"), ToolButton.ButtonType.Tissue, baby, true);
		Tool (baby.NormalNappyIcon, ToolButton.ButtonType.Diaper, baby, true);
		Tool (baby.MouthPieceIcon, ToolButton.ButtonType.MouthPiece, baby, true);
		// MouthPieceInIcon is a child of the mouthpiece icon and moves with it.
		Make ("MouthPieceInIcon", baby.MouthPieceIcon);
		Tool (baby.MilkBottleIcon, ToolButton.ButtonType.Milk, baby, true);
		Tool (baby.PowderIcon, ToolButton.ButtonType.Powder, baby);
		Tool (baby.Toy, ToolButton.ButtonType.Toy, baby);
		Tool (baby.BackButton, ToolButton.ButtonType.BackButton, baby);

		// The restart, share and like buttons live under GameCompletePanel. That panel was hidden
		// above, so these buttons can be pressed only once it is shown.
		var gui = baby.GameCompletePanel.AddComponent<GUIManager> ();
		Tool (Make ("Restart", gui.gameObject), ToolButton.ButtonType.RestartButton, gui);
		Tool (Make ("Share", gui.gameObject), ToolButton.ButtonType.ShareButton, gui);
		Tool (Make ("FBLike", gui.gameObject), ToolButton.ButtonType.FBLikeButton, gui);
	}
}
