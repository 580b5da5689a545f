// The two scenes, built in code as Unity would load them, with the fields the Inspector would set:
// level 0 the main menu, level 1 the city.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Seconds each Engine.Frame call advances here; Wait divides by it, so one second is ten
	/// frames.
	/// </summary>
	public const float frame = 0.1f;
	/// <summary>
	/// Indexed by Application.LoadLevel: 0 builds the menu, 1 the city.
	/// </summary>
	public static readonly Action[] levels = { Menu, City };
	/// <summary>
	/// Every UI object from Ui, never cleared; Print drops those of earlier levels by checking
	/// Engine.objects and lists the rest in creation order.
	/// </summary>
	static readonly List<GameObject> screen = new();

	/// <summary>
	/// The parent is set first because the parent setter keeps the world position; the offset set
	/// next is then relative to the parent, or a world position when there is none.
	/// </summary>
	static GameObject Child(string name, GameObject parent, Vector3 offset) {
		var o = new GameObject(name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = offset;
		return o;
	}

	// A panel, prompt or text on the screen.
	static GameObject Ui(string name, bool shown, GameObject parent = null) {
		var o = Child(name, parent, Vector3.zero);
		o.SetActive(shown);
		screen.Add(o);
		return o;
	}

	static Light Lamp(string name, GameObject parent, bool on) {
		var lamp = Child(name, parent, Vector3.zero).AddComponent<Light>();
		lamp.enabled = on;
		return lamp;
	}

	public static void Menu() {
		var menu = new GameObject("Menu");
		menu.AddComponent<AudioSource>();
		var manager = menu.AddComponent<MenuManager>();
		manager.mainPanel = Ui("MainPanel", true);
		manager.shopPanel = Ui("ShopPanel", false);
		manager.coinsText = Ui("Coins", true).AddComponent<Text>();
		manager.distanceText = Ui("Distance", true).AddComponent<Text>();
	}

	public static void City() {
		// Tagged for FindWithTag; its radius-0.5 collider is what the mission zone's trigger sees.
		var player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<SphereCollider>();
		var look = player.AddComponent<RCCEnterExitCamera>();
		look.rayo = Child("Rayo", player, Vector3.zero);
		look.unlockedText = Ui("UnlockedPrompt", false);
		look.lockedText = Ui("LockedPrompt", false);
		look.lockedUiText = look.lockedText.AddComponent<Text>();
		look.shopPanel = Ui("ShopPanel", false);
		var camera = new GameObject("CarCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<RCCCarCamera>();
		var controls = Ui("PlayerControls", true);
		var carPanel = Ui("CarPanel", false);
		// Under the car panel, so Print lists it only while that panel is active.
		var driven = Ui("DriveDistance", true, carPanel).AddComponent<Text>();
		new GameObject("CoinSound") { tag = "CoinSound" }.AddComponent<AudioSource>();

		// Each car sits z metres up the world forward axis with a radius-1 collider and an exit
		// point 2.5 m behind it, shares the one camera, player and UI, and costs metres driven
		// plus coins.
		void Car(string name, float z, float metres, int coins) {
			var car = Child(name, null, new Vector3(0, 0, z));
			car.AddComponent<SphereCollider>().radius = 1;
			car.AddComponent<RCCCarControllerV2>();
			car.AddComponent<RCCCarCameraConfig>();
			var brakes = car.AddComponent<BrakeLights>();
			brakes.redCenter = Lamp(name + " brake centre", car, false);
			brakes.redRight = Lamp(name + " brake right", car, false);
			brakes.redLeft = Lamp(name + " brake left", car, false);
			var hire = car.AddComponent<RCCEnterExitCar>();
			hire.mainCamera = camera;
			hire.vehicle = car;
			hire.FPSPlayer = player;
			hire.getOutPosition = Child(name + " exit", car, new Vector3(0, 0, -2.5f)).transform;
			hire.requiredDistance = metres;
			hire.coinsToBuy = coins;
			hire.coinValue = 10;
			hire.targetDistance = 100;
			hire.distanceText = driven;
			hire.unlockedText = look.unlockedText;
			hire.lockedText = look.lockedText;
			hire.lockedUiText = look.lockedUiText;
			hire.playerControls = controls;
			hire.panelCoche = carPanel;
		}
		// The free starter car's exit point lands on the origin, where the player starts; the
		// sports car needs 300 m and 20 coins.
		Car("StarterCar", 2.5f, 0, 0);
		Car("SportsCar", 10, 300, 20);

		var post = Child("TrafficLight", null, new Vector3(4, 0, 15));
		var traffic = post.AddComponent<TrafficLights>();
		traffic.red = Lamp("Red", post, true);
		traffic.yellow = Lamp("Amber", post, false);
		traffic.green = Lamp("Green", post, false);
		// Engine.Frame fires OnTriggerEnter here when another collider's centre comes within 2
		// plus that collider's radius: 2.5 m for the player.
		var zone = Child("MissionZone", null, new Vector3(0, 0, 30));
		var trigger = zone.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.radius = 2;
		zone.AddComponent<MissionControl>().panelMision = Ui("MissionPanel", false);
	}

	// Walks or drives the body about a metre a frame along its forward axis.
	public static void Move(GameObject body, float metres) {
		// One whole-metre step per frame along the rotated forward axis: 2.5 m gives 3 steps of
		// about 0.83 m; 0 runs no frame; a null body does nothing.
		int steps = (int)MathF.Ceiling(MathF.Abs(metres));
		for (int i = 0; i < steps && body != null; i++) {
			body.transform.position += body.transform.TransformDirection(Vector3.forward) * (metres / steps);
			Engine.Frame(frame);
		}
	}

	public static void Wait(float seconds) {
		// Rounded: 9.5 s gives 95 frames, 0.04 s none.
		for (int i = 0; i < MathF.Round(seconds / frame); i++)
			Engine.Frame(frame);
	}

	public static void Print() {
		// Only objects of the current level that are active along with their parents; one with a
		// Text adds its text in quotes.
		var shown = screen.Where(o => Engine.objects.Contains(o) && o.activeInHierarchy)
			.Select(o => o.GetComponent<Text>() is Text text ? o.name + " \"" + text.text + "\"" : o.name);
		var lights = Engine.Active<Light>().Where(l => l.enabled).Select(l => l.gameObject.name);
		bool music = Engine.Active<MenuManager>().Any(m => m.menuMusic.isPlaying);
		Console.WriteLine("screen: " + string.Join(" | ", shown));
		Console.WriteLine("lights on: " + string.Join(", ", lights) + "; music " + (music ? "on" : "off")
			+ "; quality " + QualitySettings.GetQualityLevel() + "; coins " + SIS.DBManager.GetFunds("coins"));
	}
}
