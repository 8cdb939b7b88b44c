/*
 * Only stores a list of obstacle GameObjects, set in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstaclesSquareGen : MonoBehaviour
{
    public List < GameObject > obstacles;
}
