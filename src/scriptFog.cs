/*
 * Scrolls this renderer's main texture horizontally, with the offset growing by scrollSpeed per
 * second of game time.
 */
using System;
using UnityEngine;

[Serializable]
public class scriptFog : MonoBehaviour
{
    public float scrollSpeed = 0.5f;

    public virtual void Update()
    {
        float offset = Time.time * scrollSpeed;
        renderer.material.mainTextureOffset = new Vector2(offset, 0);
    }

    public virtual void Main()
    {
    }
}
