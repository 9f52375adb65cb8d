/*
 * Blows the object up when it touches a rigidbody tagged Player, or when any hit has a relative
 * speed above m_expThreshold. Explosion gathers the colliders around the collider's centre. Player
 * bodies have their velocity set through MovingObject.Explosion, and other rigidbodies get Unity's
 * explosion force. It then spawns the optional effect and destroys itself.
 */
using UnityEngine;

public class BombBall : MonoBehaviour {


    public GameObject m_destoryFX;

    public float m_force = 15.0f;
    public float m_forceRadius = 5.0f;
    public float m_upwardsModifier = 1.2f;
    public ForceMode m_forceMode = ForceMode.Impulse;

    public float m_expThreshold = 30.0f;

    public BombBall() { }


    void OnCollisionEnter(Collision collision)
    {
        // A touch from a player body skips the speed test, so even a slow bump makes the bomb go
        // off.
        if( collision.rigidbody != null && collision.rigidbody.tag == Tag.Player )
        {
            Explosion();
            return;
        }


        if( collision.relativeVelocity.magnitude > m_expThreshold )
        {
            Explosion();
        }
    }


    void Explosion()
    {
        // GetMask returns a bit mask. Adding 1 sets bit 0, so the Default layer is searched along
        // with Char, as long as Char is a different layer.
        int layerMask = LayerMask.GetMask("Char") + 1;

        Vector3 expPos =  collider.bounds.center;

        // The search radius is the collider's full x width, so a one-unit-wide collider finds
        // objects within 1 unit of its centre. The force falloff and the gizmo use m_forceRadius
        // instead.
        float expRadius = collider.bounds.size.x;


        Collider[] colliders =
            Physics.OverlapSphere( expPos , expRadius, layerMask );


        foreach( var cc in colliders )
        {

            if( cc == null ) continue;
            if( collider == cc ) continue;
            if( cc.isTrigger ) continue;


            Rigidbody rigidbody = cc.attachedRigidbody;

            if( rigidbody != null )
            {

                // Player bodies have their velocity replaced instead of receiving a force. With
                // the default settings, a player 3 units away along x leaves at about (13.9, 5.6,
                // 0).
                if( rigidbody.tag == Tag.Player )
                {
                    MovingObject movingObject = rigidbody.GetComponent<MovingObject>();

                    if( movingObject != null )
                    {
                        movingObject.Explosion( expPos, m_force, m_upwardsModifier );
                    }
                }else
                {
                    rigidbody.AddExplosionForce(  m_force , expPos, m_forceRadius, m_upwardsModifier, m_forceMode);
                }

            }
        }


        if( m_destoryFX != null )
        {
            GameObject.Instantiate( m_destoryFX, transform.position, Quaternion.identity );
        }

        // The effect is spawned at the bomb's position before Destroy runs, so the effect outlives
        // the bomb.
        Destroy( gameObject );
    }

    void OnDrawGizmos()
    {
        Vector3 expPos =  collider.bounds.center;
        Gizmos.DrawWireSphere( expPos , m_forceRadius );
    }

}
