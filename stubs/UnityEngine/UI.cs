// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events), the event system and the
// social platform. The UI elements hold their state (text, colour, sprite, listeners) and draw
// nothing; a Button's onClick is what the start's `tap` presses. Signing in signs in a local player
// whose id is the setting PLAYER_ID. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void RemoveListener(UnityAction call) { listeners.Remove(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
	}

	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		/// <summary>
		/// Always false here, while Unity says whether the pointer is over a UI object.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public Material material = new Material();

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		/// <summary>
		/// Image does not override this, so its SetNativeSize leaves the size alone, unlike Unity,
		/// which sizes an Image to its sprite.
		/// </summary>
		public virtual void SetNativeSize() { }

		/// <summary>
		/// Sets the colour's alpha at once and ignores the duration, unlike Unity, which fades the
		/// renderer's alpha over time and leaves color as it is.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable = true;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool supportRichText = true;
		public float lineSpacing = 1f;

		// No font is measured here: each character counts as half the font size wide.
		public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.5f; } }

		public float preferredHeight { get { return fontSize * (1 + (text ?? "").Split('\n').Length - 1); } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		public Sprite sprite;
		public Sprite overrideSprite;
		public bool preserveAspect;
		public Type type;
		public FillMethod fillMethod;
		public float fillAmount = 1f;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;

		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		/// <summary>
		/// A plain field: setting it sends no onValueChanged, unlike Unity's isOn.
		/// </summary>
		public bool isOn;
		public ToggleEvent onValueChanged = new ToggleEvent();
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		/// <summary>
		/// A plain field: setting it neither clamps to minValue and maxValue nor sends
		/// onValueChanged, as Unity's value does.
		/// </summary>
		public float value;
		public float minValue;
		public float maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent();
	}

	public class Scrollbar : Selectable
	{
		public float value;
		public float size = 0.2f;
	}

	public class ScrollRect : UIBehaviour
	{
		RectTransform contentRect;

		// A placeholder scroll view stands for one whose content is not here: asked for its content,
		// it makes a blank child for it.
		public RectTransform content
		{
			get
			{
				if (contentRect == null && gameObject.isPlaceholder)
				{
					contentRect = (RectTransform)Engine.MakePlaceholderChild(transform, "content", true).transform;
				}
				return contentRect;
			}
			set { contentRect = value; }
		}

		public bool horizontal = true;
		public bool vertical = true;
		public Vector2 normalizedPosition;
		public Scrollbar verticalScrollbar;
		public Scrollbar horizontalScrollbar;

		public float verticalNormalizedPosition { get { return normalizedPosition.y; } set { normalizedPosition.y = value; } }

		public float horizontalNormalizedPosition { get { return normalizedPosition.x; } set { normalizedPosition.x = value; } }

		public void StopMovement() { }
	}

	public class InputField : Selectable
	{
		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		string m_Text = "";
		public int characterLimit;
		public Text textComponent;
		public Text placeholder;
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return m_Text; }
			// characterLimit is not applied, and the event is sent even when the text is
			// unchanged, unlike Unity.
			set
			{
				m_Text = value ?? "";
				if (textComponent != null) textComponent.text = m_Text;
				onValueChanged.Invoke(m_Text);
			}
		}
	}

	public class LayoutGroup : UIBehaviour { }

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
	}

	public class HorizontalLayoutGroup : LayoutGroup { }

	public class VerticalLayoutGroup : LayoutGroup { }

	public class ContentSizeFitter : UIBehaviour { }

	public class LayoutElement : UIBehaviour { }

	public class Mask : UIBehaviour { }

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Does nothing, and no layout group here moves or sizes children, unlike Unity.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		sealed class LocalPlayer : ILocalUser
		{
			public bool authenticated { get; private set; }

			public string id
			{
				get
				{
					string p = Environment.GetEnvironmentVariable("PLAYER_ID");
					return authenticated ? (string.IsNullOrEmpty(p) ? "local-player" : p) : "";
				}
			}

			public string userName { get { return id; } }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}

			internal void SignOut() { authenticated = false; }
		}

		static readonly LocalPlayer player = new LocalPlayer();

		public static ILocalUser localUser { get { return player; } }

		// No leaderboard or achievement service here: a report is logged and succeeds for a
		// signed-in player.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Log("Social.ReportScore " + board + " " + score);
			callback?.Invoke(player.authenticated);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Log("Social.ReportProgress " + achievementID + " " + progress);
			callback?.Invoke(player.authenticated);
		}

		// For the Google Play Games stand-in's SignOut.
		internal static void SignOut() { player.SignOut(); }
	}
}
