// The host's commands, as a player works the device: wait, tap, drag, type, gui, dialog, send,
// load, look and quit.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game from text: the first word picks the action, the rest are its arguments, and most
/// actions end with Step so their effect shows in the following frame.
/// </summary>
public class Commands
{
	/// <summary>
	/// Fractions of a collider's bounds that Aim tries on each axis; 0.5 comes first, so the centre
	/// is tried before points moving toward the edges, 81 points per camera.
	/// </summary>
	static readonly float[] grid = { 0.5f, 0.3f, 0.7f, 0.1f, 0.9f, 0.2f, 0.8f, 0.4f, 0.6f };

	public bool Done { get; private set; }

	/// <summary>Builds the scenes and loads the given one.</summary>
	public Commands(string scene)
	{
		// Scenes.Register adds each builder by name with Host.AddScene, so it comes after Reset
		// and before the named scene is loaded.
		Host.Reset();
		Scenes.Register();
		Host.LoadScene(scene);
	}

	/// <summary>Runs one command line and returns what it prints.</summary>
	public string Run(string line)
	{
		// Empty entries are dropped, so repeated spaces are harmless and a blank line returns
		// nothing.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return string.Empty;
		try
		{
			switch (w[0])
			{
				case "wait": Host.Run(Num(w[1])); return string.Empty;
				case "tap": return Press(w[1], 0, 0, 0);
				// The offsets are screen distances spread evenly over 10 frames, so "drag X 100 0"
				// moves the pointer 10 right per frame and releases 100 right of the press.
				case "drag": return Press(w[1], Num(w[2]), Num(w[3]), 10);
				// The text is cut from the trimmed line, not from w, so inner runs of spaces
				// survive: "type a  b" types "a  b", and a bare "type" types the empty string.
				case "type": return Host.Type(line.Trim().Length > 5 ? line.Trim().Substring(5) : string.Empty) ? Step() : "nothing to type into\n";
				case "gui": Host.ClickGUI(new Vector2(Num(w[1]), Num(w[2]))); return Step();
				// Only the exact word yes answers yes; any other word answers no.
				case "dialog": return DialogManager.Instance.Answer(w[1] == "yes") ? Step() : "no dialog is open\n";
				case "send": return Send(w[1], w[2], w.Skip(3).ToArray());
				case "load": Host.LoadScene(w[1]); return string.Empty;
				// The remaining words are rejoined, so a name with a space such as Main Camera can
				// be looked up.
				case "look": return w.Length > 1 ? LookAt(string.Join(" ", w.Skip(1))) : Look();
				case "quit": Done = true; return string.Empty;
				default: return "unknown command: " + w[0] + "\n";
			}
		}
		catch (IndexOutOfRangeException) { return "missing argument: " + line + "\n"; }
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string Step() { Host.Frame(); return string.Empty; }

	// Presses where a camera's ray hits the object first, moves the pointer over the given
	// frames, then releases.
	static string Press(string name, float dx, float dy, int frames)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return "no active object " + name + "\n";
		Vector2 p;
		if (!Aim(go, out p)) return "cannot reach " + name + "\n";
		Host.SetPointer(p, true);
		Host.Frame();
		// A tap passes frames 0, so this loop is skipped and the release lands on the pressed
		// point.
		for (int i = 1; i <= frames; i++)
		{
			Host.SetPointer(new Vector2(p.x + dx * i / frames, p.y + dy * i / frames), true);
			Host.Frame();
		}
		Host.SetPointer(new Vector2(p.x + dx, p.y + dy), false);
		return Step();
	}

	/// <summary>
	/// The first grid point that is on screen and whose ray reaches this collider first wins, so a
	/// point covered by another collider is skipped; without a collider the first on-screen point
	/// is taken with no raycast.
	/// </summary>
	static bool Aim(GameObject go, out Vector2 screen)
	{
		Collider c = go.GetComponent<Collider>();
		Bounds b = c != null ? c.bounds : new Bounds(go.transform.position, go.transform.position);
		foreach (Camera cam in Camera.allCameras)
			foreach (float fx in grid)
				foreach (float fy in grid)
				{
					Vector3 s = cam.WorldToScreenPoint(new Vector3(b.min.x + (b.max.x - b.min.x) * fx, b.min.y + (b.max.y - b.min.y) * fy, b.min.z));
					if (s.x < 0 || s.y < 0 || s.x >= Screen.width || s.y >= Screen.height) continue;
					RaycastHit hit;
					if (c == null || (Physics.Raycast(cam.ScreenPointToRay(s), out hit) && hit.collider == c)) { screen = s; return true; }
				}
		screen = Vector2.zero;
		return false;
	}

	// Calls the method as a UI event would; an argument is a number, a word, or the name of an
	// object whose component (or itself) the parameter takes.
	static string Send(string name, string method, string[] args)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) return "no active object " + name + "\n";
		// The first method with that name and argument count, in component order, is invoked and
		// Send returns; of overloads sharing a count, the first one met is used.
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != args.Length) continue;
				object result = m.Invoke(mb, ps.Select((p, i) => Arg(args[i], p.ParameterType)).ToArray());
				if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
				return Step();
			}
		return name + " has no " + method + " taking " + args.Length + "\n";
	}

	/// <summary>
	/// A component parameter takes that component from the object named s, a GameObject the object
	/// itself; other types go through Convert.ChangeType, so "3" becomes 3 for an int.
	/// </summary>
	static object Arg(string s, Type type)
	{
		if (typeof(Component).IsAssignableFrom(type)) return GameObject.Find(s).GetComponent(type);
		if (type == typeof(GameObject)) return GameObject.Find(s);
		return type == typeof(string) ? s : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}

	static string Path(GameObject go) { return go.transform.parent == null ? go.name : go.transform.parent.name + "/" + go.name; }

	static string Look()
	{
		StringBuilder sb = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Host.Objects)
		{
			TextMesh t = go.GetComponent<TextMesh>();
			// Newlines are escaped so each object stays on one output line.
			if (t != null && go.activeInHierarchy) sb.Append(Path(go) + ": " + t.text.Replace("\n", "\\n") + "\n");
		}
		return sb.ToString();
	}

	static string LookAt(string name)
	{
		// Active objects sort first, since false orders before true, so an inactive one is shown
		// only when no active one has the name.
		GameObject go = Host.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
		if (go == null) return "no object " + name + "\n";
		Transform t = go.transform;
		StringBuilder sb = new StringBuilder(Path(go) + ": position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale);
		Renderer r = go.GetComponent<Renderer>();
		Material m = r != null ? r.sharedMaterial : null;
		if (m != null)
		{
			sb.Append(" material " + m.name + (m.mainTexture != null ? " texture " + m.mainTexture.name : string.Empty));
			sb.Append(" color " + m.color + " offset " + m.mainTextureOffset);
			// The material's non-public floats dictionary is read so _Shininess is printed only
			// when it holds that key.
			IDictionary floats = (IDictionary)typeof(Material).GetField("floats", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m);
			if (floats.Contains("_Shininess")) sb.Append(" _Shininess " + m.GetFloat("_Shininess").ToString("F2", CultureInfo.InvariantCulture));
		}
		if (r is SpriteRenderer) sb.Append(" sprite color " + ((SpriteRenderer)r).color);
		return sb.Append(" active " + go.activeInHierarchy + "\n").ToString();
	}
}
