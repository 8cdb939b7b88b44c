/*
 * Fires an Action when the player enters or leaves this object's 2D trigger, using components on
 * the "orange" object. Both events are ignored while inactive or while the game loop is in its
 * walkingIntoRoom phase.
 */
using UnityEngine;

public class ActionOnTrigger : MonoBehaviour {
	public Action.Name action;
	public Action.Name actionOnLeave;
	private Action actionRef;
	private EventsHolder eventsHolder;
	public bool active;
	private MainGameLoop mgl;


	// Use this for initialization
	void Start () {
		active = true;
		eventsHolder = GameObject.Find ("orange").GetComponent<EventsHolder>();
		actionRef = GameObject.Find ("orange").GetComponent<Action> ();
		mgl = GameObject.Find ("orange").GetComponent<MainGameLoop> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D body) {
		if (body.tag == "Player" && active && mgl.phase != MainGameLoop.Phase.walkingIntoRoom) {
			// Set before Init so the action knows which object caused it.
			actionRef.triggerer = this.gameObject;
			actionRef.Init (action);
		}
	}

	void OnTriggerExit2D(Collider2D body) {
		if (body.tag == "Player" && active && mgl.phase != MainGameLoop.Phase.walkingIntoRoom) {
			actionRef.triggerer = this.gameObject;
			actionRef.Init (actionOnLeave);
		}
	}

}
