/*
 * Shows one reusable dialog with a localized title and message, and broadcasts a stored callback
 * name when a button is picked. buttonArgs come in pairs of a label key and a callback name. With
 * zero, one or two entries only Ok is shown; with three or more, Yes and Close are shown. Show
 * needs Instance, which Awake sets, and SetCallback runs last so the stored callbacks match the
 * buttons just shown.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
	private string m_callbackOK = string.Empty;
	private string m_callbackCancel = string.Empty;
	
	public	static MessageBox Instance = null;
	
	//--------
	
	public	static void Show( string title, string message, params string[] buttonArgs )
	{
		MasterAudio.PlaySound( "OpenWindow2" );

		GameObject panel = Util.Node.FindChild( Instance.gameObject, "Panel" );
		panel.SetActive( true );

		Util.Node.FindChildComponent<UILabel>( panel, "Label(Title)").text = string.Empty;
		Util.Node.FindChildComponent<UILabel>( panel, "Label(Message)").text = string.Empty;
				
		Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(Title)").SetKey( title );
		Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(Message)").SetKey( message );

		// With no arguments, the Ok label keeps whatever text it had and no callback is stored.
		if( buttonArgs.Length == 0 )
		{
			Util.Node.FindChild( panel, "Button(Ok)").SetActive( true );
			Util.Node.FindChild( panel, "Button(Yes)").SetActive( false );
			Util.Node.FindChild( panel, "Button(Close)").SetActive( false );
			
		}
		else if( buttonArgs.Length <= 2 )
		{
			Util.Node.FindChild( panel, "Button(Ok)").SetActive( true );
			Util.Node.FindChild( panel, "Button(Yes)").SetActive( false );
			Util.Node.FindChild( panel, "Button(Close)").SetActive( false );
			
			Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(Ok)").SetKey( buttonArgs[0] );
		}
		else
		{		
			Util.Node.FindChild( panel, "Button(Ok)").SetActive( false );
			Util.Node.FindChild( panel, "Button(Yes)").SetActive( true );
			Util.Node.FindChild( panel, "Button(Close)").SetActive( true );
			
			Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(Yes)").SetKey( buttonArgs[0] );
			Util.Node.FindChildComponent<UILocalizeEx>( panel, "Label(Close)").SetKey( buttonArgs[2] );
		}
		
		UITweener[] tweeners = panel.GetComponents<UITweener>();
		
		foreach( UITweener tw in tweeners)
		{
			tw.PlayForward();
			tw.ResetToBeginning();
		}
		
		Instance.SetCallback( buttonArgs );
	}
	
	//--------
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void OnSelectOK()
	{
		// An empty callback name means this button broadcasts nothing.
		if( string.IsNullOrEmpty( m_callbackOK ) == true )
			return;
		
		Util.Message.Broadcast( m_callbackOK );
	}
	
	public void OnSelectCancel()
	{
		if( string.IsNullOrEmpty( m_callbackCancel ) == true )
			return;
		
		Util.Message.Broadcast( m_callbackCancel );
	}
	
	void SetCallback( string[] buttonArgs )
	{
		// Both callbacks are cleared first, so a name from an earlier dialog never fires for this
		// one.
		m_callbackOK = string.Empty;
		m_callbackCancel = string.Empty;
		
		if( buttonArgs.Length >= 2 )
			m_callbackOK = buttonArgs[1];
		
		if( buttonArgs.Length >= 4 )
			m_callbackCancel = buttonArgs[3];
	}
}
