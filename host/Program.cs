// The start: starts the stand-in server (unless told where one runs), loads the game's boot scene, runs the player
// loop and turns each typed line into a click: "<object> <method> [argument]", "labels" or "quit".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using GameServer;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Dictionary<string, string> o = new Dictionary<string, string>();
			// Takes the arguments in pairs and strips leading dashes from each key, so "--server
			// remote --game-port 3014" gives server=remote and game-port=3014; a trailing key
			// without a value is dropped, and a repeated key keeps its last value.
			for (int i = 0; i + 1 < args.Length; i += 2) o[args[i].TrimStart('-')] = args[i + 1];
			string Opt(string name, string otherwise) { string v; return o.TryGetValue(name, out v) ? v : otherwise; }

			PlayerLoop.PrefsPath = Opt("prefs", PlayerLoop.PrefsPath);
			if (o.ContainsKey("fb-id"))
				FB.Identity = new FBIdentity { Id = o["fb-id"], FirstName = Opt("fb-first-name", "Local"), LastName = Opt("fb-last-name", "Player"),
					Email = Opt("fb-email", ""), FriendIds = Opt("fb-friends", "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList() };
			StandInServer server = null;
			// Any value other than "start" uses a server already running elsewhere, and the ports
			// then come from the options or default to 3014 and 8080.
			if (Opt("server", "start") == "start")
			{
				server = new StandInServer(int.Parse(Opt("game-port", "0")), int.Parse(Opt("http-port", "0")));
				server.Start();
			}
			// When a server was started, its own GamePort and HttpPort are used instead of the
			// option values.
			Scenes.Start(server != null ? server.GamePort : int.Parse(Opt("game-port", "3014")), server != null ? server.HttpPort : int.Parse(Opt("http-port", "8080")));

			new Thread(() =>
			{
				string line;
				// The reading thread only posts work, so each Command runs on the loop thread
				// inside Frame; copying into l gives each posted command its own text, since line
				// is reused by the next read. End of input or "quit" posts Quit.
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { string l = line; PlayerLoop.Post(() => Command(l)); }
				PlayerLoop.Post(PlayerLoop.Quit);
			}) { IsBackground = true }.Start();
			// The main thread runs one frame about every 15 ms until a posted Quit sets
			// QuitRequested.
			while (!PlayerLoop.QuitRequested)
			{
				PlayerLoop.Frame();
				Thread.Sleep(15);
			}
			if (server != null) server.Dispose();
			return 0;
		}

		public static void Command(string line)
		{
			// Splits into at most three words, so the argument keeps its inner spaces: "Panel
			// SetText hello world" becomes Panel, SetText and "hello world".
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			if (words[0] == "labels")
			{
				foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => !string.IsNullOrEmpty(l.text)))
					Console.WriteLine("label " + label.name + ": " + label.text);
				return;
			}
			GameObject target = GameObject.Find(words[0]);
			// A found object with no method word also prints "no object".
			if (target == null || words.Length < 2) { Console.WriteLine("no object " + words[0]); return; }
			Click(target, words[1], words.Length > 2 ? words[2] : null);
		}

		/// <summary>Calls the method on the object's scripts as SendMessage does; an argument that names an object hands that
		/// object, or its component of the parameter's type.</summary>
		public static void Click(GameObject target, string method, string argument)
		{
			// Only the first method matching the name and the parameter count is invoked,
			// searching the scripts in component order, including non-public methods.
			foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
				foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1)))
				{
					object value = argument == null ? null : Argument(m.GetParameters()[0].ParameterType, argument);
					PlayerLoop.Guard(() => m.Invoke(script, value == null ? null : new[] { value }));
					return;
				}
			Console.WriteLine("no method " + method + " on " + target.name);
		}

		static object Argument(Type type, string text)
		{
			// An argument that names a scene object is used as that object, or as its component of
			// the parameter's type; any other text is parsed as an enum name or converted, so "3"
			// becomes 3 for an int parameter.
			GameObject named = GameObject.Find(text);
			if (type == typeof(GameObject) && named != null) return named;
			if (typeof(Component).IsAssignableFrom(type) && named != null) return named.GetComponent(type);
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type);
		}
	}
}
