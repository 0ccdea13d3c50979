/*
 * Runs the player's animation state machine. Each frame, Update turns the input axes into a
 * vector, maps that vector to a move direction, picks a CharacterState and then calls the handler
 * for that state. Each handler plays a clip and may move State on. State, MoveDirection and IsDead
 * are static and shared, and the static methods reach this component through Instance, which Awake
 * sets. Die swaps the visible model for a ragdoll, and Reset swaps it back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptAnimator : MonoBehaviour {

	/// <summary>
	/// Set in Awake; static methods that read it before then get null.
	/// </summary>
	public static scriptAnimator Instance;
	
	public static bool IsDead = false;
	
	/// <summary>
	/// Holds the state from before Jump or Fall, which decides whether landing plays runLand or
	/// landIdle.
	/// </summary>
	private CharacterState lastState;
	
	private Transform climbPoint;
	
	public static Direction MoveDirection;
	private Vector3 MoveDirectionVector;
	
	public static CharacterState State;
	
	private GameObject ragdoll;
	
	private float climbTargetOffset;
	private float ClimbInitialTargetHeight;
	
	/// <summary>
	/// Cycles 0, 1, 2 through SwitchAttack and picks the clip in Attacking.
	/// </summary>
	private int currentAttack = 0;
	
	private CharacterController controller;
	private CharacterMotor characterMotor;

	private string useAnimation;
	
	private PlatformInputController inputControll;
	
	public Vector3 ClimbOffset = Vector3.zero;
	public Vector3 PostClimbOffset = Vector3.zero;
	
	public float ClimbJumpStartTime = 4333;
	
	public float ClimbAnchorTime = 0.6f;
	
	public AudioClip run;
	public float volume;
	
	Transform pelvis;
	public  AudioSource AudioSource1;
	public AudioClip jump;
	public AudioClip doubleJump;
	
	Vector3 initialPosition = Vector3.zero;
	Quaternion initialRotation = Quaternion.identity;

    public Transform playerWalk;
	
	public void Awake() {
	
		Instance = this;

		// This renderer is hidden while the ragdoll is shown and enabled again in ClearRagdoll.
		pelvis = transform.FindChild("poorboy_root/Hips");	
	
		initialPosition = transform.position;
		initialRotation = transform.rotation;
		
		// A speed of .2 plays jump at a fifth of its normal rate, which keeps it playing longer
		// before jumping() switches to Falling.
		animation["jump"].speed = .2f;
		animation["landIdle"].speed = 1.5f;
		animation["runForward"].speed = 1.25f;
		
		controller = GetComponent("CharacterController") as CharacterController;
		characterMotor = GetComponent("CharacterMotor") as CharacterMotor;
		
		inputControll = GetComponent("PlatformInputController") as PlatformInputController;
		
	}
	
	public void Update() {
		
		// z is zero, so any nonzero horizontal or vertical input counts as movement.
		MoveDirectionVector = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		
		// The order matters: the direction feeds the state choice, and the state choice feeds the
		// handler dispatch.
		DetermineCurrentMoveDirection();
		DetermineCurrentState();
		ProcessCurrentState();
		
		if(Input.GetKeyDown("t")) Use("damageStatic");
		
	}
	
	public static void DetermineCurrentMoveDirection()
	{
		
		// The sign of the input is ignored: input of (-1, 0, 0) still gives Forward.
		if(Instance.MoveDirectionVector == Vector3.zero)
			MoveDirection = Direction.Stationary;			
		else MoveDirection = Direction.Forward;
		
	}
	
	public void DetermineCurrentState()
	{
		
		// Dead stays put until Reset sets State to Idle.
		if(State == CharacterState.Dead) return;
		
		// Leaving the ground from any state other than these starts a fall and records lastState.
		if(!controller.isGrounded
			&& State != CharacterState.Falling
			&& State != CharacterState.Jumping
			&& State != CharacterState.Landing)
		{
			Fall();
		}
		
		// Only states outside this list are replaced by input; the listed states finish through
		// their own handlers.
		if(State != CharacterState.Falling
			&& State != CharacterState.Jumping
			&& State != CharacterState.Landing
			&& State != CharacterState.Using
			&& State != CharacterState.Climbing
			&& State != CharacterState.Sliding
			&& State != CharacterState.Attacking
			) 
		{
		
			
			switch(MoveDirection)
			{
				
				case Direction.Stationary:
					State = CharacterState.Idle;
					break;
					
				case Direction.Forward:
					State = CharacterState.Running;
					break;
			}	
			
		}
			
	}
	
	public void ProcessCurrentState()
	{
		
		switch(State)
		{
			
			case CharacterState.Idle:
				Idle();
				break;
				
			case CharacterState.Running:
				Running();
				break;
			
			case CharacterState.WalkingBackwards:
				WalkBackwards();
				break;
				
			case CharacterState.Jumping:
				jumping();
				break;
							
			case CharacterState.Falling:
				Falling();
				break;
				
			case CharacterState.Landing: 
				Landing();
				break;
				
			case CharacterState.Using:
				// A new Using coroutine starts on every frame that State is Using.
				StartCoroutine(Using());
				break;
			
			case CharacterState.Dead:
				Dead();
				break;
			
			// Nothing changes here; the state holds until outside code sets another one.
			case CharacterState.ActionLocked:
			 break;
			 
			case CharacterState.Attacking:
			 Attack();
			 break;
			
		}		
		
	}
	
	public void Idle()
	{
	
		if(scriptBalancing.balancing){
			animation.CrossFade("balanceIdle");
		}else if(scriptSlide.sliding){
			animation.CrossFade("slide");
		}
		else{
			animation.CrossFade("Idle");
			}
	
	}
	
	public void Running()
	{
		
		if(scriptBalancing.balancing){
			animation.CrossFade("balanceForward");
		}else if(scriptSlide.sliding){
			animation.CrossFade("slide");
		}
		else{
			animation.CrossFade("runForward");
			}
	}
	
	public void WalkBackwards() {
		
		if(!scriptBalancing.balancing)
			animation.CrossFade("walkBackwards");
		else animation.CrossFade("balanceBackwards");
	
	}
	
	/// <summary>
	/// Stores the clip name so that Using can react to it on later frames.
	/// </summary>
	public void Use(string anim) {
		
		State = CharacterState.Using;
		
		animation.CrossFade(anim);
		
		useAnimation = anim;
		
	}
	
	public IEnumerator Using()
	{
		
		if(useAnimation == "damageStatic")
		{
			// Taken once; the next frames wait below for the clip to end, as any other use does.
			useAnimation = null;
			// Movement and auto-rotation are off for 0.3 seconds, then both are restored.
			characterMotor.canControl = false;
			inputControll.autoRotate = false;
			yield return new WaitForSeconds(.3f);
			characterMotor.canControl = true;
			inputControll.autoRotate = true;
		}
		
		else
		if(!animation.isPlaying)
		{
			State = CharacterState.Idle;	
			animation.CrossFade("Idle");	
		}
		
	}
	
	public void Jump() {
		AudioSource1.PlayOneShot(jump);
		
		lastState = State;
		State = CharacterState.Jumping;
		
		// The "jump" clip plays when CharacterMotor.secondJump is true; otherwise "secondJump"
		// plays.
		if(CharacterMotor.secondJump)
			animation.CrossFade("jump");
		else animation.Play("secondJump");
		
	}
	
	public void jumping()
	{	
		
		
		// Being grounded is enough on its own to take this branch, whether or not a clip is still
		// playing.
		if(!animation.isPlaying && controller.isGrounded || controller.isGrounded)
		{
			// A landing from a run goes straight back to Running; any other landing waits in
			// Landing until landIdle ends.
			if(lastState == CharacterState.Running) {
				animation.Play("runLand");
				State = CharacterState.Running;
			}
			else  {
			
				animation.CrossFade("landIdle");
				State = CharacterState.Landing;
				
			}
			
		}
		else if(!animation.IsPlaying("jump") && !animation.IsPlaying("secondJump") && !animation.IsPlaying("jumpBack")) 
		{
			// Still airborne with none of the jump clips playing, the character switches to the
			// falling loop.
			State = CharacterState.Falling;
			animation.CrossFade("Falling");
		}
		else State = CharacterState.Jumping;
		
	}
	
	public void Falling()
	{
		
		// Unlike jumping(), this sets Idle or Running directly and skips the Landing state.
		if(controller.isGrounded)
		{
			
			if(lastState == CharacterState.Running) {
				animation.Play("runLand");
				State = CharacterState.Running;
			}
			else  {
			
				animation.Play("landIdle");
				State = CharacterState.Idle;
				
			}
			
		}
		
	}
	
	public void Fall()
	{
		
		lastState = State;
			State = CharacterState.Falling;
			
			animation.CrossFade("Falling");
		
	}
	
	public void Landing()
	{
		
		// Waits until the landing clip stops before returning to the run or idle loop.
		if(lastState == CharacterState.Running){
			
			if(!animation.IsPlaying("runLand")){
			State = CharacterState.Running;
			animation.Play("runForward");
			}
			
		}
		else if(!animation.IsPlaying("landIdle"))
		{
			State = CharacterState.Idle;	
			animation.CrossFade("Idle");
		}
		
	}
	
	public void Die()
	{
		
		// The order is: set the flag, enable grayscale on the main camera, halve game speed, show
		// the ragdoll, then enter Dead.
		IsDead = true;
		
		Transform tr = GameObject.FindGameObjectWithTag("MainCamera").transform;
		
		(tr.GetComponent("GrayscaleEffect") as Behaviour).enabled = true;
		
		// Game time runs at half speed until other code changes Time.timeScale; Reset leaves it
		// alone.
		Time.timeScale = .5f;
		
		SetupRagdoll();
		
		Dead();
		
	}
	
	public void Dead()
	{
		
		State = CharacterState.Dead;
		
		(transform.GetComponent("BoxCollider") as Collider).enabled = false;
		
	}
	
	public void Reset()
	{
		
		IsDead = false;
		State = CharacterState.Idle;
		animation.CrossFade("Idle");
		
		ClearRagdoll();
	}
	
	public void SetupRagdoll()
	{
		
		
		// The ragdoll is loaded from Resources only once and is reused on later deaths until
		// ClearRagdoll destroys it.
		if(ragdoll == null)
		ragdoll = Instantiate(Resources.Load("Ragdoll"), transform.position, transform.rotation) as GameObject;
		
		Transform src = transform.FindChild("Hips");
		Transform target = ragdoll.transform.FindChild("Hips");
		
		pelvis.renderer.enabled = false;
		
		// Marks the player not alive through the static flag and sets the PlayerHealth component's
		// health to zero.
		PlayerHealth.alive = false;
		(transform.GetComponent("PlayerHealth") as PlayerHealth).curHealth = 0;
		
	}
	
	public void ClearRagdoll()
	{
		
		if(ragdoll != null) {
			Destroy(ragdoll);
			ragdoll = null;
		}
		
		pelvis.renderer.enabled = true;
		
	}
	
	public void MatchChildrenTransform(Transform source, Transform target)
	{
		
		// Recurses depth-first: for each child with a same-named child under target, it matches
		// that subtree first and then copies the local pose. A child with no name match is
		// skipped, together with all its descendants.
		if(source.childCount > 0)
		foreach(Transform child in source.transform) {
			
			var tChild = target.Find(child.name);
			
			if(tChild != null) {
				
				MatchChildrenTransform(child, tChild);
				
				tChild.localPosition = child.localPosition;
				tChild.localRotation = child.localRotation;
			
			}
		
			}
		
	}
	
	public void Attacking()
	{
		
		// Sets Using rather than Attacking, so the per-frame Using handler runs until the invoked
		// Attack returns the character to Idle.
		State = CharacterState.Using;
		
		switch(currentAttack)
		{
			case 0:
				animation.CrossFade("attack1");
				break;
			case 1:
				animation.CrossFade("attack2"); 
				break;
			case 2:
				animation.CrossFade("attack3"); 
				break;
			default:
				animation.CrossFade("attack1"); 
				break;
			
			
		}
		
		// Calls Attack by name 0.4 seconds later.
		Invoke("Attack", .4f);
		
	}
	
	public void Attack()
	{
		
		
		animation.CrossFade("Idle"); 
		State = CharacterState.Idle;
		
	}
	
	public void SwitchAttack()
	{
		
		// Steps 0→1→2 and then wraps back, so from 2 it goes to 0.
		if(currentAttack + 1 <= 2) 
			currentAttack++;
		else currentAttack = 0;
			
	}
	
	public void ResetAttack()
	{
		
		currentAttack = 0;
			
	}
	
	
	
}
