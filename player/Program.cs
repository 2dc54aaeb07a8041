using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the scene named first on the command line (Title, Intro, Credits or ThankYou; default
/// Title), then does the actions given after it in turn: "escape" presses that key, "click" clicks
/// the mouse, and any other text clicks the GUI button of that text. Each action waits until the
/// screen has settled (no coroutine waiting, the GUI unchanged for a second). It prints each
/// scene load, the GUI texts whenever they change ([buttons] in brackets) and each sound started,
/// and ends on Application.Quit, on a scene it has no builder for, or 15 s after its last action.
/// </summary>
public static class Program {

	static bool ended;
	static string shown = "";
	static float settled;

	public static int Main (string[] args) {
		Scenes.Register();
		int start = Scenes.Title;
		if (args.Length > 0 && !Scene(args[0], out start)) {
			Console.Error.WriteLine("No scene " + args[0] + ": Title, Intro, Credits or ThankYou");
			return 2;
		}
		Host.sceneLoaded = (index, name) => {
			ShowTexts();
			Print("scene " + index + " " + (Host.HasScene(index) ? name : "(no builder: the run ends here)"));
			ended |= !Host.HasScene(index);
		};
		Host.soundStarted = clip => Print("sound " + clip);
		Host.log = message => Console.Error.WriteLine(message);
		Host.Load(start);
		for (int i = 1; i < args.Length && !Over(); i++) {
			string action = args[i];
			bool button = action != "escape" && action != "click";
			float waited = 0f;
			while (!Over() && (settled < 1f || Host.routineCount > 0 || (button && !Host.texts.Contains("[" + action + "]")))) {
				if ((waited += Host.frameTime) > 60f) {
					Console.Error.WriteLine("No \"" + action + "\" to do within 60 s");
					return 1;
				}
				Frame();
			}
			if (Over()) break;
			Print("> " + action);
			settled = 0f;
			if (action == "escape") Host.PressKey("escape");
			else if (action == "click") Host.ClickMouse();
			else Host.Click(action);
		}
		for (float t = 0f; t < 15f && !Over(); t += Host.frameTime) Frame();
		if (Host.quit) Print("quit");
		return 0;
	}

	static bool Scene (string name, out int index) {
		for (index = 0; index < 10; index++) {
			if (Host.HasScene(index) && string.Equals(Host.SceneName(index), name, StringComparison.OrdinalIgnoreCase)) return true;
		}
		return false;
	}

	static bool Over () { return ended || Host.quit; }

	static void Frame () {
		Host.Frame();
		settled = ShowTexts() ? 0f : settled + Host.frameTime;
	}

	// Prints the GUI texts of the last frame if they changed; true if they did.
	static bool ShowTexts () {
		List<string> texts = Host.texts.ConvertAll(t => t == "" ? "(image)" : t.Replace("\n", " "));
		string now = string.Join(" | ", texts);
		if (now == shown) return false;
		Print(now == "" ? "(no text)" : now);
		shown = now;
		return true;
	}

	static void Print (string line) {
		Console.WriteLine("[" + Time.time.ToString("0.00").PadLeft(6) + "s] " + line);
	}
}
