using UnityEngine;

[System.Serializable]
public class scriptDirLightEnabled : MonoBehaviour {
	public scriptDirLightEnabled () {
	}
	
	/// <summary>
	/// Forces this object active in every phase and every frame.
	/// </summary>
	public virtual void Awake () {
		((Component)((Component)this).transform).active = true;
	}
	
	public virtual void Start () {
		((Component)((Component)this).transform).active = true;
	}
	
	public virtual void Update () {
		((Component)((Component)this).transform).active = true;
	}
	
	public virtual void Main () {
	}
}
