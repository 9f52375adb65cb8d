/*
 * Tag name strings as constants. list gathers the seven built-in tags plus two extra entries, nine
 * in all. Start and Update are empty.
 */
using UnityEngine;

public class Tag : MonoBehaviour {
	public static readonly string Untagged = "Untagged";
	public static readonly string Respawn = "Respawn";
	public static readonly string Finish = "Finish";
	public static readonly string EditorOnly = "EditorOnly";
	public static readonly string MainCamera = "MainCamera";
	public static readonly string Player = "Player";
	public static readonly string GameController = "GameController";
	
	/// <summary>
	/// Order here is fixed, so any code indexing into list depends on it.
	/// </summary>
	public static readonly string[] list = new string[] { 
		Untagged, 
		Respawn, 
		Finish, 
		EditorOnly, 
		MainCamera, 
		Player, 
		GameController,
		"AAA/AAA",
		"AAA/BBB"
	};

	private void Start() {
	}

	private void Update() {
	}
}
