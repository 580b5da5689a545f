using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests {
	static void Load(Action build) {
		Engine.levels = new[] { build };
		Application.LoadLevel(0);
	}

	static void Run(float seconds) {
		for (float t = 0; t < seconds; t += 0.5f)
			Engine.Frame(0.5f);
	}

	[Fact]
	public void TrafficLightsCycleRedAmberGreen() {
		TrafficLights lights = null;
		Load(() => {
			var post = new GameObject("TrafficLight");
			lights = post.AddComponent<TrafficLights>();
			lights.red = post.AddComponent<Light>();
			lights.yellow = post.AddComponent<Light>();
			lights.green = post.AddComponent<Light>();
		});
		foreach (var (until, red, amber, green) in new[] { (9.5f, true, false, false), (12f, false, true, false), (23f, false, false, true), (25f, true, false, false) }) {
			Run(until - Time.time);
			Assert.Equal((red, amber, green), (lights.red.enabled, lights.yellow.enabled, lights.green.enabled));
		}
	}

	[Fact]
	public void BrakeLightsSwitchAllThree() {
		BrakeLights brakes = null;
		Load(() => {
			var car = new GameObject("Car");
			brakes = car.AddComponent<BrakeLights>();
			brakes.redCenter = car.AddComponent<Light>();
			brakes.redRight = car.AddComponent<Light>();
			brakes.redLeft = car.AddComponent<Light>();
		});
		Engine.Frame(0.5f);
		var lamps = new[] { brakes.redCenter, brakes.redRight, brakes.redLeft };
		brakes.LightsOff();
		Assert.All(lamps, lamp => Assert.False(lamp.enabled));
		brakes.LightsOn();
		Assert.All(lamps, lamp => Assert.True(lamp.enabled));
	}

	[Fact]
	public void MissionZoneShowsPanelForPlayerOrCarOnly() {
		GameObject panel = null, body = null;
		Load(() => {
			var zone = new GameObject("MissionZone");
			var trigger = zone.AddComponent<SphereCollider>();
			trigger.isTrigger = true;
			trigger.radius = 2;
			panel = new GameObject("MissionPanel");
			panel.SetActive(false);
			zone.AddComponent<MissionControl>().panelMision = panel;
			body = new GameObject("Body");
			body.AddComponent<SphereCollider>();
			body.transform.position = new Vector3(0, 0, 10);
		});
		foreach (var (tag, shows) in new[] { ("Untagged", false), ("Car", true), ("Player", true) }) {
			body.tag = tag;
			body.transform.position = Vector3.zero;
			Engine.Frame(0.5f);
			Assert.Equal(shows, panel.activeSelf);
			body.transform.position = new Vector3(0, 0, 10);
			Engine.Frame(0.5f);
			Assert.False(panel.activeSelf);
		}
	}
}
