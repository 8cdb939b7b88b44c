/*
 * Follows the player with an orthographic camera that drifts and gently pulses its zoom.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	public float speed;
	public enum Phase{
		room,lvl
	}
	public Phase phase;

	private Vector2 maxPose;
	Vector2 startMaxPose;

	private GameObject orange;

	private GameObject player;

	private float sizeHolder;

	public float rangeTest;
	void Start () {
		orange = GameObject.Find ("orange");
		player = GameObject.Find ("player");
		UpdateCamera ();
		startMaxPose = maxPose;
		phase = Phase.room;
		transform.position = player.transform.position;

		SizeIt (0.7f);
	}
	private float counter;
	private float counter2;

	public void UpdateCamera(){
		// The usable range is the map size minus a 17 by 11 margin.
		maxPose = orange.GetComponent<MapHolder> ().GetMapSize () - new Vector2 (17, 11);
	}

	public void ResetCamera(){
		maxPose = startMaxPose;
	}
	// Update is called once per frame
	void Update () {
		if (player) {
			// Target is two-thirds player position plus one-third the current room's center, with
			// the camera's own z kept.
			Vector3 updateVec = GetVecWithReplacedZ((player.transform.position * 2 + (Vector3)player.GetComponent<SquareMovement>().square.room.ReturnCenter()) / 3);
			float distance = Vector2.Distance(transform.position,updateVec);
			counter += 0.5f *Time.deltaTime;
			counter2 += 0.2f * Time.deltaTime;
			SizeIt (0.7f + Mathf.Sin (counter) *0.05f);
			// Adds a slow circular drift of radius 1.
			updateVec += new Vector3(Mathf.Sin(counter2),Mathf.Cos(counter2));
			// Step size grows with distance, so the camera eases in as it nears the target.
			transform.position = Vector3.MoveTowards (transform.position, updateVec, distance *speed *Time.deltaTime);
		}
	}

	private Vector3 GetVecWithReplacedZ(Vector3 vec){
		return new Vector3(vec.x,vec.y,transform.position.z);
	}
	private void SizeIt(float size){
		transform.localScale = new Vector3 (size, size, size);
		// Size 0.7 gives 10.5 units; the pulse keeps it between 9.75 and 11.25.
		GetComponent<Camera> ().orthographicSize= 15*size;
	}

	public void SaveSize(){
		sizeHolder = transform.localScale.x;
	}

	public void RestoreSize(){
		SizeIt (sizeHolder);
	}
	public void DefaultSize(){
		SizeIt (1);
	}
}
