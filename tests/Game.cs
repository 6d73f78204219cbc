using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melvania.Tests
{
	/// <summary>
	/// Starts a scene through the host's own builders with fresh saves, and drives it with the
	/// host's commands, as a player at the console would.
	/// </summary>
	public static class Game
	{
		static Game()
		{
			Play.Program.Register();
		}

		public static void Load(string scene, string prefs = "")
		{
			PlayerPrefs.FilePath = Path.GetTempFileName();
			PlayerPrefs.DeleteAll();
			foreach (string pair in prefs.Split(',', System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
			}
			Play.Host.Quitted = false;
			Engine.Start(scene);
			Engine.Step();
		}

		/// <summary>Runs host command lines and returns what they printed.</summary>
		public static string Do(params string[] commands)
		{
			StringWriter output = new StringWriter();
			foreach (string command in commands)
				Play.Host.Execute(command, output);
			return output.ToString();
		}
	}
}
