using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial overlay: points at each step's place with its hint; when the player taps there it
/// does the step's work and goes to the next step; after the last step it hides. A tutorial
/// without steps shows nothing.
/// </summary>
public class SLPopoutIntro : MonoBehaviour
{
	public Transform pointer;
	public Text hintText;

	private SLTutorial tutorial;
	private int step;

	public void StartTut(SLTutorial tutorial)
	{
		this.tutorial = tutorial;
		step = 0;
		if (tutorial.events.Count > 0)
		{
			gameObject.SetActive(true);
			showStep();
		}
	}

	public void nextStepBtnTapped()
	{
		tutorial.events[step].onTapped.Invoke();
		step++;
		if (step < tutorial.events.Count)
		{
			showStep();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private void showStep()
	{
		SLTutorialEvent tutEvent = tutorial.events[step];
		pointer.position = tutEvent.positionTransform.position;
		hintText.text = tutEvent.content;
	}
}
