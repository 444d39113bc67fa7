/// <summary>
/// One row of the characters table: an ID and a name.
/// </summary>
public class CharacterConfig {
	public string characterID;
	public string characterName;
}
