using UnityEngine;

/// <summary>
/// The bar that names the level at its start (SDGameController.setCurrentLevel), played by its
/// animator.
/// </summary>
public class LevelBarManager : MonoBehaviour
{
	public Animator levelBarAnim;

	public void setUpLevelAnim()
	{
		levelBarAnim.Play("levelBarShow", -1, 0f);
	}
}
