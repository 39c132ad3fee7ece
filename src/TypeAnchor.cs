/// <summary>
/// How AnchorPoints fits an object to the screen's aspect ratio.
/// </summary>
public enum TypeAnchor
{
    OutlineImange,
    PointAnchor,
    PointAnchorReverse,
    Scale,
    ScaleAndPointAnchor,
    ScaleAndPointAnchorX
}
