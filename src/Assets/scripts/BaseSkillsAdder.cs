using UnityEngine;
using System.Collections.Generic;

public class BaseSkillsAdder : MonoBehaviour {
	private float timer;
	public List<PlayerSkills.Skill> skills;

	// Use this for initialization
	void Start () {
		timer = Time.time + 1f;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer < Time.time){
			foreach(PlayerSkills.Skill skill in skills){
				GetComponent<PlayerSkills>().LevelSkill(skill);
			}
			Destroy (this);
		}
	}
}
