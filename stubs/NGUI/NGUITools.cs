// Stand-in for NGUI: NGUITools, NGUIMath, EventDelegate, BetterList<T>.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Imitates NGUI's static helpers with plain Unity calls: child creation, message broadcast, parent
/// search, an exponential spring, screen to parent pixel mapping, reflective calls of parameterless
/// methods and a growable list; the pixel mapping takes UI world units as screen pixels from the
/// screen centre, with no camera.
/// </summary>
public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// sends the message to every active GameObject
	public static void Broadcast(string funcName, object param)
	{
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
			go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
			t.GetChild(i).gameObject.SetActive(state);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	public static void Destroy(Object obj)
	{
		if (obj != null)
			Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null)
			Object.DestroyImmediate(obj);
	}

	public static void SetDirty(Object obj)
	{
	}
}

public static class NGUIMath
{
	// moves the part 1 - e^(-strength * dt) of the way: many small steps give the same as one big one
	static float SpringFactor(float strength, float deltaTime)
	{
		return 1f - (float)System.Math.Exp(-strength * deltaTime);
	}

	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return from + (to - from) * SpringFactor(strength, deltaTime);
	}

	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return from + (to - from) * SpringFactor(strength, deltaTime);
	}

	// UI world units are screen pixels from the screen centre; the result is in the space of relativeTo's parent
	public static Vector2 ScreenToParentPixels(Vector2 pos, Transform relativeTo)
	{
		Vector3 p = new Vector3(pos.x - Screen.width * 0.5f, pos.y - Screen.height * 0.5f, 0f);
		Transform t = relativeTo.parent;
		if (t == null)
			return p;
		Vector3 d = Quaternion.Inverse(t.rotation) * (p - t.position);
		Vector3 s = t.lossyScale;
		return new Vector2(d.x / s.x, d.y / s.y);
	}
}

// a call of a method (no parameters, private too) on a target behaviour
[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool isValid
	{
		get { return target != null && !string.IsNullOrEmpty(methodName); }
	}

	public bool Execute()
	{
		if (!isValid)
			return false;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type type = target.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo m = type.GetMethod(methodName, flags, null, System.Type.EmptyTypes, null);
			if (m != null)
			{
				m.Invoke(target, null);
				return true;
			}
		}
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null)
				list[i].Execute();
		}
	}
}

public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; i++)
			yield return buffer[i];
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
			System.Array.Resize(ref buffer, size < 4 ? 8 : size * 2);
		buffer[size++] = item;
	}

	public bool Contains(T item)
	{
		return buffer != null && System.Array.IndexOf(buffer, item, 0, size) >= 0;
	}
}
