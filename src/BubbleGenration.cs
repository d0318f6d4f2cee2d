using UnityEngine;

/// <summary>
/// The balloon game's bubble maker; game2 tells it which character plays. Its body is not part of
/// these scripts.
/// </summary>
public class BubbleGenration : MonoBehaviour
{
	public bool isFaris;
}
