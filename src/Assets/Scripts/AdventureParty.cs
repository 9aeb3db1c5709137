/*
 * Fills the saved list of adventure parties once. Start fetches GameData by tag, and only an empty
 * saved list gets Constant.MAX_PARTY random parties and a save. ResetAdventureParty only clears
 * the list, so the next MakeAdventureParty call refills it.
 */
using UnityEngine;

public class AdventureParty : MonoBehaviour {

	public AdvPartyData advPtData;

	GameData gameData;

	public SaveAdvPartyData saveAdvPartyData;
//Start
	void Start () {
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		MakeAdventureParty ();
	}

	public void MakeAdventureParty(){
		saveAdvPartyData = gameData.saveAdvPartyData;
		if (saveAdvPartyData.partys.Count == 0) {

			MakeParty ();
			gameData.SaveAdvParty ();
		}
	}

	public void ResetAdventureParty(){
		gameData.saveAdvPartyData.partys.Clear ();
	}

	void MakeParty(){
		for (int i = 0; i < Constant.MAX_PARTY; i++) {
			SaveAdvPartyData.PartyData party = new SaveAdvPartyData.PartyData ();
			party.partyDetail = advPtData.sheets [0].list [Random.Range (0, advPtData.sheets [0].list.Count)];
			// Integer Random.Range leaves out its upper bound, so objective is 0 or 1 and recruit
			// is 0 to 4.
			party.objective = Random.Range (0, 2);
			party.recruit = Random.Range (0, 5);
			saveAdvPartyData.partys.Add (party);
		}
	}
}
