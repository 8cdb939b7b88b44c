/*
 * Pushes a rigidbody sideways to its MovementProperties direction and switches the side at timed
 * intervals so the body weaves. Start caches references and the base interval. While active,
 * Update flips the side whenever an interval ends and adds the sideways push to the velocity every
 * frame.
 */
using UnityEngine;

public class CurveMove : MonoBehaviour {
	GameObject orange;
	MovementProperties prop;
	public bool active;
	public float range;
	float startRange;
	public float speed;
	Vector2 moveDir;
	float nextMoveChange;
	Vector2 lastPose;
	int backMoveFixValue;
	// Use this for initialization
	void Start () {
		orange = GameObject.Find ("orange");
		prop = GetComponent<MovementProperties> ();
		lastPose = transform.position;
		startRange = range;
		backMoveFixValue = 1;
		CalcMoveDir ();
	}
	
	// Update is called once per frame
	void Update () {
		if (active)
		{
			if (nextMoveChange < Time.time)
			{
				float flyFixValuer = 3f;
				// If x or y has moved less than 3 units since the last switch, the interval grows
				// by 0.1 s; otherwise it returns to its starting length.
				if (lastPose.x + flyFixValuer > transform.position.x && lastPose.x - flyFixValuer < transform.position.x || lastPose.y + flyFixValuer > transform.position.y && lastPose.y - flyFixValuer < transform.position.y)
					range += 0.1f;
				else
					range = startRange;
				lastPose = transform.position;
				nextMoveChange = Time.time + range;
				backMoveFixValue = -backMoveFixValue;
			}
			CalcMoveDir ();
			GetComponent<Rigidbody2D> ().velocity += moveDir.normalized * speed;
		}
	}
	void Move()
	{
	}
	void CalcMoveDir()
	{
		Vector2 vectorToCalc = transform.position + prop.moveDirection - transform.position;
		float distance = Vector2.Distance (transform.position, transform.position + prop.moveDirection);
		// Rotates moveDirection 90 degrees counterclockwise, normalizes it and applies the current
		// sign: (1,0) gives (0,1), or (0,-1) after a flip.
		moveDir = new Vector2 (-vectorToCalc.y, vectorToCalc.x) / Mathf.Sqrt (Mathf.Pow (vectorToCalc.x, 2) + Mathf.Pow (vectorToCalc.y, 2)) * backMoveFixValue;
	}
	void TryNotToRapeWalls()
	{
		try{
		MapHolder.BlockType blockPrognoze = orange.GetComponent<MapHolder> ().GetBlockNearPosition (transform.position + new Vector3 (moveDir.normalized.x , moveDir.normalized.y, 0) * 2 ).type;
		if (blockPrognoze == MapHolder.BlockType.box || blockPrognoze == MapHolder.BlockType.wall){
				backMoveFixValue = -backMoveFixValue;}
		}
		catch{}
		}
}
