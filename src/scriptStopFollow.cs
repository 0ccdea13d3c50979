/*
 * Empty component with no members of its own.
 */
using System;
using UnityEngine;

 [System.Serializable]
public class scriptStopFollow : MonoBehaviour
{
}
