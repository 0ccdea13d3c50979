using UnityEngine;
using System.Collections;

[System.Serializable]
public class scriptStartGame : MonoBehaviour {

	public scriptStartGame() :base () { }

	// Use this for initialization
	public IEnumerator Start () {
		print(audio.clip.length -5 + "mama");
	// Fading starts five seconds before the intro clip ends. A clip shorter than five seconds
	// gives a negative, immediate wait.
	yield return new WaitForSeconds (audio.clip.length - 5);
		transform.Find ("FadeOut").animation.Play("animFadeOut");
		//play the fade out animation
		transform.animation.Play("animMusicFadeOut");
		
		// The main scene loads only after the fade-out clip's full length.
		yield return new WaitForSeconds (transform.Find ("FadeOut").animation.clip.length);
		//wait until the animation is done
		Application.LoadLevel(1);
		//load the main scene
		}
	
	// Update is called once per frame
	public void Update () {
	
	
		
	}
	
	
	
}
