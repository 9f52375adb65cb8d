/*
 * Drives a fired projectile. Start spawns its visual child, adding a sphere collider if the child
 * has none. StartFire pushes the rigidbody and copies the owner's id and attack info. Each frame
 * an overlap sphere of m_radius, given the owner's id, looks for a hit. A hit sends the attack
 * info, spawns the collision prefab and destroys the projectile at once; otherwise m_lifeTime
 * running out destroys it. Without StartFire, the id stays -1 and the attack info stays default.
 */
using UnityEngine;

public class ProjectileBase : MonoBehaviour
{
	public GameObject m_projectilePrefab;
	public GameObject m_collisionPrefab;
	public float m_lifeTime = 10.0f;
	public float m_collisionLifeTime = 5.0f;
	public BattleObject m_owner;
	public Vector3 m_velocity = Vector3.zero;

	public float m_scalePrefab = 1.0f;

	private GameObject m_childProjectile;

	public float m_radius = 1.0f;
	public int m_battleObjectId = -1;
	private bool m_checkCollision = true;
	
	private BattleSystem.AttackInfo m_attackInfo = new BattleSystem.AttackInfo();

	void Awake()
	{
		gameObject.layer = LayerMask.NameToLayer("Projectile");
	}

	void Start ()
	{
		m_childProjectile = NGUITools.AddChild(gameObject, m_projectilePrefab);
		
		if (m_childProjectile.collider == null)
		{
			m_childProjectile.AddComponent<SphereCollider>();
		}
		
		m_childProjectile.transform.localScale = Vector3.one * m_scalePrefab;
	}

	public void StartFire()
	{
		// VelocityChange applies m_velocity, turned from local into world space, as an instant
		// change that ignores mass.
		rigidbody.AddForce(transform.TransformDirection(m_velocity), ForceMode.VelocityChange);

		m_battleObjectId = m_owner.m_id;
		
		m_owner.MakeAttackInfo(ref m_attackInfo);
	}

	void Update()
	{
		if (m_checkCollision)
		{
			CheckCollision();
		}
		
		m_lifeTime -= Time.deltaTime;
		
		if (m_lifeTime <= 0.0f)
		{
			DestroyImmediate(gameObject);
		}
	}

	void CheckCollision()
	{
		HitCollider hitCollider = HitCollider.OverlapSphere(gameObject, transform.position, m_radius, m_battleObjectId);

		if (hitCollider != null)
		{
			hitCollider.SendDamage(ref m_attackInfo, transform.position);
			SetCollsion();
		}
	}
	
	bool AttackResult(BattleSystem.DamageResult result)
	{
		if (result.m_defender.m_damageAmount > 0.0f)
		{
			SetCollsion();
		}

		return true;
	}

	void SetCollsion()
	{
		Instantiate(m_collisionPrefab, transform.position, Quaternion.identity);
		
		m_checkCollision = false;
		
		m_lifeTime = m_collisionLifeTime;
		
		DestroyImmediate(gameObject);
	}
}
