using UnityEngine;

/// <summary>
/// On the Player. Scripts set animationState to one of the named states; the hands' Animator
/// plays that state when animationState changes.
/// </summary>
public class AnimationManager : MonoBehaviour {

	public Animator hands;

	[HideInInspector] public string Idle = "Idle";
	[HideInInspector] public string FishGet = "FishGet";
	[HideInInspector] public string HookDrop = "HookDrop";
	[HideInInspector] public string Spear = "Spear";
	[HideInInspector] public string HammerBuild = "HammerBuild";
	[HideInInspector] public string GetWater = "GetWater";
	[HideInInspector] public string Fishing = "Fishing";
	[HideInInspector] public string TakeFish = "TakeFish";
	[HideInInspector] public string Torch = "Torch";
	[HideInInspector] public string PistolTake = "PistolTake";
	[HideInInspector] public string Boat = "Boat";
	[HideInInspector] public string Shoot = "Shoot";

	[HideInInspector] public string animationState = "Idle";
	string playedState;

	void Update () {
		if (animationState != playedState) {
			playedState = animationState;
			if (hands != null) {
				hands.Play (animationState);
			}
		}
	}
}
