using UnityEngine;

#if UNITY_ANDROID

public class BannerUtilTest : MonoBehaviour {
    public TextAnchor m_anchor;
    public GADBannerSize m_size;
    public int m_bannerID;

    void Start() {
        if (Game.IsDonate == false)
        {
            Util.Banner.Init();
            Util.Banner.Create(m_bannerID, m_anchor, m_size);
            Util.Banner.Show(m_bannerID);
        }
    }
    
    public static bool m_bannerCreate = false;

    private void OnDestroy()
    {
        if (Game.IsDonate == false)
        {
            Util.Banner.Destroy(m_bannerID);
        }
    }
}
#endif  //  UNITY_ANDROID
