using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void BootLoadsLevelOne()
	{
		new GameObject("Boot").AddComponent<LoadGame>();
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}
}
