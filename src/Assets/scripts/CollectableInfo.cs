/*
 * Keeps item counts in parallel lists, where names, counters and prefs share an index and strings
 * and cost are appended for some items. Add updates the matching entry or appends a new one. It
 * then plays one icon animation per unit, runs SpecialActions and refreshes the text. Lookups
 * return null or 0 when a name is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectableInfo : MonoBehaviour {
	public enum Name{fur, sheep, hay, food, scissors, hearth, senity, fullnes, stamina}

	public List<Name> names;
	public List<int> counters;
	public List<string> strings;
	public List<int> cost;
	public List<GameObject> prefs;

	private GameObject orange;


	public TextMesh textEditor;

	private void UpText(){
		if (textEditor != null) {
			textEditor.text = string.Empty;
			// The text shows only the food count, for example "- 3".
			textEditor.text += "- "+GetCount (Name.food);
		}
	}

	public GameObject GetPref(Name name){
		for (int i = 0; i < counters.Count; i++) {
			if (names [i] == name) {
				return prefs [i];
			}
		}
		return null;
	}

	public int GetCount(Name name){
		for (int i = 0; i < counters.Count; i++) {
			if (names [i] == name) {
				return counters [i];
			}
		}
		return 0;
	}

	public void Add(Name name, int num) {
		// One animation per unit: num -2 plays two with the gain flag false.
		for(int i = 0; i < Mathf.Abs(num); i++){
			orange.GetComponent<GetItemIconAnim>().Play(name, (num > 0));
		}
		for (int i = 0; i < counters.Count; i++) {
			if(names[i] == name){
				counters[i] += num;
				SpecialActions(name);
				UpText();
				return;
			}
		}
		// A new item starts with no prefab.
		counters.Add (num);
		names.Add (name);
		prefs.Add (null);
		SpecialActions(name);
		UpText ();
	}

	private void SpecialActions(Name name){
		switch (name) {
		case Name.food:
			// Food at zero or below adds the foodLess pseudo-buff, and a positive count removes
			// it.
			if (GetCount(Name.food) > 0)
				GetComponent<Buffs>().DeSudoBuff(Buffs.Name.foodLess);
			else
				GetComponent<Buffs>().AddSudoBuff(Buffs.Name.foodLess);
			break;
		case Name.fur:
			// A label and cost are appended only while strings is shorter than names, which keeps
			// the lists aligned.
			if (strings.Count >= names.Count)
				break;
			strings.Add("fur");
			cost.Add (1);
			break;
		case Name.hay:
			if (strings.Count >= names.Count)
				break;
			strings.Add("hay");
			cost.Add (2);
			break;
		case Name.sheep:
			if (strings.Count >= names.Count)
				break;
			strings.Add("sheep");
			cost.Add (6);
			break;
		}
	}
	// Use this for initialization
	void Start () {
		UpText ();
		// Add uses orange for animations, so it needs this Start to have run.
		orange = GameObject.Find ("orange");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
