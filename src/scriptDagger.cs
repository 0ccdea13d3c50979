/*
 * Moves a thrown dagger. DeterminePath faces the parent toward the end point and starts flight.
 * Update then moves the parent forward at speed while spinning this object. The parent is
 * destroyed after timeBeforeDestroy seconds or on any collision.
 */
using System;
using UnityEngine;

 [System.Serializable]
public class scriptDagger : MonoBehaviour
{
	public float speed;
	public float timeBeforeDestroy;
	private bool fly;
	private Vector3 endPosition;
	
	public scriptDagger(){
		speed = 10;
		timeBeforeDestroy = 1f;
	}
	
	public virtual void DeterminePath ( Vector3 ep  ){
		endPosition = ep;
		fly = true;
		transform.parent.transform.LookAt(endPosition);
		// Invoke calls the parameterless Destroy method below by name.
		Invoke("Destroy", timeBeforeDestroy);
	}
	
	public virtual void Update (){
		if (fly) {
			transform.parent.transform.Translate(Vector3.forward * speed * Time.deltaTime);
			transform.Rotate(Vector3.right * speed);
		}
	}
	
	public virtual void Destroy (){
		Destroy(transform.parent.gameObject);
	}
	
	/// <summary>
	/// The Enemy check only adds a print. Both paths destroy the parent.
	/// </summary>
	public virtual void OnCollisionEnter ( Collision other  ){
		print("Dest");
		if (other.transform.tag == "Enemy") {
			print("Destroy");
			Destroy(transform.parent.gameObject);
		}
		Destroy(transform.parent.gameObject);
	}
}
