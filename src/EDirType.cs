/// <summary>
/// The way a GameObjectMove hint swings: right and left along x, up and down along y.
/// </summary>
public enum EDirType
{
	right,
	left,
	up,
	down
}
