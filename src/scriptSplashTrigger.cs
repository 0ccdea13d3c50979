/*
 * Loads the prefabSplash resource at start and spawns it 2.3 units above anything that enters the
 * trigger. A Player gets a louder sound, has CharacterMotor movement.maxFallSpeed set to 1, and is
 * dropped as the SmoothFollow2D camera target. Anything else only gets a quieter sound and the
 * splash.
 */
using UnityEngine;

[System.Serializable]
public class scriptSplashTrigger : MonoBehaviour
{
	public object splash;
	public Transform player;
	public float volume;

	public scriptSplashTrigger()
	{
	}

	public virtual void Start()
	{
		splash = Resources.Load("prefabSplash");
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.transform.tag == "Player") {
			AudioSource.PlayClipAtPoint(audio.clip, player.transform.position, 0.5f);
			print("SPLASH");
			Component motor = player.GetComponent("CharacterMotor");
			object movement = UnityScript.Lang.UnityRuntimeServices.GetProperty(motor, "movement");
			Boo.Lang.Runtime.RuntimeServices.SetProperty(movement, "maxFallSpeed", 1);
			// Stores the edited movement back as the motor's movement, so the change reaches the
			// motor even if movement was read as a copy.
			UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(motor, "movement", movement)});
			Boo.Lang.Runtime.RuntimeServices.SetProperty(Camera.main.transform.GetComponent("SmoothFollow2D"), "target", null);
			Instantiate(splash as Object, other.transform.position + new Vector3(0, 2.3f, 0), Quaternion.identity);
		}
		else {
			print("DESTSPLASH");
			AudioSource.PlayClipAtPoint(audio.clip, player.transform.position, 0.2f);
			Instantiate(splash as Object, other.transform.position + new Vector3(0, 2.3f, 0), Quaternion.identity);
		}
	}
}
