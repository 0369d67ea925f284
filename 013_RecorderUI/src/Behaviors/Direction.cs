namespace RecorderUI.Behaviors
{
    public enum Direction
    {
        None,
        Any,
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest
    }
}
