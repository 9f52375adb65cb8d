/*
 * On Start, sets the attached UILabel to "Stage <n> <name>" for Game.CurrentStage, or leaves it as
 * it is if the stage table has no entry.
 */
using UnityEngine;

public class UIStageNameLabel : MonoBehaviour
{
	//--------
	void Start ()
	{
		DataTableStage stageTable = GameObject.FindObjectOfType<DataTableStage>();
		StageInfo info = stageTable.GetStageInfo( Game.CurrentStage );
		
		if( info == null )
			return;
		
		string stageName = "Stage " + Game.CurrentStage + " " +  info.GetName();
		
		UILabel label = GetComponent<UILabel>();
		label.text = stageName;
	}

	void Update ()
	{
	}
}
