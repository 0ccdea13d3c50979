/*
 * Draws a full-screen texture over the GUI and fades its alpha. For the first 0.8 s it stays fully
 * opaque, then Start turns fading on and OnGUI lowers alpha by fadeSpeed per second, clamped to
 * 0..1. fadeIn and fadeOut only set the direction.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class Camera_FadeToBlack : MonoBehaviour
{
	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.3f;
	private bool startFade;
	public int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = -1;

	public virtual void OnGUI()
	{
		if (startFade)
		{
			// With fadeSpeed 0.3, a fade from 1 to 0 takes about 3.3 s.
			alpha += fadeDir * fadeSpeed * Time.deltaTime;
			alpha = Mathf.Clamp01(alpha);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		}
		else
		{
			alpha = 1;
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		}
	}

	public virtual void fadeIn()
	{
		fadeDir = -1;
	}

	public virtual void fadeOut()
	{
		fadeDir = 1;
	}

	public virtual IEnumerator Start()
	{
		alpha = 1;
		yield return new WaitForSeconds(0.8f);
		startFade = true;
		fadeIn();
	}
	public virtual void Main()
	{
	}
}
