/*
 * Writes text into the UILabel on the same object, either directly or through one of two inspector
 * format strings; each setter does nothing if no UILabel is present.
 */
using UnityEngine;

//
// フォーマットをつけてラベルに文章を表示するやーつ
//

public class UILabelFormat : MonoBehaviour
{
	public	string		m_format;
	public	string		m_format2;
	
	//-------
	
	public	string			Text
	{
		set{
			UILabel label = GetComponent<UILabel>();
			
			if( label )
			{
				label.text = value;
			}
		}
	}
		

	//-------

	// フォーマットをつけて表示する	
	public	void	TextFormat( params object[] args )
	{
		UILabel label = GetComponent<UILabel>();
		
		if( label )
		{
			label.text = string.Format( m_format, args );
		}
	}
	
	//-------

	// フォーマットをつけて表示する	
	public	void	TextFormat2( params object[] args )
	{
		UILabel label = GetComponent<UILabel>();
		
		if( label )
		{
			label.text = string.Format( m_format2, args );
		}
	}
}
