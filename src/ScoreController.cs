/*
 * Keeps the running score and rating counts in static fields shared across the game, applies the
 * multiplier to each increment and shows the total in a UI text every frame. Loading a level
 * clears both the score state and the mail count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreController : MonoBehaviour {

    public Text scoreText;
    public static int score = 0;
    public static int lastScoreUp = 0;
    public static int SurvivorPoints = 500;

    public static int goodCount = 0;
    public static int greatCount = 0;
    public static int perfectCount = 0;

    public static int goodScore = 200;
    public static int greatScore = 400;
    public static int perfectScore = 600;

    public static int multiplicator = 1;

    private static Score lastScore = new Score(0, 0, 0, 0, 0, 0, 0);
    
    

    private void Update()
    {
        scoreText.text = score.ToString("D");
    }

    private void OnMailCollected()
    {
    }

    public static void ScoreUpdate(int scoreIncrement)
    {
        score += scoreIncrement* multiplicator;
        // The multiplied increment goes to the count-up display; for example, 300 at multiplier 2
        // gives 600.
        lastScoreUp = scoreIncrement * multiplicator;
        ScoreCountUpController.Instance.ShowScore(lastScoreUp);
    }

    public static Score GetAndResetScore()
    {
        // The snapshot has to be taken before ResetScore clears the fields it reads.
        lastScore = new Score(score, goodCount, greatCount, perfectCount, goodScore, greatScore, perfectScore);
        ResetScore();
        return lastScore;
    }

    public static void ResetScore()
    {
        score = 0;
        goodCount = 0;
        greatCount = 0;
        perfectCount = 0;
        multiplicator = 1;
    }

    private void OnLevelWasLoaded(int level)
    { 
        ResetScore();
        MailController.ResetMailCount();
    }
}
