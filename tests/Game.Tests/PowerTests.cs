using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
	// "Main" with the intro skipped and the tutorial over, so her powers answer from the first frame.
	static GameObject Play (int balance = 0)
	{
		GameObject player = Playing.Main();
		Object.FindObjectOfType<Balance>().balance = balance;
		Host.Step();
		return player;
	}

	[Fact]
	public void Job13_HoldingShotAtTheCrystalChargesThenTurnsTheDayAndWarpsIt_LettingGoCancels ()
	{
		Play();
		Cristal cristal = Cristal.instance;
		cristal.canPushHUD = true; // as the crystal tutorial does once she has looked at it
		DNManager.instance._timerTransitionAmbiantLight = 2f;
		Playing.Press("L1");
		Assert.Equal(2, LightBombGauge.instance.currentSlot);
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
		Assert.False(DNManager.instance._isInTransition); // its two seconds are over
		Assert.Empty(Host.Errors);
	}

	// Walking out of the crystal's zone while charging cancels the charge and stops its sound.
	[Fact]
	public void LeavingTheCrystalWhileChargingStopsTheChargeSound ()
	{
		Play();
		Cristal.instance.canPushHUD = true;
		AudioSource charge = Object.FindObjectOfType<SfxCrystal>().chargeSource;
		Host.SetAxis("Shot", -1f);
		Host.Run(1f);
		Assert.True(charge.isPlaying);
		Host.SetAxis("Horizontal", -1f);
		Host.Run(1.5f);
		Assert.False(Cristal.instance.isCharging);
		Host.SetAxis("Horizontal", 0f);
		Host.SetAxis("Shot", 0f);
		Host.Run(1.5f);
		Assert.False(charge.isPlaying);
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
		// A short dash, let go before the view has widened to 80: the view narrows back all the same.
		Host.SetButton("R1", true);
		Host.Run(0.05f);
		Host.SetButton("R1", false);
		Host.Run(1f);
		Assert.True(Camera.main.fieldOfView <= 60f);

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

	// An enemy at the foot of the climbable wall doesn't hide the wall from her: she can still climb it.
	[Fact]
	public void AnEnemyBeforeTheClimbableWallLeavesHerTheClimb ()
	{
		GameObject player = Play();
		GameObject.Find("EnemyCac").transform.position = new Vector3(20f, 0f, 3f);
		player.transform.position = new Vector3(20f, 0f, 1.5f);
		Host.Step();
		Assert.True(Dash.instance.canClimb);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job15_TheEnemyAtScreenCentreBecomesTheTarget_CrosshairAndHealthBarShow ()
	{
		Play(1);
		GameObject viseur = GameObject.Find("Viseur");
		GameObject enemy = Playing.Face("EnemyCac", 7f);
		Assert.Same(enemy, ShootManager.instance.tempEnemy);
		Assert.True(ShootManager.instance.canUsePowers);
		Assert.Equal("Viseur1", viseur.guiTexture.texture.name);
		Assert.True(GameObject.Find("EnemyLifeHUD").activeSelf);
		Assert.Equal(100f, EnemyLifeBar.instance.currentHealth);
		Assert.Contains(Host.GuiDraws, d => d.texture != null && d.texture.name == "EnemyLifeFrame");

		// Looking away drops the target: the bar hides and the crosshair goes back.
		Host.SetAxis("HorizontalLook", 1f);
		Host.Run(0.5f);
		Assert.Null(ShootManager.instance.tempEnemy);
		Assert.Null(GameObject.Find("EnemyLifeHUD"));
		Assert.Equal("Viseur0", viseur.guiTexture.texture.name);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job16_AtBalanceOneTheShotTriggerChannelsOnTheTarget_ReleasingBetweenOneAndAHalfAndTwoSecondsBursts ()
	{
		// She holds the target with a mono stun (L1), as the tutorial teaches, and channels on it.
		Play(1);
		GameObject melee = Playing.Face("EnemyCac", 7f);
		LifeBar life = melee.GetComponent<LifeBar>();
		Host.SetButton("L1", true);
		Host.SetAxis("Shot", -1f);
		Host.Run(0.2f);
		Assert.True(GameObject.Find("Player/Rune").renderer.material.color.a > 0.5f);
		Host.Run(0.8f);
		Assert.InRange(life.health, 75f, 85f);
		Assert.True(GameObject.Find("Player/AUDIO_DarkAttack").GetComponent<PlayerDarkAttack_QTE>().loopSource.isPlaying);

		// The first burst is the tutorial's: a signal and bullet time, then on release the camera shows it.
		Host.Run(0.6f);
		Assert.NotNull(GameObject.Find("FtueDarkBurstSignal(Clone)"));
		Assert.True(TimeManager.instance.inBulletTime);
		Host.SetAxis("Shot", 0f);
		Host.SetButton("L1", false);
		Host.Run(3f);
		Assert.True(life.health <= 0f);
		Assert.False(TimeManager.instance.inCinematic);

		// From then on a release between 1.5 and 2 s bursts on the target.
		GameObject ranged = Playing.Face("EnemyDist", 6f);
		life = ranged.GetComponent<LifeBar>();
		Host.SetButton("L1", true);
		Host.SetAxis("Shot", -1f);
		Host.Run(1.7f);
		Assert.NotNull(GameObject.Find("SigneDeflagration(Clone)"));
		float before = life.health;
		Host.SetAxis("Shot", 0f);
		Host.Step();
		Assert.NotNull(GameObject.Find("DarkBoom(Clone)"));
		Assert.InRange(before - life.health, 20f, 30f);
		Assert.True(GameObject.Find("Player/AUDIO_DarkAttack").GetComponent<PlayerDarkAttack_QTE>().qteSource.isPlaying);
		Assert.Empty(Host.Errors);
	}

	// The tutorial's first burst given to the ranged enemy: the camera shows it, and the game goes on.
	[Fact]
	public void TheTutorialsFirstBurstOnTheRangedEnemyEndsItsCinematic ()
	{
		Play(1);
		Playing.Face("EnemyDist", 6f);
		Host.SetButton("L1", true);
		Host.SetAxis("Shot", -1f);
		Host.Run(1.6f);
		Assert.NotNull(GameObject.Find("FtueDarkBurstSignal(Clone)"));
		Host.SetAxis("Shot", 0f);
		Host.SetButton("L1", false);
		Host.Run(3f);
		Assert.NotNull(GameObject.Find("DarkBoom(Clone)"));
		Assert.False(TimeManager.instance.inCinematic);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job17_AtBalanceMinusOneTheShotTriggerTurnsTheLightShotOnAndItHurtsEnemiesInside ()
	{
		GameObject player = Play(-1);
		GameObject enemy = GameObject.Find("EnemyCac");
		player.transform.position = enemy.transform.position - new Vector3(0f, 0f, 5f);
		Host.Step();
		GameObject shot = player.transform.FindChild("LightShot").gameObject;
		Assert.False(shot.activeSelf);
		Host.SetAxis("Shot", 1f);
		Host.Run(0.5f);
		Assert.True(shot.activeSelf);
		Assert.True(GameObject.Find("Player/AUDIO_LightAOE").audio.isPlaying);
		Assert.InRange(enemy.GetComponent<LifeBar>().health, 70f, 90f);
		Host.SetAxis("Shot", 0f);
		Host.Step();
		Assert.False(shot.activeSelf);
		Assert.Empty(Host.Errors);
	}

	// With the light shot on at the crystal she swaps to the other trigger and charges it: the balance
	// turns to 1, and letting go still turns the light shot off.
	[Fact]
	public void TheLightShotStopsOnReleaseAfterTheCrystalTurnsTheBalance ()
	{
		GameObject player = Play(-1);
		Cristal.instance.canPushHUD = true;
		Host.SetAxis("Shot", 1f);
		Host.Run(0.2f);
		Host.SetAxis("Shot", -1f);
		Host.Run(3.2f);
		Assert.Equal(1, Balance.instance.balance);
		Host.SetAxis("Shot", 0f);
		Host.Step();
		Assert.False(player.transform.FindChild("LightShot").gameObject.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job18_L1ThrowsALightBombThatStunsAndOpensBarrages_SpendsASlotThatRefills_BarragesHurtHer ()
	{
		GameObject player = Play(-1);
		lifeGauje life = lifeGauje.instance;
		player.transform.position = new Vector3(-6f, 0f, 0f);
		Host.Run(0.2f);
		Assert.InRange(life.hp, 85f, 95f);

		player.transform.position = new Vector3(0f, 0f, 0f);
		GameObject wall = GameObject.Find("LightBarrage/FX wall");
		Host.SetButton("L1", true);
		Host.Step();
		Assert.NotNull(GameObject.Find("LightBombProjection(Clone)"));
		Host.SetButton("L1", false);
		Host.Step();
		Host.Step();
		Assert.NotNull(GameObject.Find("LightBomb(Clone)"));
		Assert.Null(GameObject.Find("LightBombProjection(Clone)"));
		Assert.Equal(2, LightBombGauge.instance.currentSlot);
		Assert.False(wall.activeSelf);
		Assert.False(GameObject.Find("LightBarrage").collider.enabled);

		GameObject enemy = GameObject.Find("EnemyCac");
		player.transform.position = enemy.transform.position - new Vector3(0f, 0f, 6f);
		Host.Step();
		Playing.Press("L1");
		Host.Step();
		Assert.True(enemy.GetComponent<Cac>()._isStunned);
		Assert.Equal(1, LightBombGauge.instance.currentSlot);
		Host.Run(5.2f);
		Assert.Equal(2, LightBombGauge.instance.currentSlot);
		Assert.True(wall.activeSelf);
		// Paused and continued, the gauge goes on refilling.
		Playing.Press("Start");
		Playing.Press("A");
		Host.Run(5.2f);
		Assert.Equal(3, LightBombGauge.instance.currentSlot);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job19_AtBalanceOneL1OnTheTargetStunsItAndLocksTheCameraWhileTheGaugeDrains_ReleaseEndsIt ()
	{
		Play(1);
		GameObject enemy = Playing.Face("EnemyCac", 7f);
		Cac cac = enemy.GetComponent<Cac>();
		Host.SetButton("L1", true);
		Host.Step();
		Assert.True(cac._isStunned);
		Assert.Same(enemy.transform, PFA_CamControl3.instance.target);
		Assert.True(GameObject.Find("Player/AUDIO_DarkStun").GetComponent<SfxPlayerDarkStun>().darkStunLoopSource.isPlaying);
		Host.Step();
		Assert.NotNull(GameObject.Find("SfxMonostun(Clone)"));
		Host.Run(1f);
		Assert.InRange(LightBombGauge.instance.qte3, 40f, 60f);
		Assert.True(cac._isStunned);
		Host.SetButton("L1", false);
		Host.Step();
		Assert.False(cac._isStunned);
		Assert.Null(PFA_CamControl3.instance.target);
		Assert.True(LightBombGauge.instance.refillCoroutineRunning);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job20_AfterTheTutorialAFullGaugeAndBGiveBulletTimeWhileTheGaugeDrains ()
	{
		Play();
		SuperPouvoirGauje super = SuperPouvoirGauje.instance;
		Assert.True(super.gaujeCharged);
		Assert.NotNull(GameObject.Find("BtnB(Clone)"));
		Playing.Press("B");
		Host.Run(1f);
		Assert.True(super.inSuperPouvoir);
		Assert.Equal(0.2f, TimeManager.instance.playerTimeScale);
		Assert.Equal(0.1f, TimeManager.instance.otherTimeScale);
		// The enemies' clips slow with it.
		Animation enemy = GameObject.Find("EnemyCac").GetComponentInChildren<LaunchAnim>().animation;
		Assert.Equal(0.1f, enemy[enemy.clip.name].speed);
		Assert.InRange(super.hp, 75f, 82f);
		Host.Run(4.5f);
		Assert.Equal(1f, TimeManager.instance.playerTimeScale);
		Assert.Equal(1f, enemy[enemy.clip.name].speed);
		Assert.False(super.inSuperPouvoir);
		Assert.Null(GameObject.Find("BtnB(Clone)"));
		Assert.Empty(Host.Errors);
	}

	// Paused in bullet time, the game stays still behind the pause menu after the bullet time's end.
	[Fact]
	public void PausedInBulletTimeTheGameStaysStill ()
	{
		Play();
		Playing.Press("B");
		Host.Run(1f);
		Playing.Press("Start");
		Host.Run(5f);
		Assert.True(TimeManager.instance.gamePaused);
		Assert.Equal(0f, TimeManager.instance.playerTimeScale);
		Assert.Equal(0f, TimeManager.instance.otherTimeScale);
		Playing.Press("Start");
		Assert.Equal(1f, TimeManager.instance.otherTimeScale);
		Assert.Empty(Host.Errors);
	}

	// She dashes straight past an enemy from 4 m in front of it.
	static GameObject DashPast (string enemy)
	{
		GameObject e = GameObject.Find(enemy);
		GameObject.FindWithTag("Player").transform.position = e.transform.position - new Vector3(0f, 0f, 4f);
		Host.Step();
		Host.SetAxis("Vertical", 1f);
		Host.SetButton("R1", true);
		Host.Run(0.3f);
		Host.SetButton("R1", false);
		Host.SetAxis("Vertical", 0f);
		Host.Step();
		return e;
	}

	// DashEffect: at balance 0 enemies she dashes past are slowed, unhurt; at balance 1 they are hurt too.
	[Fact]
	public void DashSlowsEnemiesAtBalanceZero_HurtsThemAtBalanceOne ()
	{
		Play();
		GameObject melee = DashPast("EnemyCac");
		Assert.True(melee.GetComponent<Cac>().slowFx.Alive());
		Assert.Equal(100f, melee.GetComponent<LifeBar>().health);

		Host.Run(1f);
		Balance.instance.balance = 1;
		GameObject ranged = DashPast("EnemyDist");
		Assert.True(ranged.GetComponent<EnemyDist>().slowFx.Alive());
		Assert.True(ranged.GetComponent<LifeBar>().health < 100f);
		Assert.Empty(Host.Errors);
	}

	// At balance -1 the melee enemy she dashes past is tagged: a hit on it does double damage.
	[Fact]
	public void ADashAtBalanceMinusOneTagsTheMeleeForDoubleDamage ()
	{
		Play(-1);
		GameObject melee = DashPast("EnemyCac");
		melee.SendMessage("TakeDamage", 10f);
		Assert.Equal(80f, melee.GetComponent<LifeBar>().health);
		Assert.Empty(Host.Errors);
	}

	// After the first warp the crystal is filled: at balance 1 only the other (dark-side) trigger charges it,
	// and it flips the balance and turns the night back to day; it then warps on from point 1 to point 2.
	[Fact]
	public void AFilledCrystalChargesOnlyFromTheOtherSideAndFlipsTheBalance ()
	{
		GameObject player = Play();
		Cristal cristal = Cristal.instance;
		cristal.canPushHUD = true;
		Host.SetAxis("Shot", -1f);
		Host.Run(3.2f);
		Host.SetAxis("Shot", 0f);
		Host.Run(3f);
		Assert.Equal(1, Balance.instance.balance);
		Assert.False(cristal.isEmpty);
		Assert.False(cristal.canPushHUD);

		cristal.canPushHUD = true; // as the crystal tutorial after the first fight does
		player.transform.position = cristal.cristalWarps[1].transform.position + new Vector3(2f, 0f, 0f);
		Host.Step();
		Host.SetAxis("Shot", -1f);
		Host.Run(0.5f);
		Assert.False(cristal.isCharging);
		Host.SetAxis("Shot", 1f);
		Host.Run(3.2f);
		Assert.Equal(-1, Balance.instance.balance);
		Assert.Equal(GameAmbiance.skyStates.Day, GameAmbiance.instance.sky);
		Assert.Equal(cristal.cristalWarps[2].transform.position + Vector3.up * 1.5f, cristal.transform.position);
		Assert.True(cristal.isDark);
		Assert.Equal(2, cristal.nbWarps);
		Assert.Empty(Host.Errors);
	}

	// The mono stun lasts while the gauge holds: all three slots drain, then it ends by itself.
	[Fact]
	public void TheMonoStunEndsWhenTheGaugeRunsDry ()
	{
		Play(1);
		GameObject enemy = Playing.Face("EnemyCac", 7f);
		Host.SetButton("L1", true);
		Host.Run(5f);
		Assert.True(enemy.GetComponent<Cac>()._isStunned);
		Host.Run(1.2f);
		Assert.Equal(0, LightBombGauge.instance.currentSlot);
		Assert.Null(PFA_CamControl3.instance.target);
		Host.SetButton("L1", false);
		Host.Run(0.2f);
		Assert.Equal(0, LightBombGauge.instance.currentSlot);
		Assert.Empty(Host.Errors);
	}

	// At balance 0 the bomb is the small one with the middle range; with no slot left none is thrown.
	[Fact]
	public void AtBalanceZeroTheBombIsSmall_WithNoSlotLeftNoneIsThrown ()
	{
		Play();
		Playing.Press("L1");
		LightExplosionBehaviour bomb = GameObject.Find("LightBombSmall(Clone)").GetComponent<LightExplosionBehaviour>();
		Assert.Equal(5f, bomb.AoE);
		Playing.Press("L1");
		Playing.Press("L1");
		Assert.Equal(0, LightBombGauge.instance.currentSlot);
		Host.Run(1.1f);
		Playing.Press("L1");
		Assert.Null(GameObject.Find("LightBombSmall(Clone)"));
		Assert.Empty(Host.Errors);
	}
}
