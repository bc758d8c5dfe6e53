// Runs the game as the start does: a fresh stand-in server on free loopback ports, fresh PlayerPrefs, the scenes as
// host/ registers them, and the engine stand-in's player loop driven frame by frame.
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using GameServer;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public sealed class Play : IDisposable
	{
		public readonly StandInServer Server;

		public Play(int waitSeconds = 2, int secondMs = 100)
		{
			ResetStatics();
			PlayerLoop.PrefsPath = Path.Combine(Path.GetTempPath(), "bingo-tests-" + Guid.NewGuid() + ".json");
			PlayerLoop.Reset();
			Server = new StandInServer(0, 0, secondMs, waitSeconds);
			Server.Start();
			Scenes.Start(Server.GamePort, Server.HttpPort);
		}

		/// <summary>Runs frames until the condition holds; false when the time is up.</summary>
		public bool Until(Func<bool> condition, double seconds = 20)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds) return false;
				PlayerLoop.Frame();
				Thread.Sleep(2);
			}
			return true;
		}

		public void Frames(double seconds) { Until(() => false, seconds); }

		public void Click(string line) { Host.Program.Command(line); }

		/// <summary>Boots to the login screen.</summary>
		public Play Booted()
		{
			Assert.True(Until(() => PlayerLoop.LoadedScene == Scenes.BingoLive && SceneLoader.instance.login.activeSelf), "login screen");
			Frames(1);   // as a player would, before the first click
			return this;
		}

		/// <summary>Logs in as a guest and waits for the lobby.</summary>
		public Play InLobby()
		{
			Booted();
			Click("_ScriptObj GuestSignIn");
			Assert.True(Until(() => ScreenHandler.instance._currentScreen == UIScreen.Main && !SceneLoader.instance.cam.activeSelf), "lobby");
			return this;
		}

		/// <summary>A game as a new process starts it: the statics the last game left (flags of a room joined, rows of
		/// lists, the Facebook session, ...) are set back to their start values.</summary>
		public static void ResetStatics()
		{
			foreach (Type type in typeof(FenlaDex.Defined).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).Append(typeof(FB)))
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (type.TypeInitializer == null) continue;
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);   // the static constructor again
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)rerun.CreateDelegate(typeof(Action)))();
			}
		}

		public void Dispose()
		{
			PlayerLoop.Reset();
			Server.Dispose();
			File.Delete(PlayerLoop.PrefsPath);
			ResetStatics();
		}
	}
}
