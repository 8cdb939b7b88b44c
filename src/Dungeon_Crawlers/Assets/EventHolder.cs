/*
 * Inspector data for one tutorial event: its sprite renderers, sound clip and display flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventHolder : MonoBehaviour
{
    public float extraOffset;
    public int index;
    public Tutorial.EventName name;
    public List<SpriteRenderer> renders;
    public AudioClip clip;
    public bool clipSmoothing;
    public bool canBeShownWithText;

    public void CopyRendList(List<SpriteRenderer> renders)
    {
        // An empty source leaves the current renderers unchanged instead of clearing them;
        // otherwise the contents are replaced.
        if (renders.Count > 0)
        {
            this.renders.Clear();
            for (int i = 0; i < renders.Count; i++)
            {
                this.renders.Add(renders[i]);
            }
        }
    }
}
