/*
 * Downloads an asset bundle, or takes it from Unity's cache, when RequestLoad is called. Each
 * frame the optional progress bar is driven from the shared m_www request. When the coroutine
 * finishes without an error, it broadcasts the completion event to PlayMaker state machines and
 * unloads the bundle while keeping objects already loaded from it.
 */
using UnityEngine;
using System.Collections;

public class AssetBundleDownloder : MonoBehaviour
{
	public string m_url;
	public string m_localUrl;

	public bool  m_testLocal = true;

	public int m_version = 1;
	public string m_crc = "0";

	public string m_completeMessage = "ASSET/LOADED";

	public UIProgressBar m_progressBar;

	 WWW m_www;

 	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateUI();
	}

	void UpdateUI()
	{
		// With no request started yet the bar is held at 0 rather than left at a stale value.
		if (m_progressBar == null) return;
		if (m_www == null)
		{
			m_progressBar.value = 0;
			return;
		}
		m_progressBar.value = m_www.progress;
	}

	public void RequestLoad()
	{
		StartCoroutine(LoadAssetBundle());
	}

	IEnumerator LoadAssetBundle()
	{
		string url = m_url;
		if(m_testLocal)
		{
			url = m_localUrl;
		}

		Debug.Log("Start assetBundle : "+url);

		// m_crc is converted as an unsigned 32-bit number, so "0" gives 0 and non-numeric text
		// throws before any download starts.
		m_www = WWW.LoadFromCacheOrDownload(url, m_version, System.Convert.ToUInt32(m_crc));	

		yield return m_www;
		if(!string.IsNullOrEmpty(m_www.error)) {
			Debug.Log(m_www.error);
		}
		else{
			AssetBundle assetBundle = m_www.assetBundle;
			if(assetBundle.mainAsset == null){
				Debug.Log("assetBundle.mainAsset == null");
			}

			Debug.Log("assetBundle Loaded");

			PlayMakerFSM.BroadcastEvent(m_completeMessage);
			assetBundle.Unload(false);
		}
	}
}
