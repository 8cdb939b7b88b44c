/*
 * Moves a day-night counter back and forth between 0 and 100. Each UpdateDayTime call takes one
 * step; values above 50 are night and drive the music, the darkness buff and sanity loss, while
 * the counter also sets the day count, background color and HUD.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayTimeCounter : MonoBehaviour {
	GameObject orange;
	public int day;
	public Text dayText;
	public float counter;
	float counterHolder;
	public float counterAdder;
	float shadeValue;
	public DayNightHud hud;
	public float timeWithOutSleep;
	public bool sleeping;
	public BackGroundColor background;
	// Use this for initialization
	void Start () {
		orange = GameObject.Find ("orange");
		day = 1;
	}
	public void SetNight(){
		counterHolder = counter;
		counter = 100;
	}
	public void UpdateDayTime(){
		counter += counterAdder;
		// Bounces off the bounds: at 98 with a step of 5, the counter reaches 103, the step
		// becomes -5 and the counter becomes 93.
		if (counter > 100 || counter < 0) {
			counterAdder = -counterAdder;
			counter += (2f*counterAdder);
		}
		if(counter > 50)
		{
			if (!GetComponent<Buffs>().DoesItHasBuff (Buffs.Name.feerOfTheDark)) {
				GetComponent<Music> ().ChangeClip (1, true);
				GetComponent<Buffs> ().AddBuff (Buffs.Name.feerOfTheDark);
			}
			GetComponent<Senity> ().Add (-1);
		}
		// A day is counted only when the counter falls through exactly 70, so the steps must land
		// on that value.
		if (counter == 70 && counterAdder < 0) {
			day++;
			dayText.text = "Day" + (day < 10 ? " " : "") + day;
			GetComponent<ScoreBoard> ().CheckForHighScore ();
		}
		if(counter <= 50&& GetComponent<Buffs>().DoesItHasBuff(Buffs.Name.feerOfTheDark))
		{
			GetComponent<Music> ().ChangeClip (0, true);
			GetComponent<Buffs> ().DeBuff (Buffs.Name.feerOfTheDark);
		}
		background.UpColor (counter);
	
		if (counter %10 == 0)
			hud.UpIt ();
	}
}
