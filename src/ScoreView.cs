/*
 * Writes a score number into the label on the same object; Init fetches that label again.
 */
using UnityEngine;

public class ScoreView : MonoBehaviour
{
    private UILabel scoreText;
    void Awake()
    {
        scoreText = GetComponent<UILabel>();
    }    

    public void Init()
    {
        scoreText = GetComponent<UILabel>();
    }

    public void UpdateScore(int score)
    {
        scoreText.text = score.ToString();
    }
}
