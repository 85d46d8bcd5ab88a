/*
 * Serializable group of the grid, top UI and bottom ad rect transforms that PlayBoardUILayout
 * reads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class GridLayout
{
    public RectTransform gridCenter;
    public RectTransform topUI;
    public RectTransform bootomAd;
}
