using UnityEngine;
using UnityEngine.UI;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using MELVANIA.Managers;
using MELVANIA.Misc;

namespace Play
{
	/// <summary>
	/// The Tutorial scene (J13): the run objects of GameScene (World) plus the TutorialManager with
	/// its messages, prefabs, waves and splines, the instruction panel (TutorialGUIManager) with the
	/// button that dismisses an instruction, and the two travel points.
	/// Screen <-> world (camera of World): x_screen = 540 + 76.8 x, y_screen = 960 + 76.8 (z - 4).
	/// </summary>
	public static class TutorialScene
	{
		/// <summary>Travel points: away from the start (origin) and from the crate at z -3.</summary>
		public static readonly Vector3 TravelPoint1 = new Vector3(-4f, 0f, 6f), TravelPoint2 = new Vector3(4f, 0f, 6f);

		public static void Build()
		{
			// The session managers, so the scene also starts on its own (as GameScene does).
			if (AnalyticsManager.instance == null)
				LoadingScene.Managers();
			WorldRefs w = World.Build();
			// The drill cannot be lost: the tutorial scene has no death or summary screens.
			w.player.isGodMode = true;

			// Instruction panel: moves in from below with each message and out again when read.
			GameObject canvas = Ui.Canvas("TutorialCanvas");
			GameObject panel = Ui.Node("InstructionPanel", canvas.transform);
			TransitionMove move = panel.AddComponent<TransitionMove>();
			move.TransitionInConfig.StartPosition = new Vector3(0f, -1200f, 0f);
			move.TransitionInConfig.Duration = 0.4f;
			move.TransitionOutConfig.EndPosition = new Vector3(0f, -1200f, 0f);
			move.TransitionOutConfig.Duration = 0.4f;
			TutorialGUIManager gui = Ui.Node("TutorialGUIManager").AddComponent<TutorialGUIManager>();
			gui.messageMove = move;
			gui.messageText = Ui.Text(panel.transform, "InstructionText", "");

			TutorialManager t = Ui.Node("TutorialManager").AddComponent<TutorialManager>();
			Ui.Button(panel.transform, "InstructionRead", t.InstructionRead);
			t.instructionMissionDelay = 1f;
			t.instructionMessages = new string[]
			{
				"Welcome aboard, Captain! This short drill shows you how to command your ship.",
				"Your guns fire on their own. Your ship follows your finger while you hold it on the screen.",
				"Hold your finger on the screen and sail to the two travel points.",
				"Well sailed! A crate floats behind you. Sail over it to pick up a new main gun.",
				"Nicely done! Another crate waits ahead: it holds a rocket launcher for your side guns.",
				"A spell crate! Pick it up, then lift your finger to open the spell panel and cast the spell.",
				"Spells can turn a fight. Get ready: a hard wave is coming!",
				"Survivors in the water! Keep your ship on the lifeboat until its meter fills.",
				"Tutorial complete! You are ready for the open sea. Good luck, Captain!",
			};

			t.travelPoint1 = TravelPoint("TravelPoint1", TravelPoint1);
			t.travelPoint2 = TravelPoint("TravelPoint2", TravelPoint2);

			t.pickup = w.prefabs["CrateTutorial"];
			t.formationEasy1 = w.prefabs["FormationVSmall"];
			t.enemyEasy1 = w.prefabs["EnemyFighter"];
			t.formationMedium1 = w.prefabs["FormationStraight3"];
			t.enemyMedium1 = w.prefabs["EnemyBoat"];
			t.formationMedium_1 = w.prefabs["FormationV"];
			t.enemyMedium_1 = w.prefabs["EnemyFighter"];
			t.formationHard1 = w.prefabs["FormationStraight3"];
			t.enemyHard1 = w.prefabs["EnemyHeavyFighter"];
			t.formationHard2 = w.prefabs["FormationDoubleLeft"];
			t.enemyHard2 = w.prefabs["EnemyRocketPlane"];
			t.formationHard3 = w.prefabs["FormationSingle"];
			t.enemyHard3 = w.prefabs["EnemyGunship"];
			t.rescueFormation = w.prefabs["FormationSingle"];
			t.rescueBoat = w.prefabs["Lifeboat"];

			// Spawner splines: 1 left lane, 2 right lane, 3/4 S-curves, 5/6 sweeps, 0 centre lane.
			t.splineEasy1 = w.splines[1];
			t.splineEasy2 = w.splines[2];
			t.splineMedium1 = w.splines[3];
			t.splineMedium_1 = w.splines[4];
			t.splineHard1 = w.splines[5];
			t.splineHard2 = w.splines[6];
			t.splineHard3 = w.splines[2];
			t.rescueSpline = w.splines[0];
			t.showSpellUI = false;
		}

		/// <summary>A travel point marker with a trigger the player's collider reaches; off until its mission.</summary>
		static GameObject TravelPoint(string name, Vector3 position)
		{
			GameObject go = Ui.Node(name);
			go.transform.position = position;
			Prefabs.Model(go);
			Prefabs.Trigger(go, 0.8f);
			go.AddComponent<TutorialTravelPoint>();
			go.SetActive(false);
			return go;
		}
	}
}
