using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog layer: shows dialog lines one at a time, each tap on the layer the next, and after
/// the last calls onComplete. A dialog without lines completes at once.
/// </summary>
public class SLDialogManager : MonoBehaviour
{
	public Text dialogText;
	public Transform leftSpeaker;
	public Transform rightSpeaker;

	private List<SLSceneDialog_Dialog> dialogs;
	private int index;
	private Action<SLDialogManager> onNext;
	private Action<SLDialogManager> onComplete;

	/// <summary>
	/// key names the dialogs ("dialogs_hut"); onStart and onNext are called as they start and at
	/// each further line.
	/// </summary>
	public void ShowDialogs(List<SLSceneDialog_Dialog> dialogs, string key, Action<SLDialogManager> onStart, Action<SLDialogManager> onNext, Action<SLDialogManager> onComplete)
	{
		this.dialogs = dialogs;
		this.onNext = onNext;
		this.onComplete = onComplete;
		index = 0;
		if (onStart != null)
		{
			onStart(this);
		}
		showDialog();
	}

	public void nextDialogBtnTapped()
	{
		if (dialogs == null)
		{
			return;
		}
		index++;
		if (onNext != null && index < dialogs.Count)
		{
			onNext(this);
		}
		showDialog();
	}

	private void showDialog()
	{
		if (index >= dialogs.Count)
		{
			Action<SLDialogManager> complete = onComplete;
			dialogs = null;
			if (complete != null)
			{
				complete(this);
			}
			return;
		}
		SLSceneDialog_Dialog dialog = dialogs[index];
		dialogText.text = dialog.content;
		leftSpeaker.gameObject.SetActive(!dialog.isRight);
		rightSpeaker.gameObject.SetActive(dialog.isRight);
	}
}
