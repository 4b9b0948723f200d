/*
 * Handles what happens when one body part of an AI snake touches something, acting only through
 * the head except when a non-head part meets a SimpleBox. Hitting a box costs the snake its head
 * and one box life, and the label and face sprite move to the next part. Hitting the player or
 * another AI snake either kills it head-on or cuts its tail into food. Hitting food grows the
 * snake, and hitting a power-up only removes it. Every reaction reads and changes the BodyParts
 * list of the SnakeMovementAI on a parent object, where index 0 is the current head.
 */
using UnityEngine;

public class HitBoxBehaviorAI : MonoBehaviour
{
    /// <summary>
    /// Movement component found on a parent; its BodyParts list, label, skin index and face sprites
    /// are shared by every hit box of the same snake.
    /// </summary>
    private SnakeMovementAI SM;
    private FoodManager FM;
    private int threeTimeHit;

    void Start()
    {
        // GetComponentInParent searches this object first and then its ancestors, so each part
        // finds the snake that owns it.
        SM = transform.GetComponentInParent<SnakeMovementAI>();
        FM = GameObject.FindGameObjectWithTag("FoodManager").GetComponent<FoodManager>();
    }

    /// <summary>
    /// Most branches check transform == SM.BodyParts[0], so a contact counts only for the part that
    /// is currently the head; a non-head part reacts only in the SimpleBox branch below.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //AI_For_Box
        if (collision.transform.tag == "Box" && transform == SM.BodyParts[0])
        {
            //When Hit To The Box And Change Parts Number
            if (SM.BodyParts.Count > 1)
            {
                // BodyParts[1] becomes the new head once this head is removed, so the label and
                // face are prepared on it first.
                if (SM.BodyParts[1] != null)
                {
                    // The label is reparented before this head is destroyed; left as a child here,
                    // Destroy(gameObject) would remove it with the head.
                    SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];
                    // The label's height above the new head depends on the skin: 0.6 for skins
                    // 0–5, 9 and 17, 0.7 for 6–8 and 10–15, and 0.8 for skin 16. Any other index
                    // only prints a message and leaves the label where it was.
                    switch (SM.randomSkin)
                    {
                        case 0:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 1:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 2:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 3:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 4:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 5:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 6:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 7:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 8:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 9:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 10:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 11:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 12:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 13:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 14:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 15:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 16:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.8f, 0f);
                            break;
                        case 17:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        default:
                            print("Incorrect Skin Select.");
                            break;
                    }
                    // The new head gets the face sprite, which is picked from AIsnakeFace by the
                    // same skin index.
                    SM.BodyParts[1].GetComponent<SpriteRenderer>().sprite = SM.AIsnakeFace[SM.randomSkin];
                }
            }
            // The snake turns away after every box hit, including the one that costs its last
            // part.
            SM.AIDirectionChange();
            // Each hit takes one life from the box, and UpdateText refreshes the number it shows;
            // for example, a box at 5 shows 4 after one hit.
            collision.transform.GetComponent<AutoDestroy>().life -= 1;
            collision.transform.GetComponent<AutoDestroy>().UpdateText();
            // Removing index 0 shifts the list, so the old BodyParts[1] becomes the head. A snake
            // with 3 parts keeps 2.
            SM.BodyParts.Remove(SM.BodyParts[0]);
            Destroy(gameObject);
            // Destroy is deferred to the end of the frame, so this check still runs. When the last
            // part is lost, the particle object and the whole snake are removed.
            if(SM.BodyParts.Count == 0)
            {
                Destroy(SM.SnakeParticle.gameObject);
                Destroy(SM.gameObject);
            }
        }
        //AI_Four_Box
        else if (collision.transform.tag == "SimpleBox" && transform == SM.BodyParts[0])
        {
            //When Hit To The Box And Change Parts Number
            if (SM.BodyParts.Count > 1)
            {
                if (SM.BodyParts[1] != null)
                {
                    // The SimpleBox head hit repeats the Box steps exactly: the label moves to the
                    // next part with the same skin offsets, one box life is lost, the head is
                    // removed, and the snake goes once its list is empty.
                    SM.PartsAmountTextMesh.transform.parent = SM.BodyParts[1];
                    switch (SM.randomSkin)
                    {
                        case 0:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 1:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 2:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 3:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 4:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 5:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 6:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 7:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 8:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 9:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        case 10:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 11:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 12:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 13:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 14:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 15:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.7f, 0f);
                            break;
                        case 16:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.8f, 0f);
                            break;
                        case 17:
                            SM.PartsAmountTextMesh.transform.position = SM.BodyParts[1].position + new Vector3(0f, 0.6f, 0f);
                            break;
                        default:
                            print("Incorrect Skin Select.");
                            break;
                    }
                    SM.BodyParts[1].GetComponent<SpriteRenderer>().sprite = SM.AIsnakeFace[SM.randomSkin];
                }
            }
            SM.AIDirectionChange();
            collision.transform.GetComponent<AutoDestroy>().life -= 1;
            collision.transform.GetComponent<AutoDestroy>().UpdateText();
            SM.BodyParts.Remove(SM.BodyParts[0]);
            Destroy(gameObject);
            if (SM.BodyParts.Count == 0)
            {
                Destroy(SM.SnakeParticle.gameObject);
                Destroy(SM.gameObject);
            }
        }
        //AI_Dont_Move_For_Four_Box
        else if (collision.transform.tag == "SimpleBox" && transform != SM.BodyParts[0])
        {
            // A body part, as opposed to the head, stops colliding with this SimpleBox so it
            // passes through, and the box is flagged not to move.
            Physics2D.IgnoreCollision(transform.GetComponent<Collider2D>(), collision.transform.GetComponent<Collider2D>());
            collision.transform.GetComponent<AutoDestroy>().dontMove = true;
        }

        ////when hit with the player snake
        if (collision.transform.tag == "Snake" && transform == SM.BodyParts[0] && !SM.isDeath)
        {
            //When Both Snake Head colling
            if (collision.transform == collision.transform.GetComponentInParent<SnakeMovement>().BodyParts[0].transform && SM.BodyParts.Count > 0
                && transform.position.y < collision.transform.position.y)
            {
                // Head-on with the player's head while this AI head is lower on the y axis: the
                // player snake is marked dead and stopped, its label is detached, and its
                // game-over coroutine is started by name.
                collision.transform.GetComponentInParent<SnakeMovement>().isDeath = true;
                collision.transform.GetComponentInParent<SnakeMovement>().PartsAmountTextMesh.transform.parent = null;
                collision.transform.GetComponentInParent<SnakeMovement>().speed = 0f;
                collision.transform.GetComponentInParent<SnakeMovement>().StartCoroutine("GameoverCoroutine");
                // The CircleCollider2D on every object tagged Snake is switched off, so the
                // player's parts raise no further contacts after the loss.
                var gos = GameObject.FindGameObjectsWithTag("Snake");
                foreach (GameObject go in gos)
                    go.GetComponent<CircleCollider2D>().enabled = false;
                // The AI grows by one part and speeds up, and the return skips the remaining
                // checks for this contact.
                SM.AddBodyPart();
                SM.FastMove();
                return;
            }
            //bait
            else
            {
                // This branch finds where the touched part sits in the player's list, and cuts
                // only when this AI head is lower than that part. A head-on touch from above finds
                // index 0, fails the height test and does nothing.
                for (int i = 0; i < collision.transform.GetComponentInParent<SnakeMovement>().BodyParts.Count; i++)
                {
                    if (collision.transform.GetComponentInParent<SnakeMovement>().BodyParts[i].transform == collision.transform)
                    {
                        if (transform.position.y < collision.transform.position.y)
                        {
                            int index = 0;
                            int count = 0;
                            index = i;
                            count = collision.transform.GetComponentInParent<SnakeMovement>().BodyParts.Count;
                            // Example: with 6 player parts and the touch at index 2, remove_cound
                            // is 6 - 2 = 4. Parts 2–5 are retagged Food and parts 0–1 stay in the
                            // list.
                            int remove_cound = count - index;
                            for (int j = index; j < collision.transform.GetComponentInParent<SnakeMovement>().BodyParts.Count; j++)
                            {
                                collision.transform.GetComponentInParent<SnakeMovement>().BodyParts[j].transform.tag = "Food";
                                collision.transform.GetComponentInParent<SnakeMovement>().BodyParts[j].transform.name = "Food";
                            }
                            // After RemoveRange the list length equals i, so the outer loop ends
                            // on its next check. The touched part is destroyed, and the other cut
                            // parts stay in the scene as food.
                            collision.transform.GetComponentInParent<SnakeMovement>().BodyParts.RemoveRange(index, remove_cound);
                            Destroy(collision.transform.gameObject);
                        }
                    }
                }
            }
        }

        ////when hit with an ai snake
        if (collision.transform.tag == "AISnake" && transform == SM.BodyParts[0])
        {
            //When Both Snake Head colling
            if (collision.transform == collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[0].transform && SM.BodyParts.Count > 0
                && transform.position.y < collision.transform.position.y)
            {
                // The child count is read once into i before any child is destroyed. Because
                // Destroy is deferred, GetChild(j) still covers every original child.
                for (int i = collision.transform.parent.childCount, j = 0; j < i; j++)
                {
                    Destroy(collision.transform.parent.GetChild(j).gameObject);
                }
                Destroy(collision.transform.parent.gameObject);
                // After destroying the other AI snake head-on, this snake speeds up but does not
                // grow, unlike the player head-on case.
                SM.FastMove();
            }
            //Historic
            else
            {
                for (int i = 0; i < collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count; i++)
                {
                    if (collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[i].transform == collision.transform)
                    {
                        if (transform.position.y < collision.transform.position.y)
                        {
                            int index = 0;
                            int count = 0;
                            index = i;
                            count = collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count;
                            int remove_cound = count - index;
                            // The cut works like the player case, and each cut part also loses its
                            // HitBoxBehaviorAI component, so leftover food parts no longer react
                            // to contacts.
                            for (int j = index; j < collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count; j++)
                            {
                                collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[j].transform.tag = "Food";
                                collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[j].transform.name = "Food";
                                Destroy(collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts[j].GetComponent<HitBoxBehaviorAI>());
                            }
                            collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.RemoveRange(index, remove_cound);
                            Destroy(collision.transform.gameObject);
                        }
                    }
                }
            }
            // When the other AI snake's list is left empty, its parent object is removed as well.
            if(collision.transform.GetComponentInParent<SnakeMovementAI>().BodyParts.Count == 0)
            {
                Destroy(collision.transform.parent.gameObject);
            }
        }

        ////when hit with the food
        if (collision.transform.tag == "Food" && transform == SM.BodyParts[0])
        {
            // A collision with Food adds one part to this snake, and the food object is removed.
            SM.AddBodyPart();
            Destroy(collision.transform.gameObject);
        }

        ////when hit with the power
        if (collision.transform.tag == "Magnet" && transform == SM.BodyParts[0])
        {
            // The AI head only consumes power-ups; Magnet, Star, PowerBall, Bumb, Trio and
            // WallBreker are removed without any effect on the snake.
            Destroy(collision.gameObject);
        }
        if (collision.transform.tag == "Star" && transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
        }
        if (collision.transform.tag == "PowerBall" && transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
        }
        if (collision.transform.tag == "Bumb" && transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
        }
        if (collision.transform.tag == "Trio" && transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
        }
        if (collision.transform.tag == "WallBreker" && transform == SM.BodyParts[0])
        {
            Destroy(collision.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Food" && transform == SM.BodyParts[0])
        {
            // Trigger food adds as many parts as its FoodBehavior.foodAmount, so an amount of 3
            // means three AddBodyPart calls. An amount of 0 adds none but still removes the food.
            for (int i = 0; i < collision.transform.GetComponent<FoodBehavior>().foodAmount; i++)
            {
                SM.AddBodyPart();
            }
            Destroy(collision.transform.gameObject);
        }
    }
}
