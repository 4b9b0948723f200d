/*
 * Builds and drives a snake made of a list of transforms. The head at index 0 moves forward at a
 * fixed speed and is steered sideways by horizontal mouse drags, applied as forces to its
 * Rigidbody2D, while each later part eases toward the part before it. Start reads the saved "Skin"
 * preference to set the follow tuning, and a coroutine spawns the parts through AddBodyPart, which
 * makes the first part the head and every later one a body segment. Update moves the snake only in
 * the GAME state when it is not paused or dead, and it refreshes the part-count text. FastMove,
 * On2XSpeed and Off2xSpeed switch speed between 5 and 3 and swap the per-skin tuning to match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// 
/// Snake's behaviors, settings, moves etc.
/// 
public class SnakeMovement : MonoBehaviour
{
    /// <summary>
    /// The inst.
    /// </summary>
    public static SnakeMovement Inst;

    /// <summary>
    /// The GC.
    /// </summary>
    [Header("Managers")]
    public GameController GC;

    /// <summary>
    /// The initial amount.
    /// </summary>
    public int initialAmount;

    /// <summary>
    /// The speed.
    /// </summary>
    public float speed;

    /// <summary>
    /// The lerp time x.
    /// </summary>
    public float LerpTimeX;

    /// <summary>
    /// The lerp time y.
    /// </summary>
    public float LerpTimeY;

    // The Inspector values of LerpTimeX and LerpTimeY, which skins 3 and 12 keep.
    float startLerpTimeX, startLerpTimeY;

    /// <summary>
    /// The Mindistance.
    /// </summary>
    public float mindistance;

    /// <summary>
    /// SlerpSpeed.
    /// </summary>
    public float slerpSpeed;

    /// <summary>
    /// The face prefab.
    /// </summary>
    [Header("Snake Head Prefab")]
    public GameObject FacePrefab;

    /// <summary>
    /// The parts amount text.
    /// </summary>
    [Header("Parts Text Amount Management")]
    public TextMesh PartsAmountTextMesh;

    /// <summary>
    /// The body parts.
    /// </summary>
    [Header("Some Snake Variables & Storing")]
    public List<Transform> BodyParts = new List<Transform>();

    /// <summary>
    /// The cur body part.
    /// </summary>
    Transform curBodyPart;

    /// <summary>
    /// The prev body part.
    /// </summary>
    Transform prevBodyPart;

    /// <summary>
    /// The rotation speed.
    /// </summary>
    public float rotationSpeed = 50;

    /// <summary>
    /// The is magnet.
    /// </summary>
    public bool isMagnet = true;

    /// <summary>
    /// The first part.
    /// </summary>
    [Header("Bool Variable")]
    public bool firstPart;

    /// <summary>
    /// The is death.
    /// </summary>
    public bool isDeath;

    /// <summary>
    /// The mouse previous position.
    /// </summary>
    [Header("Mouse Control Variables")]
    Vector2 mousePreviousPos = new Vector2();

    /// <summary>
    /// The mouse current position.
    /// </summary>
    Vector2 mouseCurrentPos = new Vector2();

    /// <summary>
    /// The snake enemy body hit particle.
    /// </summary>
    [Header("Particle System Management")]
    public ParticleSystem SnakeEnemyBodyHitParticle;

    /// <summary>
    /// The order in layer.
    /// </summary>
    private int orderInLayer;

    /// <summary>
    /// The is versus play.
    /// </summary>
    public bool isVersusPlay;

    /// <summary>
    /// The dt.
    /// </summary>
    private float dt;

    /// <summary>
    /// The start.
    /// </summary>
    void Start()
    {
        // Inst gets its value only when Start runs, so another script that reads
        // SnakeMovement.Inst earlier finds no instance from this object.
        Inst = this;
        isMagnet = true;
        // With firstPart set, the next AddBodyPart call builds the head and not a body segment.
        firstPart = true;

        // StartCoroutine runs the body at once up to its first yield, so the head is added here,
        // before speed and the skin tuning below are set. If initialAmount is 0, no part is added,
        // and Update will call SetGameover once the GAME state is reached.
        StartCoroutine(AddBodyPartCoroutine());

        // This replaces any Inspector value; 3 is the normal speed, and the boost methods use 5.
        speed = 3;

		// These must be saved before the switch, because most cases overwrite LerpTimeX and
		// LerpTimeY.
		startLerpTimeX = LerpTimeX;
		startLerpTimeY = LerpTimeY;
		// PlayerPrefs.GetInt returns 0 when the key was never saved, so a fresh install uses the
		// skin 0 tuning. As an example, skin 6 sets LerpTimeY to 0.1 against 0.15 for skin 0, so
		// its parts close a smaller share of the vertical gap each frame.
		switch (PlayerPrefs.GetInt("Skin")) {
		case 0:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 1:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 2:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 3:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			break;
		case 4:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 5:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 6:
			mindistance = 0.18f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 7:
			mindistance = 0.15f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 8:
			mindistance = 0.13f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 9:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 10:
			mindistance = 0.26f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 11:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.14f;
			break;
		case 12:
			mindistance = 0.08f;
			slerpSpeed = 2.3f;
			break;
		case 13:
			mindistance = 0.08f;
			slerpSpeed = 1.8f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 14:
			mindistance = 0.13f;
			slerpSpeed = 1.6f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 15:
			mindistance = 0.15f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 16:
			mindistance = 0.23f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 17:
			mindistance = 0.15f;
			slerpSpeed = 1f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;

		default:
			// A skin outside 0 to 17 only logs here, so all four values keep their Inspector
			// settings.
			print ("Incorrect Skin Select.");
			break;
		}
    }

    /// <summary>
    /// Adds the body part coroutine.
    /// </summary>
    /// <returns>The body part coroutine.</returns>
    IEnumerator AddBodyPartCoroutine()
    {
        // The parts are added one at a time. With initialAmount 5, the five parts appear over
        // about 0.4 seconds, because the last wait ends the coroutine without adding another part.
        for (int i = 0; i < initialAmount; i++)
        {
            AddBodyPart();

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Every Invoke uses the same 0.1 second delay, so all initialAmount calls fire together and
    /// are not staggered. Whichever call runs first builds the head, because it clears firstPart.
    /// </summary>
    public void SpawnBodyParts()
    {
        firstPart = true;
        for (int a = 0; a < initialAmount; a++)
        {          
            Invoke("AddBodyPart",0.1f);
        }
    }

    /// <summary>
    /// The zero delay still defers the calls until after this method returns. When GC.isOneMoreUse
    /// is set, the head that AddBodyPart builds is placed at GC.oneMoreLifeLastBodyDestroyPos.
    /// </summary>
    public void OneMoreLifeSpawnBodyParts()
    {
        firstPart = true;
        for (int a = 0; a < initialAmount; a++)
        {
            Invoke("AddBodyPart", 0f);
        }       
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        /// Do Action = "Game State Is Game"
        if (GameController.gameState == GameController.GameState.GAME)
        {
            // This return leaves Update completely, so while the game is paused or the snake is
            // dead, the count text below is not refreshed either.
            if (GC.isPause == true || isDeath == true)
            {
                return;
            }
            Move();

            // While the list stays empty in the GAME state, GC.SetGameover is called again on
            // every frame.
            if (BodyParts.Count == 0)
            {
                Debug.Log("GameOver");
                GC.SetGameover();
            }
        }

        /// We check game play type if its solo player
        if (GameController.gamePlayType == GameController.GamePlayType.Solo)
        {
            // The text object is optional, so each branch checks for null before writing to it.
            if (PartsAmountTextMesh != null)
            {
                PartsAmountTextMesh.text = "" + BodyParts.Count + "";
            }
        }
        else
        {
            /// We check snake as a versus player
            if (isVersusPlay == true)
            {
                if (PartsAmountTextMesh != null)
                {
                    // For a saved name "A" and 12 parts, the label reads "A" on one line and "12"
                    // on the next.
                    PartsAmountTextMesh.text = PlayerPrefs.GetString("UserName") + "\n" + BodyParts.Count + "";
                }
            }
            else
            {
                if (PartsAmountTextMesh != null)
                {
                    PartsAmountTextMesh.text = "" + BodyParts.Count + "";
                }
            }
        }
           
        /// We check game play type if its challenge
        if (GC.isChallenge == true)
        {
            // This runs after the mode branches, so in challenge mode the plain count replaces the
            // versus label.
            if (PartsAmountTextMesh != null)
            {
                PartsAmountTextMesh.text = "" + BodyParts.Count + "";
            }
        }

    }

    /// <summary>
    /// The head advances first, and then each body part eases toward its predecessor. Because of
    /// that, a steering change reaches the tail over several frames.
    /// </summary>
    public void Move()
    {
        if (BodyParts.Count > 0)
        {
            // Translate moves in the head's local space by default, so the head travels along its
            // own up axis at speed units per second.
            BodyParts[0].Translate(Vector2.up * speed * Time.smoothDeltaTime);
        }

        // The product is a float, so there is no integer division. For example, orthographicSize 5
        // on a 1080x1920 screen gives 5*1080/1920 = 2.8125, and after the 0.25 margin below the
        // bound is 2.5625.
        float screenrightBound = Camera.main.orthographicSize * Screen.width / Screen.height;
        screenrightBound -= 0.25f;

        if (BodyParts.Count > 0)
        {
            // The head is clamped 0.01 inside the bound so that the strict check in the drag
            // branch still passes and steering keeps working.
            if (BodyParts[0].position.x > screenrightBound)
            {
                BodyParts[0].position = new Vector3(screenrightBound - 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
            }
            else if (BodyParts[0].position.x < -screenrightBound)
            {
                BodyParts[0].position = new Vector3(-screenrightBound + 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
            }
        }

        // On the frame of the press, only the start point is recorded. Force is applied on the
        // later frames while the button is held, measured from the previous frame's pointer.
        if (Input.GetMouseButtonDown(0))
        {
            mousePreviousPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            if (BodyParts.Count > 0)
            {
                // The head is steered only while it lies strictly inside the horizontal bounds.
                // The head must carry a Rigidbody2D, because GetComponent is used on it directly.
                if (Mathf.Abs(BodyParts[0].position.x) < screenrightBound)
                {
                    mouseCurrentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // The force grows with the horizontal drag distance this frame, and its sign
                    // follows the drag direction. Dragging right gives a negative Sign, so -dragSign
                    // pushes right.
                    var touchDis = Mathf.Abs((mousePreviousPos.x) - (mouseCurrentPos.x));
                    var dragSign = Mathf.Sign((mousePreviousPos.x) - (mouseCurrentPos.x));
                    // For example, with rotationSpeed 50 and a drag from x 0.2 to x 0.5, touchDis
                    // is 0.3 and Sign(-0.3) is -1, so the head gets a force of 50*0.3*1 = 15 to
                    // the right.
                    BodyParts[0].GetComponent<Rigidbody2D>().AddForce(Vector2.right * rotationSpeed * touchDis * -dragSign);
                    // Moving the reference point each frame means the next force measures only new
                    // movement, not the whole distance from the press.
                    mousePreviousPos = mouseCurrentPos;
                }
                else if (BodyParts.Count > 0)
                {
                    if (BodyParts[0].position.x > screenrightBound)
                    {
                        // The head is at or past the right bound, so it is put back 0.01 inside.
                        BodyParts[0].position = new Vector3(screenrightBound - 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
                    }
                    else if (BodyParts.Count > 0)
                    {
                        if (BodyParts[0].position.x < screenrightBound)
                        {
                            BodyParts[0].position = new Vector3(-screenrightBound + 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
                        }
                    }
                }
            }
        }

        // The loop starts at 1 and uses the position the previous part already received in this
        // same pass. A move therefore travels down the whole chain in one frame, each step taking
        // only a share of the gap.
        for (int i = 1; i < BodyParts.Count; i++)
        {
            curBodyPart = BodyParts[i];
            prevBodyPart = BodyParts[i - 1];

            Vector3 prevBodyPos = prevBodyPart.position;
            prevBodyPos.z = BodyParts[0].position.z;

            Vector3 curBodyPos = curBodyPart.position;

            // dt is a field shared by all parts. It grows by the frame time once per part per
            // frame until it reaches at least 1. As an example, with 10 parts at 60 fps it gains
            // about 0.167 each frame and passes 1 after about six frames.
            if (dt < 1.0f)
            {
                dt = dt + Time.deltaTime;
            }
            // Mathf.Lerp clamps t to the range 0 to 1. Once dt is 1 or more and LerpTimeX is 0.2,
            // each part covers 20% of the remaining x gap per frame; with LerpTimeY 0.15 it covers
            // 15% of the y gap. Only x and y change, and the part keeps its own z.
            curBodyPos.x = Mathf.Lerp(curBodyPos.x, prevBodyPos.x, dt * 1f * LerpTimeX);
            curBodyPos.y = Mathf.Lerp(curBodyPos.y, prevBodyPos.y, dt * 1f * LerpTimeY);

            curBodyPart.position = curBodyPos;
        }
    }

    #region AddsnakeBodyParts
    /// <summary>
    /// When firstPart is false, the list must already hold a part, because the new segment copies
    /// the position and rotation of the current last part. Each call lowers orderInLayer by one, so
    /// the head draws at 0, the next part at -1, and so on, and earlier parts render on top.
    /// </summary>
    public void AddBodyPart()
    {
        Transform newpart;

        /// We check if this element "Firstpart is true
        if (firstPart == true)
        {

            if (GC.isOneMoreUse == true)
            {
                // The head of a revived snake starts where GC recorded it, and the count text
                // moves under it.
                newpart = (Instantiate(FacePrefab, GC.oneMoreLifeLastBodyDestroyPos, Quaternion.identity)).transform;

                PartsAmountTextMesh.transform.parent = newpart;
                PartsAmountTextMesh.transform.localPosition = Vector3.zero;
                // The world position set last wins, so the text ends 0.5 units above the head.
                PartsAmountTextMesh.transform.position = newpart.position + new Vector3(0f, 0.5f, 0f);

            }
            else
            {
                // A normal start puts the head at the world origin.
                newpart = (Instantiate(FacePrefab, new Vector3(0, 0, 0), Quaternion.identity)).transform;

                PartsAmountTextMesh.transform.parent = newpart;
                PartsAmountTextMesh.transform.localPosition = Vector3.zero;

				// The head sits at the origin here, so newpart.position is zero and each case sets
				// the text's local offset to exactly the listed vector: 1, 1.1 or 1.2 units above
				// the head.
				switch (PlayerPrefs.GetInt("Skin")) {
				case 0:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 1:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 2:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 3:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 4:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 5:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 6:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 7:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 8:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 9:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1f, 0f);
					break;
				case 10:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 11:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 12:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 13:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 14:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.2f, 0f);
					break;
				case 15:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				case 16:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.2f, 0f);
					break;
				case 17:
					PartsAmountTextMesh.transform.localPosition = newpart.position + new Vector3 (0f, 1.1f, 0f);
					break;
				// For an unknown skin, the text stays at the head's own origin from the zero local
				// position set above.
				default:
					print ("Incorrect Skin Select.");
					break;
				}
            }

            //  Sprite Order in this item
            newpart.GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeFace[PlayerPrefs.GetInt("Skin")];
            // The face sprite is chosen by indexing snakeFace with the saved skin, so the skin
            // value must be a valid index into that array.
            newpart.GetComponent<SpriteRenderer>().sortingOrder = orderInLayer;
            orderInLayer--;

            // Every later call takes the body-segment branch until something sets firstPart again.
            firstPart = false;
        }
        else
        {
            //  Firstpart ==> False

            newpart = (Instantiate(FacePrefab, BodyParts[BodyParts.Count - 1].position, BodyParts[BodyParts.Count - 1].rotation)).transform;

            //  Sprite Order in this item
            newpart.GetComponent<SpriteRenderer>().sortingOrder = orderInLayer;
            // The body sprite comes from snakeBody, indexed by the same skin value.
            orderInLayer--;

            //  Body Parts Sprite assign
            newpart.GetComponent<SpriteRenderer>().sprite = SkinManager.Inst.snakeBody[PlayerPrefs.GetInt("Skin")];
        }


        // New parts go under this object and to the end of the list, so each one follows the
        // previous tail, and the count text grows by one.
        newpart.SetParent(transform);
        BodyParts.Add(newpart);
    }
    #endregion

    /// <summary>
    /// Stopping by string name and then starting again restarts the 5 second timer when a boost is
    /// picked up during a boost, so two timers never run at once. The string form is needed because
    /// StopCoroutine with a name only stops coroutines that were started by that name.
    /// </summary>
    public void FastMove()
    {
        StopCoroutine("PlayerFastCoroutine");
        StartCoroutine("PlayerFastCoroutine");
    }

    //  X2 speed
    IEnumerator PlayerFastCoroutine()
    {
       
        // For each skin, the boost tuning sets LerpTimeY higher than the normal table, for example
        // 0.23 instead of 0.15 for skin 0. Parts then close more of the vertical gap each frame
        // while the head moves at 5.
        speed = 5;
        GC.is2xSpeed = true;
		switch (PlayerPrefs.GetInt("Skin")) {
		case 0:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 1:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 2:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 3:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 4:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 5:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 6:
			mindistance = 0.18f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 7:
			mindistance = 0.15f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.18f;
			break;
		case 8:
			mindistance = 0.13f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.18f;
			break;
		case 9:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.22f;
			break;
		case 10:
			mindistance = 0.26f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.16f;
			break;
		case 11:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.21f;
			break;
		case 12:
			mindistance = 0.08f;
			slerpSpeed = 2.3f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.24f;
			break;
		case 13:
			mindistance = 0.08f;
			slerpSpeed = 1.8f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.22f;
			break;
		case 14:
			mindistance = 0.13f;
			slerpSpeed = 1.6f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.19f;
			break;
		case 15:
			mindistance = 0.15f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.18f;
			break;
		case 16:
			mindistance = 0.23f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 17:
			mindistance = 0.15f;
			slerpSpeed = 1f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.14f;
			break;
		default:
			print ("Incorrect Skin Select.");
			break;
		}

        // A later boost stops this one and starts its own timer.
        yield return new WaitForSeconds(5f);

        // After the wait, speed and the GC flag go back to normal.
        speed = 3;
        GC.is2xSpeed = false;
		// Restoring the saved values before the switch matters only for skins 3 and 12, which the
		// switch leaves untouched. Every other skin gets the same values as in Start.
		LerpTimeX = startLerpTimeX;
		LerpTimeY = startLerpTimeY;

		switch (PlayerPrefs.GetInt("Skin")) {
		case 0:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 1:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 2:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 3:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			break;
		case 4:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 5:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 6:
			mindistance = 0.18f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 7:
			mindistance = 0.15f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 8:
			mindistance = 0.13f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 9:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 10:
			mindistance = 0.26f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 11:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.14f;
			break;
		case 12:
			mindistance = 0.08f;
			slerpSpeed = 2.3f;
			break;
		case 13:
			mindistance = 0.08f;
			slerpSpeed = 1.8f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 14:
			mindistance = 0.13f;
			slerpSpeed = 1.6f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 15:
			mindistance = 0.15f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 16:
			mindistance = 0.23f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 17:
			mindistance = 0.15f;
			slerpSpeed = 1f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		default:
			print ("Incorrect Skin Select.");
			break;
		}
    }
    public void On2XSpeed()
    {
        // This stops the timed boost that FastMove started by its string name.
        StopCoroutine("PlayerFastCoroutine");
        // Unlike the timed boost, this leaves GC.is2xSpeed unchanged and sets no timer, so speed
        // stays at 5 until Off2xSpeed or a later boost changes it. The tuning values match those
        // in PlayerFastCoroutine.
        speed = 5;
		switch (PlayerPrefs.GetInt("Skin")) {
		case 0:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 1:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 2:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 3:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 4:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 5:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.23f;
			break;
		case 6:
			mindistance = 0.18f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 7:
			mindistance = 0.15f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.18f;
			break;
		case 8:
			mindistance = 0.13f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.18f;
			break;
		case 9:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.22f;
			break;
		case 10:
			mindistance = 0.26f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.16f;
			break;
		case 11:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.21f;
			break;
		case 12:
			mindistance = 0.08f;
			slerpSpeed = 2.3f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.24f;
			break;
		case 13:
			mindistance = 0.08f;
			slerpSpeed = 1.8f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.22f;
			break;
		case 14:
			mindistance = 0.13f;
			slerpSpeed = 1.6f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.19f;
			break;
		case 15:
			mindistance = 0.15f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.18f;
			break;
		case 16:
			mindistance = 0.23f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 17:
			mindistance = 0.15f;
			slerpSpeed = 1f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.14f;
			break;
		default:
			print ("Incorrect Skin Select.");
			break;
		}

    }
    /// <summary>
    /// This restores speed 3 and the Start tuning for the current skin. It neither stops a running
    /// PlayerFastCoroutine nor clears GC.is2xSpeed, so a timed boost that is still pending will
    /// apply its own reset when its 5 seconds end.
    /// </summary>
    public void Off2xSpeed()
    {
        speed = 3;
		LerpTimeX = startLerpTimeX;
		LerpTimeY = startLerpTimeY;
		switch (PlayerPrefs.GetInt("Skin")) {
		case 0:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 1:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 2:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 3:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			break;
		case 4:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 5:
			mindistance = 0.1f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 6:
			mindistance = 0.18f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 7:
			mindistance = 0.15f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 8:
			mindistance = 0.13f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 9:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 10:
			mindistance = 0.26f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 11:
			mindistance = 0.1f;
			slerpSpeed = 2f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.14f;
			break;
		case 12:
			mindistance = 0.08f;
			slerpSpeed = 2.3f;
			break;
		case 13:
			mindistance = 0.08f;
			slerpSpeed = 1.8f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.15f;
			break;
		case 14:
			mindistance = 0.13f;
			slerpSpeed = 1.6f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 15:
			mindistance = 0.15f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.12f;
			break;
		case 16:
			mindistance = 0.23f;
			slerpSpeed = 2.5f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		case 17:
			mindistance = 0.15f;
			slerpSpeed = 1f;
			LerpTimeX = 0.2f;
			LerpTimeY = 0.1f;
			break;
		default:
			print ("Incorrect Skin Select.");
			break;
		}
    }
    
    /// <summary>
    /// After 2 seconds, every object tagged "Snake" is destroyed and the list is emptied before
    /// GameController.Instance.SetGameover is called. Update in the GAME state will also call
    /// GC.SetGameover on each frame while the list stays empty.
    /// </summary>
    IEnumerator GameoverCoroutine()
    {
        Debug.Log("GameoverCoroutine");

        // Destroying a GameObject also destroys its children, so the text is detached first to
        // keep it from going with the part it is parented to.
        PartsAmountTextMesh.transform.parent = null;

        yield return new WaitForSeconds(2f);

        GameObject[] SnakeDestroy;        
        // FindGameObjectsWithTag returns only active objects, so inactive tagged objects are left
        // in place.
        SnakeDestroy = GameObject.FindGameObjectsWithTag("Snake");

        foreach (GameObject snakeobj  in SnakeDestroy) 
        {
            Destroy(snakeobj);
        }
       
        // The list still holds references to the parts just destroyed, so it is cleared here so
        // that Move and AddBodyPart do not use them.
        BodyParts.Clear();

        GameController.Instance.SetGameover();
    }

}
