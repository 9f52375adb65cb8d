/*
 * Static helpers of several kinds. One calls a named method on every active MonoBehaviour by
 * reflection, and others find subclasses of a type across loaded assemblies. The rest damp
 * velocities over a time step and turn a control direction into a flat, camera-relative one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

public class UtilEtc {
	public static void Broadcast( string methodName, params object[] parameters ){
		// Only active objects in loaded scenes are found, and each instance is called even when
		// several share a type.
		MonoBehaviour[] scripts = GameObject.FindObjectsOfType( typeof( MonoBehaviour ) ) as MonoBehaviour[];
		for(int i=0, imax = scripts.Length; i < imax; i++ ){
			MonoBehaviour script = scripts[i];
			// Private methods are matched too. The parameters must fit the method's signature, or
			// Invoke throws.
			MethodInfo info = script.GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );
			if( info != null )		info.Invoke( script, parameters );
		}
	}
			
	public static System.Type[] GetAllSubTypesInScripts(System.Type aBaseClass)
    {
		var result = new List<System.Type>();
		var assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
		foreach (var assembly in assemblies)
        {
			if (assembly.FullName.StartsWith("Assembly-"))    //  Assembly-CSharp , Assembly-CSharp-firstpass
            {
				var types = assembly.GetTypes();
				foreach (var type in types)
                {
					if (type.IsSubclassOf(aBaseClass))
						result.Add(type);
				}
			}
		}
		return result.ToArray();
	}


    public static string[] GetAllSubTypesName(System.Type aBaseClass)
    {
        // Unlike GetAllSubTypesInScripts, this searches only the assembly that declares aBaseClass
        // and returns short type names.
        var types = System.Reflection.Assembly.GetAssembly(aBaseClass).GetTypes().Where(t => t.IsSubclassOf(aBaseClass));
        var result = from t in types
                     select t.Name;

        return result.ToArray();
    }


    public void VelocityDamp( ref Vector3 velocity,float damp,float dt){
		// damp times dt is capped at 1 so velocity can shrink to zero but never reverse: damp 10
		// at dt 0.05 halves it, and at dt 0.2 it is zeroed.
		dt = Mathf.Min( dt * damp, 1.0f );
		velocity -= velocity * dt;
	}
	
	/// <summary>
	/// Treats DT as whole 1 ms ticks, each scaling velocity by elasticity. The return value is the
	/// decay's integral scaled by 60/1000. For example, strength 100 gives elasticity 0.9; DT 0.016
	/// gives 16 ticks and a ≈ 0.185. strength must stay strictly between 0 and 1000 so the
	/// logarithm is finite and nonzero.
	/// </summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float DT) {
		if (DT > 1.0f)
			DT = 1.0f;
		float elasticity = 1.0f - strength * .001f;
		int count = Mathf.RoundToInt(DT * 1000.0f);
		float a = Mathf.Pow(elasticity, count);
		Vector3 b = velocity * ((a - 1.0f) / Mathf.Log(elasticity));
		velocity = velocity * a;

		return b * 60.0f/1000.0f;
	}

	
	
	//	Camera기준 방향으로 보정해서 알려줌.
	public static Vector3 TransformCameraControlDirction( Vector3 controlDirection ){
		//	Calculate Camera direction
		if(controlDirection == Vector3.zero)	return controlDirection;
		
		//	TransformDirection : Transforms direction from local space to world space.
		controlDirection = Camera.main.transform.TransformDirection( controlDirection );
		// Dropping y keeps the result horizontal, and normalizing restores unit length. When the
		// camera looks straight down, forward-only input becomes the zero vector.
		controlDirection.y = 0.0f;
		return controlDirection.normalized;
	}
}
