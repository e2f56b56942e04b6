using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a sequence of textures on this object's sprite at a frame rate, then calls back.
/// </summary>
public class AnimatedTexture : MonoBehaviour
{
    [SerializeField] SpriteBase sprite;

    public void Init(Texture2D firstFrame)
    {
        sprite.SetTex(firstFrame);
    }

    public void Animate(float framerate, Texture2D[] frames, Action completeAction)
    {
        StartCoroutine(CorAnimate(framerate, frames, completeAction));
    }

    private IEnumerator CorAnimate(float framerate, Texture2D[] frames, Action completeAction)
    {
        foreach (Texture2D frame in frames)
        {
            sprite.SetTex(frame);
            yield return new WaitForSeconds(1f / framerate);
        }
        if (completeAction != null)
            completeAction();
    }
}
