/*
 * Exercises the player character: motor-driven running, the standalone Controls script, jumping
 * and landing, damage, attacks, death and reset, dagger throwing, raycast cursor choice, the
 * following camera, and both health systems. Most tests build the rig through Player and
 * MainCamera. They then set the static Input fake before advancing the host, so input set between
 * steps is read on the following frame. Animation is checked in two places: through the static
 * scriptAnimator.State and through which clip the player's animation component is playing. Static
 * flags such as Health.alive, scriptRaycast.inMenu and scriptParent.onMovingPlatform are set
 * directly from the tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	[Fact]
	public void RunningMovesThePlayerWhileTheMotorHasControl()
	{
		GameObject player = Player();
		MainCamera();
		// Holding Vertical at 1 for half a second must carry the player more than one unit along
		// z, set Running and play runForward; releasing it returns to Idle.
		Input.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		Assert.True(player.transform.position.z > 1);
		Assert.Equal(CharacterState.Running, scriptAnimator.State);
		Assert.True(player.animation.IsPlaying("runForward"));
		Input.SetAxis("Vertical", 0);
		Host.Run(0.5f);
		Assert.Equal(CharacterState.Idle, scriptAnimator.State);
		// With canControl cleared on CharacterMotor, new Horizontal input must leave the position
		// exactly unchanged.
		player.GetComponent<CharacterMotor>().canControl = false;
		Vector3 stopped = player.transform.position;
		Input.SetAxis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.Equal(stopped, player.transform.position);
	}

	[Fact]
	public void ControlsMoveAndTurnOnlyWhileAlive()
	{
		GameObject body = Obj("Body");
		// Controls runs here on a bare CharacterController with no player rig. Within 0.2 seconds
		// Vertical must move it more than half a unit and Mouse X must turn it past 30 degrees.
		body.AddComponent<CharacterController>();
		body.AddComponent<Controls>();
		Input.SetAxis("Vertical", 1);
		Input.SetAxis("Mouse X", 1);
		Host.Run(0.2f);
		Assert.True(body.transform.position.magnitude > 0.5f);
		Assert.True(body.transform.eulerAngles.y > 30);
		// Clearing the static Health.alive must freeze both position and rotation on the following
		// frames.
		Health.alive = false;
		Vector3 position = body.transform.position, angles = body.transform.eulerAngles;
		Host.Run(0.2f);
		Assert.Equal(position, body.transform.position);
		Assert.Equal(angles, body.transform.eulerAngles);
	}

	static void Jump()
	{
		// Holds Jump for exactly one step and then releases it, so each call counts as one press.
		Input.SetButton("Jump", true);
		Host.Step();
		Input.SetButton("Jump", false);
	}

	/// <summary>Runs to the frame in which the player is back on the floor.</summary>
	static void Land(GameObject player)
	{
		// The do loop always advances at least one frame, even if the player already stands at y
		// 0.
		do Host.Step(); while (player.transform.position.y > 0);
	}

	[Fact]
	public void JumpTwiceFallAndLand()
	{
		GameObject player = Player();
		MainCamera();
		// Short clip lengths let both jump animations finish inside the 0.3 second run below, so
		// Falling is reached before the player lands.
		player.animation["jump"].clip.length = 0.1f;
		player.animation["secondJump"].clip.length = 0.2f;
		Host.Step();
		Jump();
		Assert.True(player.transform.position.y > 0);
		Assert.Equal(CharacterState.Jumping, scriptAnimator.State);
		Assert.True(player.animation.IsPlaying("jump"));
		Host.Step();
		Jump();
		Assert.True(player.animation.IsPlaying("secondJump"));
		Host.Run(0.3f);
		Assert.Equal(CharacterState.Falling, scriptAnimator.State);
		Land(player);
		Assert.True(player.animation.IsPlaying("landIdle"));
		// Landing while Vertical is held must play runLand instead of landIdle and return to
		// Running.
		Input.SetAxis("Vertical", 1);
		Host.Step();
		Jump();
		Land(player);
		Assert.True(player.animation.IsPlaying("runLand"));
		Assert.Equal(CharacterState.Running, scriptAnimator.State);
	}

	[Fact]
	public void DamageKeyTakesControlAwayForAMoment()
	{
		GameObject player = Player();
		MainCamera();
		Host.Step();
		// T is held for one step and released. The damage clip and the loss of control are visible
		// on the step after that, and control must come back within 0.4 seconds.
		Input.SetKey(KeyCode.T, true);
		Host.Step();
		Input.SetKey(KeyCode.T, false);
		Host.Step();
		Assert.True(player.animation.IsPlaying("damageStatic"));
		Assert.False(player.GetComponent<CharacterMotor>().canControl);
		Host.Run(0.4f);
		Assert.True(player.GetComponent<CharacterMotor>().canControl);
		Host.Run(0.7f);
		Assert.Equal(CharacterState.Idle, scriptAnimator.State);
		Assert.True(player.GetComponent<CharacterMotor>().canControl);
	}

	[Fact]
	public void AttacksCycleAndReturnToIdle()
	{
		GameObject player = Player();
		MainCamera();
		scriptAnimator animator = player.GetComponent<scriptAnimator>();
		Host.Step();
		// Each Attacking call plays the current attack and SwitchAttack moves to the next. After
		// attack3 the cycle wraps to attack1, and ResetAttack also goes back to attack1.
		foreach (string attack in new[] { "attack1", "attack2", "attack3", "attack1" })
		{
			animator.Attacking();
			Assert.True(player.animation.IsPlaying(attack));
			animator.SwitchAttack();
		}
		animator.ResetAttack();
		animator.Attacking();
		Assert.True(player.animation.IsPlaying("attack1"));
		Host.Run(0.5f);
		Assert.Equal(CharacterState.Idle, scriptAnimator.State);
		Assert.True(player.animation.IsPlaying("Idle"));
	}

	[Fact]
	public void DieShowsTheRagdollAndResetUndoesIt()
	{
		GameObject player = Player();
		GameObject camera = MainCamera();
		scriptAnimator animator = player.GetComponent<scriptAnimator>();
		// Keeps the body renderer so the test can see Die hide it and Reset show it again.
		Renderer body = player.transform.Find("poorboy_root/Hips").renderer;
		Host.Step();
		animator.Die();
		// Die is expected to enable grayscale, set Time.timeScale to 0.5, spawn a ragdoll clone,
		// zero PlayerHealth and clear its static alive flag.
		Assert.True(camera.GetComponent<GrayscaleEffect>().enabled);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Ragdoll(Clone)"));
		Assert.False(body.enabled);
		Assert.False(PlayerHealth.alive);
		Assert.Equal(0, player.GetComponent<PlayerHealth>().curHealth);
		Assert.Equal(CharacterState.Dead, scriptAnimator.State);
		animator.Reset();
		Host.Step();
		Assert.Equal(CharacterState.Idle, scriptAnimator.State);
		Assert.Null(GameObject.Find("Ragdoll(Clone)"));
		Assert.True(body.enabled);
	}

	/// <summary>
	/// Subtracts one from the count of scriptDagger objects, so each zero the test reads means
	/// exactly one such object exists.
	/// </summary>
	static int Daggers() => Object.FindObjectsOfType(typeof(scriptDagger)).Length - 1;

	[Fact]
	public void AClickThrowsADaggerAtThePoint()
	{
		GameObject player = Player();
		MainCamera();
		GameObject wall = Obj("Wall", new Vector3(0, 10, 5));
		wall.AddComponent<BoxCollider>();
		Host.Step();
		// The click plays attack1 at once. No extra dagger exists at 0.1 seconds, but one does by
		// 0.25 seconds.
		ClickAt(ScreenCentre);
		Assert.True(player.animation.IsPlaying("attack1"));
		Host.Run(0.1f);
		Assert.Equal(0, Daggers());
		Host.Run(0.15f);
		GameObject dagger = GameObject.Find("Dagger(Clone)");
		float z = dagger.transform.position.z;
		// A second click while a dagger is in flight adds no other dagger, and the first keeps
		// moving forward by more than a unit; a second later it is gone.
		ClickAt(ScreenCentre);
		Host.Run(0.3f);
		Assert.True(dagger.transform.position.z > z + 1);
		Assert.Equal(1, Daggers());
		Host.Run(1);
		Assert.Equal(0, Daggers());
		ClickAt(ScreenCentre);
		Host.Run(0.3f);
		// Colliding the dagger's first child with the wall must remove the dagger on the next
		// step.
		Collide(GameObject.Find("Dagger(Clone)").transform.GetChild(0).gameObject, wall);
		Host.Step();
		Assert.Equal(0, Daggers());
		Host.Run(1);
		// While the static inMenu flag is set, a click must throw nothing.
		scriptRaycast.inMenu = true;
		ClickAt(ScreenCentre);
		Host.Run(0.3f);
		Assert.Equal(0, Daggers());
	}

	[Fact]
	public void TheCursorFollowsWhatIsHovered()
	{
		Player();
		MainCamera();
		GameObject lever = Obj("Lever", new Vector3(0, 10, 5), null, "Interactable");
		lever.AddComponent<BoxCollider>();
		// With the Interactable tag on layer 8 the interactable cursor shows; on layer 0 the same
		// object gives the attack cursor instead.
		lever.layer = 8;
		Input.mousePosition = ScreenCentre;
		Host.Run(0.04f);
		Assert.Same(lever, scriptRaycast.castedObject);
		Assert.True(Drawn("cursorInteractable"));
		lever.layer = 0;
		Host.Step();
		Assert.True(Drawn("cursorAttack"));
		Obj("Skeleton", new Vector3(100, 10, 5), null, "Enemy").AddComponent<BoxCollider>();
		Obj("Wall", new Vector3(-100, 10, 5)).AddComponent<BoxCollider>();
		// Pointing at the untagged wall shows the normal cursor and clears castedObject; pointing
		// at the Enemy-tagged box shows the attack cursor.
		Input.mousePosition = ScreenCentre + new Vector3(-100, 0, 0);
		Host.Step();
		Assert.True(Drawn("cursorNormal"));
		Assert.Null(scriptRaycast.castedObject);
		Input.mousePosition = ScreenCentre + new Vector3(100, 0, 0);
		Host.Step();
		Assert.True(Drawn("cursorAttack"));
		// A castedObject assigned by hand must be cleared on the next step once the pointer moves
		// to a spot with no collider placed under it.
		scriptRaycast.castedObject = lever;
		Input.mousePosition = ScreenCentre + new Vector3(200, 0, 0);
		Host.Step();
		Assert.Null(scriptRaycast.castedObject);
	}

	[Fact]
	public void TheCameraZoomsPansAndFollows()
	{
		GameObject player = Player();
		GameObject camera = MainCamera();
		SmoothFollow2D follow = camera.GetComponent<SmoothFollow2D>();
		Host.Step();
		Input.SetAxis("Mouse ScrollWheel", -0.1f);
		// Each scroll-out step moves distanceY and distanceZ out by 2, from 10 to 12 to 14, and
		// then holds at 14. Scrolling back in returns both to 10.
		foreach (float distance in new float[] { 12, 14, 14 })
		{
			Host.Step();
			Assert.Equal((distance, -distance), (follow.distanceY, follow.distanceZ));
		}
		Input.SetAxis("Mouse ScrollWheel", 0.1f);
		Host.Run(0.1f);
		Assert.Equal((10f, -10f), (follow.distanceY, follow.distanceZ));
		Input.SetAxis("Mouse ScrollWheel", 0);
		// Holding RightArrow grows distanceX to 3 within 0.06 seconds and caps it at 10. Releasing
		// the key snaps it back to 0 in one step.
		Input.SetKey(KeyCode.RightArrow, true);
		Host.Run(0.06f);
		Assert.Equal(3, follow.distanceX);
		Host.Run(0.5f);
		Assert.Equal(10, follow.distanceX);
		Input.SetKey(KeyCode.RightArrow, false);
		Host.Step();
		Assert.Equal((0f, 10f, -10f), (follow.distanceX, follow.distanceY, follow.distanceZ));
		player.transform.position = new Vector3(4, 0, 0);
		Host.Run(2);
		Near(new Vector3(4, 10, -10), camera.transform.position);
		GameObject platform = Obj("Platform", new Vector3(-4, 2, 0));
		player.transform.parent = platform.transform;
		// On a moving platform the camera must settle at the platform's position plus the (0, 10,
		// -10) offset, so (-4, 2, 0) gives (-4, 12, -10).
		scriptParent.onMovingPlatform = true;
		Host.Run(2);
		Near(new Vector3(-4, 12, -10), camera.transform.position);
	}

	[Fact]
	public void AFireballHurtsOnceAndHealthComesBack()
	{
		GameObject player = Player();
		GameObject camera = MainCamera();
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		Vignetting vignette = camera.GetComponent<Vignetting>();
		// Spawns a fireball and reports two collisions with the player; its 20 damage must be
		// counted only once.
		GameObject Fireball()
		{
			GameObject fireball = Obj("prefabFireBall", new Vector3(0, 1, 5));
			fireball.AddComponent<BoxCollider>();
			fireball.AddComponent<BulletScript>().fireballDamage = 20;
			Host.Step();
			Collide(fireball, player);
			Collide(fireball, player);
			return fireball;
		}
		GameObject first = Fireball();
		Assert.Equal(80, health.curHealth);
		// At 80 of 100 health the bar is expected at 0.8 of 512, which is 409.6.
		Assert.Equal(1024 / 2 * 0.8f, health.healthBarLength);
		Assert.True(vignette.enabled);
		Assert.Equal(6, vignette.intensity);
		// The vignette starts at intensity 6 and fades out, off and at 0 by 0.3 seconds, while the
		// fireball itself is gone within 0.1 seconds.
		Host.Run(0.1f);
		Assert.True(first == null);
		Assert.InRange(vignette.intensity, 1, 5);
		Host.Run(0.2f);
		Assert.False(vignette.enabled);
		Assert.Equal(0, vignette.intensity);
		Host.Run(2.2f);
		Fireball();
		Assert.Equal(60, health.curHealth);
		// After the second hit, health stays at 60 for five seconds, rises to 90 three seconds
		// later, and stops at the 100 cap.
		Host.Run(5);
		Assert.Equal(60, health.curHealth);
		Host.Run(3);
		Assert.Equal(90, health.curHealth);
		Host.Run(3);
		Assert.Equal(100, health.curHealth);
	}

	[Fact]
	public void HealthStaysWithinItsBounds()
	{
		PlayerHealth health = Player().GetComponent<PlayerHealth>();
		// AddjustCurrentHealth clamps to the range 0 to 100, and the bar length falls to 0
		// together with health.
		health.AddjustCurrentHealth(-500);
		Assert.Equal(0, health.curHealth);
		Assert.Equal(0, health.healthBarLength);
		health.AddjustCurrentHealth(500f);
		Assert.Equal(100, health.curHealth);
	}

	[Fact]
	public void LowHealthPlaysTheHeartbeatOnce()
	{
		Player();
		GameObject camera = MainCamera();
		CameraImageEffect effect = camera.GetComponent<CameraImageEffect>();
		effect.heartbeat = new AudioClip { name = "heartbeat" };
		Host.Step();
		// The first call assigns and plays the heartbeat. A second call after Stop must not start
		// it again, and StopAnim ends the vignette animation.
		effect.ImageEffectLow();
		Assert.Same(effect.heartbeat, camera.audio.clip);
		Assert.True(camera.audio.isPlaying);
		Assert.True(camera.GetComponent<Vignetting>().enabled);
		Assert.True(camera.animation.IsPlaying("VignetteIntensity"));
		camera.audio.Stop();
		effect.ImageEffectLow();
		Assert.False(camera.audio.isPlaying);
		effect.StopAnim();
		Assert.False(camera.animation.IsPlaying("VignetteIntensity"));
	}

	[Fact]
	public void TheStaticHealthHudShowsTheKiller()
	{
		GameObject player = Player();
		// The static Health HUD is separate from PlayerHealth. It draws 100 in red, UpOrDown(-100)
		// kills the player with onGround played once, and the killer's name appears one step
		// later.
		new GameObject("HUD").AddComponent<Health>();
		Host.Step();
		Assert.Contains(GUI.Drawn, c => c.text == "100" && c.color.Equals(Color.red));
		Health.enemy = "Skeleton";
		Health.UpOrDown(-100);
		Host.Step();
		Assert.Equal(0, Health.health);
		Assert.False(Health.alive);
		Assert.True(player.animation.IsPlaying("onGround"));
		Assert.Equal(WrapMode.Once, player.animation["onGround"].wrapMode);
		Host.Step();
		Assert.True(Drawn("You were killed by Skeleton"));
	}
}
