/*
 * Fires a SquareBulletShot pattern toward the object named "player", which is found once at start.
 * The first shot comes two seconds after Start and each later one shotDur seconds after the last.
 * Each shot takes one of four directions, chosen from whichever axis separates shooter and player
 * more.
 */
using UnityEngine;

public class FarmerShooting : MonoBehaviour {

    public GameObject bulletPref;
    public float bulletSpeed;
    public float bulletRange;
    public float speed;
    float nextShootTimer;
    GameObject player;
    public Vector2 lastShotDir;
    public float shotDur;

    // Use this for initialization
    void Start() {
        player = GameObject.Find("player");
        nextShootTimer = Time.time + 2;
    }
	
	// Update is called once per frame
	void Update () {
        
        if (nextShootTimer < Time.time) {
            float precision = 0.75f;
            float speed = bulletSpeed + GetComponent<Skills>().GetLevelOfSkill(Skills.SkillName.bulletSpeed) * 12;
            // Squaring the offsets ignores their sign. A player offset of (3, -5) gives 9 against
            // 25, so the y branch runs and yM is chosen. Equal offsets also fall to the y branch.
            if (Mathf.Pow(player.transform.position.x - transform.position.x,2) > Mathf.Pow(player.transform.position.y - transform.position.y, 2)) {
                //on x
                if (player.transform.position.x < transform.position.x) {
                    GetComponent<SquareBulletShot>().Shot(Square.Dir.xM);
                } else {
                    GetComponent<SquareBulletShot>().Shot(Square.Dir.xP);
                }
            } else {
                //on y
                if (player.transform.position.y < transform.position.y) {
                    GetComponent<SquareBulletShot>().Shot(Square.Dir.yM);
                } else {
                    GetComponent<SquareBulletShot>().Shot(Square.Dir.yP);
                }
            }

            nextShootTimer = Time.time + shotDur;
        }
	}
}
