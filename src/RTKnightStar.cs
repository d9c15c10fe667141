/*
 * Shows a star rating on up to five Image slots, each optionally paired with an animation object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTKnightStar : MonoBehaviour
{
	public Sprite[] starSps;
	public Image[] stars;
	public Transform[] starsAnim;
	public bool showStarAnim;

	void Start()
	{

	}

	public void initStarByStarNum(int starNum)
	{
		// All five slots are re-enabled first, so stars hidden by an earlier lower rating come
		// back; stars and starsAnim need at least five entries.
		for (int i = 0; i < 5; i++)
		{
			stars[i].gameObject.SetActive(true);
			if (showStarAnim)
			{
				starsAnim[i].gameObject.SetActive(true);
			}
			else
			{
				starsAnim[i].gameObject.SetActive(false);
			}
		}
		// Above 5 this block is skipped and all five stars stay visible with their previous
		// sprite. For starNum 3, slots 0 to 2 get starSps[1] and slots 3 and 4 are hidden.
		if (starNum <= 5)
		{
			for (int j = 0; j < stars.Length; j++)
			{
				if (j < starNum)
				{
					stars[j].sprite=starSps[1];
				}
				else
				{
					stars[j].gameObject.SetActive(false);
				}
			}
		}
	}
}
