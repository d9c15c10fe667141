// Stand-in for the Unity engine (Transform, RectTransform): the hierarchy, with positions as plain
// values (a world position is the parent's plus the local one; no rotation or scale is applied).
// Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform m_Parent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		internal void CopyPlace(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
			localRotation = other.localRotation;
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent) return;
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (m_Parent != null) m_Parent.children.Remove(this);
			else Engine.RemoveRoot(gameObject);
			m_Parent = p;
			if (p != null)
			{
				p.children.Add(this);
				gameObject.isAsset = p.gameObject.isAsset;
				// A blank placeholder the game puts objects into stands for a list's content,
				// which shows with its panel, not for a panel waiting to be shown.
				GameObject holder = p.gameObject;
				if (holder.isPlaceholder && !holder.activeSelf && holder.components.Count == 1) holder.SetActive(true);
			}
			else if (!gameObject.isAsset) Engine.AddRoot(gameObject);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.HierarchyActiveChanged(gameObject, !was);
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}

		/// <summary>
		/// Gives and sets the local rotation, unlike Unity, where rotation is the world rotation
		/// built up through the parents.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		/// <summary>
		/// These three are the fixed world axes here, unlike Unity, which turns them by the
		/// transform's rotation.
		/// </summary>
		public Vector3 up { get { return Vector3.up; } }

		public Vector3 right { get { return Vector3.right; } }

		public Vector3 forward { get { return Vector3.forward; } }

		public void Translate(Vector3 translation) { localPosition += translation; }

		public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

		public void Rotate(Vector3 eulers) { localEulerAngles += eulers; }

		public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// On a placeholder, an index past the end adds blank children up to it, where Unity throws
		/// for an index out of range.
		/// </summary>
		public Transform GetChild(int index)
		{
			while (gameObject.isPlaceholder && index >= children.Count) Engine.MakePlaceholderChild(this, "Child" + children.Count, true);
			return children[index];
		}

		/// <summary>
		/// A missing name under a placeholder makes a blank child, where Unity gives null.
		/// </summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.name == part);
				if (next == null && t.gameObject.isPlaceholder) next = Engine.MakePlaceholderChild(t, part, true).transform;
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.m_Parent) if (t == p) return true;
			return false;
		}

		public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.children.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			m_Parent.children.Remove(this);
			m_Parent.children.Insert(Mathf.Clamp(index, 0, m_Parent.children.Count), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

		public Vector2 offsetMin
		{
			get { return anchoredPosition - new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y); }
			set
			{
				Vector2 max = offsetMax;
				sizeDelta = max - value;
				anchoredPosition = value + new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + new Vector2(sizeDelta.x * (1f - pivot.x), sizeDelta.y * (1f - pivot.y)); }
			set
			{
				Vector2 min = offsetMin;
				sizeDelta = value - min;
				anchoredPosition = min + new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y);
			}
		}

		/// <summary>
		/// The size is sizeDelta alone and the anchors are not used, unlike Unity, where stretched
		/// anchors add a share of the parent's size to the rect.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y);
			else sizeDelta = new Vector2(sizeDelta.x, size);
		}

		public enum Axis { Horizontal, Vertical }
	}
}
