/*
 * Keeps the running score and its on-screen text; Awake stores this object in the static instance,
 * which zombies use to add points.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;
    public Text score_text;
    private int score;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        score_text.text = score.ToString("0");
    }

    public void addScore(int score)
    {
        this.score += score;
        score_text.text = this.score.ToString("0");
    }
}
