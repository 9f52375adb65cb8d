/*
 * Keeps a UILabel showing "COIN : " followed by Game.Coins, refreshed on Start and on every
 * enable.
 */
using UnityEngine;

public class UICoinLabel : MonoBehaviour
{
    private UILabel m_label = null;

    // Use this for initialization
    void Start()
    {
        m_label = GetComponent<UILabel>();
        
        OnUpdateUI();
    }
    
    //----------
    
    void OnEnable()
    {
        OnUpdateUI();
    }

    void OnUpdateUI()
    {
        // OnEnable runs before Start on first activation, when m_label is still null.
        if (m_label == null)
            return;

        m_label.text = "COIN : " + Game.Coins;
    }
}
