/*
 * Scrolls the object upward at speed units per second, independent of frame rate through
 * Time.deltaTime; speed defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class scriptCreditsUp : MonoBehaviour {
	public float speed;
	
	public scriptCreditsUp () {
		speed = 1f;
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		transform.Translate (Vector3.up * speed * Time.deltaTime);
	}
	
	public virtual void Main () {
	}
}
