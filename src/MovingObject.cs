/*
 * Moves a Rigidbody-driven object from direction inputs. The ControlMoveDir and ControlTurnDir
 * setters project their input onto the plane perpendicular to transform.up and re-arm a turn
 * timer. FixedUpdate runs a fixed sequence: sliding, moving-platform carry, turning, picking the
 * move direction, the movement push, gravity, horizontal damping, and ground checks from the child
 * GroundChecker components. Update only accumulates the ground, air and stop timers. All tuning
 * comes from m_data. Jump, ChangeVelocity and Explosion overwrite the velocity directly.
 */
using UnityEngine;

/// <summary>
/// Movement, turning, damping and jumps all act through the Rigidbody, so Unity adds one when this
/// component is attached.
/// </summary>
[RequireComponent ( typeof ( Rigidbody ) ) ]
public class MovingObject : MonoBehaviour {
    /// <summary>
    /// When true, Update writes the Move axis straight into m_controlMoveDir. This bypasses the
    /// setter, m_blockControl and the turn timer.
    /// </summary>
    public bool m_testControl = false;


    /// <summary>
    /// Holds every tuning value, and it is read without null checks, so it must be assigned.
    /// </summary>
    public MovingData m_data;
    /// <summary>
    /// While set, both setters drop new input. Any existing m_controlMoveDir still decays at the
    /// end of FixedUpdate.
    /// </summary>
    public bool m_blockControl = false;

    // 이동
    public Vector3 m_moveDir = Vector3.zero;
    public Vector3 m_controlMoveDir = Vector3.zero;
    public Vector3 m_controlTurnDir = Vector3.zero;

    public Vector3 m_targetPosition = Vector3.zero;
    /// <summary>
    /// CheckGround writes this value and CheckGround2 then overwrites it in the same step.
    /// UpdateTurn tilts transform.up toward it.
    /// </summary>
    public Vector3 m_targetUpVector = Vector3.up;
    public Vector3 m_changeVelocity = Vector3.zero;

    public bool m_isGround = false;
    public bool m_isPlatform = false;
    public GroundChecker[] m_groundChecker;
    public bool m_isSliding = false;
    public bool m_isNeedGravity = false;
    
    /// <summary>
    /// Seconds spent grounded without a break. It resets to 0 in the air and is read by the
    /// CheckGroundTime condition.
    /// </summary>
    public float m_groundTime = 0.0f;


    /// <summary>
    /// Seconds that m_controlMoveDir has stayed at or below 0.01. Every use of the ControlMoveDir
    /// setter also resets it.
    /// </summary>
    public float m_moveStopTime = 0;
    /// <summary>
    /// Seconds spent grounded with a squared speed under 0.001, which means a speed under about
    /// 0.032.
    /// </summary>
    public float m_stopTime = 0;


    /*
     *	상황에 따른 스피드 조정가능하도록 
     */
    public float m_moveSpeedScale = 1.0f;
    /// <summary>
    /// Multiplies the turn speed chosen in UpdateTurn. m_moveSpeedScale does the same for the move
    /// speed in UpdatePosition.
    /// </summary>
    public float m_turnSpeedScale = 1.0f;


    public float m_groundDistance = 0.0f;
    public Vector3 m_groundNormal = Vector3.up;

    /// <summary>
    /// The share of ground checkers that are not grounded. With 4 checkers and 3 grounded, it is 1
    /// - 3/4 = 0.25.
    /// </summary>
    public float m_groundRate = 0;
    public float m_airTime = 0;
    /// <summary>
    /// Multiplies m_data.m_userGravity. Setting it to 0 removes user gravity entirely.
    /// </summary>
    public float m_gravityScale = 1.0f;


    /// <summary>
    /// The angle still left between the target rotation and the rotation applied this step. It
    /// eases toward 0 every step.
    /// </summary>
    public float m_turnAngle = 0;
    /// <summary>
    /// A countdown re-armed from m_data.m_turnTime by the setters. When it runs out, the turn
    /// direction is cleared even if the target was not reached.
    /// </summary>
    float m_turnTime = 0;

    public Vector3 ControlMoveDir {
        get{    return m_controlMoveDir;    }
        set{

            if( m_blockControl )    return;


            // Cross(Cross(up, v), up) keeps only the part of v perpendicular to up. With up
            // (0,1,0) and v (1,1,0), the result is (1,0,0). An input parallel to up becomes zero.
            m_controlMoveDir	= Vector3.Cross( Vector3.Cross( transform.up , value ) , transform.up ).normalized;
            
            m_moveStopTime = 0.0f;

            // Only a non-zero input retargets the facing. Releasing input keeps turning toward the
            // last direction until the timer or the angle check clears it.
            if( m_controlMoveDir.magnitude > 0.01f ) {
                m_turnTime = m_data.m_turnTime;
                m_controlTurnDir = m_controlMoveDir;
            }

        }

    }


    public Vector3 ControlTurnDir {
        get{    return m_controlTurnDir;    }
        set{

            if( m_blockControl )    return;

            // Projects the value like the move setter but leaves m_controlMoveDir unchanged. Zero
            // input, and input parallel to up, are ignored.
            Vector3 dir = Vector3.Cross( Vector3.Cross( transform.up , value ) , transform.up ).normalized;

            if( dir.magnitude > 0.01f ) {
                m_turnTime = m_data.m_turnTime;
                m_controlTurnDir = dir;
            }
        }
    }


    /// <summary>
    /// Set by CheckGround from the first grounded checker whose hit collider is tagged
    /// MovingPlatform. It is null if that platform has no rigidbody, and it keeps its value after
    /// leaving, so ApplyMovingplatform also checks m_isPlatform.
    /// </summary>
    public Rigidbody m_curMovingplatformBody;

    void Awake() {

        // The checkers are gathered once, so checkers added to the children later are never
        // polled.
        m_groundChecker = GetComponentsInChildren< GroundChecker >();

    }

    // Use this for initialization
    void Start () {

        // With user gravity, Unity's own gravity is switched off and UpdateGravity applies
        // m_data.m_userGravity instead.
        if( m_data.m_isUserGravity ) {
            rigidbody.useGravity = false;
        }


    }
    
    // Update is called once per frame
    void Update () {

        UpdateTime();

        if( m_testControl ) {
            TestInput();
        }

    }


    /// <summary>
    /// The axis is projected onto the plane perpendicular to m_targetUpVector, not transform.up as
    /// the setters use.
    /// </summary>
    void TestInput() {

        if( m_testControl ) {

            m_controlMoveDir = Singleton<GameInput>.Instance.GetAxisCam("Move");

            m_controlMoveDir = Vector3.Cross( Vector3.Cross( m_targetUpVector , m_controlMoveDir ) , m_targetUpVector ).normalized;
        }

        if( m_controlMoveDir.magnitude > 0.01f ) {
                m_controlTurnDir = m_controlMoveDir;
        }
    }

    void UpdateTime() {

        // m_isGround comes from the most recent CheckGround in FixedUpdate.
        if( m_isGround ) {
            m_groundTime += Time.deltaTime;
            m_airTime = 0;

            if( rigidbody.velocity.sqrMagnitude < 0.001f ) {
                m_stopTime += Time.deltaTime;
            }else {
                m_stopTime = 0.0f;
            }


        }else {
            m_groundTime = 0;
            m_airTime += Time.deltaTime;
        }

        if( m_controlMoveDir.magnitude <= 0.01f ) {
            m_moveStopTime += Time.deltaTime;

        }else {
            m_moveStopTime = 0.0f;
        }

    }

    void OnCollisionEnter( Collision col ) {

        foreach( ContactPoint contact in col.contacts ) {
            Debug.DrawRay( contact.point , contact.normal , Color.magenta , 0.01f );
        }

    }

    void OnCollisionStay( Collision col ) {

        foreach( ContactPoint contact in col.contacts ) {
            Debug.DrawRay( contact.point , contact.normal , Color.cyan , 0.01f );
        }

    }

    /// <summary>
    /// CheckGround runs near the end, so sliding, platform carry, move speed, gravity and damping
    /// all use ground flags from the previous step. CheckGround2 must follow CheckGround because it
    /// overwrites m_targetUpVector.
    /// </summary>
    void FixedUpdate() {

        ApplySliding();
        ApplyMovingplatform();
        UpdateTurn();


        UpdateMoveDir();

        UpdatePosition();

        UpdateGravity();

        DampVelocity();

        CheckGround(); 
        CheckGround2();

        // Slerps the input toward zero by a fraction m_dampMoveDir × dt each step. With
        // m_dampMoveDir 5 and dt 0.02, it shrinks by 10% per step.
        m_controlMoveDir = Vector3.Slerp( m_controlMoveDir , Vector3.zero , m_data.m_dampMoveDir * Time.deltaTime );
        

    }


    /// <summary>
    /// Sums the normals of enabled, active checkers that use ground normals and have a non-zero
    /// distance, including ungrounded ones. It returns world up unless at least one of them is
    /// grounded. Two grounded normals (0,1,0) and (0.6,0.8,0) give about (0.32, 0.95, 0).
    /// </summary>
    Vector3 GetTargetUpVector() {

        Vector3 upVector = Vector3.zero;

        int groundNum = 0;

        foreach( var o in m_groundChecker ) {
            //  Enable  체크
            if( !o.m_useGroundNormal )   continue;
            if( !o.enabled || !o.gameObject.activeInHierarchy ) continue ;
            if( o.m_groundDist == 0 ) continue;
            upVector += o.m_groundNormal ;
           
            if( o.m_isGround ) {
                groundNum ++;
            }


        }


        if( groundNum == 0 ) {
            return Vector3.up;
        }

        return upVector.normalized;
    }

    void CheckGround2() {

        m_targetUpVector = GetTargetUpVector();


        //  Slerp 후 Angle 오차 오류방지 
        if( Mathf.Abs( m_targetUpVector.x ) < 0.0001f && Mathf.Abs( m_targetUpVector.z ) < 0.0001f  ) {
            m_targetUpVector = Vector3.up;
        }



    }

    /// <summary>
    /// Rebuilds every ground flag from scratch each step. m_isNeedGravity becomes true if any
    /// active checker is off the ground, so gravity still applies while partly grounded.
    /// </summary>
    void CheckGround() {

        m_isGround = false;
        m_isPlatform = false;
        m_isSliding = false;
        m_isNeedGravity = false;

        m_groundNormal = Vector3.zero;
        m_targetUpVector = Vector3.zero;
        m_groundDistance = 0;
        
        int groundNum = 0;

        foreach( GroundChecker o in m_groundChecker ) {
            //  Enable  체크
            if( o.gameObject.activeSelf == false ) continue ;
            if( o.enabled == false ) continue ;

            if( o.m_isGround ) {
                m_isGround = true;


                if( !m_isPlatform ) {
                    if( o.m_hit.collider.tag == "MovingPlatform" ) {
                        //   Rigidbody 체크 

                        if( o.m_hit.rigidbody == null ) {
                            Debug.LogWarning("Not Rigidbody MovingPlatform" );
                        }

                        m_curMovingplatformBody = o.m_hit.rigidbody;
                        m_isPlatform = true;
                    }
                }

                groundNum ++ ;

                m_groundDistance += o.m_groundDist;
                m_groundNormal += o.m_groundNormal;
            }else {
                m_isNeedGravity = true;
            }

            m_targetUpVector += o.m_groundNormal;



        }

    



        // 법선벡터 - 바닥에 와 닿는 면 

        if( m_isGround ) {
            // The slope test uses the averaged normal. A normal of (0.6, 0.8, 0) is about 36.9°
            // from up, so it slides once the limit is below that.
            m_groundNormal.Normalize();

            //	Slope Limit 
            if( Vector3.Angle( m_groundNormal , Vector3.up ) > m_data.m_slopeLimit ) {
                m_isSliding = true;
            }


            m_targetUpVector.Normalize();


            // groundNum is at least 1 here, because m_isGround is set only when a checker counted.
            m_groundDistance /= groundNum;
        }else {

            m_targetUpVector = Vector3.up;


        }


        m_groundRate = 1.0f - (float)groundNum / (float)m_groundChecker.Length;

    }




    /// <summary>
    /// Pushes the body with the platform's point velocity at its position, with the vertical part
    /// cut to 10% and scaled by m_dampGround + 1. It also adds the platform's angular velocity as
    /// torque.
    /// </summary>
    void ApplyMovingplatform() {

        //	Cur Platform
        if( !m_isPlatform ){
            return;
        }

        if( m_curMovingplatformBody == null ) {
            return;
        }
        

        Vector3 velocity = m_curMovingplatformBody.GetPointVelocity( transform.position );

        velocity.y *= 0.1f;

        float angularVelocityY = 11.5f;
        float velocityPower = m_data.m_dampGround + 1.0f;

        rigidbody.AddForce( velocity * velocityPower, ForceMode.Acceleration );
        rigidbody.AddTorque( m_curMovingplatformBody.angularVelocity  * angularVelocityY , ForceMode.Acceleration  );
        


    }

    /// <summary>
    /// Only a grounded body on a slope past the limit slides. Each step adds a downward velocity
    /// change of m_slopeSlideForce × dt, which is 0.4 for a force of 20 and a dt of 0.02.
    /// </summary>
    void ApplySliding() {

        if(		!m_isGround ){      return;         }
        if(		!m_isSliding ) {     return;         }



        //  미끄럼질

        Vector3 r = Vector3.down * m_data.m_slopeSlideForce * Time.deltaTime;

        rigidbody.AddForce( r , ForceMode.VelocityChange );





    }

    /// <summary>
    /// In MixedFactor mode with factor 0.7, control (1,0,0) and forward (0,0,1), the direction is
    /// about (0.92, 0, 0.39). Every mode still needs a non-zero m_controlMoveDir before
    /// UpdatePosition will move the body.
    /// </summary>
    void UpdateMoveDir() {

        switch( m_data.m_moveMethod ) {

        case MovingData.MoveMethodType.ControlMoveDir:
        // m_controlMoveDir  방향으로 이동
        m_moveDir = m_controlMoveDir;
        break;

        case MovingData.MoveMethodType.TransformForward:
        // Transform.forward 방향으로 이동


        m_moveDir = transform.forward;
        break;

        case MovingData.MoveMethodType.MixedFactor:
        m_moveDir = ( m_controlMoveDir * m_data.m_moveMixedFactor + transform.forward * (1.0f-m_data.m_moveMixedFactor) ).normalized;
        break;
    }



}

    /// <summary>
    /// m_controlMoveDir decides whether to move, and m_moveDir decides where. A dynamic body gains
    /// moveSpeed × dt of velocity per step, which is 0.6 for a speed of 30 and a dt of 0.02, and
    /// DampVelocity counters it. A kinematic body is moved directly at moveSpeed units per second.
    /// </summary>
    void UpdatePosition() {

        if( Mathf.Abs( m_controlMoveDir.y ) < 0.001f ) {
            m_controlMoveDir.y = 0;
        }

        Debug.DrawRay( rigidbody.collider.bounds.center , m_controlMoveDir , Color.red, 0.1f );



        if( m_controlMoveDir.magnitude > 0.001f  ) {


            float moveSpeed = m_isGround ? m_data.m_moveSpeed : m_data.m_moveSpeedAir;

            moveSpeed *= m_moveSpeedScale;

            if( !rigidbody.isKinematic ) {
                rigidbody.AddForce( m_moveDir  * moveSpeed * Time.deltaTime , ForceMode.VelocityChange   );
            }else {
                rigidbody.MovePosition( transform.position + (m_moveDir * moveSpeed) * Time.deltaTime );
            }

        }

    }


    /// <summary>
    /// Works in two stages. First it tilts up toward m_targetUpVector by the fraction
    /// m_upVectorSlerp × dt, keeping forward perpendicular to the new up. Then it yaws toward
    /// m_controlTurnDir, projected onto that up.
    /// </summary>
    void UpdateTurn() {

        Vector3 workUp =transform.up;



        if( Vector3.Angle( transform.up , m_targetUpVector ) > 0.01f ) {

            //  Up Vector

            workUp  = Vector3.Slerp( workUp , m_targetUpVector , m_data.m_upVectorSlerp * Time.deltaTime  );

            //	회전 
            //  forward	* workUp
            Vector3 f = Vector3.Cross(  Vector3.Cross(  workUp ,transform.forward   ) , workUp ).normalized;

            rigidbody.MoveRotation( Quaternion.LookRotation( f , workUp )  );

        }






        if( m_controlTurnDir.magnitude > 0.1f ) {

            //  Turn Dir 


            float turnPower = m_isGround ? m_data.m_turnSpeed : m_data.m_turnSpeedAir;
            
            
            turnPower *= m_turnSpeedScale;
            

            m_controlTurnDir = Vector3.Cross(  Vector3.Cross(  workUp , m_controlTurnDir ) , workUp ).normalized;




            Vector3 dir = m_controlTurnDir;
            Quaternion targetRotation = Quaternion.LookRotation( dir , workUp );

            Quaternion lerpRotation = Quaternion.identity;

            switch( m_data.m_turnMethod ) {
            case MovingData.TurnMethodType.Linear:

                // Linear turns a fixed number of degrees per step. A turn speed of 36 with a dt of
                // 0.02 turns 7.2° per step.
                lerpRotation = Quaternion.RotateTowards( rigidbody.rotation , targetRotation , turnPower  * 10.0f * Time.deltaTime );
                break;

            case MovingData.TurnMethodType.Slerp:

                //	Slerp
                lerpRotation = Quaternion.Slerp( rigidbody.rotation , targetRotation , turnPower * 0.1f * Time.deltaTime );

                break;

            case MovingData.TurnMethodType.CustomCurve:
                // d is 1 when already facing the direction, 0.5 at 90° and 0 when facing opposite.
                // The curve value at d scales the linear step.
                float d = Vector3.Dot( transform.forward , dir ) * 0.5f + 0.5f;

                float c = m_data.m_turnCurve.Evaluate( d );
                lerpRotation = Quaternion.RotateTowards( rigidbody.rotation , targetRotation , turnPower  * 10.0f * Time.deltaTime * c );
                break;
            }










            float angle = Quaternion.Angle( targetRotation , lerpRotation);
            //	Turn Dir Reset

            m_turnAngle= angle;

            m_turnTime -= Time.deltaTime;

            if( m_turnTime <= 0 ) {
                m_turnTime = 0;
                m_controlTurnDir = Vector3.zero;
            }

            // Within 0.1° of the target, the rotation snaps onto it and the turn direction is
            // cleared. No turning happens again until a setter supplies a new direction.
            if( angle < 0.1f ) {
                m_turnTime = 0;
                m_controlTurnDir = Vector3.zero;
                lerpRotation = targetRotation;
            }

            rigidbody.MoveRotation(lerpRotation);

        }


        // Eases by 3 × dt per step, which is 6% toward zero at a dt of 0.02.
        m_turnAngle = Mathf.Lerp( m_turnAngle , 0.0f , Time.deltaTime * 3.0f  );


    }


    void UpdateGravity() {

        // While Unity gravity is on and every active checker is grounded, an equal and opposite
        // acceleration cancels it.
        if( rigidbody.useGravity && !m_isNeedGravity  ) {
            rigidbody.AddForce( -Physics.gravity , ForceMode.Acceleration);

        }


        if( !m_data.m_isUserGravity ) {
            return;
        }

        // User gravity applies only while some active checker is off the ground.
        if( m_isNeedGravity ) {



            //	적용
            rigidbody.AddForce(  m_data.m_userGravity * m_gravityScale , ForceMode.Acceleration);
        }



    }


    /// <summary>
    /// Removes the fraction dampPower × dt of horizontal velocity each step, which is 20% for a
    /// damping of 10 and a dt of 0.02. Vertical velocity is left alone. Angular velocity is damped
    /// in local space by m_dampTurn × dt, but only for non-kinematic bodies.
    /// </summary>
    void DampVelocity() {




        Vector3 	temp = rigidbody.velocity;
        temp.y = 0.0f;


        if( temp.magnitude > 0 ) {
            float dampPower = m_isGround ? m_data.m_dampGround : m_data.m_dampAir;

            rigidbody.AddForce( -temp * dampPower * Time.deltaTime , ForceMode.VelocityChange );
        }

        //	회전
        if( !rigidbody.isKinematic ) {
            Vector3 localAngle = transform.InverseTransformDirection( gameObject.rigidbody.angularVelocity );
            gameObject.rigidbody.AddRelativeTorque(  -localAngle * m_data.m_dampTurn * Time.deltaTime , ForceMode.VelocityChange );
        }




    }

    public void Jump() {
        Jump( m_data.m_jumpPower );
    }

    /// <summary>
    /// Keeps the horizontal velocity and sets the vertical speed to power. Clearing m_isGround
    /// lasts only until the next CheckGround re-evaluates the checkers.
    /// </summary>
    public void Jump( float power ) {
        m_isGround = false;  

        rigidbody.velocity = new Vector3(	rigidbody.velocity.x , 
                                             power, 
                                             rigidbody.velocity.z
            );  


    }




    public void ChangeVelocity( Vector3 velocity ) {
        rigidbody.velocity = velocity;
    }





    /// <summary>
    /// The push direction runs from origin to this object, raised by upwardsModifier, and the
    /// velocity is replaced outright. From 3 units away along x, with modifier 1.2 and force 15,
    /// the velocity becomes about (13.9, 5.6, 0).
    /// </summary>
    public void Explosion( Vector3 origin , float force , float upwardsModifier ) {

        Vector3 dir = transform.position - origin;

        dir.y += upwardsModifier;

        rigidbody.velocity = dir.normalized * force;

    }



}
