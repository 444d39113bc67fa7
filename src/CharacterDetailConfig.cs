/// <summary>
/// Links a character ID to one component detail ID, one row each.
/// </summary>
public class CharacterDetailConfig {
	public string characterID;
	public string componentDetailID;
}
