/*
 * Tracks an enemy's hit points and runs its death sequence when they reach zero. Each collider
 * tagged "Dagger" that enters costs 10 health. Update re-clamps health every frame and plays
 * death1 once. OnGUI does the one-time kill work, guarded by alive: it adds 100 points through the
 * level manager found in Start, stops the animation, and disables the AI, attack and controller
 * components. The object named prefabEnemyMagi takes a longer path: it also hides two player
 * children, plays the ending sound, spawns the Flare01 particle, points the camera at itself, and
 * starts coroutines that fade after 2 s and load the Ending scene after 8 s.
 */
using UnityEngine;
using System.Collections;
// Generic Health Level management for the enemy
[System.Serializable]
public class EnemyHealth : MonoBehaviour
{
	public static string		enemy;
	public bool			alive;
	public int			maxHealth;
	public int 			curHealth;
	public float		healthBarLength;
	public AudioClip	dieSound;
	/// <summary>
	/// Set once death1 has been started from Update, so the clip is not restarted on later frames
	/// while health stays at zero.
	/// </summary>
	public bool			once;
	public static int 			enemyhealth = 100;
	public object 			score;
	public object 			levelmanager;
	public object 			cam;
	public object 			particle;
	public bool 			once1;
	public bool 			startFade;
	public AudioClip 		endingSound;
	public float 			volume;
	public object 			player;
	
	public EnemyHealth(){
		alive = true;
		maxHealth = 100;
		curHealth = 100;
		volume = 1;
	}
		
	public virtual void Update (){
		//Update health and health bar length
		AddjustCurrentHealth(0);
		// A zero adjustment changes nothing except re-clamping health and recomputing the bar
		// length from the current screen width.
		if (curHealth <= 0 && 	! once){
			animation.Play("death1");
			once = true;
}
	}
	
	public virtual void Start (){
		particle = Resources.Load("Flare01");
		// Full health draws half the screen width, and Screen.width / 2 uses integer division. For
		// example, a width of 801 gives 400.
		healthBarLength = Screen.width / 2;
		if (curHealth <= 0)
			animation.Play("death1");
		levelmanager = GameObject.Find("prefabLevelManager");
        score = (levelmanager as GameObject).GetComponent("scriptLevelManager");
        cam = GameObject.Find("prefabCamera");
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	public virtual void OnGUI (){
		if (startFade == true)
			StartCoroutine(Fade());
		
		// alive is cleared inside this block, so the kill work runs on a single OnGUI pass.
		// prefabEnemyMagi is excluded here and handled by the next block.
		if (curHealth <= 0 && alive == true && transform.name != "prefabEnemyMagi"){
			print("DEAD");
			alive = false;
			// Calls setScore by name on the scriptLevelManager component stored in Start, passing
			// 100.
			UnityScript.Lang.UnityRuntimeServices.Invoke(score, "setScore", new object[] { 100 }, typeof(MonoBehaviour));
			animation.Stop();
			if (GetComponent("scriptEnemyAttack"))
				(GetComponent("scriptEnemyAttack") as dynamic).enabled = false;
			if (GetComponent("EnemyBotScript"))
				(GetComponent("EnemyBotScript") as dynamic).enabled = false;
			if (GetComponent("EnemyAIArcher")){
				(GetComponent("EnemyAIArcher") as dynamic).enabled = false;
}
			if (GetComponent("EnemyAIMagi")){
				(GetComponent("EnemyAIMagi") as dynamic).enabled = false;
}
			animation.Play("death1");
			if (GetComponent("EnemyAI"))
				(GetComponent("EnemyAI") as dynamic).enabled = false;
			(GetComponent("CharacterController") as dynamic).enabled = false;
		} 
		// This branch repeats the generic kill steps and adds the scene-ending effects. It needs
		// player, cam and endingSound to be set.
		if (curHealth <= 0 && alive == true && transform.name == "prefabEnemyMagi"){
			print("DEAD");
			((player as GameObject).transform.GetChild(1) as dynamic).active = false;
			((player as GameObject).transform.GetChild(2) as dynamic).active = false;
			AudioSource.PlayClipAtPoint(endingSound, transform.position, volume);
			alive = false;
			UnityScript.Lang.UnityRuntimeServices.Invoke(score, "setScore", new object[] { 100 }, typeof(MonoBehaviour));
			animation.Stop();
			if (GetComponent("scriptEnemyAttack")){
				(GetComponent("scriptEnemyAttack") as dynamic).enabled = false;
}
			if (GetComponent("EnemyBotScript")){
				(GetComponent("EnemyBotScript") as dynamic).enabled = false;
}
			if (GetComponent("EnemyAIArcher")){
				(GetComponent("EnemyAIArcher") as dynamic).enabled = false;
}
			if (GetComponent("EnemyAIMagi")){
				(GetComponent("EnemyAIMagi") as dynamic).enabled = false;
}
			animation.Play("death1");
			// particle is the asset loaded from Resources in Start.
			Instantiate((UnityEngine.Object)particle, transform.position, transform.rotation);
			((cam as GameObject).transform.GetComponent("SmoothFollow2D") as dynamic).target = transform;
			// Fade plays the animation on the camera's first child after 2 s. Load switches to the
			// Ending scene after 8 s.
			StartCoroutine(Fade());
			StartCoroutine(Load());
			if (GetComponent("EnemyAI"))
				(GetComponent("EnemyAI") as dynamic).enabled = false;
			(GetComponent("CharacterController") as dynamic).enabled = false;
		} 
			
	}
	
	/// <summary>
	/// adj is unboxed to int, so callers must pass an int. Health is clamped to 0..maxHealth. For
	/// example, health 5 with adj -10 gives -5, which becomes 0.
	/// </summary>
	public virtual void AddjustCurrentHealth (object adj){
		curHealth += (int)adj;
		
		if (curHealth < 1)
			curHealth = 0;
		if (curHealth > maxHealth)
			curHealth = maxHealth;
		
		// maxHealth is raised to at least 1 before the division below, so the bar length never
		// divides by zero.
		if (maxHealth < 1)
			maxHealth = 1;
		// The float cast keeps the ratio fractional. For example, width 800 at 50 of 100 health
		// gives 400 * 0.5 = 200.
		healthBarLength = (Screen.width / 2) * (curHealth / (float)(maxHealth));
		}

	public virtual void OnTriggerEnter ( Collider other  )	{
		// Each dagger hit removes 10 health and destroys the dagger collider's object.
		if (other.transform.tag == "Dagger"){
			print(curHealth);
			AddjustCurrentHealth(-10);
			Destroy(other.gameObject);
		};
	}	
	
	/// <summary>
	/// once2 is checked before the wait and set only after it.
	/// </summary>
	public virtual IEnumerator Fade (){
		if(once2 == false){
		yield return new WaitForSeconds(2f);
		(cam as GameObject).transform.GetChild(0).animation.Play();
		once2 = true;
		}
	}

	/// <summary>
	/// Loads the Ending scene after an 8 s delay, then sets once1.
	/// </summary>
	public virtual IEnumerator Load (){
		if(once1 == false){
		yield return new WaitForSeconds(8f);
		Application.LoadLevel("Ending");
		once1 = true;
		}
	}

	public bool once2;
}
