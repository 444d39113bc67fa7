public class ComponentDetailConfig {
	public string componentDetailID;
	public string componentID;
	public string componentDetailPath;
	public string smallCDPath;
	/// <summary>
	/// 0 is locked, unless the component is unlocked.
	/// </summary>
	public int componentLock;
}
