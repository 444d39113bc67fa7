public class ComponentConfig {
	public string componentID;
	public string componentName;
	/// <summary>
	/// 0 is locked.
	/// </summary>
	public int componentLock;
}
