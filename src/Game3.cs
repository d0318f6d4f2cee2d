using UnityEngine;

/// <summary>
/// Slots 3 and 4 of the game list; controller.startGame sets addition or subtraction. The game
/// itself is not part of these scripts.
/// </summary>
public class Game3 : MonoBehaviour
{
	public bool isAddion;
}
