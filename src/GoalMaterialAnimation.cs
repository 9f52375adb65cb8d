/*
 * Has no behaviour: the constructor and Start are both empty.
 */
using UnityEngine;

public class GoalMaterialAnimation : MonoBehaviour {

    public GoalMaterialAnimation() { }

    void Start () {
	
	}
	


}
