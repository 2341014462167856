/*
 * Serializable colors for drawing a path, an inactive path, the frustum and the handles.
 */
using System;
using UnityEngine;

[Serializable]
public class CPC_Visual
{
    public Color pathColor = Color.green;
    public Color inactivePathColor = Color.gray;
    public Color frustrumColor = Color.white;
    public Color handleColor = Color.yellow;
}
