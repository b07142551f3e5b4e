/*
 * Runs one round-based ball-shooting scene in Unity. The ball and the samaan object are placed at
 * one of six preset locations. A swipe turns this object, danda and banda around the ball to aim,
 * and holding a touch anywhere charges power; releasing fires the action coroutine, which pushes
 * the ball. Start sets up the first round at location 5; whenever Ball.regenerate is raised,
 * Update starts regen, which resets the rig and picks a random location. OnGUI draws the HUD, does
 * the charging, and handles pause and game over. tilt, isGamePaused, rem_time and splash are
 * public statics, so other code can read them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gm_Controller : MonoBehaviour
{
	Vector3 dir;
	Vector2 startPos,endPos,force;
	Vector3 acc;
	Vector3[] samaan_pos = new Vector3[6];
	Vector3[] samaan_rot = new Vector3[6];
	public Vector3[] ball_pos = new Vector3[6];
	public GameObject ball_pre;
	GameObject ball;
	public GameObject danda,banda,samaan;
	/// <summary>
	/// OnGUI lays everything out in this 800 by 1280 space and scales it by screen size over these
	/// values, e.g. a 400 by 640 screen scales by 0.5.
	/// </summary>
	float native_width = 800, native_height = 1280;
	/// <summary>
	/// power runs from 0 to 5 while charging; stime drives both the danda pitch while charging and
	/// the flick animation after release.
	/// </summary>
	float power_time, power, stime, svalue;
	float distance, swingFactor;

	/// <summary>
	/// Seconds left in mode 0, set to 150 by Start and lowered in OnGUI.
	/// </summary>
	[System.NonSerialized] public static float rem_time;
	/// <summary>
	/// inc_dec's parity chooses whether power is rising (even) or falling (odd).
	/// </summary>
	int inc_dec, danda_shot;
	int rand,high,shots;

	public Transform flag_tar;
	/// <summary>
	/// released is false while a charge is being held; flik is true from a shot until regen, and
	/// blocks aiming and charging.
	/// </summary>
	bool released,shot,flik,daction;

	[System.NonSerialized] public static bool tilt;
	
	bool isGameOver;
	[System.NonSerialized] public static bool isGamePaused;
	bool can_aim_left,can_aim_right;

	[System.NonSerialized] public static bool splash;
	/// <summary>
	/// Lets the paused screen show the interstitial once per pause; each way of pausing sets it
	/// back to true.
	/// </summary>
	bool showCBOnce = true; // added Show Chartboost interstitial
	
	public GUIStyle hit_btn,touch_btn,pause,resume,restart,mainmenu;
	public Texture pb_bg, pb, score_bg, time_bg, distance_bg;
	public Texture left, rite;
	public Texture normal, dark, gameover, gamepaused;
	public Material mat;
	
	public GUIStyle labelStyle, dis;
	public AudioClip normal_bg,danda_sound,hit_sound,hole_sound;

	public GameObject[] samanLocationArray;
	public GameObject[] ballLocationArray;

	/// <summary>
	/// randomNumberForOnce picks the first round's location, randomNumber the one chosen by regen;
	/// gonaRegen says which one Update uses.
	/// </summary>
	public int randomNumberForOnce;
	public int randomNumber;

	public bool gonaRegen;
	
	// Use this for initialization
	void Start ()
	{
		// timeScale is set to 0 by the pause button and game over and carries across scene loads,
		// so a restart must set it back.
		Time.timeScale = 1;
		rem_time = 150;
		showCBOnce = true; // added Show Chartboost interstitial
		
		isGameOver = false;
		isGamePaused = false;
		
		// A stored 0, which is also what GetInt returns for a missing key, turns the looping music
		// on.
		if(PlayerPrefs.GetInt ("music") == 0)
		{
			audio.loop = true;
			audio.clip = normal_bg;
			audio.Play();
		}
		
		high = PlayerPrefs.GetInt ("gm_high");
		
		Global.score = 0;
		released = can_aim_left = can_aim_right = splash = true;
		shots = 0;

		mat.mainTexture = normal;

		gonaRegen = false;
		randomNumberForOnce = 5;
		// The first round always uses index 5, and regen picks 0 to 5, so both location arrays
		// need at least six entries.
		samaan.transform.position = samanLocationArray[randomNumberForOnce].transform.position;
		ball = Instantiate (ball_pre, ballLocationArray[randomNumberForOnce].transform.position, ballLocationArray[randomNumberForOnce].transform.rotation) as GameObject;
		// The distance to this fixed point is shown on the HUD, and half of it is the point where
		// swing starts in Update.
		distance = Vector3.Distance (ball.transform.position, new Vector3(998.9567f,4.637825f,1001.135f));
		// The sign picks the left or right arrow in OnGUI; the size scales the sideways swing
		// force.
		swingFactor = Random.Range(-2.51f,2.51f);

		// Seeds the smoothed reading so the first tilt lerp starts from the current accelerometer
		// value.
		acc = Input.acceleration;
	}
	
	/// <summary>
	/// The 2 second wait is in scaled time, so it stalls while timeScale is 0.
	/// </summary>
	IEnumerator regen ()
	{
		yield return new WaitForSeconds (2f);
		
		danda.SetActive(true);
		mat.mainTexture = normal;
		Ball.wind = false;
		tilt = false;
		// The follow target is cleared before the ball is destroyed, so the camera script is not
		// left pointing at it.
		SmoothFollow.target = null;
		Destroy(ball);
		
		// Reset stick
		this.danda.transform.localPosition = new Vector3 (2.822683f, -2.140943f, 4.26461f);
		this.danda.transform.localEulerAngles = new Vector3 (270, 211, 0);
		// Reset slider
		this.transform.localPosition = new Vector3 (2.960413f, -3.35012f, 6.129286f);
		this.transform.localEulerAngles = new Vector3 (0, 211, 0);
		
		gonaRegen = true;

		// The integer Random.Range leaves out its upper bound, so this gives 0 to 5.
		randomNumber = Random.Range (0, 6);
		samaan.transform.position = samanLocationArray[randomNumber].transform.position;
		
		ball = Instantiate (ball_pre, ballLocationArray[randomNumber].transform.position, ballLocationArray[randomNumber].transform.rotation) as GameObject;

		// Clearing flik re-enables aiming and charging for the new ball.
		flik = false;
		Ball.wind = false;
		tilt = false;

		distance = Vector3.Distance(ball.transform.position,new Vector3(998.9567f,4.637825f,1001.135f));
		swingFactor = Random.Range(-2.51f,2.51f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// samaan is pinned to the chosen location every frame, so anything else that moves it is
		// overwritten.
		if(!gonaRegen)
		{
			samaan.transform.position = samanLocationArray[randomNumberForOnce].transform.position;
			samaan.transform.rotation = samanLocationArray[randomNumberForOnce].transform.rotation;
		}
		else
		{
			samaan.transform.position = samanLocationArray[randomNumber].transform.position;
			samaan.transform.rotation = samanLocationArray[randomNumber].transform.rotation;
		}
		
		if(tilt)
		{	
			// Lerping by deltaTime smooths the accelerometer, e.g. at 60 fps each frame moves
			// about 1/60 of the way to the new reading.
			acc = Vector3.Lerp (acc, Input.acceleration, Time.deltaTime);
			// Readings within 0.2 of zero are ignored; beyond that the push along the camera's
			// right is 25 times acc.x, e.g. 0.4 pushes 10 right and -0.4 pushes 10 left.
			if(acc.x > 0.2f)
			{
				ball.rigidbody.AddForce(Camera.main.transform.TransformDirection(Vector3.right) * acc.x * 25);
			}
			else
			{
				if(acc.x < -0.2f)
				{
					ball.rigidbody.AddForce(Camera.main.transform.TransformDirection(Vector3.right) * acc.x * 25);

				}
			}
		}

		// This is true only once the ball is closer than half its starting distance, e.g. a start
		// of 40 means under 20.
		if(!(Vector3.Distance(ball.transform.position, new Vector3(998.9567f,4.637825f,1001.135f)) >= distance / 2))
		{
			if(Ball.wind)
				ball.rigidbody.AddForce(Camera.main.transform.TransformDirection(Vector3.right) * swingFactor);
		}
		
		// The flag is cleared before the coroutine starts, so each raise gives one regen.
		if(Ball.regenerate)
		{
			Ball.regenerate = false;
			StartCoroutine(regen());
		}

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if (!isGameOver && !isGamePaused)
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				// Escape pausing leaves timeScale untouched, unlike the pause button; resuming via
				// Escape restores it either way.
				isGamePaused = true;
				showCBOnce = true; // added Show Chartboost interstitial
			}
			else if(!isGameOver && isGamePaused)
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				isGamePaused = false;
				Time.timeScale = 1;
			}				
		}
		
		// The 15 degree turn happens every frame while flik is set; svalue only times 0.5 seconds
		// (stime grows by 2 per second) and then starts over.
		if (flik && danda_shot == 0)
		{
			stime += Time.deltaTime*2;
			svalue = Mathf.Lerp (400, 0, stime);
			this.danda.transform.RotateAround (this.danda.transform.position, Camera.main.transform.TransformDirection(Vector3.left), 15);
			if (svalue == 0)
			{
				stime = svalue = 0;
				daction = false;
			}
		}		

		// Aim stays within 196 to 226 degrees of yaw, which is 15 degrees either side of the 211
		// that regen restores.
		if(this.transform.localEulerAngles.y < 226)
			can_aim_right = true;
		else
			can_aim_right = false;

		if(this.transform.localEulerAngles.y > 196)
			can_aim_left = true;
		else
			can_aim_left = false;	
		
		// Only the first touch aims; the drag is measured from where it began, so a 200 pixel drag
		// turns 50 degrees per second.
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			TouchPhase tphase = Input.GetTouch(0).phase;
			
			if(tphase == TouchPhase.Began)
				startPos = touch.position;
			else if(tphase == TouchPhase.Moved)
			{
				endPos = touch.position;
				force = endPos - startPos;
				
				// All three turn about the ball by the same angle, so they keep their positions
				// relative to each other.
				if (can_aim_left && force.x < 0)
					if (!flik)
					{
						this.transform.RotateAround (ball.transform.position, Vector3.up, force.x / 4 * Time.deltaTime);
						this.danda.transform.RotateAround (ball.transform.position, Vector3.up, force.x / 4 * Time.deltaTime);
						this.banda.transform.RotateAround (ball.transform.position, Vector3.up, force.x / 4 * Time.deltaTime);
					}	
				if (can_aim_right  && force.x > 0)
					if (!flik)
					{
						this.transform.RotateAround (ball.transform.position, Vector3.up, force.x / 4 * Time.deltaTime);
						this.danda.transform.RotateAround (ball.transform.position, Vector3.up, force.x / 4 * Time.deltaTime);
						this.banda.transform.RotateAround (ball.transform.position, Vector3.up, force.x / 4 * Time.deltaTime);
					}
			}
		}
		
	}
	
	/// <summary>
	/// Started by OnGUI when a charge is released. It plays the swing, pushes the ball after 0.2
	/// seconds, hands the camera over, and turns on tilt steering 2.7 seconds after release.
	/// </summary>
	IEnumerator action ()
	{
		if(PlayerPrefs.GetInt ("sound") == 0)
			audio.PlayOneShot (danda_sound);
		shots++;
		
		Ball.wind = true;
		flik = true;
		daction = true;

		// The direction is taken before the wait, so the aim at the moment of release is what
		// counts.
		dir = Camera.main.transform.forward;

		yield return new WaitForSeconds (0.2f);
		// The impulse scales linearly with the charged power, e.g. power 2.5 gives 3000 along
		// the camera's flat facing and 1000 upward; power 0 sends no force.
		ball.rigidbody.AddForce (dir.x * 1200 * power, power * 400, dir.z * power * 1200);

		if(PlayerPrefs.GetInt ("sound") == 0)
			audio.PlayOneShot (hit_sound);

		// The camera first turns to look at the ball, then follows it after half a second.
		SmoothLookAt.target = ball.transform;
		yield return new WaitForSeconds (0.5f);
		SmoothFollow.target = ball.transform;
		SmoothLookAt.target = null;
		
		this.danda.SetActive(false);
		
		yield return new WaitForSeconds (2f);
		tilt = true;
	}
	
	void OnGUI ()
	{
		// A matrix scales the native layout to the screen, so all Rects below are in 800 by 1280
		// units.
		float rx = Screen.width / native_width, ry = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
		
		if (isGameOver)
		{
			GUI.DrawTexture (new Rect (0, 0, native_width, native_height), dark);
			GUI.DrawTexture (new Rect (native_width / 2 - 270, 340, 541, 462), gameover);
			if (GUI.Button (new Rect (native_width / 2 - 245, 650, 219, 94), string.Empty, mainmenu))
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				Application.LoadLevel ("main_menu");
			}
			if (GUI.Button (new Rect (native_width / 2 + 20, 650, 219, 94), string.Empty, restart))
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				// Reloading the scene runs Start again, which resets the score, timer and round.
				Application.LoadLevel (Application.loadedLevelName);
			}
		}
		else if (isGamePaused)
		{
			// added Show Chartboost interstitial
			if (showCBOnce)
			{
				// Sets up and shows the interstitial on the first paused pass; the flag keeps
				// later passes from showing it again.
				Chartboost.CBBinding.init("CHARTBOOST_APP_ID","CHARTBOOST_APP_SIGNATURE");
				Chartboost.CBBinding.showInterstitial("Default");
				showCBOnce = false;
			}
			
			GUI.DrawTexture (new Rect (0, 0, native_width, native_height), dark);
			GUI.DrawTexture (new Rect (native_width / 2 - 270, 340, 541, 462), gamepaused);
			if (GUI.Button (new Rect (native_width / 2 - 245, 650, 219, 94), string.Empty, mainmenu))
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				Application.LoadLevel ("main_menu");
			}
			if (GUI.Button (new Rect (native_width / 2 + 20, 650, 219, 94), string.Empty, restart))
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				Application.LoadLevel (Application.loadedLevelName);
			}
			if (GUI.Button (new Rect (native_width / 2 + 220, 325, 67, 67), string.Empty, resume))
			{
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				isGamePaused = false;
				Time.timeScale = 1;
			}
		}
		else
		{
			// Setting timeScale to 0 also stalls the WaitForSeconds steps in regen and action
			// until resume.
			if (GUI.Button (new Rect (native_width - 115, 190, 100, 100), string.Empty, pause))
			{
				// added Show Chartboost interstitial
				Chartboost.CBBinding.showInterstitial("Default");
				
				if(PlayerPrefs.GetInt ("sound") == 0)
					audio.PlayOneShot (hit_sound);
				isGamePaused = true;
				showCBOnce = true; // added Show Chartboost interstitial
				Time.timeScale = 0;
			}
			
			// The swing shows as its whole part, a dot, and the floor of the fraction times 100,
			// e.g. 2.37 shows "2.37".
			if (swingFactor < 0)
			{
				GUI.DrawTexture (new Rect (native_width - (left.width+40) - 15, native_height / 2 - left.height / 2 - 15, left.width + 20, left.height + 20), left);
				GUI.Label (new Rect (native_width - (65+55), native_height/2 - 20, 182, 136), 
					Mathf.FloorToInt(Mathf.Abs(swingFactor)).ToString() + "." + Mathf.FloorToInt(Mathf.Abs(swingFactor)%1*100).ToString(), dis);
			}
			else
			{
				GUI.DrawTexture (new Rect (native_width - (rite.width+23) - 15, native_height / 2 - rite.height / 2 - 15, rite.width + 20, rite.height + 20), rite);
				GUI.Label (new Rect (native_width - (15+65+55), native_height/2 - 20, 182, 136), 
					Mathf.FloorToInt(swingFactor).ToString() + "." + Mathf.FloorToInt(swingFactor%1*100).ToString(), dis);
			}
			
			GUI.DrawTexture (new Rect (20, native_height / 2 - 64, 128, 128), distance_bg);
			GUI.Label (new Rect (45, native_height/2 - 5, 128, 64), 
					Mathf.FloorToInt(Mathf.Abs(distance)).ToString() + " y", dis);
			
			GUI.DrawTexture (new Rect (native_width - 133, native_height - 490, pb_bg.width, pb_bg.height), pb_bg);
			
			// The full-screen RepeatButton returns true on each pass while it is held; the !flik
			// check makes holding after a shot do nothing.
			if (GUI.RepeatButton (new Rect (0, 0, native_width, native_height), string.Empty, touch_btn) && !flik)
			{
				
				stime += Time.deltaTime;
				svalue = Mathf.Lerp (270, 330, stime);
				// The danda pitch goes from 270 to 330 over the first second of holding, then
				// stays at 330.
				this.danda.transform.eulerAngles = new Vector3 (svalue, this.danda.transform.eulerAngles.y, this.danda.transform.eulerAngles.z);
				released = false;
				// The power value sweeps 0 to 5 and back while held: an even inc_dec climbs, an
				// odd one falls, and each turn takes about one second because power_time counts seconds
				// and restarts at 0.
				if (inc_dec % 2 == 0)
				{
					power_time += Time.deltaTime;
					power = Mathf.Lerp (0, 5, power_time);
					// Mathf.Lerp clamps its t to 1, so power lands exactly on 5 (or on 0 below)
					// once power_time reaches 1; that exact equality is what flips the sweep direction.
					if (power == 5)
					{
						power_time = 0;
						inc_dec++;
					}
				}
				else
				{
					power_time += Time.deltaTime;
					power = Mathf.Lerp (5, 0, power_time);
					if (power == 0)
					{
						power_time = 0;
						inc_dec++;
					}
				}
				// The bar grows pb.height/5 per unit of power; the negative sizes draw it up and
				// left from its anchor.
				GUI.DrawTexture (new Rect (native_width - 103.5f, native_height - 237, -pb.width, -((pb.height / 5) * power)), pb);
			}
			else if (Event.current.type == EventType.repaint && released == false)
			{
				released = true;
				power_time = 0;
				inc_dec = 0;
				stime = 0;
				if (!flik)
					StartCoroutine (action ());
			}
			
			// Mode 0 is timed and scored; any other mode only counts shots.
			if(Global.mode == 0)
			{
				// Once isGameOver is set, the first branch of OnGUI takes over, so this block runs
				// only once; the best score is saved only if it was beaten.
				if(rem_time <= 1)
				{
					Time.timeScale = 0;
			
					if(Global.score > high)
						PlayerPrefs.SetInt("gm_high",Global.score);
					
					isGameOver = true;
					
					Debug.Log("GAME OVER");

					HeyzapAds.start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
					HZInterstitialAd.show();
				}
				else
				{
					// Time runs at half speed, so the starting 150 lasts about 300 real seconds; it is
					// counted on the repaint pass only, as OnGUI runs more than once a frame.
					if (Event.current.type == EventType.repaint)
						rem_time -= Time.deltaTime / 2;
					
					GUI.Label (new Rect (native_width - 140, 50, 150, 100), "Time", labelStyle);
					GUI.DrawTexture (new Rect (native_width - time_bg.width - 25, 110, time_bg.width+25, time_bg.height), time_bg);
				
					// Seconds under 10 get a leading zero, e.g. 125.4 shows "02 : 05"; the minutes
					// always get a "0" in front.
					if (Mathf.FloorToInt (rem_time % 60) < 10)
						GUI.Label (new Rect (native_width - 165, 110, 170, 100), 
							"0" + Mathf.FloorToInt (rem_time / 60) + " : 0" + Mathf.FloorToInt ((rem_time % 60)).ToString (), labelStyle);
					else
						GUI.Label (new Rect (native_width - 165, 110, 170, 100), "0" + Mathf.FloorToInt (rem_time / 60) + " : " + Mathf.FloorToInt ((rem_time % 60)).ToString (), labelStyle);
				}
				
				GUI.Label (new Rect (10, 50, 300, 100), "SCORE", labelStyle);
				GUI.DrawTexture (new Rect (0, 110, score_bg.width, score_bg.height), score_bg);
				GUI.Label (new Rect (10, 115, 300, 100), Global.score.ToString (), labelStyle);
				GUI.Label (new Rect (10, 190, 300, 100), "Best", labelStyle);
				GUI.DrawTexture (new Rect (0, 250, score_bg.width, score_bg.height), score_bg);
				GUI.Label (new Rect (10, 255, 300, 100), high.ToString (), labelStyle);
			}
			else
			{
				GUI.Label (new Rect (10, 50, 300, 100), "SHOTS", labelStyle);
				GUI.DrawTexture (new Rect (0, 110, score_bg.width, score_bg.height), score_bg);
				// shots goes up by one in action for each release.
				GUI.Label (new Rect (10, 105, 300, 100), shots.ToString(), labelStyle);
			}
		}
	}
}
