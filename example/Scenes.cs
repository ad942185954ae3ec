// The scenes, built in code as the engine would load them: 0 the menu, any other index a level (the
// same objects for each). A straight road along +z: the bus, then the stop, then the school.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The returned name becomes Application.loadedLevelName; for example, Build(3) builds the
	/// level objects and names the scene Level3.
	/// </summary>
	public static string Build(int level)
	{
		if (level == 0)
		{
			Menu();
			return "MainMenu";
		}
		Level();
		return "Level" + level;
	}

	/// <summary>
	/// The GameObject constructor adds each object to Engine.objects, so everything built here
	/// belongs to the level being loaded; the position is set while there is no parent, so it is
	/// the world and the local position at once.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Every camera made here is tagged MainCamera, so a lookup by that tag gives the first active
	/// one in creation order.
	/// </summary>
	static GameObject Camera(string name)
	{
		GameObject camera = Make(name);
		camera.tag = "MainCamera";
		camera.AddComponent<AudioListener>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static Collider Sphere(GameObject go, float radius, bool isTrigger = false)
	{
		Collider collider = go.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = isTrigger;
		return collider;
	}

	static Text Label(string name, Transform parent = null)
	{
		Text label = Make(name).AddComponent<Text>();
		label.transform.parent = parent;
		return label;
	}

	static void Menu()
	{
		Camera("MainCamera");
		GameObject menu = Make("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenuController controller = menu.AddComponent<MainMenuController>();
		controller.MainPanel = Make("MainPanel");
		controller.LevelSelectionPanel = Make("LevelSelectionPanel", active: false);
		// Six buttons, Level1 to Level6, are built, and only the first is interactable;
		// LockSprites stays empty.
		controller.LevelsButton = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			controller.LevelsButton[i] = Make("Level" + (i + 1));
			controller.LevelsButton[i].AddComponent<Button>().interactable = i == 0;
		}
		controller.LoadingSplash = Make("LoadingSplash", active: false);
		controller.LockSprites = new GameObject[0];
	}

	static void Level()
	{
		GameObject mainCamera = Camera("MainCamera");
		mainCamera.AddComponent<CameraEffects>();
		mainCamera.AddComponent<CaptureScreen>();

		GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
		gameManager.Level_clockTime = 120;
		gameManager.Camera2 = Make("Camera2");
		gameManager.heli_controls = Make("HeliControls");

		UIController controls = Make("UIController").AddComponent<UIController>();
		controls.MainCam = mainCamera;
		controls.topcamera = Camera("TopCamera");
		controls.firstperson = Camera("FirstPersonCamera");
		controls.UI_LevelObjective = Make("LevelObjective");
		controls.UI_InGame = Make("InGame");
		controls.UI_PauseButton = Make("PauseButton");
		controls.UI_PausePanel = Make("PausePanel", active: false);
		controls.UI_LevelCompletePanel = Make("LevelCompletePanel", active: false);
		controls.UI_LevelFailedPanel = Make("LevelFailedPanel", active: false);
		controls.UI_GearHandle = Make("GearHandle");
		controls.soundSlider = Make("SoundSlider");
		controls.soundSlider.AddComponent<Slider>().value = 1;
		Make("Dashboard");
		// TimerText is a child of Timer, so it counts as inactive whenever Timer is.
		Label("TimerText", Make("Timer").transform);
		Label("StopsLeftText");
		Label("StudentsPickedText");
		Make("HeliSounds").AddComponent<AudioSource>();
		Make("HeliSound").AddComponent<AudioSource>();
		Make("UnityAds").AddComponent<UnityAdsVideo>();

		// Spheres overlap when their centres are nearer than the sum of their radii: the bus
		// (radius 2, starting at z 0 along +z) meets the stop's trigger past z 44 (50 − 6) and the
		// school's past z 110 (120 − 10).
		GameObject school = Make("School", z: 120);
		Sphere(school, 8, true);
		BusManager busManager = school.AddComponent<BusManager>();
		busManager.stopsLeft = 1;
		busManager.endcamera = Camera("EndCamera");
		busManager.studentsMesh = new GameObject[2];

		GameObject stop = Make("BusStop", z: 50);
		Sphere(stop, 4, true);
		BusStop busStop = stop.AddComponent<BusStop>();
		busStop.studentsAtStop = 2;
		busStop.studentsMesh = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Student1 stands at (8, 0, 48) and Student2 at (8, 0, 52), beside the stop.
			GameObject student = busStop.studentsMesh[i] = Make("Student" + (i + 1), 8, 0, 48 + 4 * i);
			Sphere(student, 0.5f, true);
			student.AddComponent<Animation>();
			student.AddComponent<Animator>();
			StudentEnterBus boarding = student.AddComponent<StudentEnterBus>();
			// Built disabled, the boarding script gets no Start or Update until something enables
			// it.
			boarding.enabled = false;
			boarding.walkSpeed = 2;
			boarding.StopNo = stop;

			// The school pupils start inactive at (6, 0, 112) and (6, 0, 116).
			GameObject pupil = busManager.studentsMesh[i] = Make("SchoolStudent" + (i + 1), 6, 0, 112 + 4 * i, false);
			pupil.AddComponent<Animation>();
			pupil.AddComponent<Animator>();
			StudetEnterSchool walk = pupil.AddComponent<StudetEnterSchool>();
			walk.enabled = false;
			walk.speed = 2;
			walk.school = school.transform;
		}

		GameObject bus = Make("Bus");
		bus.tag = "Player";
		bus.AddComponent<Rigidbody>().drag = 0.1f;
		Sphere(bus, 2);
		bus.AddComponent<BusVehicle>();
		// The Door's position (1.5, 0, 0) is kept as its local offset once it is parented, so it
		// follows the bus.
		Make("Door", 1.5f).transform.parent = bus.transform;
		GameObject arrow = Make("Arrow", 0, 3);
		arrow.transform.parent = bus.transform;
		arrow.AddComponent<AudioSource>();
		// The arrow rides 3 above the bus and points at the stop first, then at the school; the
		// stop holds it in arow.
		arrow.AddComponent<LookAt>().targets = new[] { stop.transform, school.transform };
		busStop.arow = new[] { arrow };

		// The Magnet at (30, 10, 0) with radius 1 and the Rope at (30, 4, 0) with radius 0.5
		// overlap only once the rope's centre is within 1.5 of the magnet's, as at (30, 9, 0).
		Sphere(Make("Magnet", 30, 10), 1).gameObject.AddComponent<Magnet>();
		GameObject rope = Make("Rope", 30, 4);
		rope.tag = "rope";
		rope.AddComponent<Rigidbody>();
		Sphere(rope, 0.5f);
		// The can at (40, 0, 0) with radius 1 is touched by the rope within 1.5, as at (40, 1, 0).
		GameObject can = Make("Can", 40);
		Sphere(can, 1);
		GameObject basket = Make("Basket", 50);
		basket.AddComponent<Renderer>();
		TweenColor flash = basket.AddComponent<TweenColor>();
		flash.enabled = false;
		// The basket's flash is built disabled; once enabled, it swings the colour from white to
		// green over 0.5 s and back again.
		flash.style = UITweener.Style.PingPong;
		flash.duration = 0.5f;
		flash.to = new Color(0, 1, 0);
		GameObject canArrow = Make("CanArrow", 35, 5);
		canArrow.AddComponent<LookAt>().targets = new[] { can.transform, basket.transform };
		can.AddComponent<CanPickup>().arow = new[] { canArrow };

		SU_EnemyWaypointScript walker = Make("Walker", -30).AddComponent<SU_EnemyWaypointScript>();
		walker.gameObject.AddComponent<Animator>();
		walker.speed = 3;
		// The walker's route has three waypoints: (-30, 0, 0), (-30, 0, 20) and (-50, 0, 20).
		walker.waypoints = new[] { Make("Waypoint1", -30).transform, Make("Waypoint2", -30, 0, 20).transform, Make("Waypoint3", -50, 0, 20).transform };
	}
}
