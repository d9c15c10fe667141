using UnityEngine;

/// <summary>
/// The home scene's door to rebirth: it opens once the tower's 100th floor is passed (the
/// tutorial opens it then), and a rebirth, which starts again from floor 1, closes it. The open
/// door is the button to the rebirth panel (RTRelicSelect).
/// </summary>
public class SDReactiveDoor : MonoBehaviour
{
	public bool isDoorActive;
	public Transform activeDoor;
	public Transform inactiveDoor;
	public Transform relicSelectPanel;

	void Start()
	{
		initReactiveDoor();
	}

	public void initReactiveDoor()
	{
		isDoorActive = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel() > 100;
		refreshDoorState();
	}

	public void doorBtnTapped()
	{
		if (!isDoorActive)
		{
			return;
		}
		relicSelectPanel.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(relicSelectPanel);
		relicSelectPanel.GetComponent<RTRelicSelect>().initRelicSelectPanel();
	}

	public void refreshDoorState()
	{
		activeDoor.gameObject.SetActive(isDoorActive);
		inactiveDoor.gameObject.SetActive(!isDoorActive);
	}
}
