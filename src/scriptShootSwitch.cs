/*
 * A switch hit by a dagger, or shot at by clicking it, that triggers linked objects and a short
 * cutscene. A click while the raycast targets this object asks the player's scriptAttack to Shoot
 * at it. A Dagger entering the trigger starts Use. Use calls each linked object's script by
 * reflection and moves the camera to someOBJAnimation while the player is frozen. ResetCamera then
 * returns the camera, and StopPlayer and ResetSpeed restore control and camera speed. tempPlayer
 * carries the old camera target from Use to ResetCamera.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class scriptShootSwitch : MonoBehaviour {
	public GameObject[] someObject2;
	public GameObject someOBJAnimation;
	public float timeToReset = 5;
	public float timeOfCameraMovement = 1;
	SmoothFollow2D cameraScript;
	object tempPlayer;
	GameObject cameraa;
	
	
	public float volume;
	
	public float SomeOBJAnimationDelay;
	public object player;
	
	
	public virtual void  Start (){
		// Start caches these, so it must run before Use or ResetCamera touch the camera or player.
		cameraScript = ((GameObject.FindGameObjectWithTag("MainCamera").GetComponent("SmoothFollow2D") as SmoothFollow2D));
		cameraa = GameObject.FindGameObjectWithTag("MainCamera").gameObject;
		player = GameObject.FindGameObjectWithTag("Player");
		
		if (animation.clip.name == "animColor1")
			animation.Play("animColor1");
	}
	public virtual void  Update (){
		
		if (scriptRaycast.castedObject == gameObject)
			if (Input.GetMouseButtonDown(0))
				InvokeScript(GameObject.FindGameObjectWithTag("Player").GetComponent("scriptAttack"), "Shoot", gameObject.transform.position, false);
		
	}
	
	public virtual void  OnTriggerEnter ( Collider other   ){
		
		// The sound plays for any collider entering, not only daggers.
		audio.Play();
		
		
		if (other.tag == "Dagger")
		{
			Destroy(other.gameObject);
			// Disabling the collider keeps a later dagger from firing the switch again.
			transform.collider.enabled = false;
			animation.Play("animLeverSmall");
			
			if (animation.clip.name == "animColor1")
			{
				animation.Stop("animColor1");
				transform.parent.animation.Stop("animColor1");
				transform.renderer.material.color = Color.white;
				transform.parent.renderer.material.color = Color.white;
			}
			
			StartCoroutine(Use());
		}
		
	}
	
	public virtual IEnumerator  Use (){
		
		// Each linked object must carry a component named "script" plus its own name; the static
		// pillar gets Use2, others play their sound and get Use.
		if (someObject2 != null)
			for (var i = 0; (i < someObject2.Length); i++)
			{
				if (someObject2[i].name == "pref_pillar_static01")
				{
					
					print("x1");
					InvokeScript(someObject2[i].transform.GetComponent("script" + someObject2[i].name), "Use2");
				}
				else
				{
					print("x2");
					someObject2[i].audio.Play();
					InvokeScript(someObject2[i].transform.GetComponent("script" + someObject2[i].name), "Use");
				}
			}
		
		if (someOBJAnimation != null)
		{
			
			if (someOBJAnimation.name == "pref_pillar_static01")
			{
				
				
				((CharacterMotor)((GameObject)player).transform.GetComponent("CharacterMotor")).canControl = false;
				((PlatformInputController)((GameObject)player).transform.GetComponent("PlatformInputController")).autoRotate = false;
				((Behaviour)((GameObject)player).transform.GetComponent("scriptAnimator")).enabled = false;
				
				// Saved so ResetCamera can hand the camera back to its previous target.
				tempPlayer = cameraScript.target;
				cameraScript.smoothTime = timeOfCameraMovement;
				cameraScript.target = someOBJAnimation.transform;
				
				// The camera starts gliding first and the animation begins only after this delay.
				yield return new WaitForSeconds(SomeOBJAnimationDelay);
				
				someOBJAnimation.animation.Play("PillarDown");
				
				transform.collider.enabled = false;
				
				
				// With the defaults, the camera returns 5 s after the animation starts; control
				// and the 0.5 smoothing come back 1 s later.
				Invoke("ResetCamera", timeToReset);
			}
			else
			{
				print("x");
				((CharacterMotor)((GameObject)player).transform.GetComponent("CharacterMotor")).canControl = false;
				((PlatformInputController)((GameObject)player).transform.GetComponent("PlatformInputController")).autoRotate = false;
				((Behaviour)((GameObject)player).transform.GetComponent("scriptAnimator")).enabled = false;
				
				tempPlayer = cameraScript.target;
				cameraScript.smoothTime = timeOfCameraMovement;
				cameraScript.target = someOBJAnimation.transform;
				
				yield return new WaitForSeconds(SomeOBJAnimationDelay);
				
				someOBJAnimation.animation.Play();
				
				someOBJAnimation.audio.Play();
				
				Invoke("ResetCamera", timeToReset);
			}
		}
	}
	
	public virtual void  ResetCamera (){
		cameraScript.target = ((Transform)tempPlayer);
		
		StartCoroutine(StopPlayer());
		
		Invoke("ResetSpeed", timeOfCameraMovement);
	}
	
	public virtual void  ResetSpeed (){
		cameraScript.smoothTime = 0.5f;
	}
	
	public virtual IEnumerator  StopPlayer (){
		yield return new WaitForSeconds(1);
		
		((CharacterMotor)((GameObject)player).transform.GetComponent("CharacterMotor")).canControl = true;
		((PlatformInputController)((GameObject)player).transform.GetComponent("PlatformInputController")).autoRotate = true;
		((Behaviour)((GameObject)player).transform.GetComponent("scriptAnimator")).enabled = true;
	}
	
	static void  InvokeScript ( Component target, string methodName, params object[] args   ){
		// Finds a public method by name; if it returns an IEnumerator it is run as a coroutine on
		// the target, so the target must then be a MonoBehaviour.
		object result = target.GetType().GetMethod(methodName).Invoke(target, args);
		IEnumerator routine = result as IEnumerator;
		if (routine != null)
			((MonoBehaviour)target).StartCoroutine(routine);
	}
	
	public virtual void  Main (){}
}
