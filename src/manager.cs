/*
 * Runs the menu, pause and round flow of a traffic game from mouse or touch raycasts, keeps the
 * score and the saved best in PlayerPrefs, and spawns cars on a fixed-step timer. Buttons work in
 * two steps: a press on a named collider sets its flag and shows its pressed art, dragging onto
 * empty space clears every flag, and a release on the same collider with its flag still set
 * performs the action. The game field drives the flow: 0 is the menu, 1 is play, 2 shows the Play
 * again screen, 3 replaces 1 while the Tutorial preference is 0, and 4 clears the cars and drops
 * back to 3. FixedUpdate spawns cars only in states 1 and 2 while pause is 0. ScoreShow and
 * BestScore draw numbers by cloning digit objects.
 */
using System;
using UnityEngine;

[Serializable]
public class manager : MonoBehaviour
{
	public GameObject Play;

	public GameObject PlayPress;

	public GameObject PlayAgain;

	public GameObject PlayAgainPress;

	/// <summary>
	/// This is 1 from a press that began on Play until the release or a drag onto empty space, and
	/// the release acts only while it is 1. playAgainI, homeI, IGI and FBI follow the same rule.
	/// </summary>
	public int playI = 0;

	public int playAgainI = 0;

	public GameObject Pause;

	public GameObject Pauser;

	public GameObject Home;

	public GameObject HomePress;

	public int homeI = 0;

	public int IGI = 0;

	public int FBI = 0;

	public GameObject IGPage;

	public GameObject FBPage;

	public GameObject Social;

	public GameObject ShareBS;

	public GameObject ShareBSSpawn;

	/// <summary>
	/// Set to 1 when a new best is saved in state 0 or 2, which makes state 2 show ShareBS; tapping
	/// ShareBS or starting a new round clears it.
	/// </summary>
	public int newBestScore;

	public GameObject RateUs;

	public GameObject Best;

	public GameObject CarSpawner;

	public GameObject clone;

	public int game = 0;

	public int score = 0;

	/// <summary>
	/// Holds the last value drawn by ScoreShow. Home resets it to -1 so that the next round's 0
	/// counts as a change and is redrawn.
	/// </summary>
	public int scoreLast = -1;

	public GameObject ScoreBag;

	public GameObject[] AllCars;

	public GameObject SoundOff;

	public GameObject SoundOn;

	/// <summary>
	/// This is an x offset that scales with the aspect ratio, so buttons placed at res minus a
	/// value or at -res plus a value keep their inset from the right and left edges.
	/// </summary>
	public float res;

	/// <summary>
	/// Reset to 0 on each spawn and set to 1–4 only for spawn points 3, 6, 9 and 12.
	/// </summary>
	public int rot = 0;

	/// <summary>
	/// Holds the spawn point (1–12) used by the previous CarSpawn, which the next call never
	/// reuses.
	/// </summary>
	public int lastC;

	/// <summary>
	/// Counts the fixed steps since the last spawn, and a car spawns once it exceeds timeS.
	/// </summary>
	public int time = 0;

	public int timeS = 0;

	/// <summary>
	/// This is the base spawn interval in fixed steps, which shrinks with the score in FixedUpdate.
	/// </summary>
	public int timeSs = 0;

	/// <summary>
	/// Gives each spawned car a name such as car0 or car1; the count is never reset.
	/// </summary>
	public int num = 0;

	public GameObject number;

	/// <summary>
	/// Uses 0 for running, 1 while the pause menu shows, and 2 during the Pauser countdown, which
	/// sets it back to 0.
	/// </summary>
	public int pause = 0;

	private Ray ray;

	private RaycastHit hit;

	public virtual void Start()
	{
		BestScore(PlayerPrefs.GetInt("Best"));
		// Shifts the first spawn threshold by -5..5 steps, since the integer Random.Range excludes
		// its upper bound.
		timeS += UnityEngine.Random.Range(-5, 6);
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("Sound") == 1)
		{
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
		// For example, on a 1920×1080 screen res = 6.13125 × 1.778 ≈ 10.9, so Pause sits at x ≈
		// 9.4 and the sound icons at x ≈ -9.4.
		res = 6.13125f * (Screen.width * 1f / Screen.height);
		Vector3 position = Pause.transform.position;
		Pause.transform.position = new Vector3(res - 1.5f, position.y, position.z);
		Vector3 position2 = SoundOn.transform.position;
		SoundOn.transform.position = new Vector3(-res + 1.5f, position2.y, position2.z);
		Vector3 position3 = SoundOff.transform.position;
		SoundOff.transform.position = new Vector3(-res + 1.5f, position3.y, position3.z);
		Vector3 position4 = Social.transform.position;
		Social.transform.position = new Vector3(res - 4f, position4.y, position4.z);
		// The social buttons appear only once the saved best is above 5 and no social page has
		// been opened (Info 0).
		if (PlayerPrefs.GetInt("Best") > 5 && PlayerPrefs.GetInt("Info") == 0 && Social != null)
		{
			Social.SetActive(true);
		}
	}

	public virtual void FixedUpdate()
	{
		if (game != 1 && game != 2)
		{
			return;
		}
		if (pause == 0)
		{
			// When the counter passes the threshold, a car spawns and the counter restarts at 0.
			if (time > timeS)
			{
				// The next threshold adds -2..4 steps to the current base, and it is drawn before
				// timeSs changes, so a new interval takes effect one spawn later.
				timeS = timeSs + UnityEngine.Random.Range(-2, 5);
				if (score > 10 && score < 65)
				{
					// The interval shrinks by 0.1 step per point: a score of 30 gives (int)(40 -
					// 2) = 38, and 64 gives (int)34.6 = 34. From 65 up it keeps its last value.
					timeSs = (int)(40f - (score - 10) * 0.1f);
				}
				time = 0;
				CarSpawn();
			}
			time++;
		}
	}

	public virtual void Update()
	{
		// The press phase only arms a button or performs the immediate actions such as pause,
		// sound and share.
		if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.transform.name == "Play")
				{
					playI = 1;
					PlayPress.SetActive(true);
				}
				else if (hit.transform.name == "Play again")
				{
					playAgainI = 1;
					PlayAgainPress.SetActive(true);
				}
				else if (hit.transform.name == "Home")
				{
					homeI = 1;
					HomePress.SetActive(true);
				}
				else if (hit.transform.name == "Pause" && pause == 0)
				{
					// The first tap on Pause stops spawning and particles and shows Home and the
					// best board. BestScoreBag moves to x 0.1, where BestScore builds it, while x
					// 100 elsewhere parks it aside.
					pause = 1;
					Home.SetActive(true);
					Best.SetActive(true);
					Vector3 position = GameObject.Find("BestScoreBag").transform.position;
					GameObject.Find("BestScoreBag").transform.position = new Vector3(0.1f, position.y, position.z);
				}
				else if (hit.transform.name == "Pause" && pause == 1)
				{
					// The second tap hides Home and spawns the Pauser countdown. Taps while pause
					// is 2 match neither branch and are ignored.
					pause = 2;
					Home.SetActive(false);
					UnityEngine.Object.Instantiate(Pauser, new Vector3(0f, 0f, 0f), Quaternion.identity);
				}
				else if (hit.transform.name == "On")
				{
					SoundOn.SetActive(false);
					SoundOff.SetActive(true);
					// The Sound component reads this preference every frame, so muting takes
					// effect without further calls.
					PlayerPrefs.SetInt("Sound", 1);
				}
				else if (hit.transform.name == "Off")
				{
					SoundOn.SetActive(true);
					SoundOff.SetActive(false);
					PlayerPrefs.SetInt("Sound", 0);
				}
				else if (hit.transform.name == "IG")
				{
					IGI = 1;
				}
				else if (hit.transform.name == "FB")
				{
					FBI = 1;
				}
				else if (hit.transform.name == "ShareBS")
				{
					ShareBS.SetActive(false);
					newBestScore = 0;
					UnityEngine.Object.Instantiate(ShareBSSpawn, new Vector3(0f, 0f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
				}
				else if (hit.transform.name == "RateUs")
				{
					// Opens the store page. Rate 1 stops the RateUs prompt from reappearing at the
					// end of later rounds.
					Application.OpenURL("market://details?id=com.PriveLor.Traffic");
					PlayerPrefs.SetInt("Rate", 1);
					RateUs.SetActive(false);
				}
			}
		}
		// While the button is held over empty space, every pending press is cancelled. Moving onto
		// a different collider keeps the flags set.
		if (Input.GetMouseButton(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (!Physics.Raycast(ray, out hit))
			{
				PlayPress.SetActive(false);
				playI = 0;
				PlayAgainPress.SetActive(false);
				playAgainI = 0;
				HomePress.SetActive(false);
				homeI = 0;
				IGI = 0;
				FBI = 0;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.transform.name == "Play" && playI == 1)
				{
					Play.SetActive(false);
					score = 0;
					SoundOn.SetActive(false);
					SoundOff.SetActive(false);
					Social.SetActive(false);
					// With the Tutorial preference unset (0), play starts in state 3, where Pause
					// stays hidden.
					if (PlayerPrefs.GetInt("Tutorial") == 0)
					{
						game = 3;
					}
					else
					{
						game = 1;
						Pause.SetActive(true);
					}
				}
				else if (hit.transform.name == "Play again" && playAgainI == 1)
				{
					PlayAgain.SetActive(false);
					Pause.SetActive(true);
					Vector3 position = GameObject.Find("BestScoreBag").transform.position;
					GameObject.Find("BestScoreBag").transform.position = new Vector3(100f, position.y, position.z);
					// Both car tags are cleared so the new round starts on an empty road.
					AllCars = GameObject.FindGameObjectsWithTag("Car");
					for (int i = 0; i < AllCars.Length; i++)
					{
						UnityEngine.Object.Destroy(AllCars[i]);
					}
					AllCars = GameObject.FindGameObjectsWithTag("Police");
					for (int j = 0; j < AllCars.Length; j++)
					{
						UnityEngine.Object.Destroy(AllCars[j]);
					}
					game = 1;
					score = 0;
					SoundOn.SetActive(false);
					SoundOff.SetActive(false);
					newBestScore = 0;
					if (ShareBS.activeSelf)
					{
						ShareBS.SetActive(false);
					}
					// Unity names instantiated copies with a (Clone) suffix, so this finds the
					// copy made from ShareBSSpawn by the ShareBS tap.
					if (GameObject.Find("ShareBSSpawn(Clone)") != null)
					{
						UnityEngine.Object.Destroy(GameObject.Find("ShareBSSpawn(Clone)"));
					}
				}
				else if (hit.transform.name == "Home" && homeI == 1)
				{
					Play.SetActive(true);
					Pause.SetActive(false);
					Home.SetActive(false);
					// As at the start: social buttons only with a best above 5 (this round's score
					// is saved as best below) and no page opened yet.
					if ((score > 5 || PlayerPrefs.GetInt("Best") > 5) && PlayerPrefs.GetInt("Info") == 0)
					{
						Social.SetActive(true);
					}
					UnityEngine.Object.Destroy(GameObject.Find("ScoreBag"));
					Vector3 position2 = GameObject.Find("BestScoreBag").transform.position;
					GameObject.Find("BestScoreBag").transform.position = new Vector3(0.1f, position2.y, position2.z);
					AllCars = GameObject.FindGameObjectsWithTag("Car");
					for (int k = 0; k < AllCars.Length; k++)
					{
						UnityEngine.Object.Destroy(AllCars[k]);
					}
					AllCars = GameObject.FindGameObjectsWithTag("Police");
					for (int l = 0; l < AllCars.Length; l++)
					{
						UnityEngine.Object.Destroy(AllCars[l]);
					}
					game = 0;
					pause = 0;
					// Update saves the best only in states 0 and 2, so leaving a round from state
					// 1 relies on this check, which runs before score is reset.
					if (score > PlayerPrefs.GetInt("Best"))
					{
						PlayerPrefs.SetInt("Best", score);
						BestScore(PlayerPrefs.GetInt("Best"));
					}
					score = 0;
					scoreLast = -1;
					if (PlayerPrefs.GetInt("Sound") == 0)
					{
						SoundOn.SetActive(true);
						SoundOff.SetActive(false);
					}
					else if (PlayerPrefs.GetInt("Sound") == 1)
					{
						SoundOn.SetActive(false);
						SoundOff.SetActive(true);
					}
				}
				else if (hit.transform.name == "IG" && IGI == 1)
				{
					// Opening either page sets Info to 1, which keeps the social buttons hidden
					// from then on.
					UnityEngine.Object.Instantiate(IGPage, new Vector3(200f, 0f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
					PlayerPrefs.SetInt("Info", 1);
				}
				else if (hit.transform.name == "FB" && FBI == 1)
				{
					UnityEngine.Object.Instantiate(FBPage, new Vector3(100f, 0f, 0f), Quaternion.Euler(new Vector3(0f, 0f, 0f)));
					PlayerPrefs.SetInt("Info", 1);
				}
			}
		}
		// The checks read only the first system found, but the loop pauses or resumes every system
		// with the tag, so they stay in step with pause.
		if (pause != 0 && GameObject.FindGameObjectWithTag("Particle System") != null && GameObject.FindGameObjectWithTag("Particle System").GetComponent<ParticleSystem>().isPlaying)
		{
			AllCars = GameObject.FindGameObjectsWithTag("Particle System");
			for (int m = 0; m < AllCars.Length; m++)
			{
				AllCars[m].GetComponent<ParticleSystem>().Pause();
			}
		}
		if (pause == 0 && GameObject.FindGameObjectWithTag("Particle System") != null && !GameObject.FindGameObjectWithTag("Particle System").GetComponent<ParticleSystem>().isPlaying)
		{
			AllCars = GameObject.FindGameObjectsWithTag("Particle System");
			for (int n = 0; n < AllCars.Length; n++)
			{
				AllCars[n].GetComponent<ParticleSystem>().Play();
			}
		}
		// The score is redrawn only when it changes and the state is not 0, 3 or 4, so tutorial
		// scoring stays off screen.
		if (score != scoreLast && game != 0 && game != 3 && game != 4)
		{
			scoreLast = score;
			ScoreShow(score);
		}
		// Saving here happens only outside play, so the best is not rewritten on every point
		// during a round.
		if (score > PlayerPrefs.GetInt("Best") && (game == 0 || game == 2))
		{
			PlayerPrefs.SetInt("Best", score);
			BestScore(PlayerPrefs.GetInt("Best"));
			newBestScore = 1;
		}
		// During play or the pause-2 countdown, the best board is hidden and parked aside.
		if (!PlayAgain.activeSelf && !Play.activeSelf && Best.activeSelf && pause != 1)
		{
			Best.SetActive(false);
			Vector3 position3 = GameObject.Find("BestScoreBag").transform.position;
			GameObject.Find("BestScoreBag").transform.position = new Vector3(100f, position3.y, position3.z);
		}
		// In state 2 the block below turns these back on in the same frame, so the hide lasts only
		// in state 0.
		if ((game == 0 || game == 2) && PlayAgain.activeSelf)
		{
			PlayAgain.SetActive(false);
			Best.SetActive(false);
		}
		if (game == 2)
		{
			PlayAgain.SetActive(true);
			Pause.SetActive(false);
			Best.SetActive(true);
			Vector3 position4 = GameObject.Find("BestScoreBag").transform.position;
			GameObject.Find("BestScoreBag").transform.position = new Vector3(0.1f, position4.y, position4.z);
			if (newBestScore == 1)
			{
				ShareBS.SetActive(true);
			}
			// The rating prompt appears on the end screen once the best exceeds 12, until RateUs
			// has been tapped.
			if (PlayerPrefs.GetInt("Rate") == 0 && !RateUs.activeSelf && PlayerPrefs.GetInt("Best") > 12)
			{
				RateUs.SetActive(true);
			}
		}
		else if (game == 4)
		{
			// Score is left at -1 while the state returns to 3, where it is neither redrawn nor
			// saved.
			score = -1;
			AllCars = GameObject.FindGameObjectsWithTag("Car");
			for (int o = 0; o < AllCars.Length; o++)
			{
				UnityEngine.Object.Destroy(AllCars[o]);
			}
			AllCars = GameObject.FindGameObjectsWithTag("Police");
			for (int p = 0; p < AllCars.Length; p++)
			{
				UnityEngine.Object.Destroy(AllCars[p]);
			}
			game = 3;
		}
	}

	public virtual void CarSpawn()
	{
		// Splits roll into twelve bands of about 83 values, each mapped to one spawn point.
		// Because the checks are sequential ifs, adding 250 on a repeat moves roll into a later
		// band that is checked further down.
		int roll = UnityEngine.Random.Range(0, 1000);
		rot = 0;
		if (roll < 83)
		{
			if (lastC == 1)
			{
				// For example, roll 50 with lastC 1 becomes 300, which lands in band 4 (249–331)
				// and spawns at point 4. Each call spawns exactly one car, never at the point used
				// just before.
				roll += 250;
			}
			else
			{
				lastC = 1;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(12.44f, 0.1f, -10f), Quaternion.Euler(new Vector3(0f, -135f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 82 && roll < 166)
		{
			if (lastC == 2)
			{
				roll += 250;
			}
			else
			{
				lastC = 2;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(13.18f, 0.1f, -9.26f), Quaternion.Euler(new Vector3(0f, -135f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 165 && roll < 249)
		{
			if (lastC == 3)
			{
				roll += 250;
			}
			else
			{
				lastC = 3;
				rot = 1;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(11.74f, 0.1f, -10.8f), Quaternion.Euler(new Vector3(0f, -135f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 248 && roll < 332)
		{
			if (lastC == 4)
			{
				roll += 250;
			}
			else
			{
				lastC = 4;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(-12.44f, 0.1f, 10f), Quaternion.Euler(new Vector3(0f, 45f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 331 && roll < 415)
		{
			if (lastC == 5)
			{
				roll += 250;
			}
			else
			{
				lastC = 5;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(-13.18f, 0.1f, 9.26f), Quaternion.Euler(new Vector3(0f, 45f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 414 && roll < 498)
		{
			if (lastC == 6)
			{
				roll += 250;
			}
			else
			{
				lastC = 6;
				rot = 2;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(-11.64f, 0.1f, 10.8f), Quaternion.Euler(new Vector3(0f, 45f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 497 && roll < 581)
		{
			if (lastC == 7)
			{
				roll += 250;
			}
			else
			{
				lastC = 7;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(-8.47f, 0.1f, -12.4f), Quaternion.Euler(new Vector3(0f, -45f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 580 && roll < 664)
		{
			if (lastC == 8)
			{
				roll += 250;
			}
			else
			{
				lastC = 8;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(-9.29f, 0.1f, -11.65f), Quaternion.Euler(new Vector3(0f, -45f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 663 && roll < 747)
		{
			if (lastC == 9)
			{
				roll += 250;
			}
			else
			{
				lastC = 9;
				rot = 3;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(-11.09f, 0.1f, -11.95f), Quaternion.Euler(new Vector3(0f, -45f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 746 && roll < 831)
		{
			if (lastC == 10)
			{
				// Bands 10–12 cannot shift by 250 without passing 999, so a repeat falls back to
				// spawn points 1–3 instead.
				lastC = 1;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(12.44f, 0.1f, -10f), Quaternion.Euler(new Vector3(0f, -135f, 0f)));
				clone.name = "car" + num;
			}
			else
			{
				lastC = 10;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(8.54f, 0.1f, 12.4f), Quaternion.Euler(new Vector3(0f, 135f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 830 && roll < 915)
		{
			if (lastC == 11)
			{
				lastC = 2;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(13.18f, 0.1f, -9.26f), Quaternion.Euler(new Vector3(0f, -135f, 0f)));
				clone.name = "car" + num;
			}
			else
			{
				lastC = 11;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(9.29f, 0.1f, 11.65f), Quaternion.Euler(new Vector3(0f, 135f, 0f)));
				clone.name = "car" + num;
			}
		}
		if (roll > 914 && roll < 1000)
		{
			if (lastC == 12)
			{
				lastC = 3;
				rot = 1;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(11.74f, 0.1f, -10.8f), Quaternion.Euler(new Vector3(0f, -135f, 0f)));
				clone.name = "car" + num;
			}
			else
			{
				lastC = 12;
				rot = 4;
				clone = (GameObject)UnityEngine.Object.Instantiate(CarSpawner, new Vector3(10.04f, 0.1f, 10.9f), Quaternion.Euler(new Vector3(0f, 135f, 0f)));
				clone.name = "car" + num;
			}
		}
		num++;
	}

	public virtual void BestScore(int best)
	{
		int digits = 0;
		if (GameObject.Find("BestScoreBag") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("BestScoreBag"));
		}
		clone = (GameObject)UnityEngine.Object.Instantiate(ScoreBag, new Vector3(0.1f, 7.21f, -12.78f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
		clone.name = "BestScoreBag";
		// Counts the decimal digits. For 507 the ratios are 507, 50.7, 5.07 and 0.507, giving 3. A
		// best of 0 gives 0 digits, which is raised to 1 so that "0" is still drawn.
		while (best / Mathf.Pow(10f, digits) >= 1f)
		{
			digits++;
		}
		if (digits == 0)
		{
			digits = 1;
		}
		clone.transform.localScale = new Vector3(6.8f, 3.51f, 0.001f);
		// The board widens by 0.9 for each digit beyond three.
		if (digits > 3)
		{
			clone.transform.localScale = new Vector3(6.8f + (digits - 3) * 0.9f, 3.51f, 0.001f);
		}
		for (int i = 0; i < digits; i++)
		{
			// Clones the scene's No0–No9 objects, lowest digit first.
			number = GameObject.Find("No" + best % 10);
			// The x positions center the number: for 3 digits, units go at 0.9, tens at 0, and
			// hundreds at -0.9.
			number = (GameObject)UnityEngine.Object.Instantiate(number, new Vector3((digits - 1) * 0.45f - i * 0.9f, 6.74f, -13.42f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
			// Parenting to the board lets one Destroy of BestScoreBag remove the digits too.
			number.transform.parent = clone.transform;
			best = (best - best % 10) / 10;
		}
	}

	public virtual void ScoreShow(int score)
	{
		int digits = 0;
		if (GameObject.Find("ScoreBag") != null)
		{
			UnityEngine.Object.Destroy(GameObject.Find("ScoreBag"));
		}
		clone = (GameObject)UnityEngine.Object.Instantiate(ScoreBag, new Vector3(-res + 1.5f, 7.4f, -1.74f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
		clone.name = "ScoreBag";
		while (score / Mathf.Pow(10f, digits) >= 1f)
		{
			digits++;
		}
		if (digits == 0)
		{
			digits = 1;
		}
		// The board grows by 1.3 per extra digit and shifts right by 0.45 per digit, so its left
		// edge stays near -res + 1.5.
		clone.transform.localScale = new Vector3(1.4f + (digits - 1) * 1.3f, 1.27f, 0.001f);
		Vector3 position = clone.transform.position;
		clone.transform.position = new Vector3(position.x + 0.45f * (digits - 1), position.y, position.z);
		for (int i = 0; i < digits; i++)
		{
			number = GameObject.Find("No" + score % 10);
			// The units digit goes rightmost. For 42, the 2 sits at -res + 2.4 and the 4 at -res +
			// 1.5.
			number = (GameObject)UnityEngine.Object.Instantiate(number, new Vector3(-res + 1.5f - i * 0.9f + (digits - 1) * 0.9f, 7.4f, -1.77f), Quaternion.Euler(new Vector3(40f, 0f, 0f)));
			// The negative x scale mirrors each copied digit horizontally.
			number.transform.localScale = new Vector3(-0.9f, 0.9f, -0.0001f);
			number.transform.parent = clone.transform;
			score = (score - score % 10) / 10;
		}
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		// Points count only in states 1 and 3, so contacts on the end screen or menu add nothing.
		if (col.gameObject.name == "ScoreHit" && (game == 1 || game == 3))
		{
			score++;
		}
	}
}
