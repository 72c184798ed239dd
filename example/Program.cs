// The start: plays the Unity player's part. Loads the scene's scripts, then takes one call a line from
// standard input (`Name args`, `AMenu.yes true`, `CoinsManager.gold 30`, `touch X Y`, `wait S`),
// and runs one frame after each line.
using System.Reflection;
using UnityEngine;

// Keys are what a `Name.field` line looks up; AddComponent runs each script's Awake here, before
// any input is read.
var scene = new Dictionary<string, MonoBehaviour> {
	["AMenu"] = new GameObject("AMenu").AddComponent<AMenu>(),
	["CoinsManager"] = new GameObject("CoinsManager").AddComponent<CoinsManager>(),
};
var api = Adunion4Unity.Instance;

string line;
while ((line = Console.ReadLine()) != null) {
	// A one-word line gives an empty argument array through words[1..]; a blank line calls nothing
	// but still runs a frame.
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length > 0 && !Run(words[0], words[1..]))
		Console.WriteLine("no call fits: " + line);
	Engine.Frame();
}

bool Run(string name, string[] args) {
	if (name == "touch" && args.Length == 2 && float.TryParse(args[0], out var x) && float.TryParse(args[1], out var y)) {
		Engine.BeginTouch(x, y);
		return true;
	}
	// Engine.Run rounds seconds times 50 to whole frames, so `wait 0.01` (0.5 frames, rounded to
	// even) runs none.
	if (name == "wait" && args.Length == 1 && float.TryParse(args[0], out var seconds)) {
		Engine.Run(seconds);
		return true;
	}
	var part = name.Split('.');
	if (part.Length == 2 && args.Length == 1 && scene.TryGetValue(part[0], out var script)) {
		// GetField with no flags sees only public fields; an unknown field or an unparsable word
		// makes the line fail.
		var field = script.GetType().GetField(part[1]);
		var value = field == null ? null : Parse(args[0], field.FieldType);
		if (value != null)
			field.SetValue(script, value);
		return value != null;
	}
	// DeclaredOnly leaves out inherited methods; if a word fails to parse for one overload, the
	// next with the same argument count gets its turn.
	foreach (var m in typeof(Adunion4Unity).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
		var ps = m.GetParameters();
		if (m.Name != name || ps.Length != args.Length)
			continue;
		var values = ps.Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
		if (values.Contains(null))
			continue;
		var result = m.Invoke(api, values);
		if (m.ReturnType != typeof(void))
			Console.WriteLine(name + ": " + result);
		return true;
	}
	return false;
}

// Only string, int and bool parse, so a method with any other parameter type never matches.
static object Parse(string word, Type type) =>
	type == typeof(string) ? word :
	type == typeof(int) && int.TryParse(word, out var i) ? i :
	type == typeof(bool) && bool.TryParse(word, out var b) ? b : null;
