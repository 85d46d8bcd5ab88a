/*
 * The values match the Android view gravity constants named beside each member; vertical values
 * use the upper nibble and horizontal ones the lower, so ORing TOP and LEFT gives 0x33.
 */
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP = 0x30, // Android.View.Gravity.TOP
        BOTTOM = 0x50, // Android.View.Gravity.BOTTOM
        LEFT = 0x03, // Android.View.Gravity.LEFT
        RIGHT = 0x05, // Android.View.Gravity.RIGHT
        CENTER_HORIZONTAL = 0x01 // Android.View.Gravity.CENTER_HORIZONTAL
    }
}
