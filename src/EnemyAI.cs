/*
 * Drives an enemy that patrols waypoints, idles in place, or lies on the ground until the player
 * comes near, and then chases and attacks. Start picks one of these modes from Waypoints and
 * startFromTheGround. Patrol, AttackPlayer and SearchPlayer are coroutines that nest through
 * yielded StartCoroutine calls, so the caller resumes only after the inner one ends. Update
 * refreshes dist and the per-axis gaps each frame, and CanSeeTarget and AttackPlayer read those
 * fields instead of measuring again. The attack clips and the chosen attack index are read by name
 * from a scriptEnemyAttack component.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemyAI : MonoBehaviour
{
	private object attack2Length;

	public Transform player;

	public int speed = 3;

	public int RunSpeed = 4;

	public float rotationSpeed = 5f;

	public float shootRange = 15f;

	public float shootAngle = 4f;

	public float dontComeCloserRange = 2f;

	public float delayShootTime = 0.35f;

	public float pickNextWaypointDistance = 2f;

	private object tempAttackTime;

	public object attackEvent;

	private int nextFire;

	private bool startAttacking;

	private int distance;

	private int distance2;

	public bool Waypoints = true;

	private NavMeshAgent nav;

	public bool startFromTheGround;

	public int standUpDistance = 6;

	public float dist;

	public float dist2;

	public AnimationClip[] attackArray;

	public AudioClip wakeUpSound;

	public Transform IdlePosition;

	private int randomAttack;

	public Transform targetLinecast;

	public bool gap;

	public virtual void Awake()
	{
		attackEvent = new AnimationEvent();
		// The agent is taken from the parent transform, so this script sits on a child of the
		// agent object; MoveTowards steers by setting the agent's destination.
		nav = (NavMeshAgent)transform.parent.GetComponent("NavMeshAgent");
		if (player == null)
			player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual IEnumerator Start()
	{
		// The value is read by runtime property lookup and coerced when it is not already a clip
		// array. Update repeats this lookup every frame, so a changed attack choice is picked up.
		object attackArray = UnityRuntimeServices.GetProperty(GetComponent("scriptEnemyAttack"), "attackArray");
		if (!(attackArray is AnimationClip[]))
			attackArray = RuntimeServices.Coerce(attackArray, typeof(AnimationClip[]));
		
		this.attackArray = (AnimationClip[]) attackArray;
		randomAttack = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(GetComponent("scriptEnemyAttack"), "randAttack"));
		// When no waypoint is found, patrol is turned off and the enemy falls through to one of
		// the non-patrol modes.
		if (AutoWayPoint.FindClosest(transform.position) == null && Waypoints)
		{
			print("No Waypoints in the scene!");
			Waypoints = false;
		}
		if (Waypoints && !startFromTheGround)
		{
			StartCoroutine(Patrol());
		}
		else
		{
			if (!Waypoints && !startFromTheGround)
			{
				// Idle mode plays the idle clip each frame and, on sight, waits for AttackPlayer
				// to end before it idles again.
				while (true)
				{
					dist2 = Vector3.Distance(player.transform.position, transform.position);
					animation.CrossFade("idle1");
					if (CanSeeTarget())
						yield return StartCoroutine("AttackPlayer");
					yield return null;
				}
			}
			if (!Waypoints && startFromTheGround)
			{
				while (true)
				{
					dist = Vector3.Distance(player.transform.position, transform.position);
					// The lying pose is held by replaying the stand-up idle clip from one second
					// in, every frame.
					animation["standUp1Idle"].time = 1f;
					animation.Play("standUp1Idle");
					// Wakes only when the player is visible and closer than standUpDistance: with
					// standUpDistance 6, a dist of 5 wakes the enemy and a dist of 6 does not.
					if (CanSeeTarget() && !(dist >= standUpDistance))
					{
						print(RuntimeServices.op_Addition("dist: ", dist));
						audio.clip = wakeUpSound;
						audio.loop = false;
						audio.Play();
						animation.CrossFade("standUp1");
						// Waits out the stand-up clip so the attack does not start mid-animation.
						yield return new WaitForSeconds(animation["standUp1"].clip.length);
						// After waking the enemy never lies down again; it alternates between
						// attacking and a search toward IdlePosition.
						while (true)
						{
							if (CanSeeTarget())
								yield return StartCoroutine("AttackPlayer");
							yield return StartCoroutine("SearchPlayer", IdlePosition.transform.position);
						}
					}
					yield return null;
				}
			}
		}
		// Reached only when neither endless loop above runs, such as when Patrol was started
		// without being yielded.
		RuntimeServices.SetProperty(attackEvent, "functionName", "InstantiateBullet()");
	}

	public virtual void Update()
	{
		Debug.DrawLine(transform.position + new Vector3(0f, 1.5f, 0f), targetLinecast.transform.position, Color.red);
		object attackArray = UnityRuntimeServices.GetProperty(GetComponent("scriptEnemyAttack"), "attackArray");
		if (!(attackArray is AnimationClip[]))
			attackArray = RuntimeServices.Coerce(attackArray, typeof(AnimationClip[]));
		
		this.attackArray = (AnimationClip[]) attackArray;
		randomAttack = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(GetComponent("scriptEnemyAttack"), "randAttack"));
		dist = Vector3.Distance(player.transform.position, transform.position);
		print(dist);
		if (player != null && nav != null)
		{
			// Gaps are per-axis absolute differences on x and z, truncated to whole units, so a
			// gap of 2.9 is stored as 2.
			distance = (int)Mathf.Abs(nav.transform.position.x - player.transform.position.x);
			distance2 = (int)Mathf.Abs(nav.transform.position.z - player.transform.position.z);
		}
	}

	public virtual IEnumerator Patrol()
	{
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(transform.position);
		while (true)
		{
			Vector3 waypointPosition = curWayPoint.transform.position;
			// The next waypoint is chosen here, but this frame still moves toward the old
			// waypointPosition captured above.
			if (Vector3.Distance(waypointPosition, transform.position) < pickNextWaypointDistance)
				curWayPoint = PickNextWaypoint(curWayPoint);
			if (CanSeeTarget())
				yield return StartCoroutine("AttackPlayer");
			MoveTowards(waypointPosition);
			yield return null;
		}
	}

	public virtual bool CanSeeTarget()
	{
		bool result;
		// Uses a fixed range of 15 rather than shootRange, and relies on dist as last set by
		// Update.
		if (!(dist <= 15f))
		{
			print("stop");
			result = false;
		}
		else if (!PlayerHealth.alive)
		{
			result = false;
		}
		else
		{
			RaycastHit hit = default(RaycastHit);
			// A line to targetLinecast that first hits an object tagged gap sets gap, which makes
			// AttackPlayer stop; MoveTowards clears it once within 0.5 units of its target.
			if (Physics.Linecast(transform.position + new Vector3(0f, 1.5f, 0f), targetLinecast.transform.position, out hit) && hit.transform.tag == "gap")
			{
				print(hit.transform.tag);
				gap = true;
				result = false;
			}
			else if (Physics.Linecast(transform.position + new Vector3(0f, 1.5f, 0f), player.position + new Vector3(0f, 1.5f, 0f), out hit))
			{
				// From eye height, the player counts as visible only when the first thing hit is
				// the player's own transform.
				result = hit.transform == player;
			}
			else
			{
				result = Physics.Linecast(transform.position, player.position);
			}
		}
		return result;
	}

	public virtual IEnumerator AttackPlayer()
	{
		Vector3 lastVisiblePlayerPosition = player.position;
		while (true)
		{
			if (player == null)
				yield break;
			if (!(dist <= 15f))
				yield break;
			if (gap)
				yield break;
			lastVisiblePlayerPosition = player.position;
			// Chases only while both axis gaps exceed dontComeCloserRange, with the attack
			// component turned off during the chase.
			if (!(distance <= dontComeCloserRange) && !(distance2 <= dontComeCloserRange))
			{
				object alive = UnityRuntimeServices.GetProperty(GetComponent("EnemyHealth"), "alive");
				if (RuntimeServices.ToBool(alive))
				{
					if (PlayerHealth.alive)
					{
						startAttacking = false;
						((Behaviour)GetComponent("scriptEnemyAttack")).enabled = false;
						if (!animation.IsPlaying(attackArray[randomAttack].name))
						{
							MoveTowards(lastVisiblePlayerPosition);
							animation.CrossFade("run");
						}
					}
				}
			}
			object alive2 = UnityRuntimeServices.GetProperty(GetComponent("EnemyHealth"), "alive");
			// Attacks only when both gaps are within range. In a mixed case, say distance 1 and
			// distance2 5 with a range of 2, neither branch fires and the search below runs.
			if (!(distance > dontComeCloserRange) && !(distance2 > dontComeCloserRange) && RuntimeServices.ToBool(alive2) && PlayerHealth.alive)
			{
				RotateTowards(lastVisiblePlayerPosition);
				startAttacking = true;
				((Behaviour)GetComponent("scriptEnemyAttack")).enabled = true;
			}
			else if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(GetComponent("EnemyHealth"), "alive")))
			{
				// Searches the last seen position for up to three seconds, then ends the attack if
				// the player is still out of sight.
				yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
				if (!CanSeeTarget())
					yield break;
			}
			yield return null;
		}
	}

	public virtual void RotateTowards(Vector3 position)
	{
		// A dead enemy does not turn.
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GetComponent("EnemyHealth"), "alive"), false))
			return;
		Vector3 direction = position - transform.position;
		direction.y = 0f;
		if (!(direction.magnitude < 0.1f))
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			// Any pitch or roll from the blend is removed, so the enemy turns only around the
			// vertical axis.
			transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
		}
	}

	public virtual void MoveTowards(Vector3 position)
	{
		Vector3 direction = position - transform.position;
		direction.y = 0f;
		if (!(direction.magnitude < 0.5f))
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
			transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
			// While the chosen attack clip plays, the destination is left unchanged so the attack
			// is not cut short by running.
			if (!animation.IsPlaying(attackArray[randomAttack].name))
			{
				nav.destination = position;
				animation.CrossFade("run");
			}
		}
		else
		{
			gap = false;
		}
	}

	public virtual AutoWayPoint PickNextWaypoint(AutoWayPoint currentWaypoint)
	{
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		AutoWayPoint result = currentWaypoint;
		// Start below any possible dot product, which lies between -1 and 1, so the first
		// connected waypoint other than the current one is always taken at first.
		float bestDot = -10f;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(currentWaypoint.connected);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is AutoWayPoint))
				current = RuntimeServices.Coerce(current, typeof(AutoWayPoint));
			
			AutoWayPoint autoWayPoint = (AutoWayPoint)current;
			Vector3 direction = Vector3.Normalize(autoWayPoint.transform.position - transform.position);
			UnityRuntimeServices.Update(enumerator, autoWayPoint);
			// The waypoint most in line with the enemy's facing wins; if the current waypoint has
			// no other connections, it is returned unchanged.
			float dot = Vector3.Dot(direction, forward);
			if (dot > bestDot && autoWayPoint != currentWaypoint)
			{
				bestDot = dot;
				result = autoWayPoint;
				UnityRuntimeServices.Update(enumerator, autoWayPoint);
			}
		}
		return result;
	}

	public virtual IEnumerator Death()
	{
		animation.Play("death1");
		// The coroutine ends once the death clip has had its full length.
		yield return new WaitForSeconds(animation["death1"].clip.length);
	}

	public virtual IEnumerator SearchPlayer(Vector3 position)
	{
		float timeOut = 3f;
		// The time-out counts down by frame time, so three seconds at 60 frames per second is
		// about 180 frames, and it stops early once the player is seen.
		while (timeOut > 0f)
		{
			MoveTowards(position);
			if (CanSeeTarget())
				break;
			timeOut -= Time.deltaTime;
			yield return null;
		}
	}
}
