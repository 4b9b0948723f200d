/*
 * Drives one computer-controlled snake. Start picks a random skin, name and speed, sets per-skin
 * follow tunings, and starts a coroutine that grows the snake one part every 0.1 seconds through
 * AddBodyPart. Each frame, Update calls Move, which pushes the head upward, clamps it inside the
 * screen width, nudges it sideways toward a target x that AIDirection redraws every two seconds,
 * and pulls each body part toward the one ahead. Update also refreshes the name-and-length label
 * and removes the whole snake once it drops 20 units below the player snake. FastMove swaps in
 * boosted tunings and solid colliders for ten seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SnakeMovementAI : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Start; with several AI snakes it points at whichever one ran Start
	/// last.
	/// </summary>
	public static SnakeMovementAI Inst;

	[Header("AI Manager")]
	SnakeMovement SM;

	[Header("Managers")]
	public GameController GC;
	/// <summary>
	/// Number of parts grown at spawn, drawn in Start from 10 to 24, since the integer overload of
	/// Random.Range excludes 25.
	/// </summary>
	public int initialAmount;
	/// <summary>
	/// Per-frame lerp weights for body parts in x and y; Move multiplies them by dt, so at dt 1 and
	/// LerpTimeY 0.15 a part closes 15% of its vertical gap each frame.
	/// </summary>
	public float LerpTimeX;
	public float LerpTimeY;

	[Header("Snake Head Prefab")]
	public GameObject FacePrefab;
	/// <summary>
	/// Both arrays are indexed by randomSkin, which is drawn from AIsnakeFace's length, so
	/// AIsnakeBody needs at least as many entries.
	/// </summary>
	public Sprite[] AIsnakeFace;
	public Sprite[] AIsnakeBody;

	[Header("Parts Text Amount Management")]
	public TextMesh PartsAmountTextMesh;

	// privates 
	[Header("Private Fields")]
	float distance;
	Vector3 refVelocity;
	Transform curBodyPart;
	Transform prevBodyPart;
	bool firstPart;

	[Header("Mouse Control Variables")]
	Vector2 mousePreviousPos;
	Vector2 mouseCurrentPos;

	[Header("Particle System Management")]
	public ParticleSystem SnakeParticle;
	public int appearanceFrequency = 0;

	[Header("Time to spawn AI Management")]
	public float timeBetweenNewPos;
	float thisTime;

	public bool isDeath;

	[Header("Snake body minDistance and slerp")]
	public float mindistance;
	public float slerpSpeed;

	public int randomSkin;

	[Header("Order In Layer")]
	int orderInLayer;

	/// <summary>
	/// Counts AIDirectionChange calls and is reset to 0 each time it passes 5.
	/// </summary>
	public int threeTimeHit;
	/// <summary>
	/// Ramp for the follow lerp in Move, growing by frame time until it reaches at least 1; nothing
	/// in this class resets it, so followers trail slowly only during the first second.
	/// </summary>
	float dt;

	[Header("Some Snake Variables & Storing")]
	public List<Transform> BodyParts = new List<Transform>();
	public float minDistance = 0.25f;
	public float speed = 1;
	public float rotationSpeed = 50;
	public bool isMagnet = true;

	[Header("AI name array")]
	string[] names = { "Matt", "Joanne", "Robert", "Johnny", "Harry", "Bobby", "Logan", "Philip", "Vincent", "Randy", "Russell", "Louis", "Gabriel", "Juan", "Eugene", "Wayne", "Alan", "Roy", "Ralph", "Dylan" };
	string username = string.Empty;

	void Start()
	{
		Inst = this;
		randomSkin = UnityEngine.Random.Range(0, AIsnakeFace.Length);
		isDeath = false;
		isMagnet = true;
		firstPart = true;
		// Needs an object tagged SnakeManager that carries SnakeMovement; its first child's y is
		// the reference height for spawning and despawning.
		SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
		initialAmount = UnityEngine.Random.Range(10, 25);
		// A coroutine rather than a loop, so parts appear 0.1 s apart, each spawned at the
		// previous tail's position.
		StartCoroutine(AddBodyPartCoroutine());

		// The float overload is used, so the result lies between 2 and the inspector value of
		// speed.
		speed = UnityEngine.Random.Range(2, speed);

		// Tunings per skin index. Cases 3 and 12 set no LerpTime values, so those skins keep the
		// inspector's LerpTimeX and LerpTimeY. An index beyond 17 keeps every value and only logs.
		switch (randomSkin)
		{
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
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.10f;
				break;
			case 7:
				mindistance = 0.15f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.12f;
				break;
			case 8:
				mindistance = 0.13f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.12f;
				break;
			case 9:
				mindistance = 0.1f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.15f;
				break;
			case 10:
				mindistance = 0.26f;
				slerpSpeed = 2.5f;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.10f;
				break;
			case 11:
				mindistance = 0.1f;
				slerpSpeed = 2;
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
				LerpTimeY = 0.10f;
				break;
			case 17:
				mindistance = 0.15f;
				slerpSpeed = 1f;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.10f;
				break;
			default:
				print("Incorrect Skin Select.");
				break;
		}

		int Rand = UnityEngine.Random.Range(0, names.Length);
		username = names[Rand];
		// Picks a new sideways target every two seconds, the first after two seconds. The method
		// is found by its name string, so renaming AIDirection silently stops this.
		InvokeRepeating("AIDirection", 2f, 2f);
	}

	IEnumerator AddBodyPartCoroutine()
	{
		for (int i = 0; i < initialAmount; i++)
		{
			AddBodyPart();
			yield return new WaitForSeconds(0.1f);
		}
	}

	void Update()
	{
		Move();


		if (PartsAmountTextMesh != null)
		{
			// The label shows the chosen name above the current part count.
			PartsAmountTextMesh.text = username + "\n" + BodyParts.Count + string.Empty;
		}

		if (BodyParts.Count > 0)
		{
			if (GameController.gameState == GameController.GameState.GAME)
			{
				// Destroy the AI Snake
				float whereSnakeOnly = 0.0f;
				// The cast truncates, e.g. a player y of 50.7 gives 50; a head at 29.9 gives 29,
				// and since 29 + 20 < 50 the snake is removed.
				whereSnakeOnly = (int)SM.transform.GetChild(0).position.y;
				if ((int)BodyParts[0].transform.position.y + 20 < whereSnakeOnly)
				{
					// Destroying this object also removes every part, because AddBodyPart parents
					// them here. The particle clone is not parented, so it goes on its own.
					Destroy(SnakeParticle.gameObject);
					Destroy(gameObject);

				}
			}
		}
	}

	/// <summary>
	/// Raises the counter and picks a new target on every sixth call, so the head changes course
	/// only after repeated calls.
	/// </summary>
	public void AIDirectionChange()
	{
		threeTimeHit++;
		if (threeTimeHit > 5)
		{
			threeTimeHit = 0;
			AIDirection();
		}
	}

	public void AIDirection()
	{
		// Half the visible width in world units, found as orthographicSize (half the height) times
		// the aspect ratio. With size 5 on 1920 by 1080 that is about 8.89. After the decrement,
		// the target x is drawn between about -7.89 and 7.89; y stays 0 because Move reads only x.
		float width = Camera.main.orthographicSize * Screen.width / Screen.height;
		width--;
		mouseCurrentPos = new Vector2(UnityEngine.Random.Range(width, -width), 0);
	}

	public void Move()
	{
		if (BodyParts.Count > 0)
		{
			// Moves along the head's own up axis, so any rotation of the head turns this into a
			// diagonal.
			BodyParts[0].Translate(Vector2.up * speed * Time.smoothDeltaTime);
		}

		float Borders = Camera.main.orthographicSize * Screen.width / Screen.height;
		// The border sits 0.25 inside the screen edge. Clamping to 0.01 inside it keeps the head
		// strictly within, so the steering branch below runs.
		Borders -= 0.25f;

		if (BodyParts.Count > 0)
		{
			if (BodyParts[0].position.x > Borders)
			{
				BodyParts[0].position = new Vector3(Borders - 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
			}
			else if (BodyParts[0].position.x < -Borders)
			{
				BodyParts[0].position = new Vector3(-Borders + 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
			}
		}

		if (BodyParts.Count > 0)
		{
			if (Mathf.Abs(BodyParts[0].position.x) < Borders)
			{
				float MousePointX = Mathf.Abs(mousePreviousPos.x - mouseCurrentPos.x);
				float PointSign = Mathf.Sign(mousePreviousPos.x - mouseCurrentPos.x);
				// Sign and magnitude combine to rotationSpeed times (current minus previous). For
				// example, a target moving from 0 to 3 with rotationSpeed 50 gives a force of 150
				// to the right; once previous equals current, the force is zero.
				BodyParts[0].GetComponent<Rigidbody2D>().AddForce(Vector2.right * rotationSpeed * MousePointX * (PointSign * -1));
				// Consuming the target here makes each new target a single push rather than a
				// steady pull.
				mousePreviousPos = mouseCurrentPos;
			}
			else if (BodyParts[0].position.x > Borders)
			{
				BodyParts[0].position = new Vector3(Borders - 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
			}
			else if (BodyParts[0].position.x < Borders)
			{
				BodyParts[0].position = new Vector3(-Borders + 0.01f, BodyParts[0].position.y, BodyParts[0].position.z);
			}
		}

		// Runs from head to tail, so each part chases the position its predecessor reached this
		// frame, and the body trails the head.
		for (int i = 1; i < BodyParts.Count; i++)
		{
			curBodyPart = BodyParts[i];
			prevBodyPart = BodyParts[i - 1];
			distance = Vector3.Distance(prevBodyPart.position, curBodyPart.position);

			Vector3 newPos = prevBodyPart.position;
			// Using the head's z keeps all parts at one depth, leaving overlap to the sorting
			// order.
			newPos.z = BodyParts[0].position.z;

			Vector3 Pos = curBodyPart.position;

			if (dt < 1)
				dt += Time.deltaTime;

			// X and y use separate weights, so sideways and vertical catch-up can differ;
			// Mathf.Lerp clamps its factor to the range 0 to 1.
			Pos.x = Mathf.Lerp(Pos.x, newPos.x, dt * 1 * LerpTimeX);
			Pos.y = Mathf.Lerp(Pos.y, newPos.y, dt * 1 * LerpTimeY);
			curBodyPart.position = Pos;
		}
	}

	/// <summary>
	/// The first call makes the head plus the label and particle clones; later calls add a body
	/// segment at the tail. Every call appends to BodyParts, so call order defines the chain.
	/// </summary>
	public void AddBodyPart()
	{
		Transform newPart;

		if (firstPart == true)
		{
			float halfScreenWidth = Camera.main.orthographicSize * Screen.width / Screen.height;
			// The head spawns two fifths of the half width right of centre, about 3.56 for a half
			// width of 8.89, and 10 units above the player's truncated y.
			float fOnePart = halfScreenWidth / 5;
			float fTwoParts = fOnePart * 2;

			float whereSnakeOnly = 0.0f;
			whereSnakeOnly = (int)SM.transform.GetChild(0).position.y + 10;
			Vector3 pos = new Vector3(fTwoParts, whereSnakeOnly, 0);
			newPart = Instantiate(FacePrefab, pos, Quaternion.identity).transform;
			newPart.GetComponent<SpriteRenderer>().sortingOrder = orderInLayer;
			orderInLayer--;
			newPart.GetComponent<SpriteRenderer>().sprite = AIsnakeFace[randomSkin];
			newPart.transform.name = BodyParts.Count.ToString();

			// Reassigning the fields makes them point at the clones, so Update's Destroy and later
			// code act on these instances, not on the prefabs.
			PartsAmountTextMesh = Instantiate(PartsAmountTextMesh, new Vector3(0, 0, 0), Quaternion.identity);
			SnakeParticle = Instantiate(SnakeParticle, new Vector3(0, 0, 0), Quaternion.identity);
			// Parented to the head so the label rides along with it; the switch below only sets
			// its starting offset of 1 to 1.2 units above the head.
			PartsAmountTextMesh.transform.parent = newPart;

			switch (randomSkin)
			{
				case 0:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 1:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 2:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 3:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 4:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 5:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 6:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0f, 1.1f, 0);
					break;
				case 7:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 8:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 9:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1f, 0);
					break;
				case 10:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 11:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 12:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 13:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 14:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.2f, 0);
					break;
				case 15:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				case 16:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.2f, 0);
					break;
				case 17:
					PartsAmountTextMesh.transform.position = newPart.position + new Vector3(0, 1.1f, 0);
					break;
				default:
					print("Incorrect Skin Select.");
					break;
			}

			// Cleared only here, so every later call takes the body branch.
			firstPart = false;
		}
		else
		{
			// The new segment starts on the current tail and takes its rotation; Move then draws
			// it out behind as the tail moves.
			newPart = Instantiate(FacePrefab, BodyParts[BodyParts.Count - 1].position, BodyParts[BodyParts.Count - 1].rotation).transform;
			newPart.GetComponent<SpriteRenderer>().sortingOrder = orderInLayer;
			orderInLayer--;
			newPart.GetComponent<SpriteRenderer>().sprite = AIsnakeBody[randomSkin];
			newPart.transform.name = BodyParts.Count.ToString();
			// Ignoring contact with the head and with the part directly ahead stops the new
			// segment colliding with them while they are stacked at spawn.
			Physics2D.IgnoreCollision(newPart.GetComponent<Collider2D>(), BodyParts[0].GetComponent<Collider2D>());
			Physics2D.IgnoreCollision(newPart.GetComponent<Collider2D>(), BodyParts[BodyParts.Count - 1].GetComponent<Collider2D>());
		}
		// Parented before being added, so its index in BodyParts matches the name set above.
		newPart.SetParent(transform);
		BodyParts.Add(newPart);
	}

	public void FastMove() {
		// Started by name, so it can also be stopped by name. A second call during the wait runs
		// another copy, and the first copy's ending restores normal values while the second is
		// still boosting.
		StartCoroutine("PlayerFastCoroutine");
	}

	IEnumerator PlayerFastCoroutine()
	{
		// During the boost, higher LerpTimeY values let the tail keep up vertically at the faster
		// speed. The slerpSpeed set in the switch is overridden by the flat 3.5 below.
		speed = 5;
		switch (randomSkin)
		{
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
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.15f;
				break;
			case 7:
				mindistance = 0.15f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.18f;
				break;
			case 8:
				mindistance = 0.13f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.18f;
				break;
			case 9:
				mindistance = 0.1f;
				slerpSpeed = 2;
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
				slerpSpeed = 2;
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
				print("Incorrect Skin Select.");
				break;
		}
		slerpSpeed = 3.5f;

		for (int i = 0; i < BodyParts.Count; i++)
		{
			// Makes colliders solid for the boost, and every part needs a CircleCollider2D or this
			// throws. Parts added during the wait keep the prefab's setting until the loop at the
			// end.
			BodyParts[i].GetComponent<CircleCollider2D>().isTrigger = false;
		}

		yield return new WaitForSeconds(10);

		// Returns to a fixed 3, not the random speed drawn in Start.
		speed = 3;
		// Same tunings as Start; cases 3 and 12 set no LerpTime values, so those skins keep the
		// boosted ones.
		switch (randomSkin)
		{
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
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.10f;
				break;
			case 7:
				mindistance = 0.15f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.12f;
				break;
			case 8:
				mindistance = 0.13f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.12f;
				break;
			case 9:
				mindistance = 0.1f;
				slerpSpeed = 2;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.15f;
				break;
			case 10:
				mindistance = 0.26f;
				slerpSpeed = 2.5f;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.10f;
				break;
			case 11:
				mindistance = 0.1f;
				slerpSpeed = 2;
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
				LerpTimeY = 0.10f;
				break;
			case 17:
				mindistance = 0.15f;
				slerpSpeed = 1f;
				LerpTimeX = 0.2f;
				LerpTimeY = 0.10f;
				break;
			default:
				print("Incorrect Skin Select.");
				break;
		}
		slerpSpeed = 2.5f;

		// Every part goes back to being a trigger, including any added during the boost.
		for (int i = 0; i < BodyParts.Count; i++)
		{
			BodyParts[i].GetComponent<CircleCollider2D>().isTrigger = true;
		}
	}
}
