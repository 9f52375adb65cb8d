/*
 * Keeps a UILabel showing the current player's level or HP. The text is rebuilt at Start, when an
 * OnPlayerSelected message arrives, and for HP whenever the player's BattleObject hp value reports
 * a change through a registered delegate. Registration is redone on player selection and removed
 * on destroy. With m_changeAnimation on, a drop in HP flashes the label red and replays its
 * TweenScale.
 */
using UnityEngine;

public class UILablePlayerStatus : MonoBehaviour
{
	public enum StatusInfo
	{
		None = 0,
		LV = 1,
		HP = 2,
	}

	public bool m_changeAnimation = false;

	public UILablePlayerStatus.StatusInfo m_type;
	private UILabel m_lable;
	/// <summary>
	/// Last value received from the change delegate; it starts as NaN.
	/// </summary>
	private float m_value = float.NaN;

	void Start()
	{
		OnUpdateUI();
		RegistDelegate();
	}

	private void OnPlayerSelected(GameObject player)
	{
		OnUpdateUI();
		RegistDelegate();
	}

	private void RegistDelegate()
	{
		UnregistDelegate();
		Player player = Player.CurrentPlayer;
		if (player == null) return;
		BattleObject info = player.GetComponent<BattleObject>();
		if (info == null) return;

		switch (m_type) {
		case StatusInfo.HP:
			// LV registers nothing, so level text refreshes only at Start and on player selection.
			info.m_info.m_hp.AddDelegate(new BattleSystem.ChangedNotifyDelegate(OnChangedValue), false);
			break;
		case StatusInfo.LV:
			break;
		}
	}

	private void UnregistDelegate()
	{
		Player player = Player.CurrentPlayer;
		if (player == null) return;
		BattleObject info = player.GetComponent<BattleObject>();
		if (info == null) return;

		switch (m_type) {
		case StatusInfo.HP:
			info.m_info.m_hp.RemoveDelegate(new BattleSystem.ChangedNotifyDelegate(OnChangedValue));
			break;
		case StatusInfo.LV:
			break;
		}
	}


	void Update()
	{
	}

	void OnDestroy()
	{
		UnregistDelegate();
	}

	private void OnChangedValue(float value)
	{
		float distance = 0;
		if (m_changeAnimation) {

			if (m_value!= float.NaN) {
				distance = value - m_value;
			}

			// Only decreases animate; e.g. going from 80 to 65 gives -15 and triggers the flash,
			// while an increase does not.
			if (distance < 0) {
				// The label colour tweens from red back to white over 0.15 s.
				TweenColor tween = TweenColor.Begin(this.gameObject, 0.15f, Color.white);
				tween.from = Color.red;
				TweenScale scale = GetComponent<TweenScale>();
				scale.PlayForward();
				scale.ResetToBeginning();
				scale.enabled = true;
			}
		}

		m_value = value;
		OnUpdateUI();

	}

	private void OnUpdateUI()
	{
		m_lable = this.GetComponent<UILabel>();

		Player player = Player.CurrentPlayer;
		if (player == null) {
			// With no player or no BattleObject the label is cleared rather than left showing old
			// text.
			m_lable.text = string.Empty;
			return;
		}

		BattleObject info = player.GetComponent<BattleObject>();
		if (info == null) {
			m_lable.text = string.Empty;
			return;
		}

		switch (m_type) {
		case StatusInfo.LV:
			// Level is shown plus one, so m_level 0 displays "LV: 1".
			m_lable.text = "LV: " + (player.m_level+1);
			break;
		case StatusInfo.HP:
				m_lable.text = "HP: " + info.m_info.m_hp.valueInt+"/"+info.m_info.m_hp.maxInt;
			break;
		}

	}
}
