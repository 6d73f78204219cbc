using MELVANIA.Managers;

namespace Play
{
	/// <summary>
	/// GameScene: the run objects (World, H5) and the menu (MenuUi) wired together. It also holds the
	/// session managers, so the scene can be started on its own; when they already came from
	/// Loading, the scene's copies would destroy themselves in Awake, so they are left out.
	/// </summary>
	public static class GameScene
	{
		public static void Build()
		{
			if (AnalyticsManager.instance == null)
				LoadingScene.Managers();
			WorldRefs w = World.Build();
			MenuUi.Build(w);
		}
	}
}
