using UnityEngine;

public class FollowCamTarget : MonoBehaviour {

	public string m_name;

	void Start()
	{


	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
