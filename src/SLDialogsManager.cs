using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The story dialogs, set in the scene, that the tutorial shows with SLDialogManager; and dialogs
/// made from a quest's text.
/// </summary>
public class SLDialogsManager : MonoBehaviour
{
	public List<SLSceneDialog_Dialog> dialogs_9reborn_ending;
	public List<SLSceneDialog_Dialog> dialogs_deco_part1;
	public List<SLSceneDialog_Dialog> dialogs_deco_part2;
	public List<SLSceneDialog_Dialog> dialogs_deco_part3;
	public List<SLSceneDialog_Dialog> dialogs_game_start;
	public List<SLSceneDialog_Dialog> dialogs_hire_part1;
	public List<SLSceneDialog_Dialog> dialogs_hire_part1_2;
	public List<SLSceneDialog_Dialog> dialogs_hire_part2;
	public List<SLSceneDialog_Dialog> dialogs_hire_part3;
	public List<SLSceneDialog_Dialog> dialogs_hut;
	public List<SLSceneDialog_Dialog> dialogs_mountain;
	public List<SLSceneDialog_Dialog> dialogs_pass100_part1;
	public List<SLSceneDialog_Dialog> dialogs_pass100_part2;
	public List<SLSceneDialog_Dialog> dialogs_rebornEnterCongress;
	public List<SLSceneDialog_Dialog> dialogs_target;

	/// <summary>
	/// A dialog line for each line of the text, all said from the same side.
	/// </summary>
	public List<SLSceneDialog_Dialog> createADialog(string text, bool isRight)
	{
		List<SLSceneDialog_Dialog> dialogs = new List<SLSceneDialog_Dialog>();
		foreach (string line in text.Split('\n'))
		{
			if (line.Trim().Length > 0)
			{
				SLSceneDialog_Dialog dialog = new SLSceneDialog_Dialog();
				dialog.content = line;
				dialog.isRight = isRight;
				dialogs.Add(dialog);
			}
		}
		return dialogs;
	}
}
