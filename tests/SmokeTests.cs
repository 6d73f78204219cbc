using Xunit;
using UnityEngine;

namespace Melvania.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void LoadingGoesToTutorialOnFirstLaunch()
		{
			Game.Load("Loading");
			Engine.Run(1);
			Assert.Equal("Tutorial", Engine.ActiveScene);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
