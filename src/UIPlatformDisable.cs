/*
 * Deactivates its GameObject, at Start and each time it is enabled, when the running platform
 * matches a ticked flag. Each flag checks a single platform: the Windows player, the Windows web
 * player, Android or the Windows editor.
 */
using UnityEngine;

public class UIPlatformDisable : MonoBehaviour
{
    public bool m_diablePC = false;
    public bool m_diableWeb = false;
    public bool m_diableMobile = false;
    public bool m_diableWindowsEditor = false;

    private void Start()
    {
        Check();
    }

    private void OnEnable()
    {
        Check();
    }

    private void Check()
    {
        if (m_diablePC)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                // Once deactivated it stays off until something else activates it, and OnEnable
                // then runs the check again.
                this.gameObject.SetActive(false);
            }
        }

        if (m_diableWeb)
        {
            if (Application.platform == RuntimePlatform.WindowsWebPlayer)
            {
                this.gameObject.SetActive(false);
            }
        }

        if (m_diableMobile)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                this.gameObject.SetActive(false);
            }
        }

        if (m_diableWindowsEditor)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                this.gameObject.SetActive(false);
            }
        }
    }
}
