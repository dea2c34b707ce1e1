using UnityEngine;

/// <summary>
/// this is a modified copy of OpponentItem 
/// the difference is that it uses a UIInput box instead of the label
/// </summary>
public class EditableOpponentItem : MonoBehaviour
{
	
	public UIInput input;
	public UILabel playerName;
	public UILabel playerBadgeLabel;
	public UISprite playerBadgeSprite;
	public UILabel playerBadge147Label;
	public UISprite playerBadgeSprite147;
	public UISprite[] starRating;
	public UILabel AILabel;
	public int playerBreaks;
	public int index;
	public UISprite thisItemSprite;
	private GlobalBase GB;

	void Start ()
	{
	
	}
	//this method is called when the item is created - it displays the EditableOpponentItem panel dynamically created by IndividualControls
	public void Initialise (string name, int breaks, int id)
	{
		GB = GameObject.Find ("GlobalBase").GetComponent<GlobalBase> ();
		// Expects a UISprite on the same GameObject; it is tinted below.
		thisItemSprite = gameObject.GetComponent<UISprite> ();
				
		input.value = name;
		// 147 is the maximum break, so that value switches to the separate 147 badge.
		if (breaks < 147) {
			playerBadge147Label.enabled = false;
			playerBadgeSprite147.enabled = false;
			playerBadgeLabel.enabled = true;
			playerBadgeSprite.enabled = true;
			playerBadgeLabel.text = breaks.ToString ();
		} else {
			playerBadge147Label.enabled = true;
			playerBadgeSprite147.enabled = true;
			playerBadgeLabel.enabled = false;
			playerBadgeSprite.enabled = false;			
			playerBadge147Label.text = breaks.ToString ();
		}
	
		int abtb = 0;
		
		// Stars: 1 plus 2 for ids 16 to 31, plus 4 for ids 32 and up, plus the per-opponent mod;
		// e.g. id 20 with mod 1 lights 4 stars. The total must not exceed starRating.Length.
		if (id / 16 == 1) {
			abtb = 2;
		}
		if (id / 16 >= 2) {
			abtb = 4;
		}
		
		for (int i = 0; i<1+abtb+GB.OpponentAIMods[id]; i++) {
			starRating[i].alpha = 1f;
		}
		index = id;
		// Alternates colour in blocks of 16: ids 0 to 15 and 32 to 47 get the first colour.
		if ((index & 31) < 16)
			thisItemSprite.color = new Color32 (24, 107, 155, 255);
		else
			thisItemSprite.color = new Color32 (16, 88, 87, 255);
	}

	void Update ()
	{
	
	}
	//this method is called when the item is altered (e.g. when a players details are changed) - it displays the EditableOpponentItem panel dynamically created by IndividualControls
	public void UpdatePlayer (string name, int breaks)
	{
		playerName.text = name.ToString ();
		if (breaks < 147) {
			playerBadge147Label.enabled = false;
			playerBadgeSprite147.enabled = false;
			playerBadgeLabel.enabled = true;
			playerBadgeSprite.enabled = true;	
			playerBadgeLabel.text = breaks.ToString ();
		} else {
			playerBadge147Label.enabled = true;
			playerBadgeSprite147.enabled = true;
			playerBadgeLabel.enabled = false;
			playerBadgeSprite.enabled = false;
			playerBadge147Label.text = breaks.ToString ();
		}
	}
	
	public void UpdatePlayerName(){
		// Relies on UIInput.current, so it only works when called from the input's change
		// callback.
		playerName.text = UIInput.current.value;
		GB.OpponentNames[index] = UIInput.current.value;
		// Saved under a key per index, e.g. "Opponent_Name5".
		GB.MyPrefs_SetString("Opponent_Name"+index, GB.OpponentNames[index]);
	}
	
	
}
