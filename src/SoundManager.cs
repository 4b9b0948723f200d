/*
 * Holds one AudioSource per game event and plays it on request for other scripts, which reach it
 * through the static Inst set in Awake. Each play method first checks a PlayerPrefs integer. Some
 * sounds need "Exp_status" to equal 1, others need "Sound" to equal 0, and background music needs
 * "Music" to equal 0. PlayAudioSource is the one call that starts any clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource bounceAudio;
    public AudioSource buttonAudio;
    public AudioSource coinAudio;
    public AudioSource gameOverAudio;
    public AudioSource giftfallAudio;

    public AudioSource backGroundAudio;

    public AudioSource HighScoreAudio;

    public AudioSource challengeCompleteAudio;

    public AudioSource magnetCollectAudio;
    public AudioSource starPowerAudio;
    public AudioSource powerBallAudio;
    public AudioSource bumbBlastAudio;
    public AudioSource trioPowerAudio;
    public AudioSource wallBrekerAudio;

    public static SoundManager Inst;

    void Awake()
    {
        // Inst is overwritten by whichever SoundManager wakes last, and StoreScript reaches its
        // sounds only through it.
        Inst = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayAudioSource(AudioSource audioSource)
    {
        audioSource.Play();
    }

    public void PlayBounceAudio()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so sounds gated on "Exp_status" stay
        // silent until that key is stored as 1, while sounds gated on "Sound" play by default.
        if (PlayerPrefs.GetInt("Exp_status")==1)
            PlayAudioSource(bounceAudio);

    }
    public void PlayButtonAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
            PlayAudioSource(buttonAudio);

    }
    public void PlayCoinAudio()
    {
        if (PlayerPrefs.GetInt("Exp_status") == 1)
            PlayAudioSource(coinAudio);
    }
    public void PlayGameOverAudio()
    {

        if (PlayerPrefs.GetInt("Exp_status") == 1)
        {
            // The isPlaying check stops repeated game-over calls from restarting the clip while it
            // is still sounding.
            if (!gameOverAudio.isPlaying)
            {
                PlayAudioSource(gameOverAudio);
            }
           
        }
    }

    public void HighScoreSoundOnce()
    {
        if(PlayerPrefs.GetInt("Sound")==0)
        PlayAudioSource(HighScoreAudio);
    }


    public void MagnetCollectAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
            PlayAudioSource(magnetCollectAudio);
    }
    public void StarPowerAudio()
    {
        if (PlayerPrefs.GetInt("Exp_status") == 1)
            PlayAudioSource(starPowerAudio);
    }
    public void PowerBallAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
            PlayAudioSource(powerBallAudio);
    }
    public void BumbBlastAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
            PlayAudioSource(bumbBlastAudio);
    }
    public void TrioPowerAudio()
    {
        if (PlayerPrefs.GetInt("Exp_status") == 1)
            PlayAudioSource(trioPowerAudio);
    }
    public void WallBrekerAudio()
    {
        if (PlayerPrefs.GetInt("Exp_status") == 1)
            PlayAudioSource(wallBrekerAudio);
    }



    public void PlayBackGroundMusic()
    {
        // Any nonzero "Music" value stops the background source instead, so calling this after the
        // setting changes also turns playing music off.
        if(PlayerPrefs.GetInt("Music")==0)
        PlayAudioSource(backGroundAudio);
        else
        {
            StopBackGroundMusic();
        }
    }

    public void StopBackGroundMusic()
    {
        backGroundAudio.Stop();
    }

    //Challenge System

    public void ChallengeCompletedAudio()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
            PlayAudioSource(challengeCompleteAudio);
    }

 }
