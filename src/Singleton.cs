/*
 * Instance finds the scene's T on first access, or creates a GameObject named after T carrying a
 * new T, and keeps it in a static, one per T.
 */
using UnityEngine;

// シーンに一つだけのコンポーネント. 無ければ型名の GameObject を作って付ける.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_instance = null;

	public static T Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(T)) as T;
				if (m_instance == null)
				{
					m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return m_instance;
		}
	}
}
