/*
 * Checks start-up: booting loads level 1, the intro accepts Play only after one full run and then
 * hands over to the player camera and the fire timer, and Escape quits.
 */
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void BootLoadsLevelOne()
	{
		Scene.Boot();
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void IntroThenPlayButtonStartsTheGame()
	{
		Level1();
		var intro = (waitFinishAnimation)GameObject.Find("isla_faro_v6").GetComponent("waitFinishAnimation");
		Engine.Frames(50);
		Assert.False(intro.playedOnce);
		// A screen-centre click during the intro is ignored.
		Click(512, 384);
		Assert.False(intro.playPressed);
		Engine.Frames(250);
		Assert.True(intro.playedOnce);
		Click(512, 384);
		Assert.True(intro.playPressed);
		Engine.Frame();
		Assert.False(intro.cameraInicial.camera.enabled);
		Assert.True(intro.camera3PV.camera.enabled);
		// 220 seconds later, a fire is burning.
		Engine.Frames(22, 10);
		Assert.True(MainGameLogic.thereIsFire);
	}

	[Fact]
	public void EscapeQuits()
	{
		Level1();
		Input.PressKey("escape");
		Engine.Frame();
		Assert.True(Application.quitRequested);
	}
}
