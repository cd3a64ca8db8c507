/// <summary>
/// Path of an AbsTween: a straight line, a cubic curve bent in a plane (BezierUp), or bent in a random direction.
/// </summary>
public enum BezierLineType
{
	Linear,
	Plane,
	Random,
}
