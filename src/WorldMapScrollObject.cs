using UnityEngine;

public class WorldMapScrollObject : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void OnDrag(Vector2 delta)
	{
		WorldMap.m_targetCamPos.x -= delta.x * Time.deltaTime;
	}
}
