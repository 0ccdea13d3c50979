/*
 * Drives the enemy scripts with simulated time and checks what they visibly do: animations
 * playing, component flags, positions, health, fireball counts and score. The constructor builds
 * one shared scene for each test: a player, a main camera renamed prefabCamera with a Fade child
 * holding animFade, and a level manager. Helpers such as Skeleton, Archer and Magi each add one
 * enemy with the components, children and clip names the enemy scripts look up. Tests then set
 * positions and fields, advance time with Host.Run or Host.Step, and deliver trigger and collision
 * messages directly through Enter and Collide.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	readonly GameObject player, camera;
	readonly scriptLevelManager manager;

	/// <summary>
	/// Runs after the GameTest constructor has reset Host and the static fields, so every test
	/// starts with its own player, camera and level manager.
	/// </summary>
	public EnemyTests()
	{
		player = Player();
		camera = MainCamera();
		camera.name = "prefabCamera";
		Obj("Fade", camera.transform.position, camera.transform);
		// GetChild(0) is the Fade object made just above, since MainCamera parents no objects to
		// the camera; KillingTheMagiEndsTheGame expects this animation to play after the kill.
		Clips(camera.transform.GetChild(0).gameObject, "animFade");
		manager = LevelManager(player);
	}

	/// <summary>A melee skeleton: the NavMeshAgent on the parent, the AI and its parts on the child.</summary>
	EnemyAI Skeleton(Vector3 position)
	{
		GameObject agent = Obj("Skeleton", position);
		agent.AddComponent<NavMeshAgent>();
		GameObject body = Obj("skeleton", position, agent.transform, "Enemy");
		Animation clips = Clips(body, "idle1", "run", "walk", "death1", "standUp1", "standUp1Idle", "attack1", "attack2", "attack3");
		// Two seconds against the default of 1 from Clip, so
		// SwordAndStaffHitOncePerSwingInsideTheirWindows can set attack3's time to 1.5 and still
		// be inside the clip.
		clips["attack3"].clip.length = 2;
		// Chained assignment: both run and idle1 loop, the two clips the tests expect to find
		// playing after long runs.
		clips["run"].wrapMode = clips["idle1"].wrapMode = WrapMode.Loop;
		body.AddComponent<AudioSource>();
		body.AddComponent<CharacterController>();
		scriptEnemyAttack attacks = body.AddComponent<scriptEnemyAttack>();
		attacks.attackArray = new[] { clips["attack1"].clip, clips["attack2"].clip, clips["attack3"].clip };
		// The attack script starts off; ItChasesAndAttacksWithinReach expects the AI to switch it
		// on only within reach and off again once the player leaves.
		attacks.enabled = false;
		body.AddComponent<EnemyHealth>();
		EnemyAI ai = body.AddComponent<EnemyAI>();
		ai.targetLinecast = player.transform;
		ai.IdlePosition = agent.transform;
		return ai;
	}

	static AutoWayPoint Waypoint(Vector3 position, params AutoWayPoint[] connected)
	{
		AutoWayPoint waypoint = Obj("Waypoint", position).AddComponent<AutoWayPoint>();
		// With no connected arguments, params gives an empty array, never null.
		waypoint.connected = connected;
		return waypoint;
	}

	static int Fireballs() => Object.FindObjectsOfType(typeof(BulletScript)).Length;

	[Fact]
	public void PatrolTakesTheWaypointAhead()
	{
		// The player is in plain view, out of reach: the swing the first frame starts ends, and the patrol goes on.
		player.transform.position = new Vector3(0, 0, -50);
		AutoWayPoint behind = Waypoint(new Vector3(-8, 0, 0)), ahead = Waypoint(new Vector3(6, 0, 12));
		// Only this middle waypoint has connections. The skeleton starts at the origin, 6 short of
		// it along z; after 2.1 s it is expected on the way, between z 0.1 and 5, and 5 s later
		// within 0.01 of ahead at (6, 0, 12).
		Waypoint(new Vector3(0, 0, 6), behind, ahead);
		EnemyAI enemy = Skeleton(Vector3.zero);
		Host.Run(2.1f);
		Assert.True(enemy.animation.IsPlaying("run"));
		Assert.False(enemy.GetComponent<scriptEnemyAttack>().enabled);
		Assert.InRange(enemy.transform.position.z, 0.1f, 5);
		Host.Run(5);
		Near(ahead.transform.position, enemy.transform.position);
	}

	[Fact]
	public void WithoutWaypointsItStandsIdle()
	{
		player.transform.position = new Vector3(0, 0, -50);
		EnemyAI enemy = Skeleton(Vector3.zero);
		// Printed catches standard output and standard error together, so the message is found
		// whichever one the game writes it to.
		Assert.Contains("No Waypoints in the scene!", Printed(() => Host.Run(0.1f)));
		Assert.True(enemy.animation.IsPlaying("idle1"));
	}

	/// <summary>A wall that hides the player from an enemy.</summary>
	static GameObject Wall(Vector3 position)
	{
		GameObject wall = Obj("Wall", position);
		wall.AddComponent<BoxCollider>().size = new Vector3(2, 10, 2);
		return wall;
	}

	/// <summary>The skeleton at the origin, idle, and the player coming into sight.</summary>
	EnemyAI SkeletonSeeingThePlayer(float playerAt = 6)
	{
		player.transform.position = new Vector3(playerAt, 0, playerAt);
		// Halving the player's position puts the wall midway on the line from the skeleton at the
		// origin: for the default 6, player at (6, 0, 6), wall at (3, 0, 3).
		GameObject wall = Wall(player.transform.position / 2);
		EnemyAI enemy = Skeleton(Vector3.zero);
		enemy.Waypoints = false;
		Host.Run(0.1f);
		Assert.True(enemy.animation.IsPlaying("idle1"));
		// Destroying the wall brings the player into sight; callers get the skeleton 0.3 s later
		// and expect it running.
		Object.Destroy(wall);
		Host.Run(0.3f);
		return enemy;
	}

	[Fact]
	public void ItChasesAndAttacksWithinReach()
	{
		EnemyAI enemy = SkeletonSeeingThePlayer();
		GameObject sword = Obj("Sword");
		sword.AddComponent<scriptSword>().skeleton = enemy.transform;
		scriptEnemyAttack attacks = enemy.GetComponent<scriptEnemyAttack>();
		Assert.True(enemy.animation.IsPlaying("run"));
		Assert.False(attacks.enabled);
		// 1.5 s of running covers the roughly 8.5 from the origin to (6, 0, 6); the attack script
		// is then expected on with one of its clips playing.
		Host.Run(1.5f);
		Assert.True(attacks.enabled);
		Assert.Contains(attacks.attackArray, clip => enemy.animation.IsPlaying(clip.name));
		// The sword touches the player every frame: each swing hits once, and a swing follows the last.
		for (int frame = 0; frame < 200; frame++)
		{
			Enter(sword, player);
			Host.Step();
		}
		// At 10 a hit, 10 to 80 means two to nine hits in 200 frames: several swings landed, but
		// not one hit per frame.
		Assert.InRange(player.GetComponent<PlayerHealth>().curHealth, 10, 80);
		player.transform.position = new Vector3(15, 0, 15);
		Host.Run(0.1f);
		Assert.False(attacks.enabled);
		Host.Run(2.1f);
		Assert.True(enemy.animation.IsPlaying("run"));
	}

	[Fact]
	public void OutOfSightItSearchesTheLastSeenSpotAndGivesUp()
	{
		EnemyAI enemy = SkeletonSeeingThePlayer();
		Vector3 hidden = new Vector3(-6, 0, 6);
		player.transform.position = hidden;
		// The wall goes midway between the skeleton's current position and the hiding spot, so the
		// player is hidden there; when he then moves to (-6, 0, 40), the skeleton is expected to
		// run to the spot where it last saw him.
		Wall((enemy.transform.position + hidden) / 2);
		Host.Run(0.1f);
		player.transform.position = new Vector3(-6, 0, 40);
		Host.Run(2.5f);
		Assert.True(enemy.animation.IsPlaying("run"));
		Assert.True(Vector3.Distance(enemy.transform.position, hidden) < 1);
		Host.Run(1);
		Assert.True(enemy.animation.IsPlaying("idle1"));
	}

	[Fact]
	public void AGapOnTheLineStopsTheAttack()
	{
		EnemyAI enemy = SkeletonSeeingThePlayer(10);
		// A box tagged gap near the player, on the line from the skeleton at the origin to him at
		// (10, 0, 10); the AI is expected to flag it within 0.1 s and to be idle, not attacking,
		// 3.2 s later.
		Obj("Gap", new Vector3(9, 0.5f, 9), null, "gap").AddComponent<BoxCollider>();
		Host.Run(0.1f);
		Assert.True(enemy.gap);
		Host.Run(3.2f);
		Assert.True(enemy.animation.IsPlaying("idle1"));
		Assert.False(enemy.GetComponent<scriptEnemyAttack>().enabled);
	}

	[Fact]
	public void ItStandsUpWhenThePlayerComesClose()
	{
		// At (8, 0, 8), about 11.3 away, the player leaves the skeleton lying in standUp1Idle with
		// no sound.
		player.transform.position = new Vector3(8, 0, 8);
		EnemyAI enemy = Skeleton(Vector3.zero);
		enemy.Waypoints = false;
		enemy.startFromTheGround = true;
		enemy.wakeUpSound = new AudioClip { name = "wake up" };
		Host.Run(0.5f);
		Assert.True(enemy.animation.IsPlaying("standUp1Idle"));
		Assert.False(enemy.audio.isPlaying);
		// At (3, 0, 3), about 4.2 away, standUp1 is expected within 0.1 s, with the wake-up clip
		// playing.
		player.transform.position = new Vector3(3, 0, 3);
		Host.Run(0.1f);
		Assert.True(enemy.animation.IsPlaying("standUp1"));
		Assert.True(enemy.audio.isPlaying && enemy.audio.clip == enemy.wakeUpSound);
	}

	[Fact]
	public void SwordAndStaffHitOncePerSwingInsideTheirWindows()
	{
		EnemyAI enemy = Skeleton(new Vector3(1, 0, 1));
		// With EnemyAI off, which attack plays and from what time is set only by Swing below.
		enemy.enabled = false;
		Animation clips = enemy.animation;
		GameObject weapon = Obj("Sword", new Vector3(1, 1, 1));
		scriptSword sword = weapon.AddComponent<scriptSword>();
		sword.skeleton = enemy.transform;
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		health.getHitSound = new AudioClip { name = "hit" };
		Host.Step();
		// Stops all clips and steps a frame so the previous swing is over, picks and plays the
		// attack from the given time, steps again, then lets the weapon touch the player twice
		// within one swing.
		void Swing(int attack, float time)
		{
			clips.Stop();
			Host.Step();
			// Attacks 1, 2 and 3 become 0, 1 and 2, the order of attackArray in Skeleton.
			enemy.GetComponent<scriptEnemyAttack>().randAttack = attack - 1;
			clips.Play("attack" + attack);
			clips["attack" + attack].time = time;
			Host.Step();
			Enter(weapon, player);
			Enter(weapon, player);
		}
		Swing(1, 0.5f);
		// One hit takes 10 from 100; the two touches in this swing counted only once.
		Assert.Equal(90, health.curHealth);
		Assert.Same(health.getHitSound, player.audio.clip);
		Assert.True(camera.GetComponent<Vignetting>().enabled);
		Assert.Equal(1, health.hit);
		Swing(1, 0.85f);
		// Attack 1 at 0.85 and attack 2 at 0.5 together take just 10 more, so one of those times
		// is outside its hit window.
		Swing(2, 0.5f);
		Assert.Equal(80, health.curHealth);
		// Attack 3 takes nothing at 0.5 but 10 at 1.5.
		Swing(3, 0.5f);
		Assert.Equal(80, health.curHealth);
		Swing(3, 1.5f);
		Assert.Equal(70, health.curHealth);
		Object.Destroy(sword);
		// The staff replaces the sword on the same object and is expected to hit the same way:
		// attack 1 at 0.5 takes 10.
		weapon.AddComponent<scriptStaff>().skeleton = enemy.transform;
		Swing(1, 0.5f);
		Assert.Equal(60, health.curHealth);
		GameObject arrow = Obj("Arrow");
		arrow.AddComponent<BoxCollider>();
		// An arrow with a collider, not the player, must pass without any exception being printed.
		Assert.DoesNotContain("Exception", Printed(() => Enter(weapon, arrow)));
	}

	EnemyAIArcher Archer(Vector3 position)
	{
		GameObject archer = Obj("Archer", position, null, "Enemy");
		// The spawn point is 1 above the archer, the height where its fireball is expected.
		Obj("fireballSpawnPoint", position + new Vector3(0, 1, 0), archer.transform);
		Clips(archer, "idle1", "walk", "attackArcher1", "death1");
		Sound(archer);
		archer.AddComponent<CharacterController>();
		archer.AddComponent<EnemyHealth>();
		return archer.AddComponent<EnemyAIArcher>();
	}

	[Fact]
	public void TheArcherShootsWithinReachAtItsRate()
	{
		// The object that gets copied: it sits 50 below the floor, and its copy is expected as
		// prefabFireBall(Clone) at the spawn point's height of 1.
		Obj("prefabFireBall", new Vector3(0, -50, 0)).AddComponent<BoxCollider>();
		player.transform.position = new Vector3(0, 0, 30);
		EnemyAIArcher archer = Archer(Vector3.zero);
		archer.fireRate = 3;
		Host.Run(0.5f);
		Assert.True(archer.animation.IsPlaying("idle1"));
		// At z 30 the player is out of reach and the archer idles; at z 10 it attacks within 0.1
		// s.
		player.transform.position = new Vector3(0, 0, 10);
		Host.Run(0.1f);
		Assert.True(archer.animation.IsPlaying("attackArcher1"));
		Host.Run(1);
		// A forward z above 0.9 means the archer faces within about 26 degrees of +z, toward the
		// player.
		Assert.True(archer.transform.TransformDirection(Vector3.forward).z > 0.9f);
		GameObject fireball = Object.FindObjectsOfType(typeof(BulletScript)).Cast<BulletScript>().Single().gameObject;
		Assert.Equal("prefabFireBall(Clone)", fireball.name);
		Assert.Equal(1, fireball.transform.position.y);
		Host.Run(2.5f);
		// Counts of 1, 0 and 1 at 1, 3.5 and 5 s: the first fireball dies on its own, and another
		// follows, at fireRate 3.
		Assert.Equal(0, Fireballs());
		Host.Run(1.5f);
		Assert.Equal(1, Fireballs());
		Host.Run(3.2f);
		// Killed; a second later no fireball is left.
		archer.GetComponent<EnemyHealth>().curHealth = 0;
		Host.Run(1);
		Assert.Equal(0, Fireballs());
	}

	[Fact]
	public void TheArcherWalksItsWaypointsAndAClickThrowsAtIt()
	{
		EnemyAIArcher archer = Archer(new Vector3(5, 0, 20));
		archer.tag = "Interactable";
		// It starts at x 5, between the waypoints at x 10 and x 0, and is expected past x 5,
		// walking toward the first, after 0.2 s at speed 3.
		archer.tab = new[] { Waypoint(new Vector3(10, 0, 20)), Waypoint(new Vector3(0, 0, 20)) };
		archer.speed = 3;
		Host.Run(0.2f);
		Assert.True(archer.animation.IsPlaying("walk"));
		Assert.True(archer.transform.position.x > 5);
		// A click 5 pixels right of and 10 below the centre is expected to land on the archer,
		// tagged Interactable, and 0.3 s later a thrown Dagger(Clone) exists.
		ClickAt(ScreenCentre + new Vector3(5, -10, 0));
		Assert.Same(archer.gameObject, scriptRaycast.castedObject);
		Host.Run(0.3f);
		Assert.NotNull(GameObject.Find("Dagger(Clone)"));
		// It walks on to the first waypoint, then turns back to the second.
		Host.Run(0.7f);
		Assert.True(archer.transform.position.x > 7);
		Host.Run(2);
		Assert.True(archer.transform.position.x < 5);
	}

	[Fact]
	public void AFireballFliesAtThePlayerAndDies()
	{
		player.transform.position = new Vector3(0, 0, 10);
		GameObject fireball = Obj("Fireball", new Vector3(0, 1, 0));
		fireball.AddComponent<BulletScript>();
		Host.Run(0.1f);
		// Two along z in 0.1 s is 20 units a second toward the player, at its starting height of
		// 1.
		Near(new Vector3(0, 1, 2), fireball.transform.position);
		GameObject second = Obj("Fireball", Vector3.zero);
		second.AddComponent<BulletScript>();
		Host.Step();
		GameObject wall = Obj("Wall");
		wall.AddComponent<BoxCollider>();
		// A collision with a wall destroys the second fireball by the next step.
		Collide(second, wall);
		Host.Step();
		// Compared with == so UnityEngine.Object's overloaded equality decides; Unity reports
		// destroyed objects as equal to null.
		Assert.True(second == null);
		Host.Run(2);
		// The first fireball, untouched, is gone 2 s later on its own.
		Assert.True(fireball == null);
	}

	[Fact]
	public void DaggersKillAnEnemyForAHundredPoints()
	{
		player.transform.position = new Vector3(0, 0, -50);
		EnemyAI enemy = Skeleton(Vector3.zero);
		EnemyHealth health = enemy.GetComponent<EnemyHealth>();
		// Each dagger takes 10 from 20: the first leaves 10, the second kills.
		health.curHealth = 20;
		Host.Step();
		GameObject Dagger() => Obj("Blade", Vector3.zero, null, "Dagger");
		GameObject dagger = Dagger();
		dagger.AddComponent<BoxCollider>();
		Enter(enemy.gameObject, dagger);
		Host.Step();
		Assert.Equal(10, health.curHealth);
		// 1024 / 2 is integer division, giving 512; 512 × 0.1 = 51.2 with 10 health left.
		Assert.Equal(1024 / 2 * 0.1f, health.healthBarLength);
		Assert.True(dagger == null);
		dagger = Dagger();
		dagger.AddComponent<BoxCollider>();
		Enter(enemy.gameObject, dagger);
		Host.Step();
		Assert.False(health.alive);
		Assert.True(enemy.animation.IsPlaying("death1"));
		Assert.False(enemy.enabled);
		Assert.False(enemy.GetComponent<scriptEnemyAttack>().enabled);
		Assert.False(enemy.GetComponent<CharacterController>().enabled);
		// The AI, the attack script and the controller switch off at the kill, but the 100 points
		// are expected only about 2 s later.
		Host.Run(2.1f);
		Assert.Equal(100, manager.score);
	}

	EnemyAIMagi Magi()
	{
		Obj("prefabFireBall", new Vector3(0, -50, 0)).AddComponent<BoxCollider>();
		GameObject positions = Obj("magiPositions");
		// The two teleport spots: the first teleport is expected to put the magi at (-10, 0, 0),
		// the second at (10, 0, 0).
		Obj("Position0", new Vector3(-10, 0, 0), positions.transform);
		Obj("Position1", new Vector3(10, 0, 0), positions.transform);
		GameObject magi = Obj("prefabEnemyMagi", Vector3.zero, null, "Enemy");
		Obj("fireballSpawnPoint", new Vector3(0, 1, 0), magi.transform);
		Obj("skeleton-caster", Vector3.zero, magi.transform);
		Clips(magi, "idle1", "spellcast4", "attack1", "death1");
		Sound(magi);
		magi.AddComponent<CharacterController>();
		EnemyHealth health = magi.AddComponent<EnemyHealth>();
		// Health 200; the teleport test lowers it to 120, then to 60, and each drop causes one
		// teleport.
		health.maxHealth = health.curHealth = 200;
		EnemyAIMagi ai = magi.AddComponent<EnemyAIMagi>();
		ai.attack = new AudioClip { name = "swing" };
		ai.teleportBack1 = Obj("TeleportBack1").transform;
		ai.teleportBack2 = Obj("TeleportBack2").transform;
		foreach (Transform back in new[] { ai.teleportBack1, ai.teleportBack2 })
		{
			Obj("Smoke", Vector3.zero, back);
			// Both teleport markers start inactive, each with its Smoke child; the first teleport
			// shows teleportBack1's Smoke, and the second turns teleportBack2 on.
			back.gameObject.SetActiveRecursively(false);
		}
		return ai;
	}

	[Fact]
	public void TheMagiCastsSwingsAndTeleportsTwice()
	{
		EnemyAIMagi magi = Magi();
		EnemyHealth health = magi.GetComponent<EnemyHealth>();
		GameObject body = GameObject.Find("skeleton-caster");
		// Set by hand here; in the spawn test it becomes true once both archers die.
		EnemyAIMagi.allEnemiesDead = true;
		player.transform.position = new Vector3(0, 0, 10);
		Host.Run(0.1f);
		Assert.True(magi.animation.IsPlaying("spellcast4"));
		Host.Run(0.8f);
		Assert.Equal(1, Fireballs());
		player.transform.position = new Vector3(1, 0, 1);
		// Close at (1, 0, 1), the magi swings attack1 with its attack clip instead of casting.
		Host.Run(1.6f);
		Assert.True(magi.animation.IsPlaying("attack1"));
		Assert.Same(magi.attack, magi.audio.clip);
		// From 200 to 120: within one step there is smoke, the script and the skeleton-caster body
		// are off, and teleportBack1's Smoke shows.
		health.curHealth = 120;
		Host.Step();
		Assert.NotNull(GameObject.Find("prefabSmoke(Clone)"));
		Assert.False(magi.enabled);
		Assert.False(body.activeSelf);
		Assert.True(magi.teleportBack1.GetChild(0).gameObject.activeInHierarchy);
		// A second later the magi is back, on and visible, at Position0.
		Host.Run(1);
		Assert.True(magi.enabled);
		Assert.True(body.activeSelf);
		Assert.Equal(new Vector3(-10, 0, 0), magi.transform.position);
		player.transform.position = new Vector3(-10, 0, 10);
		Host.Run(3);
		Assert.Equal(0, Fireballs());
		EnemyAIMagi.allEnemiesDead = true;
		Host.Run(0.3f);
		Assert.True(magi.animation.IsPlaying("spellcast4"));
		// From 120 to 60 interrupts the cast: no fireball, and 1.1 s later the magi is at
		// Position1 with teleportBack2 active.
		health.curHealth = 60;
		Host.Run(1.1f);
		Assert.Equal(0, Fireballs());
		Assert.Equal(new Vector3(10, 0, 0), magi.transform.position);
		Assert.True(magi.teleportBack2.gameObject.activeSelf);
	}

	[Fact]
	public void TheSpawnTriggerRaisesTheWaveAndTheBarrierFallsWithIt()
	{
		EnemyAIMagi magi = Magi();
		GameObject positions = Obj("ArcherPositions");
		magi.ArcherPositions = positions.transform;
		EnemyHealth[] archers = new EnemyHealth[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject position = Obj("ArcherPosition" + i, new Vector3(i * 4, 0, 8), positions.transform);
			archers[i] = Obj("Archer" + i, position.transform.position, position.transform).AddComponent<EnemyHealth>();
		}
		// Switching everything off and then only the root back on leaves both archers and their
		// position objects inactive until the trigger turns them on.
		positions.SetActiveRecursively(false);
		positions.SetActive(true);
		GameObject barrier = Obj("MagicBarrier");
		barrier.AddComponent<AudioSource>();
		foreach (string child in new[] { "Emitter0", "Emitter1", "Emitter2", "Emitter3" })
			Obj(child, Vector3.zero, barrier.transform).AddComponent<ParticleEmitter>().emit = false;
		// The fifth child, after Emitter0 to Emitter3, so GetChild(0) and GetChild(3) below are
		// emitters.
		GameObject wallCollider = Obj("ZBarrierCollForPlayer", Vector3.zero, barrier.transform);
		scriptBarrier wall = barrier.AddComponent<scriptBarrier>();
		wall.archer1 = archers[0].transform;
		wall.archer2 = archers[1].transform;
		GameObject trigger = Obj("SpawnTrigger");
		Sound(trigger);
		scriptSpawnEnemies spawn = trigger.AddComponent<scriptSpawnEnemies>();
		spawn.MagicBarrier = barrier.transform;
		spawn.Magi = magi.transform;
		Host.Step();
		// One entry plays the barrier's sound, starts its emitters, turns the first archer on and
		// the trigger off; the second archer is expected a second later.
		Enter(trigger, player);
		Assert.True(barrier.audio.isPlaying);
		Assert.True(barrier.transform.GetChild(3).particleEmitter.emit);
		Assert.True(archers[0].gameObject.activeInHierarchy);
		Assert.False(archers[1].gameObject.activeInHierarchy);
		Assert.False(trigger.activeSelf);
		Host.Run(1);
		Assert.True(archers[1].gameObject.activeInHierarchy);
		GameObject dagger = Obj("Blade", Vector3.zero, null, "Dagger");
		dagger.AddComponent<BoxCollider>();
		Collide(barrier, dagger);
		Host.Step();
		Assert.True(dagger == null);
		// One archer down leaves the barrier standing; the second brings it down with its collider
		// and emitters, and sets allEnemiesDead.
		archers[0].curHealth = 0;
		Host.Step();
		Assert.True(barrier.activeSelf);
		archers[1].curHealth = 0;
		Host.Run(0.1f);
		Assert.False(barrier.activeSelf);
		Assert.False(wallCollider.activeSelf);
		Assert.False(barrier.transform.GetChild(0).particleEmitter.emit);
		Assert.True(EnemyAIMagi.allEnemiesDead);
	}

	[Fact]
	public void KillingTheMagiEndsTheGame()
	{
		EnemyAIMagi magi = Magi();
		magi.GetComponent<EnemyHealth>().endingSound = new AudioClip { name = "ending" };
		Host.Step();
		magi.GetComponent<EnemyHealth>().curHealth = 0;
		Host.Step();
		// Child1 and Child2, in the order Player creates them.
		Assert.False(player.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(player.transform.GetChild(2).gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("Flare01(Clone)"));
		Assert.Same(magi.transform, camera.GetComponent<SmoothFollow2D>().target);
		Host.Run(2.1f);
		Assert.Equal(100, manager.score);
		// The camera's Fade child is playing animFade; 6 s later the Ending level is loaded.
		Assert.True(camera.transform.GetChild(0).animation.isPlaying);
		Host.Run(6);
		Assert.Equal("Ending", Application.loadedLevelName);
	}
}
