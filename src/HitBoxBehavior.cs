/*
 * Attached to the player snake's segments, and to food-tagged objects that also carry it, this
 * component handles their 2D contacts. The head segment gives itself up to hit boxes, eats food,
 * cuts or kills AI snakes, and collects power-ups, while other segments pass through simple boxes.
 * It reads and edits the BodyParts list of the parent SnakeMovement, whose element 0 is treated as
 * the head. It also writes the GameController's static SCORE, challenge text and challenge flags.
 * Each frame it culls food that falls too far behind and starts a one-time fade when the snake
 * dies or a challenge ends.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitBoxBehavior : MonoBehaviour
{

    /// <summary>
    /// SnakeMovement found on this object or an ancestor; its BodyParts list decides which segment
    /// counts as the head, and it is edited in place when segments are lost or gained.
    /// </summary>
    private SnakeMovement SM;
    /// <summary>
    /// GameController found by tag in Start; it holds the power-up entry points, the challenge
    /// state and the text that shows challenge progress.
    /// </summary>
    private GameController GC;
    private int snakeOfBall;
    /// <summary>
    /// Latch so the death fade starts only on the first frame SM.isDeath is seen true; without it
    /// Update would start a new fade coroutine every frame.
    /// </summary>
    private bool isdeath;
    /// <summary>
    /// Same latch for the fade at the end of a challenge, set on the first frame the challenge is
    /// reported completed or failed.
    /// </summary>
    private bool isChallenge;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent checks this GameObject first and then walks up the hierarchy, so
        // this works whether the component sits on the snake root or on a child segment.
        SM = transform.GetComponentInParent<SnakeMovement>();
        // FindGameObjectWithTag returns null when nothing has the tag, so the scene needs a
        // GameController-tagged object for this GetComponent call and for every later use of GC.
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Food culling: with SM's first child at y = 25 and this object at y = 14, the difference
        // is -11, which is below -10, so the food is destroyed.
        if (transform.tag == "Food")
        {
            // GetChild(0) throws when there are no children, hence the count check; with no
            // children the food is never culled here.
            if (SM.transform.childCount > 0)
            {
                if ((transform.position.y) - (SM.transform.GetChild(0).position.y) < -10f)
                {
                    Destroy(this.gameObject);
                }
            }
        }


        if (SM.isDeath && isdeath == false)
        {
            isdeath = true;
            // The fade starts from the sprite's current alpha, so a segment already at 0.5 alpha
            // vanishes in about half a second.
            var currentAlpha = transform.GetComponent<SpriteRenderer>().color.a;
            StartCoroutine(AlphaCoroutine(currentAlpha));
        }

        // Both end states, completed and failed, trigger the same fade, and the latch keeps it to
        // one start per object.
        if (GC.isChallenge)
        {
            if ((GC.isChallengeComp || GC.isChallengeFailed) && isChallenge == false)
            {
                isChallenge = true;
                var currentAlpha = transform.GetComponent<SpriteRenderer>().color.a;
                StartCoroutine(AlphaCoroutine(currentAlpha));
            }
        }
    }



    /// <summary>
    /// Each frame subtracts the frame time from alpha and writes a white colour with that alpha, so
    /// a start value of 1 fades out in about one second. The loop ends once alpha is no longer
    /// positive. The RGB is forced to white, which replaces any earlier tint.
    /// </summary>
    private IEnumerator AlphaCoroutine(float alpha)
    {
        while (alpha > 0f)
        {
            alpha -= Time.deltaTime;
            Color newColor = new Color(1f, 1f, 1f, alpha);
            transform.transform.GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {

        // Contact guard: a contact whose normal has negative y is skipped, and the handler returns
        // at the first contact that does not. The box handling below runs only when every contact
        // has y < 0 or there are no contacts. Example: with contacts of y = -1 and y = 0, it
        // returns at the second one.
        if (collision.gameObject.tag == "SimpleBox")
        {
            foreach (ContactPoint2D hit in collision.contacts)
            {
                if (hit.normal.y < 0)
                {
                    continue;
                }
                if (hit.normal.y > 0)
                {
                    return;
                }
                return;
            }
        }
        // The same guard for Box-tagged objects. A level or upward contact normal ends the whole
        // handler before any scoring, AI or power-up check.
        if (collision.gameObject.tag == "Box")
        {
            foreach (ContactPoint2D hit in collision.contacts)
            {
                if (hit.normal.y < 0)
                {
                    continue;
                }
                if (hit.normal.y > 0)
                {
                    return;
                }
                return;
            }
        }
        // The head meeting a Box trades itself for one point and damage to the box. The next
        // segment becomes the head by taking over the count label and the face sprite.
        if (collision.transform.tag == "Box" && this.transform == SM.BodyParts[0])
        {
            // With more than one part, BodyParts[1] is prepared now because it becomes element 0
            // once the head is removed further down.
            if (SM.BodyParts.Count > 1)
            {
                if (SM.BodyParts[1] != null)
                {
                    // Parenting the label to the future head makes it follow that segment from now
                    // on.
                    SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];

                    // Label height above the new head depends on the saved skin index. Skins 0–5,
                    // 9 and 17 use 0.6, skins 6–8 and 10–15 use 0.7, and skin 16 uses 0.8. Any
                    // other index only prints a message, so the label stays wherever reparenting
                    // left it.
                    switch (PlayerPrefs.GetInt("Skin"))
                    {
                        case 0:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 1:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 2:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 3:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 4:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 5:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 6:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 7:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 8:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 9:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 10:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 11:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 12:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 13:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 14:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 15:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 16:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .8f, 0f);
                            break;
                        case 17:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        default:
                            print("Incorrect Skin Select.");
                            break;
                    }
                    // The face sprite is picked from SkinManager's snakeFace array by the same
                    // stored skin index.
                    SM.BodyParts[1].GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeFace[PlayerPrefs.GetInt("Skin")];

                }
            }
            else if (SM.BodyParts.Count == 1)
            {
                // Last segment: the label is detached so it is not destroyed along with the head.
                // The head's position is recorded in oneMoreLifeLastBodyDestroyPos, and the box is
                // destroyed as well.
                SM.PartsAmountTextMesh.transform.parent = null;
                GC.oneMoreLifeLastBodyDestroyPos = SM.BodyParts[0].position;
                Destroy(collision.gameObject);
            }

            // Unity's Destroy takes effect at the end of the frame, so the rest of this method
            // still runs with this object and its transform intact.
            Destroy(this.gameObject);
            GameController.SCORE = GameController.SCORE + 1;
            // With 2x speed active one hit empties the box's life. Otherwise life drops by one,
            // for example 5 to 4, and UpdateText refreshes the number shown on the box.
            if (GC.is2xSpeed)
            {
                collision.transform.GetComponent<AutoDestroy>().life = 0;
                collision.transform.GetComponent<AutoDestroy>().UpdateText();
            }
            else
            {
                collision.transform.GetComponent<AutoDestroy>().life = collision.transform.GetComponent<AutoDestroy>().life - 1;
                collision.transform.GetComponent<AutoDestroy>().UpdateText();
            }
            // Removing element 0 shifts the list, so the former second segment becomes the head
            // that later collisions compare against. If only one part was left, the list is now
            // empty.
            SM.BodyParts.Remove(SM.BodyParts[0]);

            // Challenge goals are checked after the loss. Body-count goals (2, 13, 23) see the
            // shortened list, and score goals see the point just added.
            if (GC.isChallenge)
            {
                switch (GC.currentChallenge)
                {
                    case 2:
                        if (!GC.isChallengeComp)
                        {
                            if (!GC.isChallengeFailed)
                            {
                                // Example: with 31 parts before the hit, 30 remain, the text reads
                                // "30/30" and the challenge completes. The two flag checks above
                                // keep Challenge_2_Completed to one call through this path.
                                GC.challengeTxt.text = SM.BodyParts.Count + "/" + 30.ToString();
                                {
                                    if (SM.BodyParts.Count >= 30)
                                    {
                                        GC.isChallengeComp = true;
                                        GC.Challenge_2_Completed();
                                    }
                                }
                            }
                        }
                        break;
                    case 3:
                        if (!GC.isChallengeComp)
                        {
                            if (!GC.isChallengeFailed)
                            {
                                // Score goal of 20, guarded by the same completed and failed flags
                                // as case 2.
                                GC.challengeTxt.text = GameController.SCORE + "/" + 20.ToString();
                                {
                                    if (GameController.SCORE >= 20)
                                    {
                                        GC.isChallengeComp = true;
                                        GC.Challenge_3_Completed();
                                    }
                                }
                            }
                        }
                        break;
                    case 7:
                        // The box's remaining life after the decrement is added to the score and
                        // then zeroed. Example: life 5 without 2x speed becomes 4, SCORE gains 1
                        // and then 4, so this hit is worth 5 in total.
                        GameController.SCORE = GameController.SCORE + collision.transform.GetComponent<AutoDestroy>().life;
                        collision.transform.GetComponent<AutoDestroy>().life = 0;
                        break;
                    case 12:
                        // Score goal of 40. This case runs its check on every hit without looking
                        // at isChallengeComp or isChallengeFailed.
                        GC.challengeTxt.text = GameController.SCORE + "/" + 40.ToString();
                        {
                            if (GameController.SCORE >= 40)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_12_Completed();
                            }
                        }
                        break;
                    case 13:
                        // Body-count goal of 50, measured after this head was removed.
                        GC.challengeTxt.text = SM.BodyParts.Count + "/" + 50.ToString();
                        {
                            if (SM.BodyParts.Count >= 50)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_13_Completed();
                            }
                        }
                        break;
                    case 17:
                        // Same life-to-score conversion as case 7.
                        GameController.SCORE = GameController.SCORE + collision.transform.GetComponent<AutoDestroy>().life;
                        collision.transform.GetComponent<AutoDestroy>().life = 0;
                        break;
                    case 21:
                        // Score goal of 60, checked on every hit like case 12.
                        GC.challengeTxt.text = GameController.SCORE + "/" + 60.ToString();
                        {
                            if (GameController.SCORE >= 60)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_21_Completed();
                            }
                        }
                        break;
                    case 23:
                        // Body-count goal of 75, measured after the removal.
                        GC.challengeTxt.text = SM.BodyParts.Count + "/" + 75.ToString();
                        {
                            if (SM.BodyParts.Count >= 75)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_23_Completed();
                            }
                        }
                        break;
                    case 28:
                        // Same life-to-score conversion as cases 7 and 17.
                        GameController.SCORE = GameController.SCORE + collision.transform.GetComponent<AutoDestroy>().life;
                        collision.transform.GetComponent<AutoDestroy>().life = 0;
                        break;
                    case 30:
                        // Score goal of 80, checked on every hit like case 12.
                        GC.challengeTxt.text = GameController.SCORE + "/" + 80.ToString();
                        {
                            if (GameController.SCORE >= 80)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_30_Completed();
                            }
                        }
                        break;
                    default:
                        print("Other Challenge");
                        break;
                }
            }
        }
        else if (collision.transform.tag == "SimpleBox" && this.transform == SM.BodyParts[0])
        {
            // A SimpleBox hit by the head runs the same steps as the Box branch above: the label
            // and face pass on, one point is scored, the box is damaged and the head is removed.
            if (SM.BodyParts.Count > 1)
            {
                if (SM.BodyParts[1] != null)
                {
                    SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];

                    // Same skin-to-height table as the Box branch; unknown indexes only print a
                    // message.
                    switch (PlayerPrefs.GetInt("Skin"))
                    {
                        case 0:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 1:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 2:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 3:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 4:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 5:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 6:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 7:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 8:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 9:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        case 10:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 11:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 12:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 13:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 14:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 15:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .7f, 0f);
                            break;
                        case 16:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .8f, 0f);
                            break;
                        case 17:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, .6f, 0f);
                            break;
                        default:
                            print("Incorrect Skin Select.");
                            break;
                    }
                    SM.BodyParts[1].GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeFace[PlayerPrefs.GetInt("Skin")];
                }
            }
            else if (SM.BodyParts.Count == 1)
            {
                // As with Box, the last segment detaches the label, stores its position for GC and
                // destroys the box.
                SM.PartsAmountTextMesh.transform.parent = null;
                GC.oneMoreLifeLastBodyDestroyPos = SM.BodyParts[0].position;
                Destroy(collision.gameObject);
            }

            Destroy(this.gameObject);
            GameController.SCORE = GameController.SCORE + 1;
            // With 2x speed the box's life is zeroed in one hit; otherwise it loses one.
            if (GC.is2xSpeed)
            {
                collision.transform.GetComponent<AutoDestroy>().life = 0;
                collision.transform.GetComponent<AutoDestroy>().UpdateText();
            }
            else
            {
                collision.transform.GetComponent<AutoDestroy>().life = collision.transform.GetComponent<AutoDestroy>().life - 1;
                collision.transform.GetComponent<AutoDestroy>().UpdateText();
            }
            // After this the former second segment is element 0, or the list is empty.
            SM.BodyParts.Remove(SM.BodyParts[0]);

            // The same challenge table as the Box branch.
            if (GC.isChallenge)
            {
                switch (GC.currentChallenge)
                {
                    case 2:
                        if (!GC.isChallengeComp)
                        {
                            if (!GC.isChallengeFailed)
                            {
                                GC.challengeTxt.text = SM.BodyParts.Count + "/" + 30.ToString();
                                {
                                    if (SM.BodyParts.Count >= 30)
                                    {
                                        GC.isChallengeComp = true;
                                        GC.Challenge_2_Completed();
                                    }
                                }
                            }
                        }
                        break;
                    case 3:
                        // Like the Box branch, the score-20 goal counts only while the challenge
                        // is neither completed nor failed.
                        if (GC.isChallengeComp || GC.isChallengeFailed) break;
                        GC.challengeTxt.text = GameController.SCORE + "/" + 20.ToString();
                        {
                            if (GameController.SCORE >= 20)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_3_Completed();
                            }
                        }
                        break;
                    case 7:
                        GameController.SCORE = GameController.SCORE + collision.transform.GetComponent<AutoDestroy>().life;
                        collision.transform.GetComponent<AutoDestroy>().life = 0;
                        break;
                    case 12:
                        GC.challengeTxt.text = GameController.SCORE + "/" + 40.ToString();
                        {
                            if (GameController.SCORE >= 40)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_12_Completed();
                            }
                        }
                        break;
                    case 13:
                        GC.challengeTxt.text = SM.BodyParts.Count + "/" + 50.ToString();
                        {
                            if (SM.BodyParts.Count >= 50)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_13_Completed();
                            }
                        }
                        break;
                    case 17:
                        GameController.SCORE = GameController.SCORE + collision.transform.GetComponent<AutoDestroy>().life;
                        collision.transform.GetComponent<AutoDestroy>().life = 0;
                        break;
                    case 21:
                        GC.challengeTxt.text = GameController.SCORE + "/" + 60.ToString();
                        {
                            if (GameController.SCORE >= 60)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_21_Completed();
                            }
                        }
                        break;
                    case 23:
                        GC.challengeTxt.text = SM.BodyParts.Count + "/" + 75.ToString();
                        {
                            if (SM.BodyParts.Count >= 75)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_23_Completed();
                            }
                        }
                        break;
                    case 28:
                        GameController.SCORE = GameController.SCORE + collision.transform.GetComponent<AutoDestroy>().life;
                        collision.transform.GetComponent<AutoDestroy>().life = 0;
                        break;
                    case 30:
                        GC.challengeTxt.text = GameController.SCORE + "/" + 80.ToString();
                        {
                            if (GameController.SCORE >= 80)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_30_Completed();
                            }
                        }
                        break;
                    default:
                        print("Other Challenge");
                        break;
                }
            }
        }
        else if (collision.transform.tag == "SimpleBox" && this.transform != SM.BodyParts[0])
        {
            // A non-head segment touching a SimpleBox: collisions between this segment's collider
            // and that box are ignored from now on, so the body slides past it. The box's
            // AutoDestroy is flagged dontMove.
            Physics2D.IgnoreCollision(transform.GetComponent<Collider2D>(), collision.transform.GetComponent<Collider2D>());
            collision.transform.GetComponent<AutoDestroy>().dontMove = true;
        }



        // AI snake contacts count only while the player snake is alive.
        if (SM.isDeath == false)
        {
            if (collision.transform.tag == "AISnake" && this.transform == SM.BodyParts[0])
            {
                // Head-to-head: the AI loses only when this head is lower in world y than the AI
                // head.
                if (collision.transform == collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[0].transform)
                {
                    if (this.transform.position.y < collision.transform.position.y)
                    {
                        // isDeath is set on the AI before its objects are destroyed.
                        collision.transform.GetComponentInParent<SnakeMovementAI>().isDeath = true;
                        // The device vibrates only when the stored Vibration setting is 0.
                        if (PlayerPrefs.GetInt("Vibration") == 0)
                        {
                            Handheld.Vibrate();
                        }
                        SM.FastMove();
                        // Each listed AI segment, its particle object and its parent are
                        // destroyed, and the player gains one part. The return skips the rest of
                        // this handler, including the food and power-up checks.
                        foreach (Transform bodyPart in collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts)
                        {
                            Destroy(bodyPart.gameObject);
                        }

                        Destroy(collision.transform.GetComponentInParent<SnakeMovementAI>().SnakeParticle.gameObject);

                        Destroy(collision.transform.parent.gameObject);
                        SM.AddBodyPart();
                        return;
                    }
                }
                // Body hit: find the index of the struck AI segment in its list.
                for (int i = 0; i < collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count; i++)
                {
                    if (collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[i].transform == collision.transform)
                    {
                        if (this.transform.position.y < collision.transform.position.y)
                        {
                            int removeIndex = 0;
                            int legnth = 0;
                            removeIndex = i;
                            legnth = collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count;
                            // Example: an AI with 6 parts hit at index 2 gives removeCount 4, and
                            // the list keeps indexes 0 and 1. The list then has i entries, so the
                            // loop stops.
                            int removeCount = legnth - removeIndex;
                            collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.RemoveRange(removeIndex, removeCount);
                            // Only the struck segment's object is destroyed here; the other
                            // entries are just taken off the list.
                            Destroy(collision.transform.gameObject);
                        }
                    }
                }
                // Adds one part for every head-to-AI contact that reaches this point, whether or
                // not the loop removed anything.
                SM.AddBodyPart();
                // When the AI's list has become empty, its parent object is destroyed.
                if (collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count == 0)
                {
                    Destroy(collision.transform.parent.gameObject);
                }

            }

        }

        if (collision.transform.tag == "Food" && this.transform == SM.BodyParts[0])
        {
            // The shared hit particle is stopped, given the food sprite's texture, moved to the
            // first contact point and replayed, so each meal shows a burst in the food's look.
            SM.SnakeEnemyBodyHitParticle.Stop();
            SM.SnakeEnemyBodyHitParticle.GetComponent<ParticleSystemRenderer>().material.mainTexture = collision.transform.GetComponent<SpriteRenderer>().sprite.texture;
            SM.SnakeEnemyBodyHitParticle.transform.position = collision.contacts[0].point;
            SM.SnakeEnemyBodyHitParticle.Play();

            // Food with a FoodBehavior adds foodAmount parts, for example 3 calls for 3, and none
            // if foodAmount is 0 or less. Food without one adds a single part.
            if (collision.transform.GetComponent<FoodBehavior>())
            {
                for (int i = 0; i < collision.transform.GetComponent<FoodBehavior>().foodAmount; i++)
                {
                    SM.AddBodyPart();
                }
            }
            else
            {
                SM.AddBodyPart();
            }

            // Only body-count goals are checked here because eating changes the length, not the
            // score.
            if (GC.isChallenge)
            {
                switch (GC.currentChallenge)
                {
                    case 2:
                        if (!GC.isChallengeComp)
                        {
                            if (!GC.isChallengeFailed)
                            {
                                GC.challengeTxt.text = SM.BodyParts.Count + "/" + 30.ToString();
                                {
                                    if (SM.BodyParts.Count >= 30)
                                    {
                                        GC.isChallengeComp = true;
                                        GC.Challenge_2_Completed();
                                    }
                                }
                            }
                        }
                        break;
                    case 13:
                        GC.challengeTxt.text = SM.BodyParts.Count + "/" + 50.ToString();
                        {
                            if (SM.BodyParts.Count >= 50)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_13_Completed();
                            }
                        }
                        break;
                    case 23:
                        GC.challengeTxt.text = SM.BodyParts.Count + "/" + 75.ToString();
                        {
                            if (SM.BodyParts.Count >= 75)
                            {
                                GC.isChallengeComp = true;
                                GC.Challenge_23_Completed();
                            }
                        }
                        break;
                    default:
                        print("Other Challenge");
                        break;
                }
            }

            // The food is destroyed last, after its sprite texture was read for the particle.
            Destroy(collision.transform.gameObject);
        }

        // Each power-up needs the head. The pickup is destroyed, then GC starts the effect.
        if (collision.transform.tag == "Magnet" && this.transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
            GC.OnPlayAreaMagnet();
        }

        if (collision.transform.tag == "PowerBall" && this.transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
            // PowerBall turns on the 2x speed mode that the box branches read through
            // GC.is2xSpeed.
            GC.OnPlayArea2xSpeed();
        }

        if (collision.transform.tag == "Bumb" && this.transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
            GC.OnPlayAreaBumb();
        }

        if (collision.transform.tag == "WallBreker" && this.transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
            GC.OnPlayAreaWallBreker();
        }


    }

    /// <summary>
    /// Any trigger collider entering this object has its GameObject destroyed, with no tag check.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.transform.gameObject);
    }
}
