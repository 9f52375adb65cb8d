using UnityEngine;

// ワールドマップで待機するキャラクターの目印
public class CharacterMapIdle : MonoBehaviour
{
}
