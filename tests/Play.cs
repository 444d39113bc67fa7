using System;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scene from a first start, in a save folder of its own.
/// </summary>
public abstract class Play {
	protected string saveFolder = Directory.CreateTempSubdirectory().FullName;

	protected Play() {
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
		NewStart();
	}

	protected static void NewStart() {
		if (Scene.root) {
			UnityEngine.Object.Destroy(Scene.root);
			Host.Run(0);
		}
		Scene.Build();
	}

	protected static string Do(params string[] _commands) {
		return string.Concat(_commands.Select(Scene.Command));
	}

	/// <summary>
	/// What the commands print on standard output: the sound and the share sheet.
	/// </summary>
	protected static string Printed(params string[] _commands) {
		TextWriter standard = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Do(_commands);
		Console.SetOut(standard);
		return printed.ToString();
	}

	protected static string Screen {
		get { return Scene.Command("show"); }
	}

	protected static Character Character {
		get { return ItemMenu.character; }
	}

	/// <summary>
	/// The details worn, in the order they were put on.
	/// </summary>
	protected static string[] Worn() {
		return Character.transform.Cast<Transform>().Select(x => x.GetComponent<ComponentObject>().componentDetailID).ToArray();
	}

	protected static ItemMenuOpen ItemMenu {
		get { return MonoSingleton<ItemMenuOpen>.Instance; }
	}

	protected static string BackgroundSprite {
		get { return ItemMenu.background.sprite.name; }
	}

	protected static float StatusMenuY {
		get { return UnityEngine.Object.FindObjectOfType<StatusMenuTween>().transform.localPosition.y; }
	}

	/// <summary>
	/// Play, anna, the first play menu and a category open.
	/// </summary>
	protected static void OpenCategory(string _componentID) {
		Do("tap Play", "wait 1", "tap anna", "tap Next", "wait 1");
		if (_componentID.CompareTo("C00005") > 0) {
			Do("tap Next", "wait 1");
		}
		Do("tap " + _componentID, "wait 1");
	}

	protected static void ToEndMenu() {
		Do("tap Play", "wait 1", "tap anna", "tap Next", "wait 1", "tap Next", "wait 1", "tap Next", "wait 1");
	}
}
