using UnityEngine;

// The solitaire game's deck, only as far as this project uses it: the card game itself is not part
// of the project. The menus and dialogs let the player move the cards again through it.
public class deck : MonoBehaviour
{
	// The deck of the open level, set when it wakes.
	public static deck this_deck;

	// Can the player move cards (false while a menu or the tutorial covers the table).
	public bool player_can_move = true;

	// Is the tutorial dialog on screen.
	public bool isTutorialDisplayed = false;

	void Awake()
	{
		this_deck = this;
	}
}
