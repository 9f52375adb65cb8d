/*
 * Turns a rigidbody so its up axis points at a target, using two vector PID controllers. Each
 * physics step, one turns the negated angular velocity into damping torque. The other turns the
 * cross product of the up axis and the direction to the target into steering torque.
 */
using UnityEngine;

public class VectorPid{
	public float pFactor, iFactor, dFactor;
	
	Vector3 integral;
	Vector3 lastError;
	
	public VectorPid(float pFactor, float iFactor, float dFactor){
		this.pFactor = pFactor;
		this.iFactor = iFactor;
		this.dFactor = dFactor;
	}
	
	
	/// <summary>
	/// The integral sums error times step. The derivative divides the change since the last call by
	/// the step, so the first call compares against a zero last error, and a zero step divides by
	/// zero.
	/// </summary>
	public Vector3 Update(Vector3 currentError, float timeFrame){
		integral += currentError * timeFrame;
		var deriv = (currentError - lastError) / timeFrame;
		lastError = currentError;
		return currentError * pFactor
			+ integral *  iFactor
				+ deriv * dFactor;
	}
}

public class LookAtController : MonoBehaviour {
	public Transform target;

	/// <summary>
	/// Both controllers have zero integral gain, so only the proportional and derivative terms act.
	/// </summary>
	private readonly VectorPid angularVelocityController = new VectorPid(33.7766f, 0f, 0.2553191f);
	private readonly VectorPid headingController = new VectorPid(9.244681f, 0f, 0.06382979f);  
	
	public void FixedUpdate ()
	{		
		// deaden
		var wB = rigidbody.angularVelocity * -1f;
        Debug.DrawRay(transform.position, rigidbody.angularVelocity * 10, Color.black);

		var torqueDeaden = angularVelocityController.Update (wB, Time.deltaTime);
        Debug.DrawRay(transform.position, torqueDeaden, Color.green);
		rigidbody.AddTorque (torqueDeaden);
		
		// point at target        
        Vector3 currentError = (target.position - transform.position);
        Debug.DrawRay(transform.position, currentError, Color.magenta);
        Vector3 currentOrientation = transform.up;
        Debug.DrawRay(transform.position, currentOrientation * 15, Color.blue);
		// The cross product is zero when up already lies along the target direction; otherwise its
		// axis is the one to rotate about to swing up toward the target.
		var torquePoint = Vector3.Cross (currentOrientation, currentError);
		var torqueHeading = headingController.Update (torquePoint, Time.deltaTime);
        		
		rigidbody.AddTorque (torqueHeading);
	}

}
