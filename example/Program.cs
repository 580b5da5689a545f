// The start: plays the engine's part. It registers the scenes as levels, loads the menu, and turns
// typed commands into clicks, button presses, movement and frames.
using System;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using static Scenes;

Engine.levels = levels;
Application.LoadLevel(0);
Engine.Frame(frame);
Print();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
	var words = line.Trim().Split(' ', 2);
	string arg = words.Length > 1 ? words[1].Trim() : "";
	bool number = float.TryParse(arg, out float n);
	switch (words[0]) {
		case "click":
			foreach (var o in Engine.objects.ToList())
				o.SendMessage(arg, SendMessageOptions.DontRequireReceiver);
			Engine.Frame(frame);
			break;
		case "press":
			CrossPlatformInputManager.SetButtonDown(arg);
			Engine.Frame(frame);
			break;
		case "walk" when number:
			Move(GameObject.FindWithTag("Player"), n);
			break;
		case "drive" when number:
			Move(GameObject.FindWithTag("ActiveVehicle"), n);
			break;
		case "wait" when number:
			Wait(n);
			break;
		default:
			Console.WriteLine("commands: click NAME, press NAME, walk METRES, drive METRES, wait SECONDS");
			continue;
	}
	Print();
}
