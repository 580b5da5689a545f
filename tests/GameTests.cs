using System;
using System.IO;
using SIS;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Scenes;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Through the example's scenes, as the game joins the scripts.
public class GameTests {
	readonly StringWriter log = new();

	public GameTests() {
		// A new folder alone would not reset prefs, because PlayerPrefs caches its values in a
		// static field; DeleteAll replaces that cache and writes an empty file.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		PlayerPrefs.DeleteAll();
		DBManager.purchased.Clear();
		Engine.levels = levels;
		Console.SetOut(log);
	}

	/// <summary>
	/// Returns the first active component of type T once one frame has run.
	/// </summary>
	static T Open<T>(int level) {
		Application.LoadLevel(level);
		Engine.Frame(frame);
		return Engine.Active<T>()[0];
	}

	static void Press(string button) {
		CrossPlatformInputManager.SetButtonDown(button);
		Engine.Frame(frame);
	}

	string Screen() {
		log.GetStringBuilder().Clear();
		Print();
		return log.ToString();
	}

	static void Drive(float metres) { Move(GameObject.FindWithTag("ActiveVehicle"), metres); }

	[Fact]
	public void TrafficLightsCycleRedAmberGreen() {
		var lights = Open<TrafficLights>(1);
		// The waits add up: red at 9.5 s, amber at 12.5 s, green at 22.5 s and red again at 24 s.
		foreach (var (seconds, red, amber, green) in new[] { (9.5f, true, false, false), (3f, false, true, false), (10f, false, false, true), (1.5f, true, false, false) }) {
			Wait(seconds);
			Assert.Equal((red, amber, green), (lights.red.enabled, lights.yellow.enabled, lights.green.enabled));
		}
	}

	[Fact]
	public void BrakeLightsSwitchAllThree() {
		var brakes = Open<BrakeLights>(1);
		var lamps = new[] { brakes.redCenter, brakes.redRight, brakes.redLeft };
		brakes.LightsOn();
		Assert.All(lamps, lamp => Assert.True(lamp.enabled));
		brakes.LightsOff();
		Assert.All(lamps, lamp => Assert.False(lamp.enabled));
	}

	[Fact]
	public void MissionZoneShowsPanelForPlayerOrCarOnly() {
		var zone = Open<MissionControl>(1);
		var body = GameObject.FindWithTag("Player");
		foreach (var (tag, shows) in new[] { ("Untagged", false), ("Car", true), ("Player", true) }) {
			body.tag = tag;
			// On the zone's centre the player is within 2.5 m, so the next frame sends
			// OnTriggerEnter; back at the origin, 30 m away, it sends OnTriggerExit. Only the tag
			// changes between rounds.
			body.transform.position = zone.transform.position;
			Engine.Frame(frame);
			Assert.Equal(shows, zone.panelMision.activeSelf);
			body.transform.position = Vector3.zero;
			Engine.Frame(frame);
			Assert.False(zone.panelMision.activeSelf);
		}
	}

	[Fact]
	public void MenuShowsSavedDistanceAndCoins() {
		PlayerPrefs.SetFloat("Total Distance", 12345.6f);
		DBManager.SetFunds("coins", 40);
		Open<MenuManager>(0);
		// 12345.6 m is submitted as 12345 and shown as 12.35 km.
		Assert.Contains("SubmitScore leaderboard_extreme_drivers 12345\n", log.ToString());
		Assert.Contains("screen: MainPanel | Coins \"40\" | Distance \"12.35 km\"\nlights on: ; music on", Screen());
	}

	[Fact]
	public void PlayAndQuitShowAnAdUnlessAdsAreRemoved() {
		foreach (bool paid in new[] { false, true }) {
			if (paid)
				DBManager.purchased.Add("remove_ads");
			var menu = Open<MenuManager>(0);
			log.GetStringBuilder().Clear();
			menu.QuitBtn();
			menu.PlayBtn();
			// Split gives one more part than there are matches: 3 parts means two ads were shown,
			// 1 part none.
			Assert.Equal(paid ? 1 : 3, log.ToString().Split("Interstitial ad shown").Length);
			Assert.False(menu.menuMusic.isPlaying);
			Assert.NotEmpty(Engine.Active<RCCEnterExitCamera>());
		}
		Open<MenuManager>(0).BtnYes();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MenuButtonsShowPanelsSetQualityAndCallServices() {
		var menu = Open<MenuManager>(0);
		menu.ShopButton();
		Assert.True(menu.shopPanel.activeSelf);
		menu.mainPanel.SetActive(false);
		menu.BackBtn();
		Assert.True(menu.mainPanel.activeSelf);
		foreach (var (button, level) in new (Action, int)[] { (menu.HighQuality, 2), (menu.MediumQuality, 1), (menu.LowQuality, 0) }) {
			button();
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
		menu.RankBtn();
		menu.RateBtn();
		menu.ShareBtn();
		// The frame writes the capture file that the share call must open.
		Engine.Frame(frame);
		Assert.Contains("Leaderboard leaderboard_extreme_drivers", log.ToString());
		Assert.Contains("OpenURL market://details?id=com.midevan.racingcity", log.ToString());
		Assert.Contains(" " + Application.persistentDataPath + "/screenshot-xtreme.png\n", log.ToString());
	}

	[Fact]
	public void LookingAtACarShowsItsPrompt() {
		DBManager.SetFunds("coins", 19);
		var player = Open<RCCEnterExitCamera>(1).transform;
		// Facing forward from z 8, the sports car's sphere (centre 10, radius 1) is 1 m ahead;
		// from z 5 it is 4 m ahead and no prompt shows, nor from 26.5 with both cars behind.
		player.position = new Vector3(0, 0, 8);
		Engine.Frame(frame);
		Assert.StartsWith("screen: LockedPrompt \"Drive 0.3 km and pay 20 coins to hire this vehicle.\" | ShopPanel | PlayerControls\n", Screen());
		player.position = new Vector3(0, 0, 5);
		Engine.Frame(frame);
		Assert.StartsWith("screen: PlayerControls\n", Screen());
		DBManager.SetFunds("coins", 20);
		PlayerPrefs.SetFloat("Total Distance", 300);
		player.position = new Vector3(0, 0, 8);
		Engine.Frame(frame);
		Assert.StartsWith("screen: UnlockedPrompt | PlayerControls\n", Screen());
		player.position = new Vector3(0, 0, 26.5f);
		Engine.Frame(frame);
		Assert.StartsWith("screen: PlayerControls\n", Screen());
	}

	[Fact]
	public void EntrarHiresTheCarInFront() {
		DBManager.SetFunds("coins", 25);
		PlayerPrefs.SetFloat("Total Distance", 300);
		var look = Open<RCCEnterExitCamera>(1);
		look.transform.position = new Vector3(0, 0, 8);
		Engine.Frame(frame);
		Press("Entrar");
		var car = look.required;
		var controller = car.GetComponent<RCCCarControllerV2>();
		// 25 coins less the price of 20.
		Assert.Equal(5, DBManager.GetFunds("coins"));
		Assert.True(controller.canControl && controller.engineRunning);
		Assert.True(car.mainCamera.GetComponent<Camera>().enabled);
		Assert.Same(car.transform, car.mainCamera.GetComponent<RCCCarCamera>().playerCar);
		Assert.StartsWith("screen: CarPanel | DriveDistance \"0.30 km\"\n", Screen());
	}

	[Fact]
	public void DrivingSavesTheTotalAndPaysCoins() {
		var player = Open<RCCEnterExitCamera>(1).transform;
		// From the origin the player faces the free starter car 2.5 m ahead. 300 m pay 30 coins;
		// hiring the sports car then costs 20, leaving 10, and 100 m more pay 10.
		Press("Entrar");
		Drive(300);
		Assert.Equal(300f, PlayerPrefs.GetFloat("Total Distance"));
		Assert.Equal(30, DBManager.GetFunds("coins"));
		Wait(1);
		Press("Entrar");
		player.position = new Vector3(0, 0, 8);
		Engine.Frame(frame);
		Press("Entrar");
		Drive(100);
		Assert.Equal(400f, PlayerPrefs.GetFloat("Total Distance"));
		Assert.Equal(20, DBManager.GetFunds("coins"));
		Assert.StartsWith("screen: CarPanel | DriveDistance \"0.40 km\"\n", Screen());
	}

	[Fact]
	public void EntrarAfterTheDelayGetsOut() {
		var look = Open<RCCEnterExitCamera>(1);
		Press("Entrar");
		var car = look.required;
		Drive(20);
		// A quarter turn about y, which getting out resets to identity.
		look.transform.rotation = new Quaternion { y = 0.7071f, w = 0.7071f };
		Wait(1);
		Press("Entrar");
		Assert.Equal(car.getOutPosition.position, look.transform.position);
		Assert.Equal(Quaternion.identity, look.transform.rotation);
		Assert.True(look.gameObject.activeSelf && car.playerControls.activeSelf && !car.panelCoche.activeSelf);
		Assert.False(car.GetComponent<RCCCarControllerV2>().canControl);
	}
}
