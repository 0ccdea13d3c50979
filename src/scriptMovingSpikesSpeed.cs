/*
 * Sets the default animation's playback speed, and can limit it to a single run. The animation
 * starts after delay seconds, either by itself at Start when noTrigger is set or whenever
 * PlayWithDelay is called.
 */
using UnityEngine;

[System.Serializable]
public class scriptMovingSpikesSpeed : MonoBehaviour {
	
	public scriptMovingSpikesSpeed() :base () { }

	
	public float speed;
	public float delay;
	public bool noTrigger = false;
	public bool playOnce = false;
	

	public void Start () {
		
		// A speed of 2 plays the clip at twice its normal rate.
		animation[animation.clip.name].speed = speed;
		
		if(noTrigger){
			Invoke("Delay", delay);
			}
		if(playOnce){
		animation.wrapMode = WrapMode.Once;
		
		}
	}
	

	public void Update () {
	
	
	
	}
	
	public void Delay() {
	
		animation.Play();
	
	
	}	
	
	public void PlayWithDelay() {
	
		Invoke("Delay", delay);
	}
	
	public void PlayAudio() {
	
		audio.Play();
		
	
	
	}
	
}
