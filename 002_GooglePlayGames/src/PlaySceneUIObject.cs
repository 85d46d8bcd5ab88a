/*
 * Holds inspector references to the play scene's buttons, texts and images, and passes itself to
 * HF.GC.Attach on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySceneUIObject : MonoBehaviour
{
    public Button pauseButton;
    public Button findButton;
    public Button shuffleButton;
    public Text gameTitleText;
    public Text liveText;
    public Text scoreText;
    public Text levelText;
    public Image timeImage;
    public Image timingImage;


    void Awake()
    {
        HF.GC.Attach(this);
    }
}
