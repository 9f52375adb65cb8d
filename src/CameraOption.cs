/*
 * Saves the motion-blur level in player preferences and applies it to the AmplifyMotionEffect on
 * this object. The last-started instance is kept statically, so setting BlurLevel at runtime
 * reconfigures it at once.
 */
using UnityEngine;

/// <summary>
/// カメラ設定
/// </summary>
public class CameraOption : MonoBehaviour 
{
	/// <summary>
	/// ブレレベル
	/// </summary>
	public static int BlurLevel
	{
		
		get{ return PlayerPrefs.GetInt("blurLevel",1); }
		set
		{
			PlayerPrefs.SetInt("blurLevel",value);
			if(Instance != null )
			{
				Instance.ChangeMotionLevel(value);
			}
		}
	}

	private static CameraOption Instance = null;
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		ChangeMotionLevel(BlurLevel);
	}
	
	/// <summary>
	/// ブレレベル変更
	/// </summary>
	/// <param name="motionBlurLevel">Motion blur level.</param>
	private void ChangeMotionLevel(int motionBlurLevel)
	{		
		AmplifyMotionEffect blurComponent = this.GetComponent<AmplifyMotionEffect>();

		// 0 disables the effect, 1 selects Mobile quality, and any other value, negatives
		// included, selects Standard.
		switch(motionBlurLevel)
		{

		case 0:
			blurComponent.enabled = false;
			break;
		case 1:
			blurComponent.enabled = true;
			blurComponent.QualityLevel = AmplifyMotion.Quality.Mobile;
			break;
		default:
			blurComponent.enabled = true;
			blurComponent.QualityLevel = AmplifyMotion.Quality.Standard;
			break;
		}
	}

}
