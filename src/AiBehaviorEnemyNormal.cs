using UnityEngine;

public class AiBehaviorEnemyNormal : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnAiIdle(AiState ais)
    {
    }
    void OnAiAttack(AiState ais)
    {
        // Sent with the default options, so Unity logs an error if nothing on this object or its
        // children has OnControlAttack.
        gameObject.BroadcastMessage("OnControlAttack", 1);
    }

}
