/*
 * Writes wave numbers into the label on this object, or a three-line settlement tally.
 */
using UnityEngine;

public class WaveView : MonoBehaviour {

    private UILabel WaveText;
    

    void Awake()
    {
        WaveText = GetComponent<UILabel>();
        
    }

    public void UpdateWave(int wave)
    {
        WaveText.text = wave.ToString();
    }

    public void UpdateSettle(int easy, int normal,int hard)
    {
        // For 3, 1 and 0, the text reads "X3", "X1" and "X0" on separate lines.
        WaveText.text = "X"+easy.ToString() +"\n"+ "X" + normal.ToString()+ "\n" + "X" + hard.ToString();
    }

    public void UpdateSettleOver(int wave)
    {
        WaveText.text = wave.ToString();
    }
}
