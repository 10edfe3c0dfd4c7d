/*
 * Keeps, per notification name, a list of observer components. AddObserver registers a component
 * under a name. PostNotification looks up that name's list, finds each observer's method by
 * reflection and calls it, starting a coroutine when the method returns an IEnumerator. Observers
 * are not unregistered by hand; destroyed ones are dropped from the list on the next post of that
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	/// <summary>
	/// Delivers notifications by name: each observer's method of that name is called, private ones
	/// too, with the notification's data or with none. An IEnumerator method runs as a coroutine.
	/// Observers that are destroyed or have no such method are skipped.
	/// </summary>
	public class NotificationCentre : SingletonAuto<NotificationCentre>
	{
		/// <summary>
		/// A component may sit in several lists, but at most once in each.
		/// </summary>
		readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

		public void AddObserver(Component observer, string name)
		{
			List<Component> list;
			if (!observers.TryGetValue(name, out list))
			{
				list = new List<Component>();
				observers[name] = list;
			}
			// Registering the same observer twice keeps one entry, so it is called once per post.
			if (!list.Contains(observer))
			{
				list.Add(observer);
			}
		}

		public void PostNotification(object sender, string name)
		{
			PostNotification(new Notification(sender, name));
		}

		public void PostNotification(Notification notification)
		{
			List<Component> list;
			if (!observers.TryGetValue(notification.Name, out list))
			{
				return;
			}
			// Under Unity's equality, destroyed components compare equal to null, so they are
			// pruned here before the walk.
			list.RemoveAll(o => o == null);
			// This loop walks a copy, so a handler that registers for this name doesn't disturb
			// it; the new observer is first called on the next post.
			foreach (Component observer in list.ToArray())
			{
				// This check catches observers destroyed by an earlier handler during this same
				// post.
				if (observer == null)
				{
					continue;
				}
				MethodInfo method = FindMethod(observer.GetType(), notification.Name);
				if (method == null)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && notification.Data != null && !parameters[0].ParameterType.IsInstanceOfType(notification.Data))
				{
					Debug.LogError(observer.GetType().Name + "." + notification.Name + " does not take " + notification.Data.GetType().Name);
					continue;
				}
				object result;
				try
				{
					// A method with no parameter ignores the data. A one-parameter method with
					// null data is still called, with null.
					result = method.Invoke(observer, parameters.Length == 0 ? null : new object[] { notification.Data });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
					continue;
				}
				if (result is IEnumerator)
				{
					((MonoBehaviour)observer).StartCoroutine((IEnumerator)result);
				}
			}
		}

		static MethodInfo FindMethod(System.Type type, string name)
		{
			// The walk starts at the most derived type. The first method of the name with at most
			// one parameter wins, so a subclass method hides one in a base class.
			for (System.Type t = type; t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						return m;
					}
				}
			}
			return null;
		}
	}
}
