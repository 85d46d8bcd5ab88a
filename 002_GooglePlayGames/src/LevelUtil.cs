/*
 * Helpers for grids stored as [column, row] arrays: flattening row by row and back again, a
 * comma-separated text form for saving, copying into a resized grid, and an in-place shuffle.
 * Every flat layout puts index i at column i % cols and row i / cols.
 */
using UnityEngine;

public class LevelUtil {
    /// <summary>
    /// Returns null when the level defines no directions, so callers must handle a missing grid.
    /// </summary>
    public static MovingDirection[,] GetMovingDirection (Level level) {
        if (null != level.movingDirection && level.movingDirection.Length > 0) {
            return ConvertToTwoDimension(level.movingDirection, level.columns);
        }
        return null;
    }

    /// <summary>
    /// Row by row: a 2-by-2 matrix with [0,0]=1, [1,0]=2, [0,1]=3 and [1,1]=4 becomes "1,2,3,4";
    /// the leading comma is cut off, and an empty matrix gives an empty string.
    /// </summary>
    public static string EncodeMatrix (int[,] matrix) {
        int num_column = matrix.GetLength(0);
        int num_row = matrix.GetLength(1);
        string data = string.Empty;

        for (int j = 0; j < num_row; j++) {
            for (int i = 0; i < num_column; i++) {
                data = data + "," + matrix[i, j];
            }
        }

        return data == string.Empty ? string.Empty : data.Substring(1);
    }

    /// <summary>
    /// Null or empty text gives a 0×0 array, and so does a single value, because it splits into
    /// just one part; a non-numeric part makes int.Parse throw, and more values than cols×rows run
    /// past the array bounds.
    /// </summary>
    public static int[,] DecodeMatrix (string encodeData, int cols, int rows) {
        int[,] result = new int[0, 0];
        if (!string.IsNullOrEmpty(encodeData)) {
            string[] values = encodeData.Split(',');

            if (values.Length > 1) {
                result = new int[cols, rows];

                for (int i = 0; i < values.Length; i++) {
                    var x = i % cols;
                    // With cols 4, index 6 gives x 2 and y 1.
                    var y = (i - x) / cols;
                    result[x, y] = int.Parse(values[i]);
                }
            }
        }
        return result;
    }

    public static T[] ConvertToOneDimension<T> (T[,] twoDimension) {
        int num_column = twoDimension.GetLength(0);
        int num_row = twoDimension.GetLength(1);

        int capacity = num_column * num_row;
        int x = 0;
        T[] oneArray = new T[capacity];
        for (int i = 0;i < capacity;i++) {
            x = i % num_column;
            oneArray[i] = twoDimension[x, (i - x) / num_column];
        }
        return oneArray;
    }

    /// <summary>
    /// Rows round up: 10 items in 3 columns give 4 rows, and the last two cells of the final row
    /// keep default values.
    /// </summary>
    public static T[,] ConvertToTwoDimension<T> (T[] arr, int cols) {
        int count = arr.Length;
        int remainder = count % cols;
        int rows = (count - remainder) / cols + (remainder > 0 ? 1 : 0);

        T[,] twoArray = new T[cols, rows];
        int x = 0;
        for (int i = 0;i < count;i++) {
            x = i % cols;
            twoArray[x, (i - x) / cols] = arr[i];
        }
        return twoArray;
    }

    /// <summary>
    /// Copies only the overlap of the old and new sizes; new cells keep default values and cells
    /// outside the new size are dropped.
    /// </summary>
    public static T[,] ExtendTwoDimension<T> (T[,] arr, int newWidth, int newHeight) {
        int currentWidth = arr.GetLength(0);
        int currentHeight = arr.GetLength(1);
        T[,] result = new T[newWidth, newHeight];

        for (int j = 0; j < newWidth; j ++) {
            if (j >= currentWidth) {
                break;
            }
            for (int k = 0; k < newHeight; k ++) {
                if (k >= currentHeight) {
                    break;
                }
                result[j, k] = arr[j, k];
            }
        }
        return result;
    }

    /// <summary>
    /// Fisher–Yates shuffle: each position i swaps with a random index from i to n-1, since Unity's
    /// integer Random.Range excludes its maximum.
    /// </summary>
    public static void Shuffle<T> (T[] array) {
        int n = array.Length;
        for (int i = 0;i < n;i++) {
            int r = UnityEngine.Random.Range(i, n);
            T t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }
}
