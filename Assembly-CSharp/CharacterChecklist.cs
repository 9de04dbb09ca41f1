/*
 * Drives a character checklist display. Awake hides the on-state, checkmark and coin for every
 * entry. Later calls act on each entry whose name is a substring of the given name. A found
 * character swaps its off object for its on object, and an assigned quest starts its coin looping.
 * A completed quest shows the checkmark and stops the coin, and CharacterQuestsFinished reports
 * whether every checkmark is active.
 */
using UnityEngine;

public class CharacterChecklist : MonoBehaviour
{
	//character data list
	public Char[] chars;

	public void Awake(){
		
		//disable all items	
		foreach(Char character in chars){
			
			character.charOn.active = false;
			character.charCheckmark.active = false;
			character.spinningCoin.gameObject.active = false;
			
		}
	}
	

	//leveler functions, mark 'em when found!
	public void FoundCharacter(string charName){
		
		foreach(Char character in chars){
			
				Debug.LogWarning("char name: " + character.name + " character name" + charName);
				
				// Matching uses Contains, so one charName can light several entries.
				if(charName.Contains(character.name) && !character.discovered){
					
					Debug.LogWarning("new character found");
					character.charOff.active = false;
					character.charOn.active = true;
					
				}
		}
	}

	public void QuestAssigned(string charName){
		
		foreach(Char character in chars){
			if (charName.Contains(character.name)){
			character.spinningCoin.gameObject.active = true;
			character.spinningCoin.loop = true;	
			character.spinningCoin.StartCoroutine(character.spinningCoin.Play());
			}
		}
	}
	
	public void QuestComplete(string charName){
		
		foreach(Char character in chars){
			if (charName.Contains(character.name)){
			character.charOn.active = true;
			character.charCheckmark.gameObject.active = true;
			character.spinningCoin.gameObject.active = true;
			character.spinningCoin.Stop();
			}
		}
	}

	/// <summary>
	/// An empty chars array yields true.
	/// </summary>
	public bool CharacterQuestsFinished() {
		
		foreach(Char character in chars){
			if (!character.charCheckmark.gameObject.active){
				
				return false;
				
			}
		}
		
		return true;
		
	}
}
