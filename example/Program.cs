// The start: the game from its title screen on, with the engine's part played by Engine. Each line of standard
// input is a step: "Component.Method" clicks that public method, as a GUI button bound to it would, and
// "Escape" holds Escape for one frame. After each step, each control that the step changed is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	
	public static void Main() {
		Engine.Boot();
		Dictionary<string, string> shown = Show(new Dictionary<string, string>());
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			string[] click = line.Split('.');
			Component target = click.Length == 2 ? Engine.Find(click[0]) : null;
			MethodInfo method = target?.GetType().GetMethod(click[1], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (line == "Escape") {
				Input.held.Add(KeyCode.Escape);
			} else if (method == null) {
				Console.WriteLine("Can't follow \"" + line + "\": type Escape or Component.Method, such as Garage.BuyCar");
				continue;
			}
			Console.WriteLine("> " + line);
			try {
				method?.Invoke(target, null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
			bool goesOn = Engine.Frame();
			Input.held.Clear();
			shown = Show(shown);
			if (!goesOn) {
				return;
			}
		}
	}
	
	// prints each object whose state differs from before, and returns the states now
	static Dictionary<string, string> Show(Dictionary<string, string> before) {
		Dictionary<string, string> now = Engine.named.ToDictionary(o => o.Key, o => State(o.Value));
		foreach (KeyValuePair<string, string> o in now) {
			if (!before.TryGetValue(o.Key, out string was) || was != o.Value) {
				Console.WriteLine("  " + o.Key + ": " + o.Value);
			}
		}
		return now;
	}
	
	static string State(GameObject go) {
		dfControl control = go.GetComponent<dfControl>();
		if (control == null) {
			return go.activeSelf ? "active" : "inactive";
		}
		string state = control.IsVisible ? "shown" : "hidden";
		if (control is dfLabel label && label.Text != null) {
			state += " \"" + label.Text + "\"";
		}
		if (control is dfSprite sprite && sprite.SpriteName != null) {
			state += " sprite " + sprite.SpriteName;
		}
		if (control is dfProgressBar bar) {
			state += " value " + bar.Value.ToString("0.###", CultureInfo.InvariantCulture);
		}
		if (control is dfButton button) {
			state += button.IsEnabled ? " enabled" : " disabled";
		}
		return state;
	}
}
