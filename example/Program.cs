// The start: does the engine's part (frames, input, a text screen) around the game's Main.
// Reads one command a line from standard input: open shop|zodiac|friends, click PATH, press PATH,
// release PATH, wait SECONDS, show. PATH is a child path under the open window.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

new GameObject("Main").AddComponent<Main>();
Frames(1, 1 / 30f);
string line;
while ((line = Console.ReadLine()) != null)
{
	// Only the first space splits, so a PATH may hold spaces; a blank line gives words[0] == ""
	// and falls into the empty case.
	string[] words = line.Trim().Split(' ', 2);
	string arg = words.Length > 1 ? words[1] : "";
	Console.WriteLine("> " + line.Trim());
	switch (words[0])
	{
		case "open":
			// Every window except the tip layer is destroyed first, so one open command leaves at
			// most one window; an unknown name still closes them all.
			foreach (Transform window in Windows())
				UnityEngine.Object.Destroy(window.gameObject);
			if (arg == "shop")
				UIManager.Open<DevilStoreUI>();
			else if (arg == "zodiac")
				UIManager.Open<ZodiacUI>();
			else if (arg == "friends")
				UIManager.Open<DeleteFriendUI>().SetFriendListData(Profile.Instance.friends);
			else
				Console.WriteLine("open shop, zodiac or friends");
			break;
		case "click":
		case "press":
		case "release":
			// Windows are searched from the root's last child back to its first. The first one
			// whose Transform.Find resolves PATH wins, so a match in a later window shadows one in
			// an earlier window.
			GameObject target = Windows().Reverse().Select(w => w.Find(arg)).FirstOrDefault(t => t != null)?.gameObject;
			if (target == null)
				Console.WriteLine("no object " + arg);
			else if (words[0] == "click")
				Engine.Click(target);
			else
				Engine.Press(target, words[0] == "press");
			break;
		case "wait":
			float seconds = float.Parse(arg, CultureInfo.InvariantCulture);
			// Steps about 30 frames a second, clamped to 1 to 300 frames, with dt chosen so the
			// total equals seconds. wait 2 gives 60 frames of 1/30 s, wait 20 gives 300 frames of
			// 1/15 s, and wait 0.01 gives one frame of 0.01 s.
			int n = Math.Max(1, Math.Min((int)(seconds * 30), 300));
			Frames(n, seconds / n);
			break;
		case "show":
			// Unlike Windows, this lists every active child of the root, the tip layer included.
			foreach (Transform window in Children(UIManager.root).Where(t => t.gameObject.activeSelf))
				Show(window, 0);
			break;
		case "":
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
	}
	// Every line, blank or unknown ones too, is followed by three frames so the command's effects
	// play out before the next line is read.
	Frames(3, 1 / 30f);
}

static void Frames(int n, float dt)
{
	for (int i = 0; i < n; i++)
		Engine.Frame(dt);
}

static Transform[] Children(Transform t)
{
	return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).ToArray();
}

// The child carrying AwardTipsManager is the tip layer that Main adds, so open and the find
// commands never touch it.
static Transform[] Windows()
{
	return Children(UIManager.root).Where(t => t.GetComponent<AwardTipsManager>() == null).ToArray();
}

static void Show(Transform t, int depth)
{
	// Indents two spaces per depth and appends a marker only where a value differs from its
	// default. A disabled widget at depth 1 with alpha 0.5 prints "  Name (hidden) alpha=0.5".
	string s = new string(' ', depth * 2) + t.gameObject.name;
	UIWidget widget = t.GetComponent<UIWidget>();
	if (widget != null && !widget.enabled)
		s += " (hidden)";
	if (t.GetComponent<UILabel>() != null)
		s += " \"" + t.GetComponent<UILabel>().text?.Replace("\n", "\\n") + "\"";
	if (t.GetComponent<UISprite>() != null)
		s += " sprite=" + t.GetComponent<UISprite>().spriteName;
	if (t.GetComponent<UISlider>() != null)
		s += " value=" + t.GetComponent<UISlider>().value.ToString("0.##", CultureInfo.InvariantCulture);
	if (widget != null && widget.alpha != 1)
		s += " alpha=" + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture);
	if (t.localScale.x != 1 || t.localScale.y != 1)
		s += " scale=" + t.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) + "," + t.localScale.y.ToString("0.##", CultureInfo.InvariantCulture);
	Console.WriteLine(s);
	foreach (Transform child in Children(t).Where(c => c.gameObject.activeSelf))
		Show(child, depth + 1);
}
