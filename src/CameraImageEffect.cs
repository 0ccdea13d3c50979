/*
 * Drives a vignette screen effect on the main camera through late-bound calls. Start finds the
 * camera and player by tag and fetches their Vignetting and PlayerHealth components by name.
 * ImageEffect is a coroutine that flashes the vignette and fades it out. ImageEffectLow turns the
 * vignette on, plays a heartbeat once and cross-fades the VignetteIntensity animation, which
 * StopAnim halts. Start must run before the others, because they use the vignette it fetches.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class CameraImageEffect : MonoBehaviour
{
	public int vignetteIntensity = 6;
	public object vignette;
	public object kamera;
	public object player;
	private bool under30;
	public object h;
	public AnimationClip Intensity;
	public AudioClip heartbeat;
	public bool once = true;

	public virtual void Start()
	{
		// A camera assigned in the Inspector is kept, and only an empty field falls back to the
		// MainCamera tag.
		if (RuntimeServices.EqualityOperator(kamera, null))
		{
			kamera = GameObject.FindGameObjectWithTag("MainCamera");
		}
		player = GameObject.FindGameObjectWithTag("Player");
		vignette = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(kamera, "transform"), "GetComponent", new object[]{"Vignetting"}, typeof(MonoBehaviour));
		h = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(player, "transform"), "GetComponent", new object[]{"PlayerHealth"}, typeof(MonoBehaviour));
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator ImageEffect()
	{
		MonoBehaviour.print("IMAGE EFFECT");
		RuntimeServices.SetProperty(vignette, "enabled", true);
		RuntimeServices.SetProperty(vignette, "intensity", vignetteIntensity);
		RuntimeServices.SetProperty(vignette, "blur", 0.8f);
		while (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(vignette, "intensity"), 0))
		{
			yield return new WaitForSeconds(0.03f);
			// The cast truncates, so each step drops by a whole unit: 6 minus 0.1 is 5.9, stored
			// as 5, then 4, down to 0, which is six waits of 0.03 s in all.
			RuntimeServices.SetProperty(vignette, "intensity", vignetteIntensity = (int) (vignetteIntensity - 0.1f));
		}
		RuntimeServices.SetProperty(vignette, "enabled", false);
		// Resets the intensity so the next run starts from 6 again.
		vignetteIntensity = 6;
	}

	public virtual void ImageEffectLow()
	{
		PlayAudio();
		RuntimeServices.SetProperty(vignette, "enabled", true);
		animation.CrossFade("VignetteIntensity");
	}

	public virtual void StopAnim()
	{
		animation.Stop("VignetteIntensity");
	}

	public virtual void PlayAudio()
	{
		// once is never set back to true here, so the heartbeat plays only on the first call for
		// each instance.
		if (once )
		{
			audio.clip = heartbeat;
			audio.loop = false;
			audio.Play();
			once = false;
		}
	}
	public virtual void Main()
	{
	}
}
