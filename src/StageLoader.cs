/*
 * A persistent loader. It looks up the current stage's scene, stores its name in
 * Game.CurrentSceneName, and loads it asynchronously with time paused. Update eases a progress bar
 * toward the real progress, and at 1 it restores timeScale and broadcasts "SCENE/LOADCOMPLETED"
 * once. DontDestroyOnLoad keeps it alive across the load.
 */
using UnityEngine;
using System.Collections;

public class StageLoader : MonoBehaviour {
	public UISlider m_progressUI;

	public float m_strength = 10f;
	public float m_strength6 = 10f;
	private bool m_isEnd;
	private float m_progress;

	private void Awake() {
		DontDestroyOnLoad(this.gameObject);
	}

	void Start() {
		// When IsDonate is set, both strengths are replaced with 1.
		if (Game.IsDonate) {
			m_strength = 1f;
			m_strength6 = 1f;
		}
		
		m_progressUI.value = 0f;
	}

	public void LoadStart() {
		// 현재 실행되는 스테이지에 따른 씬을 로드한다.
		DataTableStage stageData = FindObjectOfType(typeof(DataTableStage)) as DataTableStage;
		StageInfo curInfo = stageData.GetStageInfo(Game.CurrentStage);

		Game.CurrentSceneName = curInfo.m_sceneName;

		LoadStage(Game.CurrentSceneName);
	}

	public void LoadStage(string sceneName) {
		StartCoroutine("Load", sceneName);
	}

	private IEnumerator Load(string sceneName) {
		// Scaled time is paused during loading, but coroutines and Update still run.
		Time.timeScale = 0f;

		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		while (!async.isDone) {
			m_progress = async.progress;
			yield return null;
		}
		
		m_progress = async.progress;
		Debug.Log("Loading complete");
	}

	private void Update() {
		if (m_isEnd)
			return;

		float curStrength = m_strength6;

		// Stages below 6 use m_strength, and others use m_strength6.
		if (Game.CurrentStage < 6) {
			curStrength = m_strength;
		}

		// The bar moves only when real progress is at or ahead of it. A fixed 1/30 step is used
		// because deltaTime would not help with timeScale at 0, and the +0.001 nudge lets it
		// actually reach 1 instead of only approaching it.
		if (m_progress >= m_progressUI.value) {
			m_progressUI.value = NGUIMath.SpringLerp(m_progressUI.value, m_progress, curStrength, 1f / 30f) + 0.001f;
		}
		
		// m_isEnd stops further Update work, so the completion event fires once.
		if (m_progressUI.value >= 1f) {
			m_progressUI.value = 1f;
			Time.timeScale = 1f;

			// 로딩 끝.
			LoadCompleted();
		}
	}
 
	public void LoadCompleted() {
		m_isEnd = true;

		PlayMakerFSM.BroadcastEvent("SCENE/LOADCOMPLETED");
	}
}
