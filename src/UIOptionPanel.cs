/*
 * Mirrors CameraOption.BlurLevel into three motion-blur toggles whenever the panel is enabled, and
 * lets UI callbacks set the level to 0, 1 or 2.
 */
using UnityEngine;

public class UIOptionPanel : MonoBehaviour
{
	
	void OnEnable ()
	{
		// Any value outside 0 to 2 leaves every toggle unchanged.
		switch( CameraOption.BlurLevel )
		{
		case 0:
			Util.Node.FindChildComponent<UIToggle>( gameObject, "MotionBlur(0)").value = true;
			break;
			
		case 1:
			Util.Node.FindChildComponent<UIToggle>( gameObject, "MotionBlur(1)").value = true;
			break;
			
		case 2:
			Util.Node.FindChildComponent<UIToggle>( gameObject, "MotionBlur(2)").value = true;
			break;
		}
	}
	
	//
	// UIから呼んでる
	//
	
	public	void	SelectMotionBlur0()
	{
		CameraOption.BlurLevel = 0;
	}
	
	public	void	SelectMotionBlur1()
	{
		CameraOption.BlurLevel = 1;
	}
	
	public	void	SelectMotionBlur2()
	{
		CameraOption.BlurLevel = 2;
	}
}
