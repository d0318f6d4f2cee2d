using UnityEngine;

/// <summary>
/// Slots 0 and 1 of the game list; controller.startGame sets which of its two games runs. The
/// game itself is not part of these scripts.
/// </summary>
public class game1 : MonoBehaviour
{
	public int gameID;
}
