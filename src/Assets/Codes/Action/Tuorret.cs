/*
 * Acts at random whenever PlayerMovement is enabled and the timer has passed. It either pushes
 * through SquareMovement or fires through SquareBulletShot in one of four random directions, then
 * waits a random time.
 */
using UnityEngine;

public class Tuorret : MonoBehaviour {

    float timer;

    public Vector2 timerDur;

	// Use this for initialization
	void Start () {
        // Overwrites any inspector value, so the wait is always between 1 and 3 seconds.
        timerDur = new Vector2(1, 3);
	}
	
	// Update is called once per frame
	void Update () {

        // timer starts at 0, so no wait comes before the first action.
        if (GetComponent<PlayerMovement>().enabled && Time.time > timer)
        {

            // Range(0,100) yields 0 to 99, so values 51 to 99 (49 in 100) push and values 0 to 50
            // (51 in 100) shoot.
            if (Random.Range(0, 100) > 50)
            {
                // Integer Range(0,4) yields 0 to 3, giving each direction equal odds.
                switch (Random.Range(0, 4))
                {
                    case 0:
                        GetComponent<SquareMovement>().Push(Square.Dir.xM);
                        break;

                    case 1:
                        GetComponent<SquareMovement>().Push(Square.Dir.xP);
                        break;

                    case 2:
                        GetComponent<SquareMovement>().Push(Square.Dir.yM);
                        break;

                    case 3:
                        GetComponent<SquareMovement>().Push(Square.Dir.yP);
                        break;
                }
            }
            else {
                switch (Random.Range(0, 4))
                {
                    case 0:
                        GetComponent<SquareBulletShot>().Shot(Square.Dir.xM);
                        break;

                    case 1:
                        GetComponent<SquareBulletShot>().Shot(Square.Dir.xP);
                        break;

                    case 2:
                        GetComponent<SquareBulletShot>().Shot(Square.Dir.yM);
                        break;

                    case 3:
                        GetComponent<SquareBulletShot>().Shot(Square.Dir.yP);
                        break;
                }
            }

            



            // For example, a roll of 1.7 schedules the next action 1.7 seconds from now.
            timer = Time.time + Random.Range(timerDur.x, timerDur.y);
        }
	
	}
}
