/*
 * Fills itself with one button per character from ResourceLoader, each with that character's
 * sprite from "boss/". A click hands the character to ItemMenuOpen and ListBank, then shows the
 * character object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseCharacter : MonoSingleton<ChooseCharacter> {
	/// <summary>
	/// ItemMenuTween calls this too, so the buttons are made once.
	/// </summary>
	public void OnEnable() {
		if (transform.childCount > 0) {
			return;
		}
		foreach (CharacterConfig characterCF in MonoSingleton<ResourceLoader>.Instance.GetCharacterConfigs()) {
			GameObject buttonObject = new GameObject(characterCF.characterName);
			buttonObject.transform.SetParent(transform);
			buttonObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("boss/" + characterCF.characterName.Trim());
			// foreach gives each iteration its own characterCF, so each button passes its own
			// character.
			buttonObject.AddComponent<Button>().onClick.AddListener(() => OnCharacterClick(characterCF));
		}
	}

	private void OnCharacterClick(CharacterConfig _characterCF) {
		MonoSingleton<ItemMenuOpen>.Instance.InitCharacter(_characterCF);
		ListBank.Instance.InitCharacter(_characterCF);
		MonoSingleton<ItemMenuOpen>.Instance.character.gameObject.SetActive(true);
	}
}
