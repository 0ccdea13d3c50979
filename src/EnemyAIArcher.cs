using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] public class EnemyAIArcher : MonoBehaviour {

    // distance at which enemy enters shooting mode
	public float fireballDistance = 15f;
	// melee distance -- switchin state to melee
	public float meleeDistance = 2f;

	//transform to shoot from
	public Transform hand;
	//player
	public Transform player;
	// shooting
	public GameObject fireball;

    // current status
	private EnemyAIStatus status = EnemyAIStatus.Idle;

	// turn speed
	public float rotationSpeed = 5f;
	// fire speed/delay
	public float fireRate = 1.4f;
	
	//Invincibility after the spawn
	public bool isCreated = false;
	// next fire
	private float nextFire = 0.0f;
	
	// walking - Waypoint
	public float pickNextWaypointDistance = 2f;
	
	public int speed = 1;
	
	//global distance between target and enemy
	public int distance;
	public int distance2;

	public CharacterController controller;
	
	//only once "Idle" animation - 1 time
	public bool once = false;

	//set list of auto waypoints manually
	public AutoWayPoint[] tab; 
	
	//the volume of the FB sound
	public float volume;

	public virtual void Awake () {

		controller = GetComponent<CharacterController>();
		
		// asigns variables if not already set
		if(player == null)
			// finding player
			player = GameObject.FindGameObjectWithTag("Player").transform;

		if(hand == null)
			// finding child spawn point - used for shooting
			hand = transform.Find("fireballSpawnPoint");

		if(fireball == null)
			// shooting
			fireball = GameObject.Find("prefabFireBall");

	}
 
    public virtual void Start(){
        //first distance between target and enemy
    	distance = (int)Vector3.Distance(transform.position, player.transform.position);
	}

	public virtual void Update () {
        
		// Clicking this enemy makes the player's attack script shoot at its position.
		if(scriptRaycast.castedObject == gameObject)
			if(Input.GetMouseButtonDown(0))
			{
				//call Function "Shoot"
				GameObject.FindGameObjectWithTag("Player").GetComponent<scriptAttack>().     //script type
				Shoot(gameObject.transform.position, false);                             //function
			}
        
		//check status
		CheckStatus();
		
		// The distance is cut down to an int, so 15.9 becomes 15 and the enemy still attacks at
		// just under 16 units.
		distance = (int)Vector3.Distance(transform.position, player.transform.position);
		
		switch (status) {
			
			// nothing to do when idle state - all work is done by coroutine
			case EnemyAIStatus.Idle:
				break;
			
			// ddistance to player small? go into attack mode
			case EnemyAIStatus.Attack:
				// This starts a new coroutine on every Attack frame. Only the nextFire check keeps
				// shots to one per cooldown.
				StartCoroutine(Attack());
				break;
				
		}
	}
	
	// Checkin status -- what mode we should be using (attack/idle)
	public virtual void CheckStatus () {
		
		// distance to player small? go into attack mode
		if (distance <= fireballDistance) {
			status = EnemyAIStatus.Attack;
		// otherwise, idle
		} else {
			// This guard stops a second Idle coroutine from starting while one is already running.
			// The flag is cleared only inside Attack, when the player is beyond fireballDistance.
			if(!once)
			{
				status = EnemyAIStatus.Idle;
				StartCoroutine(Idle());
				once = true;
			}
		}
	}

	public virtual IEnumerator Idle () {
		print("IDLE");
		
		// Idle ends as soon as the status switches to Attack. It is restarted only through
		// CheckStatus.
		if (status == EnemyAIStatus.Attack) yield break;
		
		//current waypoint
		AutoWayPoint currentWaypoint = null;
		
		//if waypoints exist, start at the first one
		if (tab.Length > 0)
			currentWaypoint = tab[0];
		
			while (true) {
				//for attack/idle status
				if (status == EnemyAIStatus.Attack) yield break;
			
				//no waypoints
				if (tab.Length == 0) {
					//idle animation
					animation.Play("idle1");
					//wait
					yield return new WaitForSeconds(2);
					// With no waypoints, the enemy loops on the idle animation every 2 s until it
					// is attacked.
					continue;
				}
				
				//target pos - this position
				Vector3 target = currentWaypoint.transform.position;
				
				//is target closer than the pick distance? if yes, go to next wayPoint
				if (Vector3.Distance(target , transform.position) < pickNextWaypointDistance)
					currentWaypoint = nextWayPoint(currentWaypoint);
				

				MoveTowards(target); 
				// One step a frame, as SimpleMove takes a speed per second.
				yield return null;
			}
	}

	public virtual IEnumerator Attack () {
	if( Health.alive == true ) //uses "trick" to disable casting spells after Death
		//normal attack, player is not invincible
		
	{
		// compare distance
		Vector3 direction = player.transform.position - transform.position;
		
		// make sure we keep the same height
		direction.y = 0;
		
		// for shooting only 1 time
		if (distance > fireballDistance) {
			once = false;
		}
		
		if (direction.magnitude < 0.1)
			yield break;
		
		// Turns to face the player.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		   transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);

		// attack only if fire rate passed
		
		float animLength = animation["attackArcher1"].clip.length;
		
		if( Time.time > nextFire )
		{
			// The cooldown adds the clip length to fireRate. With fireRate 1.4 and a 1.0 s clip,
			// the next shot is allowed 2.4 s later.
			nextFire = Time.time + fireRate + animLength;
			
			//play animation
			animation.CrossFade("attackArcher1");
			
			//delay
			yield return new WaitForSeconds(1);
			// if the enemy isn't dead do spell and play sound
			if(GetComponent<EnemyHealth>().curHealth > 0   &&  !animation.IsPlaying("death1"))
			{
				// playing fireball sound
				AudioSource.PlayClipAtPoint (audio.clip, player.transform.position, volume);
				// spawn fireball
				GameObject clone;
				
				// This is reached only if the enemy is still alive after the one-second wind-up.
				clone = (GameObject)Instantiate(fireball, hand.position, fireball.transform.rotation);
                
                // Keeps the new projectile from colliding with the enemy that fired it.
                Physics.IgnoreCollision(clone.collider, collider);
                
                Component bulletScript = clone.gameObject.AddComponent("BulletScript");
			}
		}
		// idle animation if out of attack fireRate
		else if( Time.time < nextFire )
			if(animation.IsPlaying("attackArcher1")== false)
				animation.CrossFadeQueued("idle1");
	}
    }
   
    
    //funkcja szukająca następnego waypointa
    public virtual AutoWayPoint nextWayPoint (AutoWayPoint currentWaypoint) {
    	// This returns the last entry in tab that differs from the current one. With a single
    	// waypoint, the current one is returned.
    	AutoWayPoint ret = currentWaypoint;
    	for(int i = 0; i < tab.Length; i++)
    		if(tab[i] != currentWaypoint)
    			ret = tab[i];

    	return ret;
    }
        

	public virtual void MoveTowards(Vector3 position) {
	
		// direction
		Vector3 direction = position - transform.position;
		
		// make sure we keep the same height
		direction.y = 0;
		
		// Within 0.5 units of the target, the enemy neither turns nor moves.
		if (direction.magnitude < 0.5)
			return;   
		
		//preserve the turn speed
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		 // Only the yaw is kept, so the body never pitches or rolls.
		 transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		
		Vector3 forward = transform.TransformDirection(Vector3.forward);

		Vector3 targetDirection = direction.normalized;
			
		// The dot product is clamped to 0..1, so the enemy only moves when facing roughly toward
		// the target. At 90 degrees or more off, the speed is 0.
		float t = Vector3.Dot(forward, targetDirection);       
		t = Mathf.Clamp01(t);
		
		direction = forward * speed*t;
		
		// SimpleMove takes a speed in units per second and applies gravity itself.
		GetComponent<CharacterController>().SimpleMove(direction);
		
		//walk animation
		animation.Play("walk");
	}
	//nie kasować - po prostu przy roznych wersjach coroutine moze wystepować duplikowanie skryptu
	public virtual void Main(){
	}
}
