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
        None,
        Any,
        NorthWest = TopLeft,
        North = Top,
        NorthEast = TopRight,
        West = Left,
        MiddleLeft = Left,
        MiddleRight = Right,
        East = Right,
        SouthWest = BottomLeft,
        South = Bottom,
        SouthEast = BottomRight
    }
}
