/// <summary>
/// Which Dialog button was pressed; it is handed to the callback.
/// </summary>
public enum ResultOption {
	RS_YES,
	RS_NO
}
