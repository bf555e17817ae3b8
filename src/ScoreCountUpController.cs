/*
 * Shows the latest score increase as animated text whose outline color reflects the current
 * ScoreController multiplier. It registers itself as the singleton instance that
 * ScoreController.ScoreUpdate calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreCountUpController : SingletonMonoBehaviour<ScoreCountUpController>
{
    [SerializeField] private Color[] multiplicatorColors;
    
    private Text text;
    private Outline outline;
    private Animator anim;

    protected override void Awake()
    {
        base.Awake();
        text = GetComponent<Text>();
        outline = GetComponent<Outline>();
        anim = GetComponent<Animator>();
    }
    
    public void ShowScore(int score)
    {
        anim.SetTrigger("startCountUp");
        text.text = score.ToString("D");
        
        var color = Color.black;

        // Only multipliers 1, 2, 4, 6 and 8 map to colors, in array slots 0 to 4; any other value
        // leaves the outline black.
        switch (ScoreController.multiplicator)
        {
            case 1: color = multiplicatorColors[0]; break;
            case 2: color = multiplicatorColors[1]; break;
            case 4: color = multiplicatorColors[2]; break;
            case 6: color = multiplicatorColors[3]; break;
            case 8: color = multiplicatorColors[4]; break;
            default: break;
        }
        
        outline.effectColor = color;
    }
    
    

}
