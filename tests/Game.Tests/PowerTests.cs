using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
	// "Main" with the intro skipped and the tutorial over, so her powers answer from the first frame.
	static GameObject Play (int balance = 0)
	{
		Scenes.Register();
		Host.LoadLevel("Main");
		Object.FindObjectOfType<IntroductionFTUE>().skipIntro = true;
		Object.FindObjectOfType<FTUE>().ftueCurrentState = 99;
		Object.FindObjectOfType<Balance>().balance = balance;
		Host.Step();
		return GameObject.FindWithTag("Player");
	}

	[Fact]
	public void Job13_HoldingShotAtTheCrystalChargesThenTurnsTheDayAndWarpsIt_LettingGoCancels ()
	{
		GameObject player = Play();
		Cristal cristal = Cristal.instance;
		cristal.canPushHUD = true;
		LightBombGauge.instance.SlotConsumed();
		Host.Run(0.2f);
		Assert.NotNull(GameObject.Find("CristalHUD(Clone)"));

		Host.SetAxis("Shot", -1f);
		Host.Run(1f);
		Assert.True(cristal.isCharging);
		KeepButtonPushed gauge = Object.FindObjectOfType<KeepButtonPushed>();
		Assert.True(gauge.textureCounter >= 3);
		Host.SetAxis("Shot", 0f);
		Host.Step();
		Host.Step();
		Assert.False(cristal.isCharging);
		Assert.Null(Object.FindObjectOfType<KeepButtonPushed>());
		Assert.Equal(0, Balance.instance.balance);

		Host.SetAxis("Shot", -1f);
		Host.Run(3.2f);
		Assert.Equal(1, Balance.instance.balance);
		Assert.Equal(GameAmbiance.skyStates.Night, GameAmbiance.instance.sky);
		Assert.Equal(cristal.cristalWarps[1].transform.position + Vector3.up * 1.5f, cristal.transform.position);
		Assert.Equal(1, cristal.nbWarps);
		Assert.Equal(3, LightBombGauge.instance.currentSlot);
		Host.SetAxis("Shot", 0f);
		Host.Run(2.5f);
		// Night now: ambient light, fog and sky, the zone's lights, braziers and god rays have faded over.
		Assert.InRange(RenderSettings.ambientLight.b, 0.24f, 0.26f);
		Assert.InRange(Camera.main.GetComponent<GlobalFog>().globalFogColor.r, 0.04f, 0.06f);
		Assert.True(GameObject.Find("SkyDay").renderer.material.color.a < 0.01f);
		Assert.True(GameObject.Find("SkyNight").renderer.material.color.a > 0.99f);
		Light sun = GameObject.Find("Sun").light, moon = GameObject.Find("Moon").light;
		Assert.False(sun.enabled);
		Assert.True(moon.enabled);
		Assert.InRange(moon.intensity, 0.75f, 0.85f);
		Assert.True(GameObject.Find("Brasero").GetComponent<PKFxFX>().Alive());
		Assert.Null(GameObject.Find("GodRay0"));
		Assert.False(GameObject.Find("DayNight").GetComponent<DayNightManager>().isDay);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job14_R1WithTheStickDashesInBulletTimeThenCoolsDown_FacingAClimbableWallSheClimbs ()
	{
		GameObject player = Play();
		Dash dash = Dash.instance;
		Host.Run(0.5f);
		Host.SetAxis("Vertical", 1f);
		Host.SetButton("R1", true);
		Host.Run(0.5f);
		Assert.True(dash.isDashing);
		Assert.True(TimeManager.instance.inBulletTime);
		Assert.Equal(0.1f, TimeManager.instance.otherTimeScale);
		Assert.True(ObjectPool.instance.pooledObjects.Count(o => o.activeSelf) > 5);
		Assert.True(Camera.main.fieldOfView > 70f);
		Assert.InRange(DashGauge.instance.hp, 40f, 60f);
		Assert.True(player.transform.position.z > 5f);
		Host.SetButton("R1", false);
		Host.Step();
		Assert.False(dash.isDashing);
		Assert.False(TimeManager.instance.inBulletTime);
		Host.SetButton("R1", true);
		Host.Step();
		Assert.False(dash.isDashing);
		Host.SetButton("R1", false);
		Host.Run(0.6f);
		Assert.True(dash.canDash);

		// Facing the climbable wall: the prompt shows, and a dash lifts her up it without draining the gauge.
		Host.SetAxis("Vertical", 0f);
		Host.Run(3f);
		player.transform.position = new Vector3(20f, 0f, 1.5f);
		player.transform.rotation = Quaternion.identity;
		Host.Step();
		Assert.True(dash.canClimb);
		Assert.True(GameObject.Find("ClimbPrompt").guiTexture.enabled);
		Host.SetAxis("Vertical", 0.2f);
		Host.SetButton("R1", true);
		Host.Run(0.3f);
		Assert.True(dash.isClimbing);
		Assert.True(player.transform.position.y > 1f);
		Host.SetButton("R1", false);
		Host.Step();
		Assert.Empty(Host.Errors);
	}
}
