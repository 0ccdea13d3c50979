// Stand-in for the camera's GrayscaleEffect image effect: no renderer is rebuilt, it is only enabled or not.
using System;
using UnityEngine;

[Serializable]
public class GrayscaleEffect : MonoBehaviour
{
}
