/*
 * Uses the current dungeon level as the score and keeps the best one in PlayerPrefs under
 * bestScore. CheckForHighScore only updates the HUD, recolouring it when the best is beaten.
 * SaveScore stores a new best and sets gold to 1 once the best reaches scoreGate.
 */
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
    public ChangeScoreOnHud scoreHud;
    public ChangeScoreOnHud bestScoreHud;
    public Color newBestColor;

    void Start()
    {
        bestScoreHud.ChangeText(PlayerPrefs.GetInt("bestScore"));
    }

    public void CheckForHighScore()
    {
        int score = GetComponent<MainGameLoop>().dungeonGen.GetCurrentLVL();
        scoreHud.ChangeText(score);
        // An unset bestScore reads as 0, so any positive level beats it on a first run.
        if (score > PlayerPrefs.GetInt("bestScore"))
        {
            scoreHud.ChangeColor(newBestColor);
        }
    }

    public void SaveScore()
    {
        int score = GetComponent<MainGameLoop>().dungeonGen.GetCurrentLVL();
        if (score > PlayerPrefs.GetInt("bestScore"))
        {
            PlayerPrefs.SetInt("bestScore", score);
        }
        if (PlayerPrefs.GetInt("bestScore") >= PlayerPrefs.GetInt("scoreGate"))
        {
            PlayerPrefs.SetInt("gold", 1);
        }
    }

    public void ChangeScoreGate(int step)
    {
        // Adds step to the stored gate; an unset gate counts as 0, so a first call with step 5
        // stores 5.
        PlayerPrefs.SetInt("scoreGate", PlayerPrefs.GetInt("scoreGate") + step);
    }
}
