/*
 * Writes a greeting with the current input's value to this object's label; Start must cache the
 * label before NameChanged runs.
 */
using UnityEngine;

public class PlayerNameChange : MonoBehaviour {
	
	string playerName;
	UILabel nameLabel;

	public void NameChanged () {
		playerName = UIInput.current.value;
		nameLabel.text = "Welcome, " + UIInput.current.value;
		Debug.Log("Player changed his name to " + playerName);
	}
	
	void Start() {
		nameLabel = gameObject.GetComponent<UILabel>();
	}
}
