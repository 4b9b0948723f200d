/*
 * Sets up one of thirty snake challenges from a button press and opens the popup that describes
 * it. OnChallenges writes the challenge number, its goal values and its labels into the shared
 * GameController, then trims or grows the BodyParts list on SnakeMovement to the length that
 * challenge starts with. Challenge_cancel plays the popup's close clip and hides the popup once
 * the clip ends. Challenge_Start hides the popup at once, switches panels and canvas groups
 * through GC, and sets GC.isChallenge. Start must run before OnChallenges because every case reads
 * SM, and Challenge_Start only flips flags, so the challenge it starts is whichever one
 * OnChallenges last prepared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the popup references and performs challenge setup; the goal values, timers and counters it
/// writes are fields of GC, not of this class.
/// </summary>
public class ChallengesManager : MonoBehaviour
{

    [Header("Managers")]
    public GameController GC;

    [Header("Snake Manager")]
    private SnakeMovement SM;
    
    [Header("Panel - Challenge Popup")]
    public GameObject challengePopup;
    /// <summary>
    /// Clips are played by name, so this component must contain clips named
    /// ChallengePopupOpen_Animation and ChallengePopupClose_Animation; the close coroutine also
    /// reads that clip's length to time its wait.
    /// </summary>
    public Animation ChallengePopup_Animation;
    /// <summary>
    /// Receives the heading "Challenge N", with N equal to the case value.
    /// </summary>
    public Text titalChallenge;
    /// <summary>
    /// Each case writes the same instruction into this text and into startChallengeTxt, so changing
    /// a goal means editing both strings, the GC.challengeTxt label and any goal value set in GC.
    /// </summary>
    public Text ChallengeInstructions;
    public Text startChallengeTxt;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the SnakeMovement from the first active object tagged SnakeManager. If no such
        // object exists when Start runs, the lookup returns null and GetComponent throws, which
        // leaves SM null for every later OnChallenges call.
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
    }

    //Open Challenges CHallenge & Levels

    public void OnChallenges(int val)
    {
        // Entry point for the challenge buttons; val is the challenge number from 1 to 30. Every
        // valid case follows the same steps: record the number, open the popup, write the three
        // labels, set any goal value, then resize the snake. The button sound plays before val is
        // checked, so an invalid value still plays it.
        SoundManager.Inst.PlayButtonAudio();

        // Both outcome flags are cleared before the switch, so even a val that falls through to
        // default leaves them false.
        GC.isChallengeComp = false;
        GC.isChallengeFailed = false;

        // Most cases resize SM.BodyParts in place. Parts past index 3 have their GameObjects
        // destroyed and their entries removed; a snake of 1 or 0 parts gets 3 or 4 AddBodyPart
        // calls scheduled through Invoke. Those calls run 0.1 seconds later, so none has run yet
        // when later lines of this method read BodyParts.Count. A snake of 2 or 3 parts matches
        // none of those branches and keeps its length.
        switch (val)
        {
            //1
            case 1:
                print("Challenge - 1");
                // GC.currentChallenge always equals the case value; a new case must keep the two
                // in step.
                GC.currentChallenge = 1;
                // Activated before the open clip plays; it stays active until Challenge_cancel or
                // Challenge_Start turns it off.
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                // Goal counter for challenge 1, set to the three blocks named in the text. Only
                // cases 11 and 22 set the matching 20 and 30 counters.
                GC.tenOrMoreBlockBreak = 3;
                titalChallenge.text = "Challenge 1";
                // The "\n" breaks the instruction over two lines in the Text component.
                ChallengeInstructions.text = "Break 3 blocks \nof 10 or more";
                startChallengeTxt.text = "Break 3 blocks \nof 10 or more";
                // Short label shown during play, kept apart from the longer popup instruction.
                GC.challengeTxt.text = "3 blocks > 10";

                // Trims a longer snake to its first 4 parts, indices 0 to 3. With 10 parts, the
                // loop destroys the GameObjects at indices 4 to 9, then RemoveRange(4, 6) drops
                // those six entries and leaves Count at 4.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        // Destroy only queues the object for removal after the current frame's
                        // update and does not touch the list, so the loop bound stays fixed while
                        // the objects are queued.
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    // The entries are removed only after every GameObject has been queued.
                    // Reversing the order would lose the references and leave those parts' objects
                    // in the scene.
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    // One part plus three scheduled calls gives the 4-part base once the calls
                    // run.
                    for (int i = 0; i < 3; i++)
                    {
                        // AddBodyPart is named by string, so the compiler will not catch a rename
                        // of that method on SnakeMovement.
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    // From an empty list, all four base parts come from scheduled calls.
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //2
            case 2:
                print("Challenge - 2");
                // Second challenge: reach 30 parts from the standard 4-part start.
                GC.currentChallenge = 2;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 2";
                ChallengeInstructions.text = "Get a snake \nof 30 balls";
                startChallengeTxt.text = "Get a snake \nof 30 balls";
                // The label starts at 4 because the snake begins this challenge with 4 parts; 30
                // is the target from the instruction.
                GC.challengeTxt.text = "4/30";

                // Same trim-or-grow step as challenge 1, ending at 4 parts for counts of 0, 1 or
                // more than 4.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //3
            case 3:
                print("Challenge - 3");
                // Score challenges 3, 12, 21 and 30 set no goal value in GC here; only the label
                // carries the target.
                GC.currentChallenge = 3;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 3";
                ChallengeInstructions.text = "Score 20 points";
                startChallengeTxt.text = "Score 20 points";
                // The score label starts at 0 and shows the 20-point target.
                GC.challengeTxt.text = "0/20";

                // Standard 4-part start, so the score run begins from the same snake length every
                // time.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //4
            case 4:
                print("Challenge - 4");
                // First survival challenge. The timer, a 100-part snake and an emptied food field
                // are all prepared below.
                GC.currentChallenge = 4;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 4";
                ChallengeInstructions.text = "Survive 00:45 \n-with 100 balls \n-at Super Speed 1";
                startChallengeTxt.text = "Survive 00:45 \n-with 100 balls \n-at Super Speed 1";
                GC.challengeTxt.text = "00:45";
                // Timer is in seconds: 45 matches the "00:45" label.
                GC.Timer = 45;

                // The 4-part base is restored first so the 96-part top-up below always starts from
                // the same count, apart from the 2 and 3 cases that keep their length.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // Adds 96 parts on top of the 4-part base, head included, giving the 100 balls of
                // the text.
                for (int i = 0; i < 96; i++)
                {
                    // All 96 calls share the same 0.1 second delay, so they run together instead
                    // of spreading over time.
                    SM.Invoke("AddBodyPart", 0.1f);
                }

                // Removes every currently active object tagged Food at the moment of the call, so
                // the survival run starts with no food on the field. Inactive objects are not
                // found by this search.
                foreach (GameObject item in GameObject.FindGameObjectsWithTag("Food"))
                {
                    Destroy(item);
                }
                break;

            //5
            case 5:
                print("Challenge - 5");
                // Challenge 5 has the same 100-part start as challenge 4 but a shorter timer and
                // no food clearing.
                GC.currentChallenge = 5;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 5";
                ChallengeInstructions.text = "Die in less then 00:25 \n- With 100 balls";
                startChallengeTxt.text = "Die in less then 00:25 \n- With 100 balls";
                GC.challengeTxt.text = "Die: 100 00:25";
                // 25 seconds, matching "00:25".
                GC.Timer = 25;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // Same 96-part top-up as challenge 4, so the snake starts at 4 + 96 parts.
                for (int i = 0; i < 96; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }
                break;

            //6
            case 6:
                print("Challenge - 6");
                // Timed-play challenge; no snake top-up, only the 4-part base.
                GC.currentChallenge = 6;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 6";
                ChallengeInstructions.text = "Play Total 01:00 min";
                startChallengeTxt.text = "Play total 01:00 min";
                // The label shows time left over total time and starts full.
                GC.challengeTxt.text = "01:00 / 01:00";
                // 60 seconds is "01:00"; challenges 15 and 24 use 180 for "03:00" and 240 for
                // "04:00".
                GC.Timer = 60;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //7
            case 7:
                print("Challenge - 7");
                // Scoring challenge with a 100-part snake and a 35-second limit; food is not
                // cleared here.
                GC.currentChallenge = 7;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 7";
                ChallengeInstructions.text = "Score 750 in less then 00:35\n- Invincible";
                startChallengeTxt.text = "Score 750 in less then 00:35\n- Invincible";
                GC.challengeTxt.text = "0/750 00:35";
                // 35 seconds, matching "00:35".
                GC.Timer = 35;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // 4 + 96 = 100 parts, the same top-up as challenges 4 and 5.
                for (int i = 0; i < 96; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }
                break;

            //8
            case 8:
                print("Challenge - 8");
                // Distance challenge played with a single part instead of the 4-part base.
                GC.currentChallenge = 8;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 8";
                ChallengeInstructions.text = "Travel 100m \n- Only one ball";
                startChallengeTxt.text = "Travel 100m \n- Only one ball";
                GC.challengeTxt.text = "0m / 100m";
                // Distance state is reset in every distance challenge (8, 10, 19, 20 and 29), so
                // progress from an earlier run does not carry over; maxMeter holds the metre
                // target from the text.
                GC.distanceTravelled = 0f;
                GC.lastPosition = Vector3.zero;
                GC.maxMeter = 100;

                // Keeps only the part at index 0. With 4 parts, indices 1 to 3 are destroyed and
                // RemoveRange(1, 3) leaves Count at 1.
                if (SM.BodyParts.Count > 1)
                {
                    for (int i = 1; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(1, SM.BodyParts.Count - 1);
                }
                // A separate check, not an else: after trimming the count is 1, so this fires only
                // when the list was already empty.
                if (SM.BodyParts.Count == 0)
                {
                    // Zero delay instead of the 0.1 used elsewhere, though the part is still added
                    // through Invoke rather than by a direct call.
                    SM.Invoke("AddBodyPart", 0f);
                }
                break;

            //9
            case 9:
                print("Challenge - 9");
                // Block-total challenge; the counter is reset below so counting starts from zero.
                GC.currentChallenge = 9;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 9";
                ChallengeInstructions.text = "Destroy Total 15 blocks";
                startChallengeTxt.text = "Destroy Total 15 blocks";
                GC.challengeTxt.text = "0 / 15";
                // Cleared so blocks destroyed before this challenge do not count toward the 15;
                // challenges 18 and 27 reset it the same way.
                GC.totalDestroyBlock = 0;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //10
            case 10:
                print("Challenge - 10");
                // Combines a distance target with a time limit: 90 metres within 30 seconds.
                GC.currentChallenge = 10;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 10";
                ChallengeInstructions.text = "Travel 90m in less then 00:30 \n- Longer snake = faster snake";
                startChallengeTxt.text = "Travel 90m in less then 00:30 \n- Longer snake = faster snake";
                GC.challengeTxt.text = "00m / 90m 00:30";
                // Same distance reset as challenge 8, here with a 90 metre target.
                GC.distanceTravelled = 0f;
                GC.lastPosition = Vector3.zero;
                GC.maxMeter = 90;
                // 30 seconds, matching the "00:30" in the label.
                GC.Timer = 30;

                // Uses the 4-part base, unlike the single-part distance challenges 8 and 19.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //11
            case 11:
                print("Challenge - 11");
                GC.currentChallenge = 11;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 11";
                ChallengeInstructions.text = "Break 3 blocks of 20 or more";
                startChallengeTxt.text = "Break 3 blocks of 20 or more";
                GC.challengeTxt.text = "3 blocks > 20";

                // Goal counter of three blocks for the 20-or-more rule, set after the labels;
                // challenge 1 uses tenOrMoreBlockBreak instead.
                GC.TwentyOrMoreBlockBreak = 3;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //12
            case 12:
                print("Challenge - 12");
                GC.currentChallenge = 12;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 12";
                ChallengeInstructions.text = "Score 40 points";
                startChallengeTxt.text = "Score 40 points";
                // Label starts at 0 with the 40-point target.
                GC.challengeTxt.text = "0/40";

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //13
            case 13:
                print("Challenge - 13");
                GC.currentChallenge = 13;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 13";
                ChallengeInstructions.text = "Get a snake of 50 balls";
                startChallengeTxt.text = "Get a snake of 50 balls";
                // Starts at 4, the base length after resizing, with 50 as the target.
                GC.challengeTxt.text = "4/50";

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;
            //14
            case 14:
                print("Challenge - 14");
                // Survival set-up matching challenge 4: timer, 100 parts and food cleared.
                GC.currentChallenge = 14;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 14";
                ChallengeInstructions.text = "Survive 00:45 \n- with 100 balls \n- at super Speed 2";
                startChallengeTxt.text = "Survive 00:45 \n- with 100 balls \n- at super Speed 2";
                GC.challengeTxt.text = "00:45";
                // 45 seconds, matching "00:45".
                GC.Timer = 45;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // 96 parts on the 4-part base, giving 100.
                for (int i = 0; i < 96; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }

                // Clears the active food objects, as in challenges 4 and 25.
                foreach (GameObject item in GameObject.FindGameObjectsWithTag("Food"))
                {
                    Destroy(item);
                }
                break;

            //15
            case 15:
                print("Challenge - 15");
                GC.currentChallenge = 15;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 15";
                ChallengeInstructions.text = "Play Total 03:00 min";
                startChallengeTxt.text = "Play total 03:00 min";
                GC.challengeTxt.text = "03:00 / 03:00";
                // 180 seconds shown as "03:00".
                GC.Timer = 180;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //16
            case 16:
                print("Challenge - 16");
                // Short-survival challenge starting at 125 parts.
                GC.currentChallenge = 16;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 16";
                ChallengeInstructions.text = "Die in less than 00:20 \n- with 125 balls";
                startChallengeTxt.text = "Die in less than 00:20 \n- with 125 balls";
                GC.challengeTxt.text = "Die: 125 00:20";
                // 20 seconds, matching "00:20".
                GC.Timer = 20;

                // Trims to 4 parts first, so the later top-up starts from the base.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }

                if (SM.BodyParts.Count > 124)
                {
                    for (int i = 124; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(124, SM.BodyParts.Count - 124);
                }

                // A new if rather than an else: after the trim, a count of 4 matches neither
                // branch, so only a snake of 1 or 0 parts gets the base calls here.
                if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // 121 more parts on top of the base. From 4 this gives 4 + 121 = 125; from 1 it
                // gives 1 + 3 + 121 = 125; from 0 it gives 0 + 4 + 121 = 125.
                for (int i = 0; i < 121; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }


                break;

            //17
            case 17:
                print("Challenge - 17");
                // Scoring challenge like 7 with a higher target and a shorter limit.
                GC.currentChallenge = 17;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 17";
                ChallengeInstructions.text = "score 850 in less then 00:30 \n- Invincible";
                startChallengeTxt.text = "score 850 in less then 00:30 \n- Invincible";
                GC.challengeTxt.text = "0/850 00:30";
                // 30 seconds, matching "00:30".
                GC.Timer = 30;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // 4 + 96 = 100 parts; food is left in place.
                for (int i = 0; i < 96; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }
                break;

            //18
            case 18:
                print("Challenge - 18");
                GC.currentChallenge = 18;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 18";
                ChallengeInstructions.text = "Destroy Total 30 blocks";
                startChallengeTxt.text = "Destroy Total 30 blocks";
                GC.challengeTxt.text = "0 / 30";
                // Resets the block total for the 30-block target.
                GC.totalDestroyBlock = 0;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;
            //19
            case 19:
                print("Challenge - 19");
                // Single-part distance challenge like 8, with a 300 metre target.
                GC.currentChallenge = 19;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 19";
                ChallengeInstructions.text = "Travel 300m \n- Only one ball";
                startChallengeTxt.text = "Travel 300m \n- Only one ball";
                GC.challengeTxt.text = "0m / 300m";
                // Distance state reset, with a 300 metre target.
                GC.distanceTravelled = 0f;
                GC.lastPosition = Vector3.zero;
                GC.maxMeter = 300;

                // Keeps only the part at index 0. When Count is exactly 1, RemoveRange(1, 0)
                // removes nothing.
                if (SM.BodyParts.Count > 0)
                {
                    for (int i = 1; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(1, SM.BodyParts.Count - 1);
                }
                else
                {
                    // Reached only when the list is empty; a single part is scheduled with no
                    // delay.
                    SM.Invoke("AddBodyPart", 0f);
                }
                break;
            //20
            case 20:
                print("Challenge - 20");
                // Timed distance challenge: 135 metres within 45 seconds.
                GC.currentChallenge = 20;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 20";
                ChallengeInstructions.text = "Travel 135m in less then 00:45 \n- Longer snake = faster snake";
                startChallengeTxt.text = "Travel 135m in less then 00:45 \n- Longer snake = faster snake";
                GC.challengeTxt.text = "00m / 135m 00:45";
                // Distance reset, with a 135 metre target and a 45-second timer.
                GC.distanceTravelled = 0f;
                GC.lastPosition = Vector3.zero;
                GC.maxMeter = 135;
                GC.Timer = 45;

                // 4-part base, as in challenge 10.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //21
            case 21:
                print("Challenge - 21");
                GC.currentChallenge = 21;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 21";
                ChallengeInstructions.text = "Score 60 points";
                startChallengeTxt.text = "Score 60 points";
                // Label starts at 0 with the 60-point target.
                GC.challengeTxt.text = "0/60";

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //22
            case 22:
                print("Challenge - 22");
                GC.currentChallenge = 22;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                // Goal counter of three blocks for the 30-or-more rule; it is set before the
                // labels, unlike challenge 11.
                GC.thirtyOrMoreBlockBreak = 3;
                titalChallenge.text = "Challenge 22";
                ChallengeInstructions.text = "Break 3 blocks \nof 30 or more";
                startChallengeTxt.text = "Break 3 blocks \nof 30 or more";
                GC.challengeTxt.text = "3 blocks > 30";

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //23
            case 23:
                print("Challenge - 23");
                GC.currentChallenge = 23;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 23";
                ChallengeInstructions.text = "Get a snake \nof 75 balls";
                startChallengeTxt.text = "Get a snake \nof 75 balls";
                // Starts at 4 parts with 75 as the target.
                GC.challengeTxt.text = "4/75";

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //24
            case 24:
                print("Challenge - 24");
                GC.currentChallenge = 24;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 24";
                ChallengeInstructions.text = "Play Total 04:00 min";
                startChallengeTxt.text = "Play total 04:00 min";
                GC.challengeTxt.text = "04:00 / 04:00";
                // 240 seconds shown as "04:00".
                GC.Timer = 240;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //25
            case 25:
                print("Challenge - 25");
                // Survival challenge like 4 and 14, with 40 seconds.
                GC.currentChallenge = 25;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 25";
                ChallengeInstructions.text = "Survive 00:40 \n-with 100 balls \n-at Super Speed 3";
                startChallengeTxt.text = "Survive 00:40 \n-with 100 balls \n-at Super Speed 3";
                GC.challengeTxt.text = "00:40";
                // 40 seconds, matching "00:40".
                GC.Timer = 40;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // Same 96-part top-up, giving 100 parts.
                for (int i = 0; i < 96; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }

                // Clears the active food objects before the run.
                foreach (GameObject item in GameObject.FindGameObjectsWithTag("Food"))
                {
                    Destroy(item);
                }
                break;

            //26
            case 26:
                print("Challenge - 26");
                // Short-survival challenge starting at 150 parts.
                GC.currentChallenge = 26;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 26";
                ChallengeInstructions.text = "Die in less then 00:35 \n- With 150 balls \n- at Super Speed 5";
                startChallengeTxt.text = "Die in less then 00:35 \n- With 150 balls \n- at Super Speed 5";
                GC.challengeTxt.text = "Die: 150 00:35";
                // 35 seconds, matching "00:35".
                GC.Timer = 35;

                // Trims to 4 parts before the top-up below.
                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }

                if (SM.BodyParts.Count > 145)
                {
                    for (int i = 145; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(145, SM.BodyParts.Count - 145);
                }

                // Fills the snake up to the base of 4 after trimming. From 1 part this gives 1 + 3
                // + 146 = 150 balls.
                if (SM.BodyParts.Count < 4)
                {
                    // Unlike the other cases, this loop also fills snakes of 2 or 3 parts, adding
                    // 4 minus the count it starts from. With 2 parts it schedules 2 calls, and the
                    // top-up gives 2 + 2 + 146 = 150.
                    for (int i = SM.BodyParts.Count; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // 146 further calls, all scheduled with the same 0.1 second delay.
                for (int i = 0; i < 146; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }

                break;

            //27
            case 27:
                print("Challenge - 27");
                GC.currentChallenge = 27;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 27";
                ChallengeInstructions.text = "Destroy Total 45 blocks";
                startChallengeTxt.text = "Destroy Total 45 blocks";
                GC.challengeTxt.text = "0 / 45";
                // Resets the block total for the 45-block target.
                GC.totalDestroyBlock = 0;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //28
            case 28:
                print("Challenge - 28");
                // Highest scoring target, played with 100 parts over 35 seconds.
                GC.currentChallenge = 28;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 28";
                ChallengeInstructions.text = "Score 1000 in less then 00:35\n- Invincible";
                startChallengeTxt.text = "Score 1000 in less then 00:35\n- Invincible";
                GC.challengeTxt.text = "0/1000 00:35";
                // 35 seconds.
                GC.Timer = 35;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }

                // 4 + 96 = 100 parts; food is not cleared.
                for (int i = 0; i < 96; i++)
                {
                    SM.Invoke("AddBodyPart", 0.1f);
                }
                break;

            //29
            case 29:
                print("Challenge - 29");
                GC.currentChallenge = 29;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 29";
                ChallengeInstructions.text = "Travel 225m in less then 00:75 \n- Longer snake = faster snake";
                startChallengeTxt.text = "Travel 225m in less then 00:75 \n- Longer snake = faster snake";
                GC.challengeTxt.text = "00m / 225m 00:75";
                // Distance reset with a 225 metre target.
                GC.distanceTravelled = 0f;
                GC.lastPosition = Vector3.zero;
                GC.maxMeter = 225;
                // 75 seconds, the number written in the label.
                GC.Timer = 75;

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            //30
            case 30:
                print("Challenge - 30");
                GC.currentChallenge = 30;
                challengePopup.SetActive(true);
                ChallengePopup_Animation.Play("ChallengePopupOpen_Animation");

                titalChallenge.text = "Challenge 30";
                ChallengeInstructions.text = "Score 80 points";
                startChallengeTxt.text = "Score 80 points";
                // Label starts at 0 with the 80-point target.
                GC.challengeTxt.text = "0 / 80";

                if (SM.BodyParts.Count > 4)
                {
                    for (int i = 4; i < SM.BodyParts.Count; i++)
                    {
                        Destroy(SM.BodyParts[i].gameObject);
                    }
                    SM.BodyParts.RemoveRange(4, SM.BodyParts.Count - 4);
                }
                else if (SM.BodyParts.Count == 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                else if (SM.BodyParts.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        SM.Invoke("AddBodyPart", 0.1f);
                    }
                }
                break;

            // Any value outside 1 to 30 only logs. currentChallenge, the popup, the labels and the
            // snake are left as they were, though the flags were already cleared above.
            default:
                print("Incorrect Challenge Select.");
                break;
        }
    }

    //Close Challenge Select Manu
    public void Challenge_cancel()
    {
        // Closes the popup with its animation; the challenge values that OnChallenges set in GC
        // are left in place.
        SoundManager.Inst.PlayButtonAudio();
        // The coroutine runs on this component, so the popup stays visible until the close clip
        // has finished.
        StartCoroutine(ChallengePopupCloseCoroutine());
    }

    IEnumerator ChallengePopupCloseCoroutine()
    {
        // The clip is played before the wait so it is visible while the popup is still active.
        ChallengePopup_Animation.Play("ChallengePopupClose_Animation");

        // Waits for the clip's own length. WaitForSeconds uses scaled game time, so the wait
        // stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(ChallengePopup_Animation.GetClip("ChallengePopupClose_Animation").length);

        // Deactivated only after the clip, so the closing animation is seen in full.
        challengePopup.SetActive(false);
    }

    public void Challenge_Start()
    {
        // Starts the prepared challenge. It reads nothing from val, so the challenge that runs is
        // the one set by the last OnChallenges call.
        SoundManager.Inst.PlayButtonAudio();

        // Hidden at once, without the close clip that Challenge_cancel plays.
        challengePopup.SetActive(false);
        GC.panel_Challenges.SetActive(false);
        // The menu, game and game-over groups are each turned off through GC.DisableCG.
        GC.DisableCG(GC.MENU_CG);
        GC.DisableCG(GC.GAME_CG);
        GC.DisableCG(GC.GAMEOVER_CG);
        // The start-challenge panel is shown after the other panels and groups are turned off.
        GC.panel_StartChallenge.SetActive(true);
        // Set last; currentChallenge, the timers and the snake length all come from OnChallenges
        // and are not changed here.
        GC.isChallenge = true;
    }
}
