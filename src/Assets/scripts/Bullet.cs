/*
 * Moves a team-tagged projectile in a straight line and resolves what it hits: it is removed on
 * most contacts and kills eligible targets through their Death component.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public enum Team{
		player,monsters
	}
	public enum Dir{
		horizontal,vertical
	}
	public enum State{
		normal,noPower,inWall
	}
	public float speed, range;
	private Vector2 startPose;

	private GameObject orange;

	public Team team;
	public Dir dir;
	public GameObject bloodPref;
	public State state;

	public Vector2 moveVec;

	public void SetTeam(Team team){
		this.team = team;
	}

	public Dir GetDir(){
		return dir;
	}
	public State GetState(){
		return state;
	}

	public void SetMoveVec(Vector2 vec){
		moveVec = vec;
		// Any nonzero x counts as horizontal, so a diagonal vector is horizontal.
		if(vec.x != 0){
			dir = Dir.horizontal;
		}
		else{
			dir = Dir.vertical;
		}
	}

	public Vector2 GetMoveVec(){
		return moveVec;
	}
	// Use this for initialization
	void Start () {
		transform.position = new Vector3 (transform.position.x, transform.position.y, -3);
		startPose = transform.position;
		orange = GameObject.Find ("orange");
		// SetMoveVec must run before Start, since velocity is set only here.
		GetComponent<Rigidbody2D>().velocity = moveVec * speed;
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void Gore(GameObject body, Vector2 dir, bool death){
		body.transform.GetChild (0).GetComponent<Gore> ().Activate (dir, death, false);
		// Child 1 with DepthColoring is optional; a missing child or component is ignored.
		try{
			transform.GetChild (1).GetComponent<DepthColoring> ().Trigger ();
		}
		catch{}
	}

	void OnCollisionEnter2D(Collision2D body){
		if(body.gameObject.tag != "Player"){
			// Destroy takes effect at the end of the frame, so the checks below still run.
			Destroy(gameObject);
			Gore(gameObject,transform.position - body.transform.position, true);
		}
		if (body.gameObject.tag == "bullet") {
			state = State.inWall;
			Destroy(gameObject);
			Gore(body.gameObject,transform.position - body.transform.position, true);
		}
		if (body.gameObject.tag == "sheep" && state == State.normal
		    && body.gameObject.GetComponent<SheepMovement>().team != team) {
			Destroy(gameObject);
		}

		// Player bullets can kill sheep, farmers and wolves; monster bullets can kill the player
		// or a taken sheep.
		if ((team == Team.player && (body.transform.gameObject.tag == "sheep" || body.transform.gameObject.tag == "farmer"
		     || body.transform.gameObject.tag == "wolf")) || (team == Team.monsters && (body.transform.gameObject.tag == "Player"|| (body.transform.gameObject.tag == "sheep" && body.gameObject.GetComponent<SheepMovement>().taken)))) {
			// No kill once the bullet is marked inWall, and never a sheep on the bullet's own
			// team.
			if(state != State.inWall && (body.gameObject.tag != "sheep" || body.gameObject.GetComponent<SheepMovement>().team != team)){
				body.gameObject.GetComponent<Death>().KillIt(Death.DeathType.bullet, gameObject);
				Destroy(gameObject);
			}
		}
	}
}
