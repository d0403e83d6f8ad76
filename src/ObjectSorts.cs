/// <summary>
/// The kind of a building piece; PreviewObject picks its placing rule by it.
/// </summary>
public enum ObjectSorts
{
	foundation,
	roof,
	wall,
	ladder,
	defense,
	bridge,
	hoist,
	hoist_area,
	fence,
	decoration
}
