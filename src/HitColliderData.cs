/*
 * Builds HitCollider children from m_data and can delete them again. RebuildHitCollider first
 * destroys every HitCollider under m_characterObject. It then adds a child under each entry's
 * transform, fills an empty entry name from the parent of that child, links the entry to its
 * collider, and calls SetCharacter before Setup. Gizmos draw each entry's sphere in the editor.
 */
using UnityEngine;



/// <summary>
/// 攻撃判定データ管理
/// </summary>
public class HitColliderData : MonoBehaviour {

	public GameObject m_characterObject = null;
	public bool m_buildAtStart = false;
   
	public HitColliderInfo[] m_data = null;

	public bool m_drawGizmo = true;
	
	// Use this for initialization
	void Start () 
	{
		RebuildHitCollider();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// 攻撃判定コンポーネントを再構築する
	/// </summary>
	public void RebuildHitCollider()
	{

		DeleteHitCollider();
		HitCollider hitCollider = null;

		//ヒットボックスの作成
		foreach(HitColliderInfo  info in m_data)
		{
			if(info.m_transform == null )
				continue;
			hitCollider = null;
			
			GameObject go = null;
			if(go == null)
			{
				hitCollider = Util.Node.AddChild<HitCollider>(info.m_transform.gameObject, true);
				hitCollider.name = @"HitCollider";
				go = hitCollider.gameObject;

			}

			
			//名前が指定されていなかったら親の名前を入れておく
			if( string.IsNullOrEmpty( info.m_name ) )
			{
				info.m_name = go.transform.parent.name;
			}
			//ヒットコリジョンを追加
			hitCollider = Util.Node.GetComponentTry<HitCollider>(go);

            info.m_hitCollider = hitCollider;
            hitCollider.SetCharacter( m_characterObject);

            hitCollider.Setup( info );
		}
	}
	
	/// <summary>
	/// 攻撃判定ｺﾝﾎﾟｰﾈﾝﾄを削除する
	/// </summary>
	public void DeleteHitCollider()
	{
		HitCollider[] hits = m_characterObject.GetComponentsInChildren<HitCollider>();
		
		
		foreach(HitCollider  h in hits)
		{
		
				// DestroyImmediate removes them at once, so the colliders rebuilt right after do
				// not exist alongside the old ones.
				UnityEngine.GameObject.DestroyImmediate(h.gameObject);
			
		}
	}
	
	
	/// <summary>
	/// gizmoの描画
	/// </summary>
	void OnDrawGizmos() 
	{
		if(!m_drawGizmo)
		{
			return;
		}
		foreach(HitColliderInfo  info in m_data)
		{
			if(info.m_transform == null )
			{
				continue;
			}
			
			
			Gizmos.color = Color.red;
			
			// Scales by lossyScale.x only, as HitCollider.GetHitPoint does; the 0.01 margin draws
			// the sphere slightly larger than m_radius.
			Gizmos.DrawWireSphere( info.m_transform.TransformPoint(info.m_offset)  ,  (info.m_radius +0.01f) * info.m_transform.lossyScale.x  );
		}
	}

}
