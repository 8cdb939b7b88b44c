/*
 * Handles one side of a ball game. When a ball hits this goal, its sprites blink in the opponent's
 * color, the opponent's score rises and the opponent's board updates. Once the opponent passes
 * four points, footBaller.BackToNormal is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class Goal : MonoBehaviour {
    public List<SpriteRenderer> sprites;
    public int score;
    public Goal opponent;
    public Color color;
    public List<Sprite> scoreSprites;
    public SpriteRenderer scoreBoard;
    public bool player;
    public FootBaller footBaller;
    

    public void Score() {
        for(int i = 0; i < sprites.Count; i++) {
            sprites[i].GetComponent<DepthColoring>().Blink(opponent.color);
        }
        opponent.score++;
        opponent.UpScoreBoard();
        // This is true from the fifth point on, and each later point calls BackToNormal again.
        if (opponent.score >4) {
            footBaller.BackToNormal();
        }
    }

    public void UpScoreBoard() {
        // scoreSprites is indexed by score, so it needs six entries (0 to 5). Beyond 5, the board
        // keeps its last sprite.
        if (score <= 5) {
            scoreBoard.GetComponent<SpriteRenderer>().sprite = scoreSprites[score];
        }
    }

    void OnCollisionEnter2D(Collision2D body) {
        if (body.collider.tag == "ball") {
            Score();
        }
    }

    // Use this for initialization
    void Start () {
        
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
