/*
 * Level asset data: moving directions stored flat, laid out row by row with columns entries per
 * row, plus the board size and two time values.
 */
using UnityEngine;

[System.Serializable]
public class Level : ScriptableObject {
    public MovingDirection[] movingDirection;
    public int columns = 16;
    public int rows = 9;
    public int timeToPlay = 600;
    public int playInTimingMode = 480;
}
