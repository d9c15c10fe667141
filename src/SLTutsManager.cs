using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The guided steps of each tutorial, set in the scene; SLPopoutIntro.StartTut plays one.
/// </summary>
public class SLTutsManager : MonoBehaviour
{
	public SLTutorial tut_altar_part1 = new SLTutorial();
	public SLTutorial tut_altar_part2 = new SLTutorial();
	public SLTutorial tut_altar_part3 = new SLTutorial();
	public SLTutorial tut_deco_part1 = new SLTutorial();
	public SLTutorial tut_deco_part2 = new SLTutorial();
	public SLTutorial tut_forge = new SLTutorial();
	public SLTutorial tut_hire_part1 = new SLTutorial();
	public SLTutorial tut_hire_part2 = new SLTutorial();
	public SLTutorial tut_hire_part3 = new SLTutorial();
	public SLTutorial tut_house_part1 = new SLTutorial();
	public SLTutorial tut_house_part2 = new SLTutorial();
	public SLTutorial tut_house_part3 = new SLTutorial();
	public SLTutorial tut_jobs = new SLTutorial();
	public SLTutorial tut_reborn = new SLTutorial();
	public SLTutorial tut_relic_store = new SLTutorial();
	public SLTutorial tut_start_game = new SLTutorial();
	public SLTutorial tut_target = new SLTutorial();
}

/// <summary>
/// One tutorial: its steps in order.
/// </summary>
[Serializable]
public class SLTutorial
{
	public List<SLTutorialEvent> events = new List<SLTutorialEvent>();
}

/// <summary>
/// One step: the place the player is shown (a button to tap), the hint beside it, and what a tap
/// there does (what that button does; a part's last step also starts the next part).
/// </summary>
[Serializable]
public class SLTutorialEvent
{
	public Transform positionTransform;
	public string content;
	public UnityEvent onTapped = new UnityEvent();
}
