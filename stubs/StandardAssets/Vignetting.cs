// Stand-in for the camera's Vignetting image effect: no renderer is rebuilt, it holds its settings.
using System;
using UnityEngine;

[Serializable]
public class Vignetting : MonoBehaviour
{
	public float intensity;
	public float blur;
}
