using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;

/// <summary>
/// Reads the game's tables from Resources/data: one line a row, fields split by commas.
/// </summary>
public class ResourceLoader : MonoSingleton<ResourceLoader> {
	private List<ComponentConfig> componentConfigs;
	private List<ComponentDetailConfig> componentDetailConfigs;
	private List<CharacterConfig> characterConfigs;
	private List<CharacterDetailConfig> characterDetailConfigs;
	private System.Random random = new System.Random();

	private string SavedComponentPath {
		get { return Application.persistentDataPath + "/components.txt"; }
	}

	private void Awake() {
		// Unlocked components are saved whole, so the saved table stands in for the shipped one.
		string components = File.Exists(SavedComponentPath) ? File.ReadAllText(SavedComponentPath) : Resources.Load<TextAsset>("data/components").text;
		componentConfigs = ReadTable(components).Select(x => new ComponentConfig { componentID = x[0], componentName = x[1], componentLock = int.Parse(x[2]) }).ToList();
		componentDetailConfigs = ReadTable(Resources.Load<TextAsset>("data/componentDetails").text).Select(x => new ComponentDetailConfig { componentDetailID = x[0], componentID = x[1], componentDetailPath = x[2], smallCDPath = x[3], componentLock = int.Parse(x[4]) }).ToList();
		characterConfigs = ReadTable(Resources.Load<TextAsset>("data/characters").text).Select(x => new CharacterConfig { characterID = x[0], characterName = x[1] }).ToList();
		characterDetailConfigs = ReadTable(Resources.Load<TextAsset>("data/characterDetails").text).Select(x => new CharacterDetailConfig { characterID = x[0], componentDetailID = x[1] }).ToList();
	}

	private static IEnumerable<string[]> ReadTable(string _text) {
		return _text.Split('\n').Where(x => x.Trim().Length > 0).Select(x => x.Trim().Split(','));
	}

	public void SaveComponentConfigData() {
		File.WriteAllLines(SavedComponentPath, componentConfigs.Select(x => x.componentID + "," + x.componentName + "," + x.componentLock));
	}

	public List<CharacterConfig> GetCharacterConfigs() {
		return characterConfigs;
	}

	public ComponentConfig GetComponentConfig(string _componentID) {
		return componentConfigs.Find(x => x.componentID.Equals(_componentID));
	}

	/// <summary>
	/// A new list at each call: the callers clear the one they hold.
	/// </summary>
	public List<ComponentDetailConfig> GetComponentDetailConfigs(string _componentID) {
		return componentDetailConfigs.FindAll(x => x.componentID.Equals(_componentID));
	}

	public ComponentDetailConfig GetComponentDetailConfig(string _componentDetailID) {
		return componentDetailConfigs.Find(x => x.componentDetailID.Equals(_componentDetailID));
	}

	public List<CharacterDetailConfig> GetCharacterDetailConfigs(string _characterID) {
		return characterDetailConfigs.FindAll(x => x.characterID.Equals(_characterID));
	}

	/// <summary>
	/// Any detail of the component, locked ones included; null when it has none.
	/// </summary>
	public ComponentDetailConfig GetRandomComponentDetailConfig(string _componentID) {
		List<ComponentDetailConfig> details = GetComponentDetailConfigs(_componentID);
		return details.Count > 0 ? details[random.Next(details.Count)] : null;
	}
}
