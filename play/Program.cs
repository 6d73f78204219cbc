using System;
using UnityEngine;

namespace Play
{
	/// <summary>
	/// The start: registers a builder for every scene, loads the named one (default Loading) and
	/// hands stdin to the host. `dotnet run --project play [-- SceneName]`.
	/// </summary>
	public static class Program
	{
		public static void Register()
		{
			Engine.RegisterScene("Loading", LoadingScene.Build);
			Engine.RegisterScene("Tutorial", TutorialScene.Build);
			Engine.RegisterScene("GameScene", GameScene.Build);
			Engine.RegisterScene("AdsTest", HarnessScenes.AdsTest);
			Engine.RegisterScene("AnalyticsTest", HarnessScenes.AnalyticsTest);
			Engine.RegisterScene("LocalizationTest", HarnessScenes.LocalizationTest);
			Engine.RegisterScene("TransitionTest", HarnessScenes.TransitionTest);
			Engine.RegisterScene("DropTest", HarnessScenes.DropTest);
			Engine.RegisterScene("EnemyTest", HarnessScenes.EnemyTest);
			Engine.RegisterScene("SpawnerTest", HarnessScenes.SpawnerTest);
		}

		public static int Main(string[] args)
		{
			Register();
			string scene = args.Length > 0 ? args[0] : "Loading";
			try
			{
				Engine.Start(scene);
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("error: cannot start scene '" + scene + "': " + e.Message);
				return 1;
			}
			Host.Run(Console.In, Console.Out);
			return 0;
		}
	}
}
