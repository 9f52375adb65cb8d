/*
 * Static access to game-wide state: the scene name and the current and last stage live in
 * PlayMaker global variables, coins persist in PlayerPrefs, and IsDonate exists only in memory.
 * The component itself turns Escape presses and restart requests into PlayMaker broadcast events.
 */
using UnityEngine;

// 게임 관리 
public class Game : MonoBehaviour {
	public static string CurrentSceneName {
		get {
			// Looked up by name on every get and set. Nothing is cached.
			return PlayMakerGlobals.Instance.Variables.FindFsmString("CurrentSceneName").Value;
		}
		set {
			PlayMakerGlobals.Instance.Variables.FindFsmString("CurrentSceneName").Value = value;
		}
	}

	public static int CurrentStage {
		get {
			return PlayMakerGlobals.Instance.Variables.FindFsmInt("CurrentStage").Value;
		}
		set {
			PlayMakerGlobals.Instance.Variables.FindFsmInt("CurrentStage").Value = value;
		}
	}

	public static int LastStage {
		get {
			return PlayMakerGlobals.Instance.Variables.FindFsmInt("LastStage").Value;
		}
		set {
			PlayMakerGlobals.Instance.Variables.FindFsmInt("LastStage").Value = value;
		}
	}

	public static int Coins {
		get {
			// A missing key reads as 0 coins.
			if (PlayerPrefs.HasKey("coins")) {
				return PlayerPrefs.GetInt("coins");
			}

			return 0;
		}
	}

	/// <summary>
	/// Not persisted, so it starts false each run. StageLoader reads it.
	/// </summary>
	public static bool IsDonate {
		get;
		set;
	}

	public void RestartStage() {
		PlayMakerFSM.BroadcastEvent("STAGE/RESTART");
	}

	public static void AddCoins(int amount) {
		// Read-modify-write with no range check, so a negative amount subtracts.
		PlayerPrefs.SetInt("coins", Coins + amount);
	}

	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			PlayMakerFSM.BroadcastEvent("KEY/ESCAPE");
		}
	}
}
