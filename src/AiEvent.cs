// AI の状態イベント. 名前がそのままメッセージ名になる.
public enum AiEvent
{
	OnAiIdle,
	OnAiChase,
	OnAiAttack,
}
