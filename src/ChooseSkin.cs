/*
 * Runs the skin selection screen. On enable it hides the lock overlay of each paid skin 10 to 17
 * whose purchase flag "SkinNNBuy" is 1 in PlayerPrefs. On start it finds the SnakeMovement on the
 * object tagged SnakeManager and highlights the frame of the saved "Skin" index. SelectSkin,
 * called with a tapped index, plays a button sound, saves the index unless that skin is locked,
 * sets the snake's follow distance and lerp times for it, moves the highlight and re-sprites the
 * preview and every body part. Start must run before SelectSkin, because SM is only assigned
 * there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseSkin : MonoBehaviour
{
    //Snake Manager
    [Header("Snake Manager")]
    private SnakeMovement SM;

    // IPhone X UI Safe Area
    [Header("IPhone X UI Safe Area")]
    public Transform backBtn;
    public Transform chooseSkinText;
    public Transform ChooseSkinIcon;

    // Choose Skin Elements
    public Image[] selectedSnakeFrame;
    /// <summary>
    /// Preview image; SelectSkin sets its sprite from selectSnakeFace using the saved Skin value.
    /// </summary>
    public Image selectSnake;
    /// <summary>
    /// Indexed by the saved Skin value, so it needs an entry for every index SelectSkin can save.
    /// </summary>
    public Sprite[] selectSnakeFace;

    //Lock Select Skin Img
    public Image skin10LockFrame;
    /// <summary>
    /// Overlays for paid skins 10 to 17; OnEnable hides each one whose purchase flag is set, and
    /// nothing in this class shows them again.
    /// </summary>
    public Image skin11LockFrame;
    public Image skin12LockFrame;
    public Image skin13LockFrame;
    public Image skin14LockFrame;
    public Image skin15LockFrame;
    public Image skin16LockFrame;
    public Image skin17LockFrame;

    /// <summary>
    /// Runs each time the screen is enabled, so a skin bought while the screen was hidden shows
    /// unlocked the next time. GetInt returns 0 for a missing key, which keeps that lock overlay
    /// visible.
    /// </summary>
    private void OnEnable()
    {
        //Lock Skin Show
        if (PlayerPrefs.GetInt("Skin10Buy") == 1)
        {
            skin10LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin11Buy") == 1)
        {
            skin11LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin12Buy") == 1)
        {
            skin12LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin13Buy") == 1)
        {
            skin13LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin14Buy") == 1)
        {
            skin14LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin15Buy") == 1)
        {
            skin15LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin16Buy") == 1)
        {
            skin16LockFrame.enabled = false;
        }
        if (PlayerPrefs.GetInt("Skin17Buy") == 1)
        {
            skin17LockFrame.enabled = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        //Snake Manager
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();

        // Clears every highlight, then lights the saved skin's frame; with no saved key GetInt
        // returns 0, so the first frame is lit. The saved index must be below the array's length.
        for (int i = 0; i < selectedSnakeFrame.Length; i++)
        {
            selectedSnakeFrame[i].enabled = false;
        }
        selectedSnakeFrame[PlayerPrefs.GetInt("Skin")].enabled = true;
    }

    /// <summary>
    /// Skins 0 to 9 are always applied; 10 to 17 only when their SkinNNBuy flag is 1, otherwise
    /// PlayerPrefs and the snake settings keep the previous skin. Every applied case sets LerpTimeX
    /// to 0.2; only mindistance and LerpTimeY differ per skin.
    /// </summary>
    public void SelectSkin(int val)
    {
        SoundManager.Inst.PlayButtonAudio();
        // Example: val 6 saves Skin=6 and sets mindistance 0.18, LerpTimeY 0.1; val 10 with
        // Skin10Buy unset saves nothing and leaves the snake settings unchanged.
        switch (val)
        {
            case 0:
                print("Skin - 1");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.1f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 1:
                print("Skin - 2");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.1f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 2:
                print("Skin - 3");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.1f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 3:
                print("Skin - 4");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.1f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 4:
                print("Skin - 5");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.1f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 5:
                print("Skin - 6");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.1f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 6:
                print("Skin - 7");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.18f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.1f;
                break;
            case 7:
                print("Skin - 8");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.15f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.12f;
                break;
            case 8:
                print("Skin - 9");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.13f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.12f;
                break;
            case 9:
                print("Skin - 10");
                PlayerPrefs.SetInt("Skin", val);
                SM.mindistance = 0.10f;
                SM.LerpTimeX = 0.2f;
                SM.LerpTimeY = 0.15f;
                break;
            case 10:
                print("Skin - 10");
                // Purchase check: the skin is saved and applied only when this flag is 1.
                if (PlayerPrefs.GetInt("Skin10Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.26f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.1f;
                }
                break;
            case 11:
                print("Skin - 11");
                if (PlayerPrefs.GetInt("Skin11Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.1f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.14f;
                }
                break;
            case 12:
                print("Skin - 12");
                if (PlayerPrefs.GetInt("Skin12Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.08f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.16f;
                }
                break;
            case 13:
                print("Skin - 13");
                if (PlayerPrefs.GetInt("Skin13Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.08f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.15f;
                }
                break;
            case 14:
                print("Skin - 14");
                if (PlayerPrefs.GetInt("Skin14Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.13f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.12f;
                }
                break;
            case 15:
                print("Skin - 15");
                if (PlayerPrefs.GetInt("Skin15Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.15f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.12f;
                }
                break;
            case 16:
                print("Skin - 16");
                if (PlayerPrefs.GetInt("Skin16Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.23f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.1f;
                }
                break;
            case 17:
                print("Skin - 17");
                if (PlayerPrefs.GetInt("Skin17Buy") == 1)
                {
                    PlayerPrefs.SetInt("Skin", val);
                    SM.mindistance = 0.15f;
                    SM.LerpTimeX = 0.2f;
                    SM.LerpTimeY = 0.1f;
                }
                break;
            // Any other value changes no saved setting; the steps below still run with it.
            default:
                print("Incorrect Skin Select.");
                break;
        }

        // The highlight follows val, not the saved Skin value.
        for (int i = 0; i < selectedSnakeFrame.Length; i++)
        {
            selectedSnakeFrame[i].enabled = false;
        }

        selectedSnakeFrame[val].enabled = true;

        // Reads the saved Skin back, so after a refused locked skin the preview stays on the
        // previous choice.
        selectSnake.sprite = selectSnakeFace[PlayerPrefs.GetInt("Skin")];

        // Re-sprites the live snake: BodyParts[0] gets the face sprite and every later part the
        // body sprite, both picked from SkinManager.Inst by the saved skin index.
        for (int i = 0; i < SM.BodyParts.Count; i++)
        {
            if (i == 0)
            {
                SM.BodyParts[i].GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeFace[PlayerPrefs.GetInt("Skin")];
            }
            else
            {
                SM.BodyParts[i].GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeBody[PlayerPrefs.GetInt("Skin")];
            }
        }
    }
}
