/*
 * Names four sides, Left through Bottom, with values zero to three.
 */
namespace WPFCommonControls.CustomShapes
{
    public enum Position
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
