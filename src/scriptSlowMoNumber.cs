/*
 * Each frame writes the numberOfClicks of the scriptSlowMO on the Player-tagged object into this
 * object's TextMesh, prefixed with "x ".
 */
using UnityEngine;

[System.Serializable]
public class scriptSlowMoNumber : MonoBehaviour
{
	public object player;

	public scriptSlowMoNumber()
	{
	}

	public virtual void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void Update()
	{
		((TextMesh) GetComponent("TextMesh")).text = "x " + ((scriptSlowMO) ((GameObject) player).transform.GetComponent("scriptSlowMO")).numberOfClicks;
	}
}
