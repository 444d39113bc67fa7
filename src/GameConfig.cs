/// <summary>
/// Holds the fixed share texts, a label helper and a pass-through to the share sheet. The helper
/// trims the name, turns underscores into spaces and capitalizes the first letter; a blank name
/// throws at name[0].
/// </summary>
public static class GameConfig {
	public const string SHARE_SUBJECT = "My dress-up picture";
	public const string SHARE_TITLE = "Share your picture";
	public const string SHARE_MESSAGE = "Look at the outfit I made!";

	/// <summary>
	/// A folder name such as "mouth_up" reads "Mouth up".
	/// </summary>
	public static string getNameItemYouWant(string _componentName) {
		string name = _componentName.Trim().Replace('_', ' ');
		return char.ToUpper(name[0]) + name.Substring(1);
	}

	public static void ShareImage(string _path, string _subject, string _title, string _message) {
		ShareSheet.Share(_path, _subject, _title, _message);
	}
}
