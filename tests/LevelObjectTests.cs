/*
 * Tests the level's interactive objects and player-movement scripts: levers, plates, pillars,
 * switches, traps, crumbling and pushable blocks, slow motion, hazards, ice, slopes, trampolines,
 * water, pickups, info triggers and ambient effects. Each test builds its pieces in code, sends
 * trigger messages with Enter and advances time with Host. Every test gets the standard player and
 * main camera, and the camera's SmoothFollow2D is kept because several tests read its target and
 * smoothTime to see where the camera pans and when it comes back. Animated is the common builder:
 * an object with its clips, a sound, a BoxCollider and a Renderer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelObjectTests : GameTest
{
	readonly GameObject player, camera;
	readonly SmoothFollow2D follow;

	public LevelObjectTests()
	{
		player = Player();
		camera = MainCamera();
		follow = camera.GetComponent<SmoothFollow2D>();
	}

	static GameObject Animated(string name, Vector3 position, params string[] clips)
	{
		GameObject go = Obj(name, position);
		// With no clip names, the one clip is "anim" plus the object's name, such as animWheel for
		// Wheel.
		Clips(go, clips.Length == 0 ? new[] { "anim" + name } : clips);
		Sound(go);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Renderer>();
		return go;
	}

	static scriptpref_pillar_static01 Pillar01(Vector3 position)
	{
		scriptpref_pillar_static01 pillar = Animated("pref_pillar_static01", position, "PillarDown").AddComponent<scriptpref_pillar_static01>();
		pillar.highest = 5;
		pillar.speedDown = pillar.speedUp = pillar.speedStopDown = 0.5f;
		return pillar;
	}

	[Fact]
	public void ALeverClickedFromItsTriggerDrivesItsObjectAndPansTheCamera()
	{
		GameObject lever = Animated("Lever", new Vector3(0, 10, 5));
		lever.tag = "Interactable";
		scriptLever use = lever.AddComponent<scriptLever>();
		use.someObject = Animated("pref_platform_static01", new Vector3(20, 0, 0));
		use.someObject.AddComponent<scriptpref_platform_static01>().SomeObjectDelay = 0.5f;
		use.someOBJAnimation = Animated("Bridge", new Vector3(-20, 0, 0));
		use.timeToReset = 2;
		Host.Step();
		Transform target = follow.target;
		// The click is seen by the next physics contact, frames later.
		ClickAt(Vector3.zero);
		Enter(lever, player, "OnTriggerStay");
		Assert.False(lever.animation.isPlaying);
		// Hovering the lever without a click still leaves it idle.
		Input.mousePosition = ScreenCentre;
		Host.Run(0.1f);
		Enter(lever, player, "OnTriggerStay");
		Assert.False(lever.animation.isPlaying);
		// A click on the lever, seen by the next stay, plays it with its sound, turns its collider
		// off and pans the camera to the bridge with smoothTime 1.
		ClickAt(ScreenCentre);
		Enter(lever, player, "OnTriggerStay");
		Assert.True(lever.animation.isPlaying && lever.audio.isPlaying);
		Assert.False(lever.collider.enabled);
		Assert.Same(use.someOBJAnimation.transform, follow.target);
		Assert.Equal(1, follow.smoothTime);
		Assert.True(use.someOBJAnimation.animation.isPlaying);
		// The platform waits its SomeObjectDelay of 0.5 s.
		Assert.False(use.someObject.animation.isPlaying);
		Host.Run(0.5f);
		Assert.True(use.someObject.animation.isPlaying);
		// At timeToReset 2 s the camera is back on its old target, still at smoothTime 1; one
		// second later smoothTime is back to 0.5.
		Host.Run(1.5f);
		Assert.Same(target, follow.target);
		Assert.Equal(1, follow.smoothTime);
		Host.Run(1);
		Assert.Equal(0.5f, follow.smoothTime);
		// A lever with only a camera object pans the camera to it as well.
		Host.Run(3);
		GameObject second = Animated("Lever", lever.transform.position);
		second.tag = "Interactable";
		GameObject gate = Animated("Gate", new Vector3(-20, 0, 0));
		second.AddComponent<scriptLever>().someOBJAnimation = gate;
		Host.Step();
		ClickAt(ScreenCentre);
		Enter(second, player, "OnTriggerStay");
		Assert.Same(gate.transform, follow.target);
		Assert.True(gate.animation.isPlaying);
	}

	static scriptGroundTrigger Plate(GameObject linked)
	{
		// Every plate sits at (0, 0, 3); linked may be null when only a camera target is wanted.
		GameObject plate = Animated("Plate", new Vector3(0, 0, 3), "animGroundTrigger");
		scriptGroundTrigger trigger = plate.AddComponent<scriptGroundTrigger>();
		trigger.someObject = linked;
		return trigger;
	}

	[Fact]
	public void StandingOnAPlateSinksThePillarAndSteppingOffRaisesIt()
	{
		scriptpref_pillar_static01 pillar = Pillar01(new Vector3(5, 5, 0));
		scriptGroundTrigger plate = Plate(pillar.gameObject);
		scriptpref_pillar_static02 second = Animated("pref_pillar_static02", new Vector3(8, 5, 0)).AddComponent<scriptpref_pillar_static02>();
		second.highest = 5;
		// Static02 sinks by down times a 0.02 step, 0.1 a frame.
		second.down = 5;
		scriptGroundTrigger plate2 = Plate(second.gameObject);
		Host.Step();
		for (int i = 0; i < 4; i++)
		{
			Enter(plate.gameObject, player, "OnTriggerStay");
			Enter(plate2.gameObject, player, "OnTriggerStay");
			Host.Step();
		}
		Assert.True(plate.animation.IsPlaying("animGroundTrigger"));
		// Standing plays the plate's clip forward at speed 1; stepping off turns it to -1.
		Assert.Equal(1, plate.animation["animGroundTrigger"].speed);
		// Static01 drops speedDown 0.5 a frame, so four frames take it from 5 to 3; static02 drops
		// 0.1 a frame, from 5 to 4.2.
		Assert.Equal(3, pillar.transform.position.y, 3);
		Assert.Equal(5 - 4 * 0.02f * 5, second.transform.position.y, 3);
		Assert.True(second.audio.isPlaying);
		Enter(plate.gameObject, player, "OnTriggerExit");
		Assert.Equal(-1, plate.animation["animGroundTrigger"].speed);
		Host.Run(0.1f);
		// 0.1 s off the plate and the pillar is rising, above 4; after three more frames on the
		// plate it is expected at 4.
		Assert.True(pillar.transform.position.y > 4);
		for (int i = 0; i < 3; i++)
		{
			Enter(plate.gameObject, player, "OnTriggerStay");
			Host.Step();
		}
		Assert.Equal(4, pillar.transform.position.y, 3);
	}

	[Fact]
	public void AnAlwaysDownPlateStepsThePillarDownFromTheTopAfterItsDelay()
	{
		scriptpref_pillar_static01 pillar = Pillar01(new Vector3(5, 3, 0));
		pillar.delay = 0.5f;
		scriptGroundTrigger plate = Plate(pillar.gameObject);
		plate.alwaysDown = true;
		Host.Step();
		Enter(plate.gameObject, player, "OnTriggerStay");
		// An alwaysDown plate turns its collider off at the first touch.
		Assert.False(plate.collider.enabled);
		Host.Run(0.5f);
		// Before its 0.5 s delay the pillar keeps its y of 3; just after, it is between 4 and 5
		// with its sound on, and 0.3 s later it is at 0 and silent.
		Assert.Equal(3, pillar.transform.position.y);
		Host.Run(0.06f);
		Assert.InRange(pillar.transform.position.y, 4, 5);
		Assert.True(pillar.audio.isPlaying);
		Host.Run(0.3f);
		Assert.Equal(0, pillar.transform.position.y, 3);
		Assert.False(pillar.audio.isPlaying);
	}

	[Fact]
	public void APlateWithACameraTargetFreezesThePlayerUntilTheCameraIsBack()
	{
		scriptpref_pillar_static01 pillar = Pillar01(new Vector3(5, 5, 0));
		// No linked object, only a camera target.
		scriptGroundTrigger plate = Plate(null);
		GameObject platform = Obj("prefabMovingPlatform01", new Vector3(-10, 0, 0));
		GameObject moving = Animated("pref_platform_static01", platform.transform.position);
		// The moving part is a child of prefabMovingPlatform01.
		moving.transform.parent = platform.transform;
		moving.AddComponent<scriptpref_platform_static01>();
		plate.someOBJAnimation = moving;
		plate.timeToReset = 2;
		Host.Step();
		Transform target = follow.target;
		Enter(plate.gameObject, player, "OnTriggerStay");
		// One touch freezes the player: motor control and autoRotate are off, his animator is off,
		// he is in Idle, and the camera turns to the platform.
		Assert.False(player.GetComponent<CharacterMotor>().canControl || player.GetComponent<PlatformInputController>().autoRotate);
		Assert.False(player.GetComponent<scriptAnimator>().enabled);
		Assert.True(player.animation.IsPlaying("Idle"));
		Assert.Same(moving.transform, follow.target);
		Host.Step();
		Assert.True(moving.animation.isPlaying);
		// The camera is back at timeToReset 2 s, but control and the animator only return a second
		// later, together with smoothTime 0.5.
		Host.Run(2);
		Assert.Same(target, follow.target);
		Assert.False(player.GetComponent<CharacterMotor>().canControl);
		Host.Run(1);
		Assert.True(player.GetComponent<CharacterMotor>().canControl && player.GetComponent<scriptAnimator>().enabled);
		Assert.Equal(0.5f, follow.smoothTime);
	}

	[Fact]
	public void ADaggerFlipsTheShootSwitch()
	{
		GameObject frame = Animated("SwitchFrame", new Vector3(0, 10, 5), "animColor1");
		GameObject button = Animated("Switch", frame.transform.position, "animColor1", "animLeverSmall");
		button.transform.parent = frame.transform;
		button.tag = "Interactable";
		scriptShootSwitch shootSwitch = button.AddComponent<scriptShootSwitch>();
		scriptpref_pillar_static01 pillar = Pillar01(new Vector3(5, 5, 0));
		GameObject plate = Animated("pref_pressurePlate01", new Vector3(9, 0, 0), "PillarDown");
		plate.AddComponent<scriptpref_pressurePlate01>();
		shootSwitch.someObject2 = new[] { pillar.gameObject, plate };
		Host.Step();
		Assert.True(button.animation.IsPlaying("animColor1"));
		// A rock plays the switch's sound but leaves its collider on; only the dagger below flips
		// it.
		Enter(button, Animated("Rock", Vector3.zero));
		Assert.True(button.audio.isPlaying);
		Assert.True(button.collider.enabled);
		// The cursor rests on the switch for a frame before the click, which is expected to throw
		// a Dagger(Clone) within 0.2 s.
		Input.mousePosition = ScreenCentre;
		Host.Step();
		ClickAt(ScreenCentre);
		Host.Run(0.2f);
		GameObject dagger = GameObject.Find("Dagger(Clone)");
		Assert.NotNull(dagger);
		// The dagger is destroyed; the switch turns its collider off, plays animLeverSmall instead
		// of the colour clips, whitens the frame, and starts both linked objects.
		Enter(button, dagger);
		Host.Step();
		Assert.True(dagger == null);
		Assert.False(button.collider.enabled);
		Assert.True(button.animation.IsPlaying("animLeverSmall"));
		Assert.False(button.animation.IsPlaying("animColor1") || frame.animation.IsPlaying("animColor1"));
		Assert.Equal(Color.white, frame.renderer.material.color);
		Assert.True(pillar.animation.IsPlaying("PillarDown") && pillar.audio.isPlaying);
		Assert.True(plate.animation.IsPlaying("PillarDown"));
		// A second later the pillar's sound has stopped.
		Host.Run(1);
		Assert.False(pillar.audio.isPlaying);
	}

	[Fact]
	public void AShootSwitchWithACameraTargetPlaysItAfterTheDelay()
	{
		GameObject button = Animated("Switch", new Vector3(0, 0, 5), "animColor1", "animLeverSmall");
		button.transform.parent = Animated("SwitchFrame", Vector3.zero, "animColor1").transform;
		scriptShootSwitch shootSwitch = button.AddComponent<scriptShootSwitch>();
		shootSwitch.someOBJAnimation = Animated("Door", new Vector3(-10, 0, 0));
		shootSwitch.SomeOBJAnimationDelay = 0.5f;
		shootSwitch.timeToReset = 2;
		Host.Step();
		Transform target = follow.target;
		player.transform.position = new Vector3(0, 1, 0);
		// A Blade tagged Dagger made on the spot, not thrown, is accepted just the same; the
		// camera turns to the door and the player loses control at once.
		Enter(button, Obj("Blade", Vector3.zero, null, "Dagger").AddComponent<BoxCollider>().gameObject);
		Assert.Same(shootSwitch.someOBJAnimation.transform, follow.target);
		Assert.False(player.GetComponent<CharacterMotor>().canControl);
		// Delayed 0.5 s: the door is still idle at 0.4 s and plays with its sound at 0.6 s.
		Host.Run(0.4f);
		Assert.False(shootSwitch.someOBJAnimation.animation.isPlaying);
		Host.Run(0.2f);
		Assert.True(shootSwitch.someOBJAnimation.animation.isPlaying && shootSwitch.someOBJAnimation.audio.isPlaying);
		// Hit in the air, the player falls to the floor while the switch holds his control.
		Assert.Equal(0, player.transform.position.y);
		// Camera back at timeToReset 2 s; control returns one second later.
		Host.Run(2);
		Assert.Same(target, follow.target);
		Host.Run(1);
		Assert.True(player.GetComponent<CharacterMotor>().canControl);
	}

	[Fact]
	public void TheCrushingTrapCatchesThePlayerOnlyWhileDown()
	{
		GameObject trap = Animated("Trap", new Vector3(0, 0, 3), "animTrap");
		// A 6-second looping clip at animationSpeed 2 takes 3 s a cycle; play starts after the 0.5
		// s delayTime, between 0.4 and 0.6 s.
		trap.animation["animTrap"].clip.length = 6;
		trap.animation["animTrap"].wrapMode = WrapMode.Loop;
		scriptPressurePuzzle puzzle = trap.AddComponent<scriptPressurePuzzle>();
		puzzle.animationSpeed = 2;
		puzzle.delayTime = 0.5f;
		Host.Run(0.4f);
		Assert.False(trap.animation.isPlaying);
		Host.Run(0.2f);
		Assert.True(trap.animation.isPlaying);
		Assert.Equal(2, trap.animation["animTrap"].speed);
		// Before EventDown, an entering player is not caught.
		Enter(trap, player);
		Assert.Null(player.transform.parent);
		// Sent by hand; after it, an entering player is parented to the trap with his controller
		// and control off.
		trap.SendMessage("EventDown");
		Enter(trap, player);
		Assert.Same(trap.transform, player.transform.parent);
		Assert.False(player.GetComponent<CharacterController>().enabled || player.GetComponent<CharacterMotor>().canControl);
		// The trap is still playing 1.4 s after the catch and stopped 0.2 s later;
		// scriptPauseMenu.fall is raised only 0.3 s after that.
		Host.Run(1.4f);
		Assert.True(trap.animation.isPlaying);
		Host.Run(0.2f);
		Assert.False(trap.animation.isPlaying);
		Assert.False(scriptPauseMenu.fall);
		Host.Run(0.3f);
		Assert.True(scriptPauseMenu.fall);
		// EventUp plays the trap's sound.
		trap.SendMessage("EventUp");
		Assert.True(trap.audio.isPlaying);
	}

	[Fact]
	public void ACrumblingPlatformFallsAndGoes()
	{
		GameObject platform = Animated("Crumbling", new Vector3(0, 0, 3));
		GameObject trigger = Obj("Trigger", platform.transform.position, platform.transform);
		Sound(trigger);
		trigger.AddComponent<BoxCollider>();
		scriptDestructPlatform crumble = trigger.AddComponent<scriptDestructPlatform>();
		crumble.particles = new[] { Obj("Dust", Vector3.zero, platform.transform) };
		// The dust starts off and comes on at the first touch.
		crumble.particles[0].SetActive(false);
		GameObject block = Obj("Block", Vector3.zero, platform.transform);
		block.AddComponent<Rigidbody>().isKinematic = true;
		block.rigidbody.useGravity = false;
		// The block waits kinematic, with no gravity and no collider, until the fall.
		block.AddComponent<BoxCollider>().enabled = false;
		crumble.blocks = new[] { block };
		crumble.timeBeforeFall = 1;
		crumble.timeBeforedestroy = 2;
		Host.Step();
		Enter(trigger, player);
		Assert.True(trigger.audio.isPlaying && platform.animation.isPlaying && crumble.particles[0].activeSelf);
		Assert.False(trigger.collider.enabled);
		// The sound is stopped and the trigger entered again: a second touch plays nothing.
		trigger.audio.Stop();
		Enter(trigger, player);
		Assert.False(trigger.audio.isPlaying);
		// After timeBeforeFall 1 s the platform's collider is off and the block falls free; after
		// timeBeforedestroy 2 s more the platform is gone.
		Host.Run(1.1f);
		Assert.False(platform.collider.enabled);
		Assert.True(block.rigidbody.useGravity && block.collider.enabled && !block.rigidbody.isKinematic);
		Host.Run(2);
		Assert.True(platform == null);
	}

	[Fact]
	public void APushBlockMovesWhileActionIsHeld()
	{
		player.AddComponent<TP_Controller>();
		// The state is Using before the push; at the limit it becomes Idle.
		player.AddComponent<TP_Animator>().State = CharacterState.Using;
		GameObject block = Obj("Block", new Vector3(0, 0, 0));
		GameObject side = Obj("Side", new Vector3(1, 0, 0), block.transform);
		Sound(side);
		scriptPushCube push = side.AddComponent<scriptPushCube>();
		// Snap is a child of the block, so it moves with the block, and the player, expected on
		// it, goes along.
		push.snapPosition = Obj("Snap", new Vector3(1.5f, 0, 0), block.transform);
		push.dragStone = new AudioClip { name = "drag" };
		push.pushSpeed = 1;
		push.minXPosition = -1;
		player.transform.position = new Vector3(3, 0, 0);
		Host.Step();
		Enter(side, player);
		Assert.Same(side, player.GetComponent<TP_Controller>().switchh);
		Input.SetAxis("Action", 1);
		Host.Run(0.2f);
		// Within 0.2 s the player has moved from x 3 to between 1.4 and 1.5, onto the snap point
		// at 1.5, and the drag sound loops.
		Assert.InRange(player.transform.position.x, 1.4f, 1.5f);
		Assert.True(side.audio.isPlaying && side.audio.loop);
		Assert.Same(push.dragStone, side.audio.clip);
		Host.Run(0.5f);
		// 0.5 s more at pushSpeed 1 puts the block between -0.6 and -0.3, pushed along -x.
		Assert.InRange(block.transform.position.x, -0.6f, -0.3f);
		Near(push.snapPosition.transform.position, player.transform.position);
		Input.SetAxis("Action", 0);
		Host.Step();
		Assert.False(side.audio.isPlaying);
		// With Action released the sound stops and the block stays where it is.
		float x = block.transform.position.x;
		Host.Run(0.2f);
		Assert.Equal(x, block.transform.position.x);
		Input.SetAxis("Action", 1);
		Host.Run(1.5f);
		// 1.5 s more would carry it past -1, but it stops at minXPosition -1; switchh is then
		// cleared.
		Assert.InRange(block.transform.position.x, -1.1f, -0.99f);
		Assert.Null(player.GetComponent<TP_Controller>().switchh);
		Assert.Equal(CharacterState.Idle, player.GetComponent<TP_Animator>().State);
		// Once the limit is reached, entering and leaving again leave switchh null.
		Enter(side, player);
		Enter(side, player, "OnTriggerExit");
		Assert.Null(player.GetComponent<TP_Controller>().switchh);
	}

	/// <summary>A layer-8 object that the cursor can hover, on a parent that tells its kind.</summary>
	static GameObject Selectable(string name, string parent, string tag, float x)
	{
		// Selectables stand at (x, 10, 5); the tests pair each x with Hover(x), that many pixels
		// right of ScreenCentre.
		GameObject root = Obj(parent, new Vector3(x, 10, 5), null, tag);
		GameObject go = Animated(name, root.transform.position);
		go.transform.parent = root.transform;
		go.tag = "Interactable";
		go.layer = 8;
		return go;
	}

	/// <summary>A selectable crumbling platform with one block in its mesh.</summary>
	static (scriptDestructPlatform, GameObject) Crumbling(float x)
	{
		GameObject crumbling = Selectable("Crumbling", "Crumbler", "Destructible", x);
		// The block sits under a mesh child of the root, with a Rigidbody whose drag slow motion
		// changes.
		GameObject block = Obj("Block", Vector3.zero, Obj("mesh", Vector3.zero, crumbling.transform.parent).transform);
		block.AddComponent<Rigidbody>();
		block.AddComponent<Renderer>();
		return (crumbling.AddComponent<scriptDestructPlatform>(), block);
	}

	static void Press(string button)
	{
		Input.SetButton(button, true);
		Host.Step();
		Input.SetButton(button, false);
		Host.Step();
	}

	static void Hover(float x)
	{
		Input.mousePosition = ScreenCentre + new Vector3(x, 0, 0);
		// One frame so the hover is seen before any press.
		Host.Step();
	}

	[Fact]
	public void SlowMotionSlowsTheSelectedObjects()
	{
		GameObject platform = Selectable("Platform", "MovingPlatform", "MovingPlatform", 0);
		platform.AddComponent<scriptAnimSpeed>();
		scriptpref_pillar_static02 pillar = Selectable("pref_pillar_static02", "Pillar", "Untagged", 4).AddComponent<scriptpref_pillar_static02>();
		(scriptDestructPlatform crumble, GameObject block) = Crumbling(8);
		scriptSlowMO slowMO = player.GetComponent<scriptSlowMO>();
		slowMO.audioSourceTimeShift = player.audio;
		slowMO.numberOfClicks = 3;
		slowMO.timeLeft = 10;
		TextMesh clicks = Obj("Clicks").AddComponent<TextMesh>();
		clicks.gameObject.AddComponent<scriptSlowMoNumber>();
		TextMesh seconds = Obj("Seconds").AddComponent<TextMesh>();
		seconds.gameObject.AddComponent<scriptSlowMoTime>();
		Hover(0);
		Press("Fire1");
		// Selecting the platform costs a click, 3 to 2, and greys it.
		Assert.Equal(2, slowMO.numberOfClicks);
		Assert.Equal(Color.grey, platform.renderer.material.color);
		Press("Fire1");
		Assert.Equal(3, slowMO.numberOfClicks);
		// A second press deselects it and gives the click back; Color32 to Color divides by 255:
		// 0.8 for red, green and blue, and 1/255 for alpha.
		Assert.Equal((Color)new Color32(204, 204, 204, 1), platform.renderer.material.color);
		Press("Fire1");
		Hover(4);
		Press("Fire1");
		Hover(8);
		Press("Fire1");
		Assert.Equal("x 0", clicks.text);
		// Three selections use up every click.
		Assert.Equal("10 s", seconds.text);
		Press("Fire2");
		// Slowed: the platform's clip at 0.3, the pillar's up and down halved from 0.3 and 0.05,
		// and the crumbling platform waiting 3 s instead of 1 with its block's drag at 8 instead
		// of 0.
		Assert.Equal(0.3f, platform.animation[platform.animation.clip.name].speed, 3);
		Assert.Equal((0.15f, 0.025f), (pillar.up, pillar.down));
		Assert.Equal((3f, 8f), (crumble.timeBeforeFall, block.rigidbody.drag));
		Assert.True(camera.GetComponent<Vignetting>().enabled);
		// timeLeft is just under 9 when the press is over, and numberOfClicks is back to 3.
		Assert.InRange(slowMO.timeLeft, 8.9f, 9);
		Assert.Equal(3, slowMO.numberOfClicks);
		Host.Run(1);
		// The seconds text shows whole seconds.
		Assert.Equal("8 s", seconds.text);
		// The second Fire2 restores every object, clears the selection and leaves timeLeft about 6
		// and numberOfClicks 2.
		Press("Fire2");
		Assert.Equal(1, platform.animation[platform.animation.clip.name].speed);
		Assert.Equal((0.3f, 0.05f), (pillar.up, pillar.down));
		Assert.Equal((1f, 0f), (crumble.timeBeforeFall, block.rigidbody.drag));
		Assert.InRange(slowMO.timeLeft, 5.9f, 6);
		Assert.Equal(2, slowMO.numberOfClicks);
		Assert.Equal(0, slowMO.selectedObjects.length);
	}

	[Fact]
	public void SlowMotionEndsWhenItsSecondsRunOut()
	{
		GameObject trap = Selectable("Trap", "Trap", "Pressure", 0);
		trap.AddComponent<scriptPressurePuzzle>().animationSpeed = 1.4f;
		GameObject platform = Selectable("Platform", "MovingPlatform", "MovingPlatform", 4);
		platform.AddComponent<scriptAnimSpeed>().animationSpeed = 1.6f;
		(scriptDestructPlatform crumble, GameObject block) = Crumbling(8);
		scriptSlowMO slowMO = player.GetComponent<scriptSlowMO>();
		slowMO.audioSourceTimeShift = player.audio;
		slowMO.numberOfClicks = 3;
		slowMO.timeLeft = 3;
		foreach (float x in new[] { 0f, 4, 8 })
		{
			Hover(x);
			Press("Fire1");
		}
		Press("Fire2");
		// The trap's clip runs at 0.5, against its animationSpeed of 1.4.
		Assert.Equal(0.5f, trap.animation[trap.animation.clip.name].speed, 3);
		Assert.Equal((3f, 8f), (crumble.timeBeforeFall, block.rigidbody.drag));
		// With timeLeft 3, slow motion still holds at 1.8 s and is over by 2.1 s, each object back
		// to its own speed.
		Host.Run(1.8f);
		Assert.Equal(0.5f, trap.animation[trap.animation.clip.name].speed, 3);
		Host.Run(0.3f);
		Assert.Equal(1.4f, trap.animation[trap.animation.clip.name].speed);
		Assert.Equal(1.6f, platform.animation[platform.animation.clip.name].speed);
		Assert.Equal((1f, 0f), (crumble.timeBeforeFall, block.rigidbody.drag));
		Assert.Equal(0, slowMO.selectedObjects.length);
		Assert.False(camera.GetComponent<Vignetting>().enabled);
		// Under 3 seconds left, a press leaves none, and the objects are set back at once.
		slowMO.numberOfClicks = 1;
		slowMO.timeLeft = 2;
		Hover(0);
		Press("Fire1");
		Press("Fire2");
		Assert.Equal(1.4f, trap.animation[trap.animation.clip.name].speed);
		Assert.False(slowMO.slowmotionON);
	}

	[Fact]
	public void SlowMotionForAllTogglesTimeOrTheLayerObjects()
	{
		GameObject platform = Selectable("Platform", "MovingPlatform", "MovingPlatform", 0);
		scriptSlowMO slowMO = player.GetComponent<scriptSlowMO>();
		Host.Step();
		slowMO.SlowMOAll();
		// 0.02 × 0.3 = 0.006: the fixed step shrinks with the time scale; a second call restores
		// both.
		Assert.Equal((0.3f, 0.006f), (Time.timeScale, Time.fixedDeltaTime));
		Assert.True(camera.GetComponent<Vignetting>().enabled);
		slowMO.SlowMOAll();
		Assert.Equal((1f, 0.02f), (Time.timeScale, Time.fixedDeltaTime));
		Assert.False(camera.GetComponent<Vignetting>().enabled);
		slowMO.SlowMOAllbutPlayer();
		// All-but-player leaves time alone and slows layer objects' clips to 0.3, then back to 1.
		Assert.Equal(0.3f, platform.animation["animPlatform"].speed);
		slowMO.SlowMOAllbutPlayer();
		Assert.Equal(1, platform.animation["animPlatform"].speed);
	}

	[Fact]
	public void HazardsRaiseTheirFlagsAndTriggerTheSpikes()
	{
		GameObject spikes = Obj("Spikes");
		spikes.AddComponent<scriptSpikes>();
		GameObject pit = Obj("Pit");
		pit.AddComponent<scriptFall>();
		scriptMovingSpikesSpeed Moving(string name)
		{
			scriptMovingSpikesSpeed moving = Animated(name, Vector3.zero).AddComponent<scriptMovingSpikesSpeed>();
			moving.speed = 2;
			moving.delay = 0.5f;
			return moving;
		}
		scriptMovingSpikesSpeed first = Moving("Row1"), second = Moving("Row2"), alone = Moving("Row3");
		alone.noTrigger = alone.playOnce = true;
		GameObject trigger = Obj("SpikeTrigger");
		trigger.AddComponent<scriptTriggerSpikes>().spikes = new[] { first.transform, second.transform };
		Host.Step();
		Enter(spikes, player);
		Enter(pit, player);
		// Both flags are statics on scriptPauseMenu, set at the first touch.
		Assert.True(scriptPauseMenu.spikes && scriptPauseMenu.fall);
		Enter(trigger, player);
		Host.Run(0.4f);
		// Every row waits its 0.5 s delay: nothing plays at 0.4 s, and all three play at 0.6 s,
		// the listed rows at speed 2; the noTrigger row starts with no trigger and is set to play
		// Once.
		Assert.False(first.animation.isPlaying || second.animation.isPlaying || alone.animation.isPlaying);
		Assert.Equal(WrapMode.Once, alone.animation.wrapMode);
		Host.Run(0.2f);
		Assert.True(alone.animation.isPlaying);
		Assert.True(first.animation.isPlaying && second.animation.isPlaying);
		Assert.Equal(2, first.animation["animRow1"].speed);
	}

	[Fact]
	public void IceMakesThePlayerSlowToStartUntilHeLeaves()
	{
		GameObject ice = Obj("Ice");
		ice.AddComponent<scriptIce>();
		Host.Step();
		Enter(ice, player, "OnTriggerStay");
		Input.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		// On ice, 0.5 s of full forward input moves the player only 0.1 to 0.5 along z; after
		// leaving and a second's rest, the same input takes him more than 2.
		Assert.InRange(player.transform.position.z, 0.1f, 0.5f);
		Input.SetAxis("Vertical", 0);
		Enter(ice, player, "OnTriggerExit");
		Host.Run(1);
		float z = player.transform.position.z;
		Input.SetAxis("Vertical", 1);
		Host.Run(0.5f);
		Assert.True(player.transform.position.z - z > 2);
	}

	[Fact]
	public void SlopesAndEdgesChangeHowThePlayerMoves()
	{
		GameObject slope = Obj("Slope");
		slope.transform.eulerAngles = new Vector3(0, 30, 0);
		slope.AddComponent<scriptSlide>();
		GameObject edge = Obj("Edge");
		edge.AddComponent<scriptBalancing>();
		GameObject ledge = Obj("Ledge");
		ledge.AddComponent<ar>();
		Host.Step();
		Enter(slope, player);
		Assert.True(scriptSlide.sliding);
		Assert.False(player.GetComponent<PlatformInputController>().autoRotate);
		// 120 = the slope's yaw of 30 + 90.
		Assert.Equal(120, player.transform.eulerAngles.y, 2);
		Host.Step();
		Assert.True(player.animation.IsPlaying("slide"));
		Enter(slope, player, "OnTriggerExit");
		Assert.False(scriptSlide.sliding);
		Assert.True(player.GetComponent<PlatformInputController>().autoRotate);
		foreach (GameObject balance in new[] { edge, ledge })
		{
			Enter(balance, player);
			Host.Step();
			Assert.True(player.animation.IsPlaying("balanceIdle"));
			Input.SetAxis("Horizontal", 1);
			Host.Step();
			Assert.True(player.animation.IsPlaying("balanceForward"));
			Input.SetAxis("Horizontal", 0);
			Enter(balance, player, "OnTriggerExit");
			Host.Step();
			Assert.True(player.animation.IsPlaying("Idle"));
		}
	}

	[Fact]
	public void TrampolineTeleportAndPlatformsMoveThePlayer()
	{
		GameObject trampoline = Obj("Trampoline");
		trampoline.AddComponent<scriptTrampoline>();
		GameObject teleport = Obj("Teleport");
		Sound(teleport);
		scriptTeleport gate = teleport.AddComponent<scriptTeleport>();
		gate.playerGoTo = Obj("Exit", new Vector3(30, 0, 30)).transform;
		GameObject platform = Obj("MovingPlatform", new Vector3(-5, 0, 0));
		platform.AddComponent<scriptParent>();
		Host.Step();
		Enter(trampoline, player);
		// The trampoline throws the player above y 1 at once.
		Assert.True(player.transform.position.y > 1);
		Enter(teleport, player);
		// The teleport puts him at playerGoTo, (30, 0, 30), plays its sound there as a one-shot
		// and turns itself off.
		Assert.Equal(gate.playerGoTo.position, player.transform.position);
		Assert.Equal(gate.playerGoTo.position, GameObject.Find("One shot audio").transform.position);
		Assert.False(teleport.activeSelf);
		Enter(platform, player);
		// A moving platform parents the player and takes the camera; leaving undoes both.
		Assert.Same(platform.transform, player.transform.parent);
		Assert.Same(platform.transform, follow.target);
		Enter(platform, player, "OnTriggerExit");
		Assert.Null(player.transform.parent);
		Assert.Same(player.transform, follow.target);
	}

	[Fact]
	public void WaterSplashesAndCatchesThePlayer()
	{
		GameObject water = Obj("Water");
		Sound(water);
		water.AddComponent<scriptSplashTrigger>().player = player.transform;
		GameObject ice = Animated("IceFloe", Vector3.zero);
		GameObject splash = Obj("Splash", Vector3.zero, ice.transform);
		Sound(splash);
		splash.AddComponent<scriptIceSplash>();
		Host.Step();
		GameObject rock = Obj("Rock", new Vector3(3, 0, 0));
		rock.AddComponent<BoxCollider>();
		Enter(water, rock);
		// The splash copy takes the rock's x and z but a height of 2.3; a rock leaves the player's
		// maxFallSpeed at 20 and the camera target in place.
		Assert.Equal(new Vector3(3, 2.3f, 0), GameObject.Find("prefabSplash(Clone)").transform.position);
		Assert.Equal(20, player.GetComponent<CharacterMotor>().movement.maxFallSpeed);
		Assert.NotNull(follow.target);
		Enter(water, player);
		// The player entering drops maxFallSpeed to 1, clears the camera target and makes a second
		// splash.
		Assert.Equal(1, player.GetComponent<CharacterMotor>().movement.maxFallSpeed);
		Assert.Null(follow.target);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "prefabSplash(Clone)"));
		Enter(splash, player);
		// Touching the floe's Splash child plays the floe and, as a one-shot, the splash sound.
		Assert.True(ice.animation.isPlaying);
		Assert.True(Played(splash.audio.clip));
	}

	[Fact]
	public void ActionPicksAnObjectUpOnce()
	{
		GameObject item = Obj("Item");
		item.AddComponent<scriptPickup>();
		Host.Step();
		Enter(item, player, "OnTriggerStay");
		// A stay without Action does nothing.
		Assert.False(player.animation.IsPlaying("pickup"));
		Input.SetAxis("Action", 1);
		Enter(item, player, "OnTriggerStay");
		// With Action held, the static scriptAnimator.State becomes Using and pickup plays.
		Assert.Equal(CharacterState.Using, scriptAnimator.State);
		Assert.True(player.animation.IsPlaying("pickup"));
		player.animation.Stop();
		Enter(item, player, "OnTriggerStay");
		// Stopped and touched again, pickup does not play a second time; 0.22 s later the item is
		// destroyed.
		Assert.False(player.animation.IsPlaying("pickup"));
		Host.Run(0.22f);
		Assert.True(item == null);
	}

	[Fact]
	public void AnInfoTriggerShowsItsGuiWhileThePlayerIsInside()
	{
		GameObject info = Obj("Info");
		Sound(info);
		scriptGUI gui = info.AddComponent<scriptGUI>();
		gui.stopGUI = Obj("stopGUI");
		gui.stopGUI.SetActive(false);
		Host.Step();
		Enter(info, player);
		// Entering plays the clip as a one-shot, staying shows stopGUI, and leaving hides it.
		Assert.True(Played(info.audio.clip));
		Enter(info, player, "OnTriggerStay");
		Assert.True(gui.stopGUI.activeSelf);
		Enter(info, player, "OnTriggerExit");
		Assert.False(gui.stopGUI.activeSelf);
	}

	[Fact]
	public void AmbientScriptsRunOnTheirOwn()
	{
		GameObject fog = Obj("Fog");
		fog.AddComponent<Renderer>();
		fog.AddComponent<scriptFog>().scrollSpeed = 0.5f;
		GameObject music = Obj("Music");
		Sound(music);
		music.AddComponent<scriptSound>();
		scriptAnimSpeed wheel = Animated("Wheel", Vector3.zero).AddComponent<scriptAnimSpeed>();
		wheel.animationSpeed = 3;
		wheel.delayTimeIfShootSwitchFalse = 0.5f;
		scriptAnimSpeed gear = Animated("Gear", Vector3.zero).AddComponent<scriptAnimSpeed>();
		gear.shootSwitch = true;
		GameObject light = Obj("Light");
		light.AddComponent<scriptDirLightEnabled>();
		GameObject kept = Obj("Kept");
		kept.AddComponent<scriptDontdestroy>();
		Host.Run(0.4f);
		// scrollSpeed 0.5 for 0.4 s gives an offset of 0.2 along x.
		Assert.Equal(0.2f, fog.renderer.material.mainTextureOffset.x, 3);
		Assert.True(music.audio.isPlaying);
		// The wheel gets speed 3 at once but waits its 0.5 s delay: idle at 0.4 s, playing at 0.6
		// s.
		Assert.Equal(3, wheel.animation["animWheel"].speed);
		Assert.False(wheel.animation.isPlaying);
		Host.Run(0.2f);
		Assert.True(wheel.animation.isPlaying);
		// With shootSwitch set, the gear waits for Use.
		Assert.False(gear.animation.isPlaying);
		gear.Use();
		Assert.True(gear.animation.isPlaying);
		Assert.True(light.activeSelf);
		AudioSource footsteps = player.transform.Find("PlayerRun").audio;
		Input.SetAxis("Vertical", 1);
		Host.Run(0.1f);
		// PlayerRun's footsteps play while Vertical is held and stop within 0.1 s of release.
		Assert.True(footsteps.isPlaying);
		Input.SetAxis("Vertical", 0);
		Host.Run(0.1f);
		Assert.False(footsteps.isPlaying);
		Application.LoadLevel("Level 4");
		Host.Step();
		// Loading a level destroys the fog but keeps the object with scriptDontdestroy.
		Assert.True(kept != null);
		Assert.True(fog == null);
	}

	[Fact]
	public void SmoothLookAtTurnsTowardItsTarget()
	{
		GameObject eye = Obj("Eye");
		eye.AddComponent<Rigidbody>();
		SmoothLookAt look = eye.AddComponent<SmoothLookAt>();
		look.target = Obj("Target", new Vector3(10, 0, 0)).transform;
		Host.Step();
		Assert.True(eye.rigidbody.freezeRotation);
		// A target at (10, 0, 0) means yaw 90; one smoothed step gets part of the way, and 2 s
		// reach 90.
		Assert.InRange(eye.transform.eulerAngles.y, 1, 89);
		Host.Run(2);
		Assert.Equal(90, eye.transform.eulerAngles.y, 1);
		look.target.position = new Vector3(0, 0, -10);
		look.smooth = false;
		Host.Step();
		// (0, 0, -10) is yaw 180; with smooth off, one step turns all the way.
		Assert.Equal(180, eye.transform.eulerAngles.y, 1);
	}
}
