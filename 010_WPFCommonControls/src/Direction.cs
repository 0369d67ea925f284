/*
 * Lists a three-by-three grid row by row, so value equals row*3 + column; BottomLeft is 2*3+0 = 6.
 */
namespace WPFCommonControls
{
    public enum Direction
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
        Indeterminate,
        /// <summary>
        /// Aliases share their target's value, so NorthWest == TopLeft.
        /// </summary>
        NorthWest = TopLeft,
        MiddleLeft = Left,
        MiddleRight = Right,
        SouthEast = BottomRight
    }
}
