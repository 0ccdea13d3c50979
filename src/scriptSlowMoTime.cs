/*
 * Each frame shows the scriptSlowMO timeLeft of the Player-tagged object in this object's
 * TextMesh, rounded to whole seconds with an " s" suffix, so 4.6 becomes "5 s".
 */
using UnityEngine;

[System.Serializable]
public class scriptSlowMoTime : MonoBehaviour
{
	public object player;

	public scriptSlowMoTime()
	{
	}

	public virtual void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void Update()
	{
		((TextMesh) GetComponent("TextMesh")).text = string.Empty + Mathf.RoundToInt(((scriptSlowMO) ((GameObject) player).transform.GetComponent("scriptSlowMO")).timeLeft) + " s";
	}
}
