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
		// The NavMeshAgent is looked up on the parent, so this component must sit on a child of
		// the agent object.
		nav = (NavMeshAgent)((Component)((Component)this).transform.parent).GetComponent("NavMeshAgent");
		// Needs an object tagged "Player" when no player is assigned.
		if ((UnityEngine.Object)player == (UnityEngine.Object)null)
			player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public virtual IEnumerator Start()
	{
		// The attack clips and chosen index come from the sibling scriptEnemyAttack, so
		// attackArray[randomAttack] names its current attack.
		object attackArray = UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("scriptEnemyAttack"), "attackArray");
		if (!(attackArray is AnimationClip[]))
			attackArray = RuntimeServices.Coerce(attackArray, typeof(AnimationClip[]));
		
		this.attackArray = (AnimationClip[]) attackArray;
		randomAttack = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("scriptEnemyAttack"), "randAttack"));
		// Without any waypoint in the scene, it falls back to the non-patrol modes.
		if (AutoWayPoint.FindClosest(((Component)this).transform.position) == null && Waypoints)
		{
			print("No Waypoints in the scene!");
			Waypoints = false;
		}
		// With both Waypoints and startFromTheGround set, none of these loops runs.
		if (Waypoints && !startFromTheGround)
		{
			StartCoroutine(Patrol());
		}
		else
		{
			if (!Waypoints && !startFromTheGround)
			{
				while (true)
				{
					dist2 = Vector3.Distance(((Component)player).transform.position, ((Component)this).transform.position);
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
					dist = Vector3.Distance(((Component)player).transform.position, ((Component)this).transform.position);
					animation["standUp1Idle"].time = 1f;
					animation.Play("standUp1Idle");
					// Stands up only when the player is visible and closer than standUpDistance.
					if (CanSeeTarget() && !(dist >= (float)standUpDistance))
					{
						print(RuntimeServices.op_Addition("dist: ", dist));
						audio.clip = wakeUpSound;
						audio.loop = false;
						audio.Play();
						animation.CrossFade("standUp1");
						yield return new WaitForSeconds(animation["standUp1"].clip.length);
						// Once standing, the enemy never lies down again; it alternates between
						// attacking and searching toward IdlePosition.
						while (true)
						{
							if (CanSeeTarget())
								yield return StartCoroutine("AttackPlayer");
							yield return StartCoroutine("SearchPlayer", ((Component)IdlePosition).transform.position);
						}
					}
					yield return null;
				}
			}
		}
		// Reached only after Patrol has been started or when neither loop ran; the idle and ground
		// loops never exit.
		RuntimeServices.SetProperty(attackEvent, "functionName", "InstantiateBullet()");
	}

	public virtual void Update()
	{
		Debug.DrawLine(((Component)this).transform.position + new Vector3(0f, 1.5f, 0f), ((Component)targetLinecast).transform.position, Color.red);
		object attackArray = UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("scriptEnemyAttack"), "attackArray");
		if (!(attackArray is AnimationClip[]))
			attackArray = RuntimeServices.Coerce(attackArray, typeof(AnimationClip[]));
		
		this.attackArray = (AnimationClip[]) attackArray;
		randomAttack = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("scriptEnemyAttack"), "randAttack"));
		dist = Vector3.Distance(((Component)player).transform.position, ((Component)this).transform.position);
		print(dist);
		if ((UnityEngine.Object)player != (UnityEngine.Object)null && (UnityEngine.Object)nav != (UnityEngine.Object)null)
		{
			// Per-axis gaps, truncated to int: an x gap of 2.9 becomes 2, which counts as within
			// the default dontComeCloserRange of 2.
			distance = (int)Mathf.Abs(((Component)nav).transform.position.x - ((Component)player).transform.position.x);
			distance2 = (int)Mathf.Abs(((Component)nav).transform.position.z - ((Component)player).transform.position.z);
		}
	}

	public virtual IEnumerator Patrol()
	{
		AutoWayPoint curWayPoint = AutoWayPoint.FindClosest(((Component)this).transform.position);
		while (true)
		{
			Vector3 waypointPosition = ((Component)curWayPoint).transform.position;
			if (Vector3.Distance(waypointPosition, ((Component)this).transform.position) < pickNextWaypointDistance)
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
		// dist is refreshed in Update, so this check uses the distance from the latest frame; the
		// range is fixed at 15.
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
			RaycastHit val = default(RaycastHit);
			// Linecast from 1.5 above the pivot toward targetLinecast. A "gap"-tagged hit sets
			// gap, which makes AttackPlayer quit; gap is cleared only when MoveTowards gets within
			// 0.5 of its target.
			bool flag = Physics.Linecast(((Component)this).transform.position + new Vector3(0f, 1.5f, 0f), ((Component)targetLinecast).transform.position, out val) && ((Component)val.transform).tag == "gap";
			if (flag)
			{
				print(((Component)val.transform).tag);
				gap = true;
				result = false;
			}
			else if (Physics.Linecast(((Component)this).transform.position + new Vector3(0f, 1.5f, 0f), player.position + new Vector3(0f, 1.5f, 0f), out val))
			{
				// The player counts as seen only when the first hit is the player transform
				// itself.
				result = (UnityEngine.Object)val.transform == (UnityEngine.Object)player;
			}
			else
			{
				bool flag3 = !Physics.Linecast(((Component)this).transform.position, player.position);
				result = ((!flag3) ? true : false);
			}
		}
		return result;
	}

	public virtual IEnumerator AttackPlayer()
	{
		Vector3 lastVisiblePlayerPosition = player.position;
		while (true)
		{
			if ((UnityEngine.Object)player == (UnityEngine.Object)null)
				yield break;
			if (!(dist <= 15f))
				yield break;
			if (gap)
				yield break;
			lastVisiblePlayerPosition = player.position;
			// The chase applies only when both the x and z gaps exceed dontComeCloserRange, and
			// the attack below only when both are within it.
			if (!(distance <= dontComeCloserRange) && !(distance2 <= dontComeCloserRange))
			{
				object alive = UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("EnemyHealth"), "alive");
				if (RuntimeServices.ToBool(alive))
				{
					if (PlayerHealth.alive)
					{
						startAttacking = false;
						((Behaviour)((Component)this).GetComponent("scriptEnemyAttack")).enabled = false;
						// While the attack clip plays, the destination and run fade are left alone
						// so the attack is not cut off.
						if (!((Component)this).animation.IsPlaying(attackArray[randomAttack].name))
						{
							MoveTowards(lastVisiblePlayerPosition);
							((Component)this).animation.CrossFade("run");
						}
					}
				}
			}
			object alive2 = UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("EnemyHealth"), "alive");
			if (!(distance > dontComeCloserRange) && !(distance2 > dontComeCloserRange) && RuntimeServices.ToBool(alive2) && PlayerHealth.alive)
			{
				RotateTowards(lastVisiblePlayerPosition);
				startAttacking = true;
				((Behaviour)((Component)this).GetComponent("scriptEnemyAttack")).enabled = true;
			}
			else if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("EnemyHealth"), "alive")))
			{
				// Heads for the last seen position for up to 3 s, then gives up if the player is
				// still unseen.
				yield return StartCoroutine("SearchPlayer", lastVisiblePlayerPosition);
				if (!CanSeeTarget())
					yield break;
			}
			yield return null;
		}
	}

	public virtual void RotateTowards(Vector3 position)
	{
		if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(((Component)((Component)this).transform).GetComponent("EnemyHealth"), "alive"), false))
			return;
		Vector3 val = position - ((Component)this).transform.position;
		// Flattening the direction keeps the turn horizontal, and the length check avoids
		// LookRotation on a near-zero vector.
		val.y = 0f;
		if (!((val).magnitude < 0.1f))
		{
			((Component)this).transform.rotation = Quaternion.Slerp(((Component)this).transform.rotation, Quaternion.LookRotation(val), rotationSpeed * Time.deltaTime);
			((Component)this).transform.eulerAngles = new Vector3(0f, ((Component)this).transform.eulerAngles.y, 0f);
		}
	}

	public virtual void MoveTowards(Vector3 position)
	{
		Vector3 val = position - ((Component)this).transform.position;
		val.y = 0f;
		// Within 0.5 of the target it stops steering and only clears gap.
		if (!((val).magnitude < 0.5f))
		{
			((Component)this).transform.rotation = Quaternion.Slerp(((Component)this).transform.rotation, Quaternion.LookRotation(val), rotationSpeed * Time.deltaTime);
			((Component)this).transform.eulerAngles = new Vector3(0f, ((Component)this).transform.eulerAngles.y, 0f);
			if (!((Component)this).animation.IsPlaying(attackArray[randomAttack].name))
			{
				nav.destination = position;
				((Component)this).animation.CrossFade("run");
			}
		}
		else
		{
			gap = false;
		}
	}

	/// <summary>
	/// Picks the connected waypoint lying most directly ahead of the facing direction. With no
	/// other connection, it returns the current one.
	/// </summary>
	public virtual AutoWayPoint PickNextWaypoint(AutoWayPoint currentWaypoint)
	{
		Vector3 val = ((Component)this).transform.TransformDirection(Vector3.forward);
		AutoWayPoint result = currentWaypoint;
		// Any dot product is at least -1, so the first connected waypoint other than the current
		// one always replaces this start value.
		float num = -10f;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(currentWaypoint.connected);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is AutoWayPoint))
				current = RuntimeServices.Coerce(current, typeof(AutoWayPoint));
			
			AutoWayPoint autoWayPoint = (AutoWayPoint)current;
			Vector3 val2 = Vector3.Normalize(((Component)autoWayPoint).transform.position - ((Component)this).transform.position);
			UnityRuntimeServices.Update(enumerator, autoWayPoint);
			float num2 = Vector3.Dot(val2, val);
			if (num2 > num && (UnityEngine.Object)autoWayPoint != (UnityEngine.Object)currentWaypoint)
			{
				num = num2;
				result = autoWayPoint;
				UnityRuntimeServices.Update(enumerator, autoWayPoint);
			}
		}
		return result;
	}

	public virtual IEnumerator Death()
	{
		((Component)this).animation.Play("death1");
		yield return new WaitForSeconds(((Component)this).animation["death1"].clip.length);
	}

	public virtual IEnumerator SearchPlayer(Vector3 position)
	{
		float timeOut = 3f;
		while ((double)timeOut > 0.0)
		{
			MoveTowards(position);
			if (CanSeeTarget())
				break;
			timeOut -= Time.deltaTime;
			yield return null;
		}
	}
}
