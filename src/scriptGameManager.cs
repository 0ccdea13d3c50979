/*
 * Declares only empty Start, Update and Main methods, so the component has no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptGameManager : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
