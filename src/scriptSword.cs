/*
 * Hurts the player during the skeleton's current attack clip. Each frame, Update reads attackArray
 * and randAttack from its scriptEnemyAttack. A grounded Player is hit only inside a per-clip time
 * window: attack1 before 0.8 s, attack2 before 1 s, attack3 strictly between 1 s and 1.8 s. Each
 * hit plays the health sound, subtracts the damage, and calls the camera effect and RegenTimer.
 * isTriggered allows one hit per play, and Update re-arms it once the clip stops.
 */
using UnityEngine;

[System.Serializable]
public class scriptSword : MonoBehaviour
{
	public Transform skeleton;
	public GameObject target;
	public AnimationClip[] atcArray;
	public float attack1Damage;
	public float attack2Damage;
	public float attack3Damage;
	public bool defending;
	public bool isTriggered;
	public object kamera;
	public float minVariationFactor;
	public float maxVariationFactor;
	public float speedFactor;
	private int ranAttack;
	public int vignetteIntensity;
	public object vignette;
	public object variationFactor;
	public float minLightIntensity;
	public float maxLightIntensity;
	
	public scriptSword(){
		attack1Damage = 10f;
		attack2Damage = 10f;
		attack3Damage = 10f;
		isTriggered = true;
		minVariationFactor = 0.9f;
		maxVariationFactor = 1.1f;
		speedFactor = 2.0f;
		vignetteIntensity = 6;
		minLightIntensity = 0.5f;
		maxLightIntensity = 2.0f;
	}
	
	public virtual void Start (){
		if (target == null)
			target = GameObject.FindGameObjectWithTag("Player").gameObject;
		if (kamera == null)
			kamera = GameObject.FindGameObjectWithTag("MainCamera");
		
		// Calling this once here sets variationFactor before the first physics step.
		FixedUpdate();
	}
	
	public virtual void FixedUpdate (){
		// A new value between minVariationFactor and maxVariationFactor is drawn each physics
		// step.
		variationFactor = UnityEngine.Random.Range(minVariationFactor, maxVariationFactor);
	}
	
	public virtual void Update (){
		Component _playerHealth = target.transform.GetComponent("PlayerHealth");
		// ranAttack must be a valid index into this array, or the name lookups throw.
		atcArray = (AnimationClip[])(skeleton.transform.GetComponent("scriptEnemyAttack") as dynamic).attackArray;
		ranAttack = (int)(skeleton.transform.GetComponent("scriptEnemyAttack") as dynamic).randAttack;
		if (skeleton.animation.IsPlaying(atcArray[ranAttack].name)==false)
			isTriggered = true;
	}
	
	
	public virtual void OnTriggerEnter ( Collider other  ){
		// The tag is tested first, so colliders that are not the player need no
		// CharacterController.
		if (other.transform.tag=="Player" && skeleton.animation.IsPlaying(atcArray[ranAttack].name) && (other.transform.GetComponent("CharacterController") as CharacterController).isGrounded){				
			if (atcArray[ranAttack].name == "attack1" && ! (skeleton.animation["attack1"].time >= 0.8f)) {
				if (isTriggered){
					print("HIT");
					
					Component _playerHealth = target.transform.GetComponent("PlayerHealth");
					(_playerHealth as dynamic).GetSound();
					(_playerHealth as dynamic).AddjustCurrentHealth(-Mathf.Abs(attack1Damage));
					UnityScript.Lang.UnityRuntimeServices.Invoke((kamera as GameObject).transform.GetComponent("CameraImageEffect"), "ImageEffect", new object[0], typeof(MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Invoke(_playerHealth, "RegenTimer", new object[0], typeof(MonoBehaviour));
				}
				isTriggered = false;
			}
			// attack2 counts only while its clip time is below 1 s.
			if (atcArray[ranAttack].name == "attack2" && ! (skeleton.animation["attack2"].time >= 1)) {
				if (isTriggered){
					print("HIT");
					
					Component _playerHealth = target.transform.GetComponent("PlayerHealth");
					(_playerHealth as dynamic).GetSound();
					(_playerHealth as dynamic).AddjustCurrentHealth(-Mathf.Abs(attack2Damage));
					UnityScript.Lang.UnityRuntimeServices.Invoke((kamera as GameObject).transform.GetComponent("CameraImageEffect"), "ImageEffect", new object[0], typeof(MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Invoke(_playerHealth, "RegenTimer", new object[0], typeof(MonoBehaviour));
				}
				isTriggered = false;
			}
			// Both negations give 1 < time < 1.8. For example, time 1.5 hits, while 1.0 and 1.8 do
			// not.
			if (atcArray[ranAttack].name == "attack3" && ! (skeleton.animation["attack3"].time <= 1) && ! (skeleton.animation["attack3"].time >= 1.8f)) {
				if (isTriggered){
					print("HIT");
					
					Component _playerHealth = target.transform.GetComponent("PlayerHealth");
					(_playerHealth as dynamic).GetSound();
					(_playerHealth as dynamic).AddjustCurrentHealth(-Mathf.Abs(attack3Damage));
					UnityScript.Lang.UnityRuntimeServices.Invoke((kamera as GameObject).transform.GetComponent("CameraImageEffect"), "ImageEffect", new object[0], typeof(MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Invoke(_playerHealth, "RegenTimer", new object[0], typeof(MonoBehaviour));
				}
				// The clear happens inside each matching clip block, so contacts that miss the
				// window leave the hit armed.
				isTriggered = false;
			}
		}
	}
}
