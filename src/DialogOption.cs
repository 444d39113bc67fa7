/// <summary>
/// Which buttons Dialog shows: Yes alone, or Yes and No.
/// </summary>
public enum DialogOption {
	DO_YES,
	DO_YES_NO
}
