// Stand-in for HUD Text (NGUI add-on): keeps the texts added; draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public object text;
		public Color color;
		public float stayDuration;
	}

	public List<Entry> entries = new List<Entry>();

	public void Add(object text, Color color, float stayDuration)
	{
		entries.Add(new Entry { text = text, color = color, stayDuration = stayDuration });
	}
}

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake()
	{
		go = gameObject;
	}

	void OnDestroy()
	{
		if (go == gameObject)
			go = null;
	}
}
