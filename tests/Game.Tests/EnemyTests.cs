using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// Loads "Main" with the intro and the tutorial skipped and the heroine put where the test needs her.
	static GameObject Play (Vector3 at)
	{
		GameObject player = Playing.Main();
		player.transform.position = at;
		Host.Step();
		return player;
	}

	// Steps until the condition holds, for at most the given seconds.
	static bool Until (System.Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds && !condition(); t += 1f / 60f)
			Host.Step();
		return condition();
	}

	static int Count (string name)
	{
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	static float Flat (GameObject a, GameObject b)
	{
		Vector3 d = a.transform.position - b.transform.position;
		return new Vector2(d.x, d.z).magnitude;
	}

	[Fact]
	public void Job21_MeleeEnemyNoticesChasesSwingsJumpsTakesCoverAndIsStunned ()
	{
		GameObject player = Play(Scenes.MeleeSpot + new Vector3(0f, 0f, 5f));
		GameObject cac = GameObject.Find("EnemyCac");
		IACac ai = cac.GetComponent<IACac>();
		LaunchAnim anim = cac.GetComponentInChildren<LaunchAnim>();
		Assert.Equal("attack", ai.GetState());
		Assert.True(cac.GetComponentInChildren<Sfx_EnemyCacSounds>().voiceSource.isPlaying);
		// Within 6 m it leaps at her, at its jump speed.
		Assert.True(anim.doAJump);
		Assert.Equal(12f, ai.GetNavhMesh().speed);
		Assert.Equal("Cac_jump", anim.animation.clip.name);

		Assert.True(Until(() => lifeGauje.instance.hp < 100f, 2f));
		Assert.True(Flat(cac, player) < 1.5f);
		Assert.True(cac.transform.Find("Sword").animation.isPlaying);

		// On a 4 m ledge, still within its reach: it chases her on its own ground, not up into the air.
		GameObject ledge = new GameObject("Ledge");
		ledge.transform.position = player.transform.position + new Vector3(0f, 3.5f, 4f);
		ledge.AddComponent<BoxCollider>().size = new Vector3(4f, 1f, 4f);
		player.transform.position += new Vector3(0f, 4f, 4f);
		Host.Run(1f);
		Assert.Equal(4f, player.transform.position.y, 3);
		Assert.True(Flat(cac, player) < 1.5f);
		Assert.Equal(0f, cac.transform.position.y);

		// Out of reach above it: it runs to the cover farthest from her.
		player.transform.position += new Vector3(0f, 10f, 0f);
		Host.Run(0.5f);
		Assert.Equal("", ai.GetState());
		Assert.Equal(GameObject.Find("CoverCac1").transform.position, ai.GetNavhMesh().destination);

		// Stunned: pinned in place with the stun clip for 3 s, then back on her.
		player.transform.position = cac.transform.position + new Vector3(0f, 0f, 3f);
		cac.GetComponent<Cac>().SetStunValue(true);
		Host.Step();
		Vector3 pinned = cac.transform.position;
		Assert.Equal("Cac_stun", anim.animation.clip.name);
		Host.Run(2.5f);
		Assert.Equal(pinned, cac.transform.position);
		Assert.True(cac.GetComponent<Cac>()._isStunned);
		Host.Run(1f);
		Assert.False(cac.GetComponent<Cac>()._isStunned);
		Assert.StartsWith("attack", ai.GetState());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job22_RangedEnemyNoticesKeepsItsDistanceShootsTakesCoverAndIsStunned ()
	{
		GameObject player = Play(Scenes.RangedSpot + new Vector3(-2f, 0f, 6f));
		GameObject dist = GameObject.Find("EnemyDist");
		IADistance ai = dist.GetComponent<IADistance>();
		Assert.Equal("attacking", ai.GetState());
		Assert.Equal("Dist_atkLeft", dist.GetComponentInChildren<LaunchAnim>().animation.clip.name);

		// The shot clip's event fires a bullet from the gun that flies and hurts her.
		Host.Run(0.6f);
		GameObject bullet = GameObject.Find("EnemyBulletDark(Clone)");
		Assert.Equal(dist, bullet.GetComponent<enemyBulletScript>().shooter);
		Assert.True(bullet.GetComponentInChildren<SfxShootEnemyDistance>().audio.isPlaying);
		Vector3 from = bullet.transform.position;
		Host.Step();
		Assert.True((bullet.transform.position - from).magnitude > 0.5f);
		Assert.True(Until(() => lifeGauje.instance.hp < 100f, 0.3f));

		// Inside its safe zone it backs off toward the cover farthest from her.
		Host.Run(1f);
		Assert.True(Flat(dist, player) > 7f);
		Assert.Equal(GameObject.Find("CoverDist0").transform.position, ai.GetNavhMesh().destination);

		// Height out of reach: cover state.
		player.transform.position += new Vector3(0f, 10f, 0f);
		Host.Step();
		Host.Step();
		Assert.Equal("", ai.GetState());

		// Stunned: pinned, then back to the fight.
		player.transform.position = dist.transform.position + new Vector3(0f, 0f, 6f);
		dist.GetComponent<EnemyDist>().SetStunValue(true);
		Host.Step();
		Vector3 pinned = dist.transform.position;
		Assert.Equal("Dist_stun", dist.GetComponentInChildren<LaunchAnim>().animation.clip.name);
		Host.Run(2.5f);
		Assert.Equal(pinned, dist.transform.position);
		Host.Run(1f);
		Assert.False(dist.GetComponent<EnemyDist>()._isStunned);
		Assert.Equal("attacking", ai.GetState());
		Assert.Empty(Host.Errors);
	}

	// A wall between them: the ranged enemy comes for her rather than shoot through it.
	[Fact]
	public void RangedEnemyBehindAWallComesForHer ()
	{
		GameObject player = Play(Scenes.RangedSpot + new Vector3(0f, 0f, 15f));
		GameObject wall = new GameObject("Wall");
		wall.layer = LayerMask.NameToLayer("LD");
		wall.transform.position = Scenes.RangedSpot + new Vector3(0f, 1f, 7f);
		wall.AddComponent<BoxCollider>().size = new Vector3(6f, 2f, 0.5f);
		Host.Run(0.5f);
		Assert.True(Flat(GameObject.Find("EnemyDist"), player) < 13f);
	}

	// With no covers, out of reach above the melee one or inside the ranged one's safe zone, they go on without errors.
	[Fact]
	public void EnemiesWithoutCoversGoOn ()
	{
		GameObject player = Play(Scenes.MeleeSpot + new Vector3(0f, 0f, 5f));
		GameObject.Find("EnemyCac").GetComponent<IACac>().covers = new GameObject[0];
		GameObject.Find("EnemyDist").GetComponent<IADistance>().covers = new GameObject[0];
		player.transform.position += new Vector3(0f, 10f, 0f);
		Host.Run(0.5f);
		player.transform.position = Scenes.RangedSpot + new Vector3(-2f, 0f, 6f);
		Host.Run(0.5f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job23_DamageBleedsAndEngages_DeathPlaysFxRefillsDashAndBombsAndRemovesTheEnemy ()
	{
		Play(Vector3.zero);
		GameObject cac = GameObject.Find("EnemyCac");
		LifeBar life = cac.GetComponent<LifeBar>();
		Assert.Equal("idle", cac.GetComponent<IACac>().GetState());
		cac.SendMessage("TakeDamage", 30f);
		Host.Step();
		Assert.Equal(70f, life.health);
		Assert.Equal("attack", cac.GetComponent<IACac>().GetState());
		GameObject blood = BloodPooler.instance.pooledObjects.Single(b => b.activeSelf);
		Assert.True(Vector3.Distance(cac.transform.position, blood.transform.position) < 0.2f);
		Host.Run(1.2f);
		Assert.False(blood.activeSelf);

		float dash = Dash.instance.t;
		LightBombGauge.instance.qte1 = LightBombGauge.instance.qte2 = 0f; // two bombs spent
		cac.SendMessage("TakeDamage", 80f);
		Host.Step();
		Assert.False(cac.activeSelf);
		Assert.Equal(1, Count("FX_EnemyDeath(Clone)"));
		Assert.Equal(dash + Dash.instance.currentDashDuration, Dash.instance.t);
		Assert.Equal(100f, LightBombGauge.instance.qte1);
		Assert.Equal(100f, LightBombGauge.instance.qte2);
		Sfx_EnemyCacSounds vanish = Object.FindObjectsOfType<Sfx_EnemyCacSounds>().Single(s => s.transform.parent == null);
		Assert.True(vanish.sfxSource.isPlaying);
		Assert.Null(GameObject.Find("EnemyCac"));

		// The ranged enemy's death and vanish sounds play from a clone left where it died.
		GameObject dist = GameObject.Find("EnemyDist");
		dist.SendMessage("TakeDamage", 100f);
		Host.Step();
		Assert.False(dist.activeSelf);
		SfxEnemyDistance sounds = Object.FindObjectOfType<SfxEnemyDistance>();
		Assert.True(sounds.deathSource.isPlaying && sounds.disparitionSource.isPlaying);
		Assert.Equal(dist.transform.position, sounds.transform.position);
		Host.Run(5.1f);
		Assert.Null(Object.FindObjectOfType<SfxEnemyDistance>());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DashSlowsTheMeleeForThreeSecondsAndTagsTheRangedForDoubleDamage ()
	{
		Play(Vector3.zero);
		GameObject cac = GameObject.Find("EnemyCac"), dist = GameObject.Find("EnemyDist");
		// What DashEffect starts on an enemy its dash runs through.
		cac.GetComponent<Cac>().StartCoroutine("AffectedByDash", "slow");
		dist.GetComponent<EnemyDist>().StartCoroutine("AffectedByDash", "tag");
		Host.Step();
		Assert.Equal(3f, cac.GetComponent<IACac>().GetCurrentSpeed());
		Assert.True(cac.GetComponent<Cac>().slowFx.Alive());
		dist.SendMessage("TakeDamage", 10f);
		Host.Step();
		Assert.Equal(80f, dist.GetComponent<LifeBar>().health);
		Host.Run(3f);
		Assert.Equal(6.3f, cac.GetComponent<IACac>().GetCurrentSpeed());
		Assert.False(cac.GetComponent<Cac>().slowFx.Alive());
		Host.Run(2f);
		dist.SendMessage("TakeDamage", 10f);
		Host.Step();
		Assert.Equal(70f, dist.GetComponent<LifeBar>().health);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job24_OlderAIsPatrolChaseShootBerserkAndTakeShots ()
	{
		GameObject player = Play(Vector3.zero);
		GameObject creep = GameObject.Find("OldCreepLight");
		EnemyIA creepAI = creep.GetComponent<EnemyIA>();
		// Patrol: to the first waypoint, a wait, then on to the second.
		Host.Run(3.5f);
		Assert.Equal(0, creepAI.state);
		Assert.True(creep.transform.position.z > 5f);
		Host.Run(3f);
		Assert.True(creep.transform.position.z < 4f);

		// Chase at run speed, then the sword.
		player.transform.position = creep.transform.position + creep.transform.forward * 5f;
		Host.Step();
		Assert.Equal(1, creepAI.state);
		Assert.Equal(6f, creep.GetComponent<NavMeshAgent>().speed);
		Assert.True(Until(() => lifeGauje.instance.hp < 100f, 2f));
		Assert.Equal(2, creepAI.state);

		// Out of reach above it: it runs for its cover point instead of chasing.
		GameObject cover = new GameObject("CoverCAC");
		cover.tag = "CoverCAC";
		GameObject point = new GameObject("Point");
		point.transform.parent = cover.transform;
		point.transform.position = creep.transform.position + new Vector3(6f, 0f, 0f);
		player.transform.position += new Vector3(0f, 10f, 0f);
		Host.Run(0.2f);
		Assert.Equal(3, creepAI.state);
		Assert.Equal(point.transform.position, creep.GetComponent<NavMeshAgent>().destination);

		// The caster shoots from range through its clip's event.
		GameObject caster = GameObject.Find("OldCasterOmbre");
		EnemyIA casterAI = caster.GetComponent<EnemyIA>();
		player.transform.position = caster.transform.position + new Vector3(0f, 0f, 12f);
		Host.Run(1f);
		Assert.Equal(2, casterAI.state);
		Assert.True(Count("EnemyBulletDark(Clone)") > 0);
		Assert.All(Object.FindObjectsOfType<enemyBulletScript>(), b => Assert.Equal(caster, b.shooter));

		// A dark shot on a dark enemy ('e') makes it berserk: faster fire.
		Object.Instantiate(Scenes.DarkShot, caster.transform.position + Vector3.up, Quaternion.identity);
		Host.Step();
		Host.Step();
		Assert.True(casterAI.isBerserk);
		Assert.Equal(0.5f, casterAI.fireRate);
		Assert.Equal(0, Count("darkShot(Clone)"));
		Host.Run(5.2f);
		Assert.False(casterAI.isBerserk);
		Assert.Equal(0.9f, casterAI.fireRate);
		Assert.Empty(Host.Errors);
	}

	// The older AIs have neither Cac nor EnemyDist: a hit (what the light shot's particles send) hurts them,
	// and the light shot brings them to 0, where they die.
	[Fact]
	public void OlderEnemiesTakeHitsAndDie ()
	{
		Play(Scenes.OldGuardSpot + new Vector3(0f, 0f, -4f));
		GameObject guard = GameObject.Find("OldCreepGuard");
		guard.SendMessage("TakeDamage", 10f);
		Assert.Equal(90f, guard.GetComponent<LifeBar>().health);
		Balance.instance.balance = -1;
		Host.SetAxis("Shot", 1f);
		Assert.True(Until(() => !guard.activeSelf, 5f));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ShotsHurtOldEnemiesByBalanceAndName ()
	{
		Play(Vector3.zero);
		GameObject creep = GameObject.Find("OldCreepLight"), caster = GameObject.Find("OldCasterOmbre");
		// At balance 0 a dark shot does nothing to a light enemy ('t') but alerts it.
		Object.Instantiate(Scenes.DarkShot, creep.transform.position + Vector3.up, Quaternion.identity);
		Host.Step();
		Assert.Equal(100f, creep.GetComponent<LifeBar>().health);
		Assert.Equal(1, creep.GetComponent<EnemyIA>().state);
		// At balance 1 it hurts 10 * 1.1 and leaves its feedback.
		Balance.instance.balance = 1;
		Object.Instantiate(Scenes.DarkShot, creep.transform.position + Vector3.up, Quaternion.identity);
		Host.Step();
		Assert.Equal(89f, creep.GetComponent<LifeBar>().health, 3);
		Assert.Equal(1, Count("FeedbackDegat(Clone)"));
		// A light shot hurts a dark enemy ('e') only at balance -1.
		Object.Instantiate(Scenes.LightShot, caster.transform.position + Vector3.up, Quaternion.identity);
		Host.Step();
		Assert.Equal(100f, caster.GetComponent<LifeBar>().health);
		Balance.instance.balance = -1;
		Object.Instantiate(Scenes.LightShot, caster.transform.position + Vector3.up, Quaternion.identity);
		Host.Step();
		Assert.Equal(89f, caster.GetComponent<LifeBar>().health, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void IaDistSpotsShootsTakesCoverAndSearchesAfterAStun ()
	{
		GameObject player = Play(Scenes.OldIaDistSpot + new Vector3(0f, 0f, 22f));
		IaDIST ai = GameObject.Find("OldIaDist").GetComponent<IaDIST>();
		NavMeshAgent agent = ai.GetComponent<NavMeshAgent>();
		ai.tag = "Enemy"; // its call to its allies passes over itself
		// It runs for her at its run speed, then shoots from within 20 m.
		Host.Step();
		Assert.Equal(1, ai.state);
		Host.Step();
		Assert.Equal(12f, agent.speed);
		Assert.True(Until(() => ai.state == 2, 1f));
		Assert.True(Until(() => Count("EnemyBulletDark(Clone)") >= 2, 1.5f));
		Assert.All(Object.FindObjectsOfType<enemyBulletScript>(), b => Assert.Equal(ai.gameObject, b.shooter));
		Assert.True(Until(() => lifeGauje.instance.hp < 100f, 1f));
		// Closer than 10 m: cover, still shooting.
		player.transform.position = Scenes.OldIaDistSpot + new Vector3(0f, 0f, 5f);
		Host.Step();
		Assert.Equal(4, ai.state);
		Host.Step();
		Assert.Equal("OldCover", ai.coverToReach.name);
		// Stunned on its way to cover: it stays put.
		ai.isStunned = true;
		Host.Step();
		Vector3 pinned = ai.transform.position;
		Assert.True(ai.StunTXT.activeSelf);
		Host.Run(1f);
		Assert.Equal(pinned, ai.transform.position);
		Host.Run(4.1f);
		Assert.False(ai.StunTXT.activeSelf);
		Assert.False(ai.isStunned);
		// Berserk doubles its speed once; a slow then divides it by its own coefficient (4).
		ai.isBerserk = true;
		Host.Run(0.1f);
		Assert.Equal(24f, agent.speed);
		ai.isSlowed = true;
		Host.Step();
		Assert.Equal(6f, agent.speed);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Job25_ZonesShowTheNextEnemyAndSendEnemiesToPoints_TheDPadSpawnsFourKinds ()
	{
		GameObject player = Play(Scenes.TriggerAISpot);
		GameObject[] zone = Object.FindObjectOfType<AIManager>().Enemies;
		Assert.False(zone[0].activeSelf);
		Assert.True(zone[1].activeSelf);
		Assert.Null(GameObject.Find("TriggerAI"));

		GameObject guard = GameObject.Find("OldCreepGuard");
		player.transform.position = Scenes.DestinationSetterSpot;
		Host.Step();
		Assert.Equal(Scenes.GuardPoint, guard.GetComponent<NavMeshAgent>().destination);
		Host.Step();
		Assert.Null(GameObject.Find("EnemyDestinationSetter"));
		Host.Run(8f);
		Assert.True(Vector3.Distance(guard.transform.position, Scenes.GuardPoint) < 1f);

		// The d-pad spawns one enemy per press at her aim marker; holding it spawns no more.
		player.transform.position = new Vector3(0f, 0f, -10f);
		Host.Step();
		Vector3 marker = GameObject.Find("New Game Object").transform.position;
		string[] kinds = { "EnemyCacLumiere", "EnemyCacOmbre", "EnemyDistOmbre", "EnemyDistLumiere" };
		(string, float)[] pads = { ("HorizontalArrow", -1f), ("HorizontalArrow", 1f), ("VerticalArrow", -1f), ("VerticalArrow", 1f) };
		for (int i = 0; i < pads.Length; i++)
		{
			Host.SetAxis(pads[i].Item1, pads[i].Item2);
			Host.Step();
			Assert.Equal(marker, GameObject.Find(kinds[i]).transform.position);
			Host.Step();
			Host.SetAxis(pads[i].Item1, 0f);
			Host.Step();
			Assert.Equal(1, Count(kinds[i]));
		}
		Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors.Take(2)));
	}
}
