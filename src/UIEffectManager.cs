using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows and hides the game's panels with short animations: a fade, or a slide from and back to
/// the top. A panel shown goes on the back key's stack of open panels and leaves it when hidden or
/// when its scene is gone, so the back key closes the top one.
/// </summary>
public class UIEffectManager : PersistentSingleton<UIEffectManager>
{
	public float animTime = 0.2f;
	// How far above its place a panel slides from.
	public float slideDistance = 1500f;

	private readonly Dictionary<Transform, Tween> tweens = new Dictionary<Transform, Tween>();

	// The panels of a scene that is gone, or that the game hid itself, leave the stack.
	private void Update()
	{
		PersistentSingleton<RTAndroidBackController>.Instance.popStacks.RemoveAll(panel => panel == null || !panel.gameObject.activeInHierarchy);
	}

	public void showAnimFadeIn(Transform panel)
	{
		Show(panel);
		CanvasGroup group = getCanvasGroup(panel);
		group.alpha = 0f;
		Play(panel, group.DOFade(1f, animTime));
	}

	public void hideAnimFadeOut(Transform panel)
	{
		if (!Hide(panel))
		{
			return;
		}
		Play(panel, getCanvasGroup(panel).DOFade(0f, animTime).OnComplete(delegate
		{
			panel.gameObject.SetActive(false);
		}));
	}

	public void showAnimFromTop(Transform panel)
	{
		Show(panel);
		Vector3 place = panel.localPosition;
		panel.localPosition = place + Vector3.up * slideDistance;
		Play(panel, panel.DOLocalMove(place, animTime));
	}

	/// <summary>
	/// Slides the panel up out of sight, then hides it back in its place.
	/// </summary>
	public void hideAnimToTop(Transform panel)
	{
		if (!Hide(panel))
		{
			return;
		}
		Vector3 place = panel.localPosition;
		Play(panel, panel.DOLocalMove(place + Vector3.up * slideDistance, animTime).OnComplete(delegate
		{
			panel.gameObject.SetActive(false);
			panel.localPosition = place;
		}));
	}

	/// <summary>
	/// Flashes the upgrade image: it grows from nothing and goes again.
	/// </summary>
	public void showUpgradeEffect(Transform image)
	{
		image.gameObject.SetActive(true);
		image.localScale = Vector3.zero;
		Play(image, image.DOScale(Vector3.one, animTime * 2f).OnComplete(delegate
		{
			image.gameObject.SetActive(false);
		}));
	}

	// A panel shown again while it fades out goes back on the stack.
	private void Show(Transform panel)
	{
		panel.gameObject.SetActive(true);
		if (!PersistentSingleton<RTAndroidBackController>.Instance.popStacks.Contains(panel))
		{
			PersistentSingleton<RTAndroidBackController>.Instance.addToStack(panel);
		}
	}

	// False when the panel is hidden already.
	private bool Hide(Transform panel)
	{
		PersistentSingleton<RTAndroidBackController>.Instance.popStacks.Remove(panel);
		return panel.gameObject.activeSelf;
	}

	// A new animation of a panel stops the one it still plays.
	private void Play(Transform panel, Tween tween)
	{
		Tween running;
		if (tweens.TryGetValue(panel, out running))
		{
			running.Kill();
		}
		tweens[panel] = tween;
	}

	private CanvasGroup getCanvasGroup(Transform panel)
	{
		CanvasGroup group = panel.GetComponent<CanvasGroup>();
		if (group == null)
		{
			group = panel.gameObject.AddComponent<CanvasGroup>();
		}
		return group;
	}
}
