// One test for each thing the player does, played through the example's scenes and commands, then
// the rules those rest on.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share the static Engine, Time.timeScale, the PlayerPrefs file and Console, so the
/// assembly runs them one at a time and the constructor resets that state.
/// </summary>
public class JobTests
{
	readonly StringWriter output = new StringWriter();
	static readonly string[] IntoTheStop = { "tap UIController Gear_Drive", "tap UIController HitGasDown", "wait 10" };
	static readonly string[] ToTheSchool = IntoTheStop.Concat(new[] { "wait 6.5", "tap UIController isBrake true", "wait 0.5" }).ToArray();

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test; a test that
	/// paused the game would otherwise leave timeScale at 0.
	/// </summary>
	public JobTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		System.Console.SetOut(output);
	}

	/// <summary>
	/// Unlike in Main, a line that fails here throws straight into the test.
	/// </summary>
	static void Play(int level, params string[] lines)
	{
		Program.Start(level);
		foreach (string line in lines)
		{
			Program.Run(line);
		}
	}

	/// <summary>
	/// This finds inactive objects too, unlike GameObject.Find, so tests can look at hidden panels.
	/// </summary>
	static GameObject Object(string name) => Engine.objects.First(go => go.name == name);
	static T Get<T>(string name) => Object(name).GetComponent<T>();
	static bool Active(string name) => Object(name).activeInHierarchy;
	/// <summary>
	/// Counts literal occurrences in everything printed since this test began.
	/// </summary>
	int Count(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;

	[Fact]
	public void MenuUnlocksLevelsUpToTheOneReached()
	{
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		Play(0);
		Assert.True(Get<Button>("Level3").interactable);
		Assert.False(Get<Button>("Level4").interactable);
		// A stored 7 is above the six buttons, and every button is still interactable.
		PlayerPrefs.SetInt("LevelsUnlocked", 7);
		Play(0);
		Assert.All(Enumerable.Range(1, 6), i => Assert.True(Get<Button>("Level" + i).interactable));
		Assert.Equal(2, Count("Ads: logScreen MainMenu"));
	}

	[Fact]
	public void MenuPanelsSwitch()
	{
		Play(0, "tap MainMenu Play");
		Assert.True(Active("LevelSelectionPanel") && !Active("MainPanel"));
		Assert.Equal(1, Count("CallInterstitialAd LevelSelection"));
		Program.Run("tap MainMenu BackToMainPanel");
		Assert.True(!Active("LevelSelectionPanel") && Active("MainPanel"));
	}

	[Fact]
	public void LoadParticularLevelShowsTheSplashThenLoads()
	{
		// With the game paused, the splash is still hidden after 0.9 s of frames and is shown,
		// with level 3 loaded, by 1.1 s.
		Time.timeScale = 0;
		Play(0, "tap MainMenu LoadParticularLevel 3", "wait 0.9");
		GameObject splash = Object("LoadingSplash");
		Assert.False(splash.activeInHierarchy);
		Program.Run("wait 0.2");
		Assert.True(splash.activeInHierarchy);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void MenuLinksOpenTheirAddresses()
	{
		Play(0, "tap MainMenu More", "tap MainMenu Rate", "tap MainMenu PrivacyPolicy");
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/details?id=com.example.game"));
		Assert.Equal(1, Count("OpenURL http://studio.example/privacy.html"));
	}

	[Fact]
	public void LevelStartSetsUpTheScene()
	{
		Play(2);
		// Starting level 2 stores 2, and a higher stored value of 5 is kept when level 4 starts.
		Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		Play(4, "wait 3.5");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.True(Active("Timer") && Active("Camera2"));
		Assert.DoesNotContain(new[] { "Dashboard", "TopCamera", "FirstPersonCamera", "EndCamera" }, Active);
		Assert.Equal(UITweener.Method.BounceOut, Get<TweenScale>("LevelObjective").method);
		// At 3.5 s the objective is partway through its bounce in scale, and it is hidden by 4.1
		// s.
		Assert.InRange(Object("LevelObjective").transform.localScale.x, 0.01f, 0.99f);
		Program.Run("wait 0.6");
		Assert.False(Active("LevelObjective"));
		Play(1);
		Assert.False(Active("Timer"));
		Play(10);
		Assert.False(Active("Camera2"));
	}

	[Fact]
	public void LevelTimerCountsDownAndFailsOnce()
	{
		Play(6, "wait 3.9");
		Assert.Equal(120, Get<GameManager>("GameManager").Level_clockTime);
		// 125.7 s shows as 02:05: 2 × 60 + 5 whole seconds, with the fraction dropped.
		Play(6, "wait 3.9", "set GameManager Level_clockTime 125.7", "wait 0.2");
		Assert.Equal("02:05", Get<Text>("TimerText").text);
		Play(6, "wait 3.9", "set GameManager Level_clockTime 1.5", "wait 3");
		Assert.True(Active("LevelFailedPanel"));
		Assert.Equal(1, Count("LEvelFailed"));
		PlayerPrefs.SetFloat("TempTimer", 30);
		Play(11, "wait 0.1");
		// A saved TempTimer of 30 replaces the 120 s, and 0.1 s of frames later the clock reads
		// between 29.8 and 29.9.
		Assert.InRange(Get<GameManager>("GameManager").Level_clockTime, 29.8f, 29.9f);
		// Once the school has been reached, the clock running out no longer fails the level.
		Play(6, ToTheSchool.Concat(new[] { "set GameManager Level_clockTime 1.5", "wait 4" }).ToArray());
		Assert.True(Active("LevelCompletePanel") && !Active("LevelFailedPanel"));
	}

	[Fact]
	public void BusStopBoardsEveryPupilThenClears()
	{
		// Driving forward from z 0, the bus reaches the stop's trigger (past z 44) within 5 s and
		// is held there with drag 1000 and no velocity.
		Play(1, IntoTheStop[0], IntoTheStop[1], "wait 5");
		Assert.Equal(1000, Get<Rigidbody>("Bus").drag);
		Assert.Equal(0, Get<Rigidbody>("Bus").velocity.magnitude);
		Assert.True(Get<StudentEnterBus>("Student1").enabled);
		Program.Run("wait 5");
		BusManager school = Get<BusManager>("School");
		Assert.Equal((2, 0), (school.StudentsPicked, school.stopsLeft));
		Assert.Equal(("2", "0"), (Get<Text>("StudentsPickedText").text, Get<Text>("StopsLeftText").text));
		Assert.True(Get<AudioSource>("Arrow").isPlaying);
		// After boarding, the stop and its students are hidden, the arrow turns to its second
		// target, the school, and the bus drives on.
		Assert.False(Active("BusStop") || Active("Student1") || Active("Student2"));
		Assert.Equal(1, Get<LookAt>("Arrow").index);
		Assert.True(Get<Rigidbody>("Bus").velocity.z > 9);
	}

	[Fact]
	public void SchoolEndsTheLevelWhenTheBusStops()
	{
		Play(1, ToTheSchool);
		Assert.True(Active("EndCamera") && !Active("MainCamera"));
		Assert.True(Get<StudetEnterSchool>("SchoolStudent1").enabled && Active("SchoolStudent2"));
		Vector3 start = Object("SchoolStudent1").transform.position;
		Program.Run("wait 2.4");
		// At walk speed 2, 2.4 s allows at most 4.8 units, so closing more than 4 of the gap means
		// the pupil has walked for most of that time.
		Assert.True(Vector3.Distance(start, Object("School").transform.position) - Vector3.Distance(Object("SchoolStudent1").transform.position, Object("School").transform.position) > 4);
		Assert.False(Get<GameManager>("GameManager").isParked);
		Program.Run("wait 0.2");
		Assert.True(Get<GameManager>("GameManager").isParked);
	}

	[Fact]
	public void EndingWaitsForAStillBusAndEveryStop()
	{
		// Braking at z 118 is well inside the school's trigger, yet with the stop not visited the
		// level does not end.
		Play(1, "move Bus 0 0 118", "tap UIController isBrake true", "wait 1");
		Assert.False(Active("EndCamera"));
		// Here the bus never brakes, and it passes the school beyond z 130 without ending the
		// level.
		Play(1, IntoTheStop.Concat(new[] { "wait 12" }).ToArray());
		Assert.True(Object("Bus").transform.position.z > 130);
		Assert.False(Active("EndCamera"));
	}

	[Fact]
	public void LevelCompleteGrowsThePanelAndPauses()
	{
		Play(3, ToTheSchool);
		Program.Run("wait 3");
		Assert.True(Active("LevelCompletePanel") && !Active("InGame"));
		Assert.Equal(UITweener.Method.BounceIn, Get<TweenScale>("LevelCompletePanel").method);
		Assert.Equal((4, 0f), (PlayerPrefs.GetInt("LevelsUnlocked"), Time.timeScale));
		Program.Run("wait 1");
		// The panel reaches full scale even though timeScale is 0, because the tween runs on
		// unscaled time.
		Assert.Equal(1, Object("LevelCompletePanel").transform.localScale.x);
		Assert.Equal(1, Get<UnityAdsVideo>("UnityAds").videosShown);
		PlayerPrefs.SetInt("LevelsUnlocked", 6);
		Program.Run("tap UIController LevelComplete");
		// Completing level 3 stored 4, but tapping LevelComplete does not lower a stored 6.
		Assert.Equal(6, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void LevelFailedShowsThePanelAndOneVideo()
	{
		Play(2, "tap GameManager LevelFailed", "wait 2.1");
		Assert.True(Active("LevelFailedPanel") && !Active("PauseButton"));
		Assert.Equal(1, Count("getInterestitial GamePlay"));
		Program.Run("tap UIController LevelComplete");
		Assert.Equal(1, Get<UnityAdsVideo>("UnityAds").videosShown);
	}

	[Fact]
	public void PauseAndResume()
	{
		PlayerPrefs.SetInt("Sound", 1);
		Play(1, "tap UIController Gear_Drive", "tap UIController HitGasDown", "tap UIController PauseGame", "tap UIController PauseGame", "wait 1");
		// Pausing twice before the wait leaves the bus at z 0 for the whole second.
		Assert.Equal(0, Object("Bus").transform.position.z);
		Assert.True(Active("PausePanel") && !Active("InGame") && !Active("PauseButton") && !Active("HeliControls"));
		Assert.False(Get<AudioSource>("HeliSounds").enabled);
		Assert.Equal(1, Count("CallInterstitialAd Pause"));
		Program.Run("tap UIController ResumeGame");
		Assert.True(!Active("PausePanel") && Active("InGame") && Active("PauseButton") && Active("HeliControls"));
		Assert.True(Get<AudioSource>("HeliSound").enabled);
		Assert.Equal((1f, 1), (Time.timeScale, PlayerPrefs.GetInt("Sound")));
	}

	[Fact]
	public void NextRestartAndMenuLoadTheirScenes()
	{
		// Restarting from level 5 reloads 5, next from 5 loads 6, and next from 6 loads the menu,
		// 0; banners are destroyed once over all three.
		foreach ((string method, int level) in new[] { ("RestartRetry", 5), ("LoadNextLevel", 6), ("LoadNextLevel", 0) })
		{
			Play(level == 0 ? 6 : 5, "tap UIController " + method, "wait 0.02");
			Assert.Equal(level, Application.loadedLevel);
		}
		Assert.Equal(1, Count("destroyBanners"));
		Play(2, "tap UIController PauseGame", "tap UIController BackToMM", "wait 0.02");
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void CamerasCycle()
	{
		Play(1, "tap UIController newcamchange");
		Assert.True(Active("FirstPersonCamera") && Active("Dashboard") && !Active("MainCamera"));
		Program.Run("tap UIController newcamchange");
		Assert.True(Active("TopCamera") && !Active("FirstPersonCamera") && !Active("Dashboard"));
		Program.Run("tap UIController newcamchange");
		// Three taps of newcamchange go to first person, then top, then the main camera, leaving
		// camnew at 4.
		Assert.True(Active("MainCamera") && !Active("TopCamera") && Get<UIController>("UIController").camnew == 4);
		Program.Run("tap UIController CamChange");
		Assert.Equal(1, Get<UIController>("UIController").camMode);
		Program.Run("tap UIController CamChange");
		Assert.Equal(0, Get<UIController>("UIController").camMode);
	}

	[Fact]
	public void GearsGasAndBrakeDriveTheBus()
	{
		Play(1, "tap UIController Gear_Reverse", "tap UIController HitGasDown", "wait 1");
		Assert.Equal(-87, Object("GearHandle").transform.localPosition.y);
		// Reverse gives a velocity of -10, and each physics step scales it by 1 − 0.1 × 0.02 =
		// 0.998 before moving, so 50 frames of 0.02 s cover about 9.98.
		Assert.InRange(Object("Bus").transform.position.z, -10.1f, -9.9f);
		Program.Run("tap UIController isBrake true");
		Program.Run("wait 0.1");
		Assert.Equal(0, Get<Rigidbody>("Bus").velocity.magnitude);
		Play(1, "tap UIController Gear_Drive", "tap UIController HitGasDown", "tap UIController HitGasUp", "tap UIController Gear_N", "wait 1");
		Assert.Equal(0, Object("Bus").transform.position.z);
		Assert.Equal(-2, Object("GearHandle").transform.localPosition.y);
	}

	[Fact]
	public void SoundSliderSetsTheListenerLater()
	{
		Play(1, "set SoundSlider value 0", "tap UIController DelaySound", "wait 2.9");
		Assert.True(Get<AudioListener>("MainCamera").enabled);
		Program.Run("wait 0.2");
		Assert.False(Get<AudioListener>("MainCamera").enabled);
	}

	[Fact]
	public void CameraShakesForItsTime()
	{
		// set finds the first component on MainCamera with a public field named shake, which is
		// CameraEffects' static field; it decays to near 0.5 after 0.5 s, then to 0, with the
		// camera back at the origin, by 1.1 s.
		Play(1, "set MainCamera shake 1", "wait 0.5");
		Assert.InRange(CameraEffects.shake, 0.45f, 0.55f);
		Assert.NotEqual(Vector3.zero, Object("MainCamera").transform.position);
		Program.Run("wait 0.6");
		Assert.Equal((0f, Vector3.zero), (CameraEffects.shake, Object("MainCamera").transform.position));
	}

	[Fact]
	public void ScreenshotsAreNumberedAcrossRuns()
	{
		PlayerPrefs.SetInt("Screenshot", 5);
		File.Delete("Screenshot5.png");
		// A key pressed by the key command is down only during the next frame, and 0.04 s runs two
		// frames.
		Play(1, "key K", "wait 0.04");
		Assert.True(File.Exists("Screenshot5.png"));
		// The saved counter 5 names the file and is then raised to 6, so the numbering carries
		// across runs.
		Assert.Equal((6, 1), (PlayerPrefs.GetInt("Screenshot"), Count("at 4x")));
	}

	[Fact]
	public void MagnetHoldsTheRopeOnce()
	{
		// Moving the rope in, out (6 apart) and back into the magnet's 1.5 reach still leaves a
		// single SpringJoint, with spring 1000.
		Play(1, "move Rope 30 9 0", "wait 0.04", "move Rope 30 4 0", "wait 0.04", "move Rope 30 9 0", "wait 0.04");
		SpringJoint joint = Get<SpringJoint>("Magnet");
		Assert.Equal((Get<Rigidbody>("Rope"), 1000f), (joint.connectedBody, joint.spring));
		Assert.Single(Object("Magnet").GetComponents<SpringJoint>());
	}

	[Fact]
	public void CanIsPickedUpDroppedAndPickedAgain()
	{
		// At (40, 1, 0) the rope is 1 from the can, within their combined 1.5, so it picks the can
		// up.
		Play(1, "move Rope 40 1 0", "wait 0.3");
		Assert.Equal(Get<Rigidbody>("Rope"), Get<FixedJoint>("Can").connectedBody);
		Assert.Equal(1, Get<LookAt>("CanArrow").index);
		Assert.True(Get<TweenColor>("Basket").enabled);
		Assert.NotEqual(Color.white, Get<Renderer>("Basket").material.color);
		Program.Run("tap Can DropCan");
		Assert.Null(Get<FixedJoint>("Can"));
		Assert.Equal(Color.white, Get<Renderer>("Basket").material.color);
		// Moving the rope away for 0.2 s and then back lets the can be picked up again.
		Program.Run("move Rope 30 4 0");
		Program.Run("wait 0.2");
		Program.Run("move Rope 40 1 0");
		Program.Run("wait 0.04");
		Assert.NotNull(Get<FixedJoint>("Can"));
	}

	[Fact]
	public void WalkerLoopsItsRoute()
	{
		Play(1);
		List<int> route = new List<int>();
		// 300 waits of 0.1 s give 30 s, and only changes of waypointID are recorded.
		for (int i = 0; i < 300; i++)
		{
			Program.Run("wait 0.1");
			int id = Get<SU_EnemyWaypointScript>("Walker").waypointID;
			if (route.Count == 0 || route[^1] != id)
			{
				route.Add(id);
			}
		}
		Assert.Equal(new[] { 1, 2, 0, 1 }, route.Take(4));
	}

	[Fact]
	public void ArrowsTurnToTheirTarget()
	{
		Play(1, "wait 0.02");
		// From (35, 5, 0), the can at (40, 0, 0) lies along (5, -5, 0), which is (1, -1, 0) once
		// normalised.
		Assert.True(Vector3.Distance(Object("CanArrow").transform.forward, new Vector3(1, -1, 0).normalized) < 0.01f);
		Program.Run("set CanArrow index 1");
		Program.Run("wait 0.02");
		// With index 1 the target is the basket at (50, 0, 0), which lies along (15, -5, 0), that
		// is (3, -1, 0).
		Assert.True(Vector3.Distance(Object("CanArrow").transform.forward, new Vector3(3, -1, 0).normalized) < 0.01f);
	}
}
