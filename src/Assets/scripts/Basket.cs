/*
 * Carries food picked from bushes and hands it in during the room phase. Touching an unpicked bush
 * swaps its sprite, shows an icon, increments count and tags the basket "sheep". Each wolf
 * collision removes one unit. Pressing F adds the carried count to CollectableInfo as food, but
 * only in the room phase.
 */
using UnityEngine;

public class Basket : MonoBehaviour {
	private GameObject orange;
	private CollectableInfo collect;
	private GetItemIconAnim getItem;
	public Sprite bushSprite;

	private int count;
	// Use this for initialization
	void Start () {
		orange = GameObject.Find ("orange");
		collect = orange.GetComponent<CollectableInfo> ();
		getItem = orange.GetComponent<GetItemIconAnim> ();
		count = 0;
	}

	public void DropIt(){
		if (orange.GetComponent<MainGameLoop> ().phase == MainGameLoop.Phase.room) {
			collect.Add (CollectableInfo.Name.food, count);
			count = 0;
			// The "sheep" tag marks a basket that holds food, so it is dropped once the basket is
			// empty.
			tag = "Untagged";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.F)) {
			DropIt();
		}
	}

	void OnTriggerEnter2D(Collider2D body) {
		// The sprite check stops the same bush from being picked twice.
		if (body.gameObject.tag == "bush" && body.gameObject.GetComponent<SpriteRenderer>().sprite != bushSprite) {
			body.gameObject.GetComponent<SpriteRenderer>().sprite = bushSprite;
			getItem.Play(CollectableInfo.Name.food, false, body.gameObject);
			count++;
			tag = "sheep";
		}
		else if(body.gameObject.tag == "sheep bush" && !body.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled){
			body.GetComponent<SheepBush>().Trigger();
		}
	}

	void OnCollisionEnter2D(Collision2D body){
		// The count > 0 guard keeps count from going below zero.
		if (body.gameObject.tag == "wolf" && count > 0) {
			count--;
			if(count == 0){
				tag = "Untagged";
			}
			getItem.Play(CollectableInfo.Name.food, false, gameObject);
		}
	}
}
