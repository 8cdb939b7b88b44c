using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FootBaller : MonoBehaviour {

    public GameObject target;
    public float speed;
    float startX;
    public GameObject realFarmer;
    /// <summary>
    /// Position from the previous play frame, used to choose between the walk and stand animations.
    /// </summary>
    Vector2 lastPose;
    public List<Goal> goals;
    public Phase phase;
    public enum Phase { wait, moveReal, play };
    public GameObject ball;
    public GameObject enter;
    Vector2 baseBallPose;
    Vector2 basePose;

    public void BackToNormal() {
        phase = Phase.wait;
        enter.GetComponent<PlayGroundEntrance>().TurnIt(true);
        for (int i=0;i<2;i++)
            ball.GetComponent<Blooding>().SpreadBlood();
        // The ball is hidden and its collider turned off, so it stays out of play until the next
        // PlayBall.
        ball.GetComponent<DepthColoring>().enabled = false;
        ball.GetComponent<SpriteRenderer>().enabled = false;
        ball.GetComponent<CircleCollider2D>().enabled = false;
        ball.GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        transform.GetChild(0).GetComponent<DepthColoring>().enabled = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        realFarmer.transform.position = transform.position;
        realFarmer.GetComponent<FarmerMovement>().enabled = true;
        realFarmer.transform.GetChild(2).GetComponent<CircleCollider2D>().enabled = true;
        realFarmer.transform.GetChild(1).GetComponent<DepthColoring>().enabled = true;
        realFarmer.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        realFarmer.GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
        GetComponent<FarmerShooting>().enabled = false;
    }

    public void PlayBall() {
        phase = Phase.moveReal;
        realFarmer.transform.GetChild(1).GetComponent<Animator>().Play("farmer walk");
        // The real farmer is turned 180 degrees about y and loses player input, so Update can
        // drive it with Move.
        realFarmer.transform.rotation = Quaternion.Euler(0, 180, 0);
        realFarmer.GetComponent<FarmerMovement>().enabled = false;
        enter.GetComponent<PlayGroundEntrance>().TurnIt(false);
        for (int i = 0; i < 2; i++) {
            goals[i].score = 0;
            goals[i].UpScoreBoard();
        }
        transform.position = basePose;
        ball.transform.position = baseBallPose;
        ball.GetComponent<Rigidbody2D>().AddTorque(1000);
    }


    // Use this for initialization
    void Start () {
        startX = transform.position.x;
        baseBallPose = ball.transform.position;
        basePose = transform.position;
    }
	
	// Update is called once per frame
	void Update () {

        switch (phase) {
            // Move is applied only while the real farmer's speed is under 3, which limits how far
            // repeated pushes can build up speed.
            case Phase.moveReal: if (realFarmer.GetComponent<Rigidbody2D>().velocity.magnitude < 3) {
                    realFarmer.GetComponent<FarmerMovement>().Move((transform.position - realFarmer.transform.position).normalized);
                }
                if (Vector2.Distance(transform.position, realFarmer.transform.position) < 0.2f) {
                    phase = Phase.play;
                    realFarmer.GetComponent<BoxCollider2D>().enabled = false;
                    realFarmer.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    realFarmer.transform.GetChild(1).GetComponent<DepthColoring>().enabled = false;
                    GetComponent<BoxCollider2D>().enabled = true;
                    GetComponent<FarmerShooting>().enabled = true;
                    transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    transform.GetChild(0).GetComponent<DepthColoring>().enabled = true;
                    transform.GetChild(0).GetComponent<Animator>().Play("farmer walk");
                    ball.GetComponent<SpriteRenderer>().enabled = true;
                    ball.GetComponent<DepthColoring>().enabled = true;
                    ball.GetComponent<CircleCollider2D>().enabled = true;
                    ball.GetComponent<Blooding>().SpreadBlood();
                }
                break;
            // Moving more than 0.01 units since the last frame plays the walk animation; otherwise
            // the stand animation plays.
            case Phase.play: if (Vector2.Distance(transform.position, lastPose) > 0.01f) {
                    transform.GetChild(0).GetComponent<Animator>().Play("farmer walk");
                } else {
                    transform.GetChild(0).GetComponent<Animator>().Play("farmer stand");
                }
                lastPose = transform.position;
                // Two moves each frame: vertically toward the target's y minus 0.4 at full speed,
                // then back toward startX at a third of that speed. With speed 6 and deltaTime
                // 0.02 that is up to 0.12 vertically and 0.04 horizontally.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, target.transform.position.y - 0.4f, transform.position.z), Time.deltaTime * speed);
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(startX, transform.position.y, transform.position.z), Time.deltaTime * speed / 3);
                break;
        }
	}
}
