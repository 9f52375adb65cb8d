using UnityEngine;

public class GameOption : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void ChangeBGMVolume()
	{

	}
}
