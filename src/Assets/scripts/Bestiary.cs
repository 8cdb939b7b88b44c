/*
 * Tracks kill thresholds and learned skills per monster type in parallel lists indexed by name.
 * When a body count reaches its threshold the type is queued, and three seconds after
 * NewLevelTrigger the queue is processed, evolving types that currently exist in MonstersHolder.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bestiary : MonoBehaviour {
	public List<Monster.MonsterType> types;
	public List<string> names;
	public List<int> amountOfBodysThatAreNeededToLearnNewSkill;
	public List<int> skillsLearned;

	public List<int> evolveIndexes;

	private enum State{
		normal,
		levelStart
	}
	private State state;
	private float evolveTimer;
	
	// Update is called once per frame
	void Update () {
		if (state == State.levelStart && evolveTimer < Time.time) {
			Evolve ();
			state = State.normal;
		}
	}

	public void NewLevelTrigger(){
		state = State.levelStart;
		evolveTimer = Time.time + 3;
	}

	void Evolve(){
		int count = evolveIndexes.Count;
		// Runs once per starting entry: present types evolve and leave the queue, absent ones are
		// rotated to the back for a later level.
		for(int i = 0; i < count; i++){
			if(GetComponent<MonstersHolder>().IsThereA(names[evolveIndexes[0]])){
				skillsLearned[evolveIndexes[0]]++;
				GetComponent<MonstersHolder>().EvolveMonstersOfTag(names[evolveIndexes[0]]);
			}
			else{
				evolveIndexes.Add (evolveIndexes[0]);
			}
			evolveIndexes.RemoveAt(0);
		}
	}
	public void CheckForBeastEvolution(string name, int counter){
		int index = GetIndexOfName (name);
		int nextStep = amountOfBodysThatAreNeededToLearnNewSkill [index];
		if (counter >= nextStep) {
			evolveIndexes.Add (index);
			// With threshold 6, the next threshold becomes 8 to 11, since the int Random.Range
			// upper bound is exclusive.
			amountOfBodysThatAreNeededToLearnNewSkill [index] += Random.Range (2, amountOfBodysThatAreNeededToLearnNewSkill [index]);
		}
	}
	public int GetAountOfBodysThatAreNeededToLearnNewSkillFor(string name){
		for (int i = 0; i < names.Count; i++) {
			if (names[i] == name){
				return amountOfBodysThatAreNeededToLearnNewSkill[i];
			}
		}
		return 9999;
	}
	public int GetIndexOfName (string name){
		for (int i = 0; i < names.Count; i++) {
			if (names [i] == name) {
				return i;
			}
		}
		// An unknown name falls back to index 0.
		return 0;
	}

	public int GetSkillsLeranedOfName(string name){
		for (int i = 0; i < names.Count; i++) {
			if (names [i] == name) {
				return skillsLearned[i];
			}
		}
		return 0;
	}
}
