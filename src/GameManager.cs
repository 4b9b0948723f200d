/*
 * Runs the settings screen for sound, music and vibration, and seeds save data on first launch.
 * Each setting is an int in PlayerPrefs where 0 means on and 1 means off. Start draws the three
 * toggles from those values. The On* button handlers flip a value, play the matching animation,
 * and swap the sprites once the clip has finished. Index 0 of the two sprite arrays is the on look
 * and index 1 the off look, shared by all three toggles. Music is the only setting that also
 * starts or stops playback through SoundManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    //Checkbox (SOUND,MUSIC,VIBRATION)
    public Sprite[] soundOnOffSprite;
    public Sprite[] soundOnOffLineSprite;

    //Checkbox (SOUND)
    public Animation soundOnAnimation;
    public Animation soundOffAnimation;
    public Image soundImage;
    public Image soundImageLine;

    //Checkbox (MUSIC)
    public Animation MusicOnAnimation;
    public Animation MusicOffAnimation;
    public Image musicImage;
    public Image musicImageLine;

    //Checkbox (VIBRATION)
    public Animation vibrationOnAnimation;
    public Animation vibrationOffAnimation;
    public Image vibrationImage;
    public Image vibrationImageLine;

    private void Awake()
    {
        // Set in Awake so the frame cap is requested before this object's Start runs.
        Application.targetFrameRate = 200;
    }

    void Start()
    {
        AnalyticsManager.Instance.AppOpen();

        // GetInt returns 0 for a missing key, so this block runs only when the key is absent and
        // then sets it to 1 so it does not run again. It turns all three settings on (0), grants
        // 5000 coins and 5 of each power-up, and stores a guest user name.
        if (PlayerPrefs.GetInt("WormRace") == 0)
        {
            PlayerPrefs.SetInt("WormRace", 1);
            PlayerPrefs.SetInt("Skin", 0);
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.SetInt("Vibration", 0);
            PlayerPrefs.SetInt("Coin", 5000);
            PlayerPrefs.SetInt("Magnet", 5);
            PlayerPrefs.SetInt("StarPower", 5);
            PlayerPrefs.SetInt("PowerBall", 5);
            PlayerPrefs.SetInt("Bumb", 5);
            PlayerPrefs.SetInt("Trio", 5);
            PlayerPrefs.SetInt("WallBreker", 5);

            // Guest Name
            PlayerPrefs.SetString("UserName", "Guest 1267");
        }
        // Must run after the seeding above so the toggles read the seeded values.
        SoundOnOffCheck();
        MusicOnOffCheck();
        VibrationOnOffCheck();
    }

    void SoundOnOffCheck()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            // The knob's y offset shows the state: 20 for on, 5 for off.
            soundOnAnimation.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20);
            soundImage.sprite = soundOnOffSprite[0];
            soundImageLine.sprite = soundOnOffLineSprite[0];
        }
        else
        {
            soundOnAnimation.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
            soundImage.sprite = soundOnOffSprite[1];
            soundImageLine.sprite = soundOnOffLineSprite[1];
        }
    }

    void MusicOnOffCheck()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            MusicOnAnimation.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20);
            musicImage.sprite = soundOnOffSprite[0];
            musicImageLine.sprite = soundOnOffLineSprite[0];
            // At start-up, music plays only when the stored setting is on.
            SoundManager.Inst.PlayBackGroundMusic();
        }
        else
        {
            MusicOffAnimation.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
            musicImage.sprite = soundOnOffSprite[1];
            musicImageLine.sprite = soundOnOffLineSprite[1];
        }
    }

    void VibrationOnOffCheck()
    {
        if (PlayerPrefs.GetInt("Vibration") == 0)
        {
            vibrationOnAnimation.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 20);
            vibrationImage.sprite = soundOnOffSprite[0];
            vibrationImageLine.sprite = soundOnOffLineSprite[0];
        }
        else
        {
            vibrationOffAnimation.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5);
            vibrationImage.sprite = soundOnOffSprite[1];
            vibrationImageLine.sprite = soundOnOffLineSprite[1];
        }
    }

    public void OnSound()
    {
        SoundManager.Inst.PlayButtonAudio();
        StartCoroutine("OnSoundCoroutine");
    }

    IEnumerator OnSoundCoroutine()
    {
        // The preference is flipped before the animation plays, so a second tap during the wait
        // reads the new value and flips it back. The sprites are swapped only after the clip
        // length has passed.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            soundOffAnimation.Play("OffAnimation");
            yield return new WaitForSeconds(soundOffAnimation.clip.length);
            soundImage.sprite = soundOnOffSprite[1];
            soundImageLine.sprite = soundOnOffLineSprite[1];
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundOnAnimation.Play("OnAnimation");
            yield return new WaitForSeconds(soundOnAnimation.clip.length);
            soundImage.sprite = soundOnOffSprite[0];
            soundImageLine.sprite = soundOnOffLineSprite[0];
        }
    }

    public void OnMusic()
    {
        SoundManager.Inst.PlayButtonAudio();
        StartCoroutine("OnMusicCoroutine");
    }

    IEnumerator OnMusicCoroutine()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            MusicOffAnimation.Play("OffAnimation");

            // Playback stops right away, while the sprite change waits for the animation.
            SoundManager.Inst.StopBackGroundMusic();

            yield return new WaitForSeconds(MusicOffAnimation.clip.length);
            musicImage.sprite = soundOnOffSprite[1];
            musicImageLine.sprite = soundOnOffLineSprite[1];
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            MusicOnAnimation.Play("OnAnimation");

            SoundManager.Inst.PlayBackGroundMusic();

            yield return new WaitForSeconds(MusicOnAnimation.clip.length);
            musicImage.sprite = soundOnOffSprite[0];
            musicImageLine.sprite = soundOnOffLineSprite[0];
        }
    }

    public void OnVibration()
    {
        SoundManager.Inst.PlayButtonAudio();
        // Unlike the sound and music handlers, this starts the coroutine from its IEnumerator
        // rather than by name.
        StartCoroutine(OnVibrationCoroutine());
    }

    IEnumerator OnVibrationCoroutine()
    {
        if (PlayerPrefs.GetInt("Vibration") == 0)
        {
            PlayerPrefs.SetInt("Vibration", 1);
            vibrationOffAnimation.Play("OffAnimation");
            yield return new WaitForSeconds(vibrationOffAnimation.clip.length);
            vibrationImage.sprite = soundOnOffSprite[1];
            vibrationImageLine.sprite = soundOnOffLineSprite[1];
        }
        else
        {
            PlayerPrefs.SetInt("Vibration", 0);
            vibrationOnAnimation.Play("OnAnimation");
            yield return new WaitForSeconds(vibrationOnAnimation.clip.length);
            vibrationImage.sprite = soundOnOffSprite[0];
            vibrationImageLine.sprite = soundOnOffLineSprite[0];
        }
    }
}
