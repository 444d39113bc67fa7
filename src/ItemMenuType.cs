/// <summary>
/// Each value is a status menu's index, from choosing the character to the end.
/// </summary>
public enum ItemMenuType {
	TM_SL_CHARACTER,
	TM_GAME_PLAY_1,
	TM_GAME_PLAY_2,
	TM_GAME_END
}
