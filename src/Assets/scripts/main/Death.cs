/*
 * Applies damage and death to sheep, wolves, the player, farmers and other creatures. KillIt
 * branches on `victom` and on the damage source, removes one point of `livePoints` per hit, plays
 * the Gore effects on child objects, and can destroy the object. Shared game state (reputation,
 * collectables, sanity, skills, monster lists) sits on the object that Start finds by the name
 * "orange". Start must run before anything else here, because every other method reads that
 * object. Hits on the player go through DemagePlayer, which also refreshes the health bar, the red
 * screen tint and the text written by UpLivePointsText.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Death : MonoBehaviour {
	public int livePoints;
	/// <summary>
	/// Set from the inspector value in Start. Heal overwrites it with the health skill level.
	/// </summary>
	int baseLivePoints;
	GameObject orange;
	GameObject texts;
	public Text healthPoitsText;
	/// <summary>
	/// Selects which top-level branch of KillIt runs.
	/// </summary>
	public Type victom;
	public MultipleHealthBar bar;
	// Use this for initialization
	void Start () {
		orange = GameObject.Find ("orange");
		texts = GameObject.Find ("Text");
		baseLivePoints = livePoints;
		UpLivePointsText ();
	}
	/// <summary>
	/// The calculation is integer, so fractions are dropped: 2 points out of a health level of 3
	/// gives 200/3 = 66.
	/// </summary>
	public float GetPercentOfLive()
	{
		return livePoints*100/orange.GetComponent<PlayerSkills>().GetSkillLevel (PlayerSkills.Skill.health);
	}
	void FarmersAreUnhappy()
	{
		// Runs only in the farm biome, and only for sheep on the monsters team.
		if (orange.GetComponent<MainGameLoop> ().currentBiom == MainGameLoop.GenType.farm && GetComponent<SheepMovement>().team == Bullet.Team.monsters) {
			orange.GetComponent<ReputationInfo> ().farmerReputation-=0.3f;
			string messageRowEnd = "";
			// Keeps asking MonstersHolder for a monster tagged "farmer" until none is returned.
			// Each farmer found adds one random line of its SingelEvent text, evolves, and becomes
			// dangerous.
			while(true)
			{
				GameObject farmer = orange.GetComponent<MonstersHolder> ().GetMonsterOfTag ("farmer");
				if (farmer) {
					messageRowEnd += farmer.GetComponent<SingelEvent> ().text[Random.Range(0, farmer.GetComponent<SingelEvent>().text.Count)]+"\n";
					farmer.GetComponent<Skills>().Evolve();
					farmer.GetComponent<Monster>().dangerous = true;
				}
				else
					break;
			}
			string messageRowEndCopy = "";
			// Copies every character except the last one, which drops the trailing newline. On an
			// empty string the bound is -1, so nothing is copied.
			for(int i = 0; i< messageRowEnd.Length-1 ; i++)
			{
				messageRowEndCopy += messageRowEnd [i];

			}
			// The message is shown only if at least one farmer was found.
			if (messageRowEnd != "") {
				texts.GetComponent<Texts> ().DisplayText (
					messageRowEndCopy,
				0, new List<string> (), 1f);
			}
		}
	}
	public void KillIt(DeathType deathType, GameObject killer)
	{
		switch (victom) {
		case Type.sheep:
			switch (deathType) {
			case DeathType.bullet:
				// A bullet on a sheep with fur shaves it and plays the fur gore. Random.Range(0,2)
				// on ints returns 0 or 1, so fur is collected half the time.
				if (GetComponent<SheepMovement> ().fur) {
					if (Random.Range(0,2) < 1)
						orange.GetComponent<CollectableInfo> ().Add (CollectableInfo.Name.fur,1);
					transform.GetChild (1).GetComponent<Shaving> ().Shave ();
					transform.GetChild (2).GetComponent<Gore> ().TurnFur();
					transform.GetChild (2).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), true, false);
				}
				// Only player bullets on sheep that are not player-friendly anger the farmers.
				if (killer.GetComponent<Bullet>().team == Bullet.Team.player && !GetComponent<SheepMovement>().playerFriendly)
					FarmersAreUnhappy ();
				// An immortal sheep with fur only shows fur gore. Otherwise a sheep at 0 points
				// goes to ClasicDeath, and any other sheep loses one point and bleeds.
				if (GetComponent<SheepMovement>().GetImmortal() && GetComponent<SheepMovement>().fur) {
					transform.GetChild (2).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);
				}
				else if (livePoints == 0) {
					ClasicDeath(killer.transform.position) ;
				} else {
					livePoints--;
					transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);
				}
				break;
			// Scissors never reduce livePoints. They add 1 sanity and give fur only if the sheep
			// has some.
			case DeathType.scissors:
				orange.GetComponent<Senity> ().Add (1);
				orange.GetComponent<GetItemIconAnim> ().Play (CollectableInfo.Name.senity, true, gameObject);
				orange.GetComponent<FurGrowCycle> ().SenityAdd (1);
				if(GetComponent<SheepMovement>().fur)
				{
					transform.GetChild (1).GetComponent<Shaving> ().Shave ();
					transform.GetChild (2).GetComponent<Gore> ().TurnFur();
					transform.GetChild (2).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), true, false);
					orange.GetComponent<CollectableInfo> ().Add (CollectableInfo.Name.fur,1);
				}
				FarmersAreUnhappy ();
				break;
			case DeathType.wolf:
				// The push vector is not normalized, so the force grows with the distance from the
				// wolf.
				GetComponent<Rigidbody2D> ().AddForce ((transform.position - killer.transform.position)*1000f);
				if (livePoints == 0) {
					SheepsSenityDown ();
					transform.GetChild (1).GetComponent<Shaving> ().Shave ();
					if (GetComponent<SheepMovement> ().fur) {
						transform.GetChild (2).GetComponent<Gore> ().TurnFur ();
						transform.GetChild (2).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), true, false);
					}
					// Before the sheep is destroyed, the blood child is moved onto the wolf and
					// reparented to it, so the effect survives and follows the killer.
					transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);
					transform.GetChild (0).transform.position = killer.transform.position;
					transform.GetChild (0).parent = killer.transform;
					Destroy (gameObject);
				} else {
					livePoints--;
					transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);
				}
				break;
			default:
				ClasicDeath(killer.transform.position);
				break;
			}
			break;
		// Every hit on a wolf pushes it and refreshes its health bar. A master wolf only bleeds.
		// Any other wolf throws up while sheep remain in its belly, and goes to ClasicDeath once
		// the belly is empty.
		case Type.wolf:
			GetComponent<Rigidbody2D> ().AddForce ((transform.position - killer.transform.position)*1000f);
			GetComponent<ThrowUp> ().healthBar.UpHealthBarWolf ();
			orange.GetComponent<GetItemIconAnim> ().Play (CollectableInfo.Name.hearth, false, gameObject);
			if (GetComponent<Wolf> ().master) {
				transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);
			} else {
			if (GetComponent<ThrowUp> ().sheepsInBelly.Count > 0) {
				
				transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);
				GetComponent<ThrowUp> ().Damage ();
					GetComponent<Rigidbody2D> ().velocity = (transform.position - killer.transform.position)*10f;
			} else {
				ClasicDeath(killer.transform.position) ;
			}
			}
			break;
		case Type.player:
			switch(deathType)
			{
			// Hunger damage is not handled here.
			case DeathType.hunger:
				break;
			default:
				
				DemagePlayer ();
				// A held basket is dropped through both its Weapon and its Basket components.
				if(GetComponent<PlayerWeapon>().hand == Weapon.Type.backet)
				{
					GetComponent<PlayerWeapon>().waeponBody.GetComponent<Weapon>().DropIt();
					GetComponent<PlayerWeapon>().waeponBody.GetComponent<Basket>().DropIt();
				}
				// GetDirection is not normalized, so the knockback scales with the distance to the
				// killer.
				GetComponent<Rigidbody2D>().AddForce(GetDirection (killer.transform.position) * 1000000f);
				GetComponent<PlayerMovement>().Stun(0.2f);
				transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killer.transform.position), false, false);

				break;
			}
			break;
		case Type.farmer:
			// A farmer drops hay with chance 1 in 2 and spawns a scissors pickup with chance 1 in
			// 5, and farmer reputation falls by a whole point.
			if (Random.Range (0, 2) < 1)
				orange.GetComponent<CollectableInfo> ().Add (CollectableInfo.Name.hay, 1);
			if (Random.Range (0, 5) < 1) {
				Instantiate(orange.GetComponent<CollectableInfo> ().GetPref(CollectableInfo.Name.scissors),transform.position, Quaternion.identity);
			}
			orange.GetComponent<ReputationInfo> ().farmerReputation --;
			ClasicDeath(killer.transform.position);
			break;
		case Type.other:
			ClasicDeath(killer.transform.position);
			break;
		}
	}
	/// <summary>
	/// Applies only on the player's own farm: sanity drops by 1, an icon plays on every other
	/// sheep, fur growth sanity drops by 5, and with chance 1 in 3 one sheep is removed from the
	/// collectables.
	/// </summary>
	void SheepsSenityDown()
	{
		if (orange.GetComponent<MainGameLoop> ().currentBiom == MainGameLoop.GenType.myFarm) {
			orange.GetComponent<Senity> ().Add (-1);
			for (int sheep = 0; sheep < orange.GetComponent<MonstersHolder>().monsters.Count; sheep++) {
				if (orange.GetComponent<MonstersHolder>().monsters [sheep].tag == "sheep" && orange.GetComponent<MonstersHolder>().monsters [sheep] != gameObject)
					orange.GetComponent<GetItemIconAnim> ().Play (CollectableInfo.Name.senity, false, orange.GetComponent<MonstersHolder>().monsters [sheep]);
			}
			orange.GetComponent<FurGrowCycle> ().SenityAdd (-5);
			if (Random.Range (0, 3) < 1) {
				orange.GetComponent<CollectableInfo> ().Add (CollectableInfo.Name.sheep, -1);
			}
		}
	}
	public void DemagePlayer()
	{
		GetComponent<PlayerNeeds> ().EventHandler (PlayerNeeds.Event.playerDamaged);
		orange.GetComponent<GetItemIconAnim> ().Play (CollectableInfo.Name.hearth, false);
		// The decrement happens before the check, so a player at 1 point is destroyed. Destroy is
		// deferred, so the rest of this method still runs this frame.
		if((livePoints-=1) <= 0)
			Destroy (gameObject);
		// Any exception here is swallowed, for example a missing health object. The text update is
		// inside the try, so it is skipped if an earlier step fails.
		try{
			GetComponent<CreatureType>().health.GetComponent<HealthBar> ().UpHealthBar ();
			// Below half health the red tint grows as health falls: 50% gives 2*(0.6-0.5) = 0.2,
			// and 20% gives 0.8.
			if(GetPercentOfLive() <= 50)
				orange.GetComponent<Hunger> ().redShaderMax = 2*(0.6f - GetPercentOfLive () / 100f);
		UpLivePointsText();}
		catch{}
	}
	public void Heal(int value)
	{
		// Healing is capped at the health skill level. With level 5, 4 points and value 3, value
		// becomes 1 and one heart icon plays.
		baseLivePoints = orange.GetComponent<PlayerSkills> ().GetSkillLevel (PlayerSkills.Skill.health);
		if(livePoints+value > baseLivePoints)
			value = baseLivePoints - livePoints;
		for (int healEfects = 0; healEfects < value; healEfects ++) {
			orange.GetComponent<GetItemIconAnim> ().Play (CollectableInfo.Name.hearth, true);
		}
		livePoints += value;
		orange.GetComponent<PlayerInfo> ().healthBar.GetComponent<HealthBar> ().UpHealthBar ();
		UpLivePointsText ();
	}
	public void UpLivePointsText()
	{
		if(healthPoitsText)
			healthPoitsText.text = livePoints+"/"+orange.GetComponent<PlayerSkills>().GetSkillLevel(PlayerSkills.Skill.health) +"\n\n\n";
	}
	public void ClasicDeath(Vector2 killerPose)
	{
		// The player never dies here directly; it only takes one point of damage through
		// DemagePlayer.
		if (tag == "Player") {
			DemagePlayer ();
		} else {
			// The post-decrement compares the old value, so a creature at 0 dies on this call and
			// is left at -1. It is destroyed and recorded in PlayerInfo only in the bloody phase;
			// in other phases only the gore plays.
			if (livePoints-- <= 0) {
				transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killerPose).normalized, true, false);
				if(orange.GetComponent<GamePhase>().GetPhase() == GamePhase.Phase.bloody)
					{
					orange.GetComponent<PlayerInfo>().Add (tag);
				Destroy (gameObject);}
			}
			else
			{
				if(bar)
					bar.UpdateBar (livePoints);
				transform.GetChild (0).GetComponent<Gore> ().Activate (GetDirection (killerPose).normalized, false, false);
			}
		}
	}
	/// <summary>
	/// Returns the unnormalized vector from the killer to this object.
	/// </summary>
	Vector2 GetDirection(Vector2 killerPose)
	{
		return (Vector2)transform.position - killerPose;
	}

	public enum Type{other, sheep, player, wolf, farmer}
	public enum DeathType{bullet, wolf, scissors, hunger}
	/// <summary>
	/// Hides the external health bar together with this creature.
	/// </summary>
	void OnDestroy()
	{
		if (bar)
			bar.gameObject.SetActive (false);
	}
}
