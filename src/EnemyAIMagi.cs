/*
 * Runs a boss enemy that turns toward the player, casts fireballs at range or strikes in melee up
 * close, and teleports when its health hits set values. Each frame, Update checks the EnemyHealth
 * value for exactly 120 or 60 and starts Teleport once per threshold, with randPos picking the
 * destination. CheckStatus then picks a state from the X and Z distances and two static flags, and
 * the switch starts the matching coroutine. Both attacks share the nextFire cooldown. Teleport
 * sets teleporting, which stops fireballs from spawning until it ends.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class EnemyAIMagi : MonoBehaviour
{
		public float fireballDistance = 15f;
		public float meleeDistance = 2f;
		/// <summary>
		/// CheckStatus sets only Idle, Attack or MeleeAttack, so the Spawning branch in Update is
		/// reached only if another value is assigned elsewhere.
		/// </summary>
		EnemyAIStatus status = EnemyAIStatus.Idle;
		public float rotationSpeed = 5f;
		public Transform hand;
		public Transform player;
		public GameObject fireball;
		public float fireRate = 1.4f;
		public bool isCreated;
		/// <summary>
		/// Time.time after which either attack may start again, so a cast also delays the next
		/// melee strike and the reverse.
		/// </summary>
		private float nextFire;
		public Transform magiPositions;
		public AudioClip bossLaugh;
		public AudioClip attack;

		public CharacterController controller;
		public object smoke;
		public bool startSpell;
		public Transform ArcherPositions;
		public Transform ArcherPositions1;
		public Transform ArcherPositions2;
		public Transform Archer;
		/// <summary>
		/// Running index that Start uses to fill magiPos.
		/// </summary>
		public int i;
		/// <summary>
		/// Filled in Start in the child order of magiPositions, and Teleport indexes it by randPos.
		/// </summary>
		public Array magiPos = new Array();
		[System.NonSerialized]
		static public bool allEnemiesDead;
		public Transform magicBarrier;
		public int timeToTeleport;
		public bool startIllusion;
		/// <summary>
		/// Left at 2, Spawn uses ArcherPositions. Update sets 0 or 1 just before each teleport,
		/// which picks both the magiPos slot and the archer group.
		/// </summary>
		public int randPos = 2;
		public Transform teleportBack1;
		public Transform teleportBack2;
		public bool once;
		public bool once1;
		public float volume;
		public AudioClip audioSpawn;
		public bool teleporting;

		public virtual void Awake ()
		{
				// The lookups below run only for references left unset in the inspector.
				controller = (CharacterController)GetComponent (typeof(CharacterController));
				if (player == null)
						player = GameObject.FindGameObjectWithTag ("Player").transform;
				// Get the hand
				if (hand == null)
						hand = transform.Find ("fireballSpawnPoint");
				// Load up the fireball
				if (fireball == null)
						fireball = GameObject.Find ("prefabFireBall");
				if (magiPositions == null)
						magiPositions = GameObject.Find ("magiPositions").transform;
				smoke = Resources.Load ("prefabSmoke");
		}

		public virtual void Start ()
		{
				foreach (Transform child in magiPositions) {
						// The index i starts at 0, so the children land in slots 0, 1, 2 and so
						// on.
						magiPos [i++] = child;
				}
		}

		public virtual void Update ()
		{	
				print ("TTT: " + timeToTeleport);
				// Exact equality, so a hit that takes health from 130 to 115 skips this teleport
				// entirely. The once flag keeps it from firing twice.
				if (((EnemyHealth)transform.GetComponent ("EnemyHealth")).curHealth == 120 && !once) {
						randPos = 0;
						teleportBack1.active = true;
						teleportBack1.GetChild (0).active = true;
						StartCoroutine (Teleport ());
						allEnemiesDead = false;
						once = true;
				}
				if (((EnemyHealth)transform.GetComponent ("EnemyHealth")).curHealth == 60 && !once1) {
						randPos = 1;
						teleportBack2.active = true;
						teleportBack2.GetChild (0).active = true;
						StartCoroutine (Teleport ());
						allEnemiesDead = false;
						once1 = true;
				}
				CheckStatus ();
				switch (status) {
				case EnemyAIStatus.Idle:
						Idle ();
						break;
				case EnemyAIStatus.MeleeAttack:
						// A coroutine is started on every frame spent in this state, and the
						// nextFire check inside each one is what stops repeated strikes.
						StartCoroutine (MeleeAttack ());
						break;
				case EnemyAIStatus.Attack:
						StartCoroutine (Attack ());
						break;
				case EnemyAIStatus.Spawning:
						break;
				}
		}

		public virtual void CheckStatus ()
		{
				// Distances are taken per axis, giving a square zone. With dx 10 and dz 14, both
				// are within 15 and at least one is over 2, so the state becomes Attack.
				float distAttack = Mathf.Abs (transform.position.x - player.transform.position.x);
				float altdistAttack = Mathf.Abs (transform.position.z - player.transform.position.z);
				if (distAttack <= fireballDistance && altdistAttack <= fireballDistance)
						if (distAttack > meleeDistance || altdistAttack > meleeDistance)
								if (Health.alive && allEnemiesDead) {
										status = EnemyAIStatus.Attack;
								return;
								}
				// Both axes must be strictly under meleeDistance. With dx exactly 2 and dz 1,
				// neither branch matches and the state falls to Idle.
				if (distAttack < meleeDistance && altdistAttack < meleeDistance && Health.alive && allEnemiesDead)
						status = EnemyAIStatus.MeleeAttack;
				else
						status = EnemyAIStatus.Idle;
		}

		public virtual IEnumerator Attack ()
		{
				if (Health.alive == (true)) {
						Vector3 direction = player.transform.position - transform.position;
						direction.y = 0;
						// Stops LookRotation from getting a near-zero vector when the player
						// stands on the caster.
						if (direction.magnitude < 0.1f)
								yield break;

						transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), rotationSpeed * Time.deltaTime);
						// Removes pitch and roll so the body turns only around Y.
						transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
						
						float animLength = animation ["spellcast4"].clip.length;
						if (Time.time > nextFire) {
								// The cooldown covers the clip plus fireRate. A 2 s clip with
								// fireRate 1.4 allows a cast every 3.4 s.
								nextFire = Time.time + (fireRate + animLength);
								
								animation.CrossFade ("spellcast4");
								// After this delay, the fireball spawns only if the caster is
								// still alive, not dying and not teleporting.
								yield return new WaitForSeconds (0.8f);
								
								// Instantiate the fireball at the hand's position & rotation

								if (((EnemyHealth)GetComponent ("EnemyHealth")).curHealth > 0 && !animation.IsPlaying ("death1") && !teleporting) {
										var clone = Instantiate (fireball, hand.position, hand.rotation) as GameObject;
										// Ignore collisions between the fireball & the caster
										Physics.IgnoreCollision (clone.collider, collider);
										Component bulletScript = clone.gameObject.AddComponent ("BulletScript");
										timeToTeleport++;
								}
				
						} else if (Time.time < nextFire) {
								if (!animation.IsPlaying ("spellcast4"))
										Idle ();
						}
						
				}
		}

		public virtual IEnumerator MeleeAttack ()
		{
				if (Health.alive == (true)) {
						Vector3 direction = player.transform.position - transform.position;
						direction.y = 0;
						if (direction.magnitude < 0.1f)
								yield break;
						transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (direction), rotationSpeed * Time.deltaTime);
						transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
						float animLength = animation ["attack1"].clip.length;
						// Check if our 'timer' is greater than our fireRate, meaning we can fire.
						if (Time.time > nextFire) {
								// Reset our 'timer'
				nextFire = Time.time + (fireRate + animLength);
								// Play throw animation
								// We are using the "CrossFade" function so that animations blend, instead of simply playing
								// If you want your animations to play instantly, use "Play" instead.
				audio.clip = attack;
				// Swaps in the attack clip, so Spawn's later audio.Play calls replay whatever clip
				// was last set here.
				audio.loop = false;
				audio.Play ();
				animation.CrossFade ("attack1");
				timeToTeleport++;
				yield return new WaitForSeconds (0.5f);
						} else if (Time.time < nextFire) {
								Idle ();
						}
				}
		}

		// IDLE
		public virtual void Idle ()
		{
				// Queued, so idle starts after the current attack animation rather than cutting it
				// off.
				animation.CrossFadeQueued ("idle1");
		}

		public virtual IEnumerator Teleport ()
		{
				teleporting = true;
				Transform magiBody = GameObject.Find ("skeleton-caster").transform;
				print ("TELEPORT");
				AudioSource.PlayClipAtPoint (bossLaugh, player.transform.position, volume);
				Object.Instantiate ((Object)smoke, transform.position, transform.rotation);
				((Behaviour)transform.GetComponent ("Animation")).enabled = false;
				((Behaviour)transform.GetComponent ("EnemyHealth")).enabled = false;
				((Collider)transform.GetComponent ("CharacterController")).enabled = false;
				((Behaviour)transform.GetComponent ("EnemyAIMagi")).enabled = false;
				magiBody.active = false;
				// Update is off while the component is disabled, but this coroutine keeps running
				// and restores everything below.
				yield return new WaitForSeconds (1);
				((Behaviour)transform.GetComponent ("Animation")).enabled = true;
				((Behaviour)transform.GetComponent ("EnemyHealth")).enabled = true;
				((Collider)transform.GetComponent ("CharacterController")).enabled = true;
				((Behaviour)transform.GetComponent ("EnemyAIMagi")).enabled = true;
				magiBody.active = true;
				// Moves to the stored position for the current threshold.
				transform.position = ((Component)magiPos [randPos]).transform.position;
				Object.Instantiate ((Object)smoke, transform.position, transform.rotation);
				// Fireballs stay blocked for two more seconds after the caster reappears.
				yield return new WaitForSeconds (2);
				teleporting = false;
		}

		public virtual IEnumerator Spawn ()
		{
				// Each child of the chosen group is activated along with its own children, one per
				// second, with smoke at its spot.
				if (randPos == 2) {
						foreach (Transform a1 in ArcherPositions) {
								a1.active = true;
								foreach (Transform a2 in a1) {
										a2.active = true;
								}
								AudioSource.PlayClipAtPoint (audioSpawn, player.transform.position, volume);
								Object.Instantiate ((Object)smoke, a1.transform.position, a1.transform.rotation);
								yield return new WaitForSeconds (1);
						}
				}
		
				if (randPos == 0) {
						foreach (Transform a1 in ArcherPositions1) {
								a1.active = true;
								foreach (Transform a2 in a1) {
										a2.active = true;

								}
								audio.Play ();
								Object.Instantiate ((Object)smoke, a1.transform.position, a1.transform.rotation);
								yield return new WaitForSeconds (1);
						}
				}
		
				if (randPos == 1) {
						foreach (Transform a1 in ArcherPositions2) {
								a1.active = true;
								foreach (Transform a2 in a1) {
										a2.active = true;
								}
								audio.Play ();
								Object.Instantiate ((Object)smoke, a1.transform.position, a1.transform.rotation);
								yield return new WaitForSeconds (1);
						}
				}
		}		

		public virtual void Main ()
		{
		}
}
