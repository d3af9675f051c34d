/*
 * Highlights the pause-menu button that a raycast hit lands on. CheckHit colors the label of the
 * hit button and records and returns which button it is, or none.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
	public Collider continueCollider;
	public Collider restartCollider;
	public Collider mainMenuCollider;
	
	public Text continueText;
	public Text restartText;
	public Text mainMenuText;
	
	public Color defaultTextColor;
	public Color highlightTextColor;
	
	public enum PauseMenuButton
	{
		none,
		continueButton,
		restartButton,
		mainMenuButton
	}
	public PauseMenuButton highlightedButton;
	
	public PauseMenuButton CheckHit(RaycastHit hit)
	{
		// Every label is reset first, so only the current hit stays highlighted, and a hit on any
		// other collider leaves all three in the default color with none returned.
		continueText.color = defaultTextColor;
		restartText.color = defaultTextColor;
		mainMenuText.color = defaultTextColor;
		
		Collider hitCollider = hit.collider;
		if (hitCollider == continueCollider)
		{
			highlightedButton = PauseMenuButton.continueButton;
			continueText.color = highlightTextColor;
		}
		else if (hitCollider == restartCollider)
		{
			highlightedButton = PauseMenuButton.restartButton;
			restartText.color = highlightTextColor;
		}
		else if (hitCollider == mainMenuCollider)
		{
			highlightedButton = PauseMenuButton.mainMenuButton;
			mainMenuText.color = highlightTextColor;
		}
		else
		{
			highlightedButton = PauseMenuButton.none;
		}
		
		return highlightedButton;
	}
}
