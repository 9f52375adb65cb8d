/*
 * A persistent bootstrap object. Awake fills the secure-prefs key table and resets the scene's
 * GameInput; Start keeps one instance alive across scene loads and can attach DebugTools. Update
 * offers developer shortcuts enabled by the public flags: F12 screenshots, Alt plus left click to
 * move the input-enabled player to the clicked surface, and Tab to pass input to the next
 * character.
 */
using UnityEngine;

public class CommonSystem : MonoBehaviour
{
	public bool m_useDebugTool = false;
	public bool m_useF12ScreenCapture = false;

	public bool m_usePlayerWarp = false;
	public bool m_usePlayerChange = false;

	public int m_targetFrame = 30;

	void Awake()
	{
		// Filled in Awake so the table is in place before Start methods in the scene run.
		Util.SecurePlayerPrefs.keys = new string[5];
		Util.SecurePlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
		Util.SecurePlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
		Util.SecurePlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
		Util.SecurePlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
		Util.SecurePlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";

        GameInput gameInput = FindObjectOfType(typeof(GameInput)) as GameInput;
		if (gameInput != null) {
			gameInput.Reset();
		}
	}

	void Start()
	{
		// A copy arriving with a later scene destroys itself here, leaving the first one, which
		// DontDestroyOnLoad keeps; its Awake has already run by this point.
		if (FindObjectsOfType(typeof(CommonSystem)).Length > 1) {
			DestroyImmediate(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this);

		InitialComponet();
	}

	void Update()
	{
		if (m_useF12ScreenCapture) {
			if(Input.GetKeyDown(KeyCode.F12)) {
				System.DateTime now = System.DateTime.Now;
				// Year, month, day, hour, minute and second plus milliseconds, so captures within
				// the same second still get different names.
				string str = string.Format("{0}{1:D2}{2:D2}_{3:D2}-{4:D2}-{5:D2}_{6}", new object[] { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond });
				str = "ScreenShot/" + str + ".png";

				Application.CaptureScreenshot(str);
				Debug.Log("CaptureScreen : " + str);
			}
		}

		if (m_usePlayerWarp) {
			if(Input.GetKey(KeyCode.LeftAlt)) {
				if(Input.GetMouseButtonUp(0)) {
					Debug.Log("Warp!");
					// Only a Player-tagged object whose CharacterControlNormal has input enabled
					// is moved, and the return stops after the first raycast hit.
					GameObject[] list = GameObject.FindGameObjectsWithTag("Player");
					foreach(GameObject obj in list) {
						CharacterControlNormal controll = obj.GetComponent<CharacterControlNormal>();
						if(controll != null && controll.m_enableInput) {
							
						    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
							RaycastHit hit = new RaycastHit();
							if( Physics.Raycast( ray, out hit ) ) {
								controll.transform.position = hit.point;
								return;
							}	
						}
					}
				}
			}
		}

		if (m_usePlayerChange) {
			if(Input.GetKeyUp(KeyCode.Tab)) {
				// The first input-enabled character hands input to whatever GetNext returns;
				// nothing changes when that is the same character, and otherwise OnPlayerSelected
				// is broadcast with the new one.
				CharacterControlNormal[] list = CharacterControlNormal.GetEnabledInputList();
				CharacterControlNormal player = null;
				if (list.Length > 0) {
					player = list[0];
					CharacterControlNormal next = CharacterControlNormal.GetNext(player);
					if (next != null && player != next) {
						player.m_enableInput = false;
						next.m_enableInput = true;

						Util.Message.Broadcast("OnPlayerSelected", next.gameObject);
					}
				}
			}
		}
	}

	void InitialComponet()
	{
		if (m_useDebugTool) {
			// The check stops a second DebugTools being added to this object.
			if (gameObject.GetComponent<DebugTools>() == null) {
				gameObject.AddComponent<DebugTools>();
			}
		}
	}
}
