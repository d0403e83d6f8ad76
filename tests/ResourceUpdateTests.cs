using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResourceUpdateTests
{
	[Fact]
	public void WoodLabelShowsHeldAgainstCost()
	{
		GameSession.Start();
		ProtectedPrefs.SetInt("Wood", 3);
		var label = new GameObject("Label");
		label.AddComponent<Text>();
		var update = label.AddComponent<ResourceUpdate>();
		update.resourceType = ResourceUpdate.ResourceType.WOOD;
		update.count = 5;

		update.NeedUpdate();

		Assert.Equal("3 / 5", label.GetComponent<Text>().text);
	}
}
