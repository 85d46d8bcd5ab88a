/*
 * Tracks which directions a grid cell may slide. ChangeDirection decodes a MovingDirection value
 * into one boolean per direction, and UpdateCoordinate combines those with the cell's position
 * against the board bounds to set the CanMove flags. UpdateCoordinate reads the direction flags,
 * so it must run again after each ChangeDirection, or the CanMove values keep the old direction.
 */
using UnityEngine;

public class CellMoving : MonoBehaviour {

    private MovingDirection _movingDirection;

    public bool IsNoneDirection { get; private set; }

    public bool IsTopDirection { get; private set; }
    public bool IsRightDirection { get; private set; }
    public bool IsBottomDirection { get; private set; }
    public bool IsLeftDirection { get; private set; }

    public bool HasTop { get; private set; }
    public bool HasRight { get; private set; }
    public bool HasBottom { get; private set; }
    public bool HasLeft { get; private set; }

    public bool CanMoveTop { get; private set; }
    public bool CanMoveRight { get; private set; }
    public bool CanMoveBottom { get; private set; }
    public bool CanMoveLeft { get; private set; }

    public MovingDirection Direction {
        get {
            return _movingDirection;
        }
    }

    public void ChangeDirection (MovingDirection direction) {
        _movingDirection = direction;
        IsNoneDirection = (_movingDirection | MovingDirection.None) == 0;
        // Each test masks a single bit, so a value holding both the Top and Left bits sets both
        // IsTopDirection and IsLeftDirection.
        IsTopDirection = (_movingDirection & MovingDirection.Top) == MovingDirection.Top;
        IsRightDirection = (_movingDirection & MovingDirection.Right) == MovingDirection.Right;
        IsBottomDirection = (_movingDirection & MovingDirection.Bottom) == MovingDirection.Bottom;
        IsLeftDirection = (_movingDirection & MovingDirection.Left) == MovingDirection.Left;
    }

    /// <summary>
    /// Bounds are exclusive: with maxX 16, X 0 has no left neighbour and X 15 has no right one; Y
    /// rises toward Top, so Y 0 has no bottom and Y maxY-1 has no top.
    /// </summary>
    public void UpdateCoordinate (Coord coord, int maxX, int maxY) {
        HasLeft = coord.X > 0;
        HasBottom = coord.Y > 0;
        HasTop = coord.Y < maxY - 1;
        HasRight = coord.X < maxX - 1;
        CanMoveTop = HasTop && IsTopDirection;
        CanMoveRight = HasRight && IsRightDirection;
        CanMoveBottom = HasBottom && IsBottomDirection;
        CanMoveLeft = HasLeft && IsLeftDirection;
    }
}
