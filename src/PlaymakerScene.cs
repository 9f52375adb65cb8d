/*
 * Draws a fixed instruction label every GUI pass for a click-to-play-sound demo scene.
 */
using UnityEngine;

public class PlaymakerScene : MonoBehaviour 
{
	private void OnGUI() 
	{
		GUI.Label(new Rect(20, 40, 450, 160), "Click on the player to play a sound. Move him around before clicking to hear the sound generated from different locations.");
	}
}
