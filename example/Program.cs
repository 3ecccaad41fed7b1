// The start: plays the host. It starts the server stand-in, points the game's web requests at it,
// takes the screen and network given on the first lines, runs the splash until IntroScene opens,
// then turns each typed command into game time, touches and button presses until quit or the end
// of input. All that the game does happens in src/.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		using GameServer server = new GameServer(args.Length > 0 ? args[0] + ".server" : null);
		WWW.Redirect = server.Url;
		if (args.Length > 0)
			Host.UsePrefsFile(args[0]);
		Scenes.Register(server.Url);
		// The phone's screen and network, given first, are there before the game starts.
		string line;
		while ((line = Console.ReadLine()?.TrimEnd('\r')) != null && new[] { "screen", "offline", "online" }.Contains(line.Split(' ')[0]))
			Command(line);
		Scenes.Open();
		Show("EnterName");
		Show("Profile");
		while (line != null && Command(line))
			line = Console.ReadLine()?.TrimEnd('\r');
		Host.Quit();
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.FirstOrDefault())
			{
				case null: break;
				case "quit": return false;
				case "wait": Host.RunSeconds(Number(w[1])); break;
				case "name":
					GameManager._obj.m_userName = line.Length > 5 ? line.Substring(5) : "";
					Press("EnterName", "ContinueGame");
					Show("Profile");
					break;
				case "play":
					GameManager._obj.WICKETS_SELECTED = int.Parse(w[1]);
					GameManager._obj.GAME_SCORE = int.Parse(w[2]);
					GameManager._obj.BALLS_FACED = int.Parse(w[3]);
					Host.LoadScene("GameOverScene");
					break;
				case "press": Press(w[1], w[2], w.Length > 3 ? w[3] : null); break;
				case "tap": Host.Tap(Number(w[1]), Number(w[2])); break;
				case "show": Show(w[1]); break;
				case "load": Host.LoadScene(w[1]); break;
				case "screen":
					Screen.width = int.Parse(w[1]);
					Screen.height = int.Parse(w[2]);
					Screen.dpi = Number(w[3]);
					break;
				case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
				case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
				case "prefs":
					foreach (var pref in Host.Prefs)
						Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
					break;
				case "pause":
					Host.Pause(true);
					Host.Pause(false);
					break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException or FormatException or InvalidCastException or System.Collections.Generic.KeyNotFoundException)
		{
			Console.WriteLine("cannot do: " + line);
		}
		return true;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>A button press: calls the public method on the first of the object's scripts that has it.</summary>
	public static void Press(string objectName, string method, string arg = null)
	{
		GameObject go = GameObject.Find(objectName);
		foreach (MonoBehaviour script in go ? go.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			if (m == null)
				continue;
			try
			{
				object result = m.Invoke(script, m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
				if (m.ReturnType != typeof(void))
					Console.WriteLine(result);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			return;
		}
		Console.WriteLine("not found: " + objectName + " " + method);
	}

	/// <summary>Prints the object's tree: name, active, position, scale and what its components show.</summary>
	public static void Show(string objectName)
	{
		GameObject go = GameObject.Find(objectName);
		if (go)
			Print(go.transform, 0);
		else
			Console.WriteLine("not found: " + objectName);
	}

	static void Print(Transform t, int depth)
	{
		GameObject go = t.gameObject;
		Console.WriteLine(new string(' ', 2 * depth) + go.name + (go.activeSelf ? "" : " (inactive)") + " pos " + t.position + " scale " + t.localScale
			+ string.Concat(go.GetComponents<Component>().Select(Describe)));
		for (int i = 0; i < t.childCount; i++)
			Print(t.GetChild(i), depth + 1);
	}

	static string Describe(Component c) => c switch
	{
		RectTransform r => " anchored " + r.anchoredPosition,
		Text text => " text \"" + text.text + "\" " + text.color,
		Image image => " image " + (image.sprite ? image.sprite.name : "none"),
		SpriteRenderer s => " sprite " + (s.sprite ? s.sprite.name : "none"),
		Renderer r => " colour " + r.material.color,
		AudioSource a => (a.isPlaying ? " playing" : " stopped") + (a.mute ? " muted" : ""),
		Animator a => " load " + a.GetBool("load"),
		_ => ""
	};
}
