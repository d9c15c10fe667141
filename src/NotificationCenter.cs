using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells components that something changed: a component registers for a name, and posting that
/// name calls the method of the same name on each observer still alive (SDDataManager posts
/// "CoinsNumberChanged", and SLPlayerInfoController.CoinsNumberChanged redraws the coins).
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;

	private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
			{
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		if (!list.Contains(observer))
		{
			list.Add(observer);
		}
	}

	public void PostNotification(Component sender, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			return;
		}
		// Observers destroyed with their scene are dropped.
		list.RemoveAll(observer => observer == null);
		foreach (Component observer in list.ToArray())
		{
			observer.SendMessage(name);
		}
	}
}
