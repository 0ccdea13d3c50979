// Replacement for the outside third-person animator script, written from scriptPushCube's calls: it holds the state.
using System;
using UnityEngine;

[Serializable]
public class TP_Animator : MonoBehaviour
{
	public CharacterState State;
}
