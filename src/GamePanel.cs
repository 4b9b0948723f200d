/*
 * Keeps the in-game power-up counters in step with the counts saved in PlayerPrefs, refreshing
 * them each time the panel is enabled and whenever UpdatePowerText is called. The panel is exposed
 * to other scripts through a static Inst.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; holds whichever panel instance woke last.
    /// </summary>
    public static GamePanel Inst;

    [Header("IPhone X UI Safe Area")]
    public Transform footerImg;
    public Transform pauseImg;
    public Transform scoreImg;

    [Header("Power Management")]
    public Text MagnetText;
    public Text PowerBallText;
    public Text BumbText;
    public Text WallBrekerText;

    void OnEnable()
    {
        MagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        PowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        BumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        WallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
    }

    void Awake()
    {
        Inst = this;
    }

    void Start()
    {
     
    }

    /// <summary>
    /// Call this after changing a power-up count in PlayerPrefs so the shown numbers match.
    /// </summary>
    public void UpdatePowerText()
    {
        MagnetText.text = PlayerPrefs.GetInt("Magnet").ToString();
        PowerBallText.text = PlayerPrefs.GetInt("PowerBall").ToString();
        BumbText.text = PlayerPrefs.GetInt("Bumb").ToString();
        WallBrekerText.text = PlayerPrefs.GetInt("WallBreker").ToString();
    }
}
