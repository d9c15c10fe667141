using System;

/// <summary>
/// One line of a dialog and the side of the screen its speaker stands.
/// </summary>
[Serializable]
public class SLSceneDialog_Dialog
{
	public string content;
	public bool isRight;
}
