/*
 * Runs the main menu with immediate-mode GUI laid out in an 800x1280 space and scaled to the
 * screen. Bool flags pick one screen: splash, help, play, mode select, course select (with a
 * locked-course overlay) or quit confirmation. Start may show the splash; the udfstart coroutine
 * then switches to the play screen and starts music. Buttons and the Escape key move between
 * screens by rewriting all the flags together. For the music and sound preferences, 0 means on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class main_menu : MonoBehaviour
{
/// <summary>
/// Layout coordinates below are in this native space; OnGUI scales them to the actual screen.
/// </summary>
private float native_width = 800;
private float native_height = 1280;

/// <summary>
/// OnGUI tests these in the order splash, help, play, mode, obj, quit, so the first true flag
/// decides which screen is drawn.
/// </summary>
private bool ishelp;
private bool isplay;
private bool ismode;
private bool isobj;
private bool isquit;
private bool issplash;
/// <summary>
/// Overlay inside the course-select screen that explains how to unlock a course; only the isobj
/// branch reads it.
/// </summary>
private bool locked;
public GUIStyle btn;
public GUIStyle play;
public GUIStyle sound_on;
public GUIStyle sound_off;

public GUIStyle music_on;
public GUIStyle music_off;

public GUIStyle help;


public GUIStyle btn_practice; 
public GUIStyle btn_timeattack; 
public GUIStyle btn_golfground; 
public GUIStyle btn_greenmeadows; 
public GUIStyle btn_greenmeadowsLocked; 
public GUIStyle btn_greenpark; 
public GUIStyle btn_greenparkLocked; 
public GUIStyle btn_mountain; 

public GUIStyle tryme; 

public GUIStyle yes;
public GUIStyle no;
public GUIStyle back;

public Texture bg;
public Texture quit_bg;
public Texture help_bg;
public Texture help_text;
public Texture splash;
public Texture dark;
public Texture unlock_bg;
public Texture rg;

public AudioClip bg_music;
public AudioClip click_sound;

public bool isGreenMeadow;
public bool isGreenPark;
public Texture unlockGM;
public Texture unlockGP;

public void Start () 
{
Time.timeScale = 1.0f;
 
 // When gm_Controller.splash is false, the ad is set up and the splash screen is shown until
 // udfstart runs on.
 if(!gm_Controller.splash)
 {
  AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
    AdController.loadAd();
    
   	issplash = true;
  	isplay = false;
	ishelp = false;
	ismode = false;
	isobj = false;
	isquit = false;
 }
 
 
   
	// If nothing above set issplash, all flags are still false, and no screen draws until the
	// coroutine sets isplay.
	StartCoroutine( udfstart() );
}

public IEnumerator udfstart ()
{
 if(!gm_Controller.splash)
 {
  // Yielding lets the splash draw for at least one frame before the code below replaces it with
  // the play screen.
  yield return new WaitForSeconds(0.0f);
 }
 
	// GetInt returns 0 for a missing key, so music plays by default on first launch.
	if(PlayerPrefs.GetInt("music")==0)
	{
		audio.loop = true;
		audio.clip = bg_music;
		audio.Play();
 	}
 	
 	issplash = false;
   	isplay = true;
	ishelp = false;
	ismode = false;
	isobj = false;
	isquit = false;
}

public void Update () 
{
	// Slowly turns this object about its own vertical axis at 10 degrees per second, in the
	// negative direction.
	transform.RotateAround(transform.position ,Vector3.up, Time.deltaTime*-10);
	// Escape steps back one level: play opens the quit dialog, the locked overlay closes, mode and
	// help return to play, obj returns to mode, and quit returns to play.
	if(Input.GetKeyDown(KeyCode.Escape))
		{
	      if(PlayerPrefs.GetInt("sound")==0)
		   audio.PlayOneShot(click_sound);
		   
			if(isplay)
			{
				isplay = false;
				ishelp = false;
				ismode = false;
				isobj = false;
				isquit = true;
			}
			else if (locked)
			{
			
				locked=false;
			}
			else if (ismode)
			{
				isplay = true;
				ishelp = false;
				ismode = false;
				isobj = false;
				isquit = false;
			}
			
			else if (isobj)
			{
				isplay = false;
				ishelp = false;
				ismode = true;
				isobj = false;
				isquit = false;
			}
			else if (isquit)
			{
				isplay = true;
				ishelp = false;
				ismode = false;
				isobj = false;
				isquit = false;
			}
			
			else if (ishelp)
			{
				isplay = true;
				ishelp = false;
				ismode = false;
				isobj = false;
				isquit = false;
			}		
		}
}

public void OnGUI() 
{
// A 1080x1920 screen gives scales of 1.35 and 1.5, so native rectangles stretch to fill it.
float scale_w = Screen.width/native_width;
float scale_h = Screen.height/ native_height;
GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0),Quaternion.identity, new Vector3 (scale_w, scale_h, 1));
 
 
 
if(issplash)
{
 GUI.DrawTexture(new Rect(0,0, native_width, native_height), splash);
}

else if(ishelp)
{
GUI.DrawTexture(new Rect(0,0, native_width, native_height), help_bg);
GUI.DrawTexture(new Rect(45,180,727, 965), help_text);

if(GUI.Button(new Rect(native_width/2 - 110, native_height/2 + 450,219,94),"",back)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			isplay = true;
			ishelp = false;
			ismode = false;
			isobj = false;
			isquit = false;
  }
}


else if( isplay)
{
    // Shows the rg texture as a fixed 652x334 banner near the top.
    GUI.DrawTexture     (new Rect(native_width/2 - 326 , 40, 652,334), rg);
   if(GUI.Button(new Rect(0 , native_height - 256, 256,256),"",tryme))
   	 Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
   	 
  if(GUI.Button(new Rect(native_width/2 - 200, native_height/2 -220,411,410),"",play)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			isplay = false;
			ishelp = false;
			ismode = true;
			isobj = false;
			isquit = false;
  }
  // Shows the button for the current music state; pressing it flips the stored preference and
  // starts or stops the looping track right away.
  if(PlayerPrefs.GetInt("music")==0)
  {
   if(GUI.Button(new Rect(native_width/2 + 220, native_height - 320,117,119),"",music_on)) 
   {
    if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
	
    PlayerPrefs.SetInt("music",1);
    audio.Stop();
    }
  } 
 else
 {
     if(GUI.Button(new Rect(native_width/2 + 220, native_height - 320,117,119),"",music_off)) 
     {
     if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
	
      PlayerPrefs.SetInt("music",0);
	  audio.loop = true;
	  audio.clip = bg_music;
      audio.Play();
     }
  }
  
  
  // Sound uses the same 0-is-on toggle; the click sound is chosen by reading this preference at
  // press time.
  if(PlayerPrefs.GetInt("sound")==0)
  {
    if(GUI.Button(new Rect(native_width/2 + 220, native_height - 450,117,119),"",sound_on)) 
    {
    
    PlayerPrefs.SetInt("sound",1);
    }
  }
  else
  {
  if(GUI.Button(new Rect(native_width/2 + 220, native_height - 450,117,119),"",sound_off)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
    PlayerPrefs.SetInt("sound",0);
    
    }
  }
  
  if(GUI.Button(new Rect(native_width/2 + 220, native_height - 195,117,119),"",help)) 
  {
    if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			isplay = false;
			ishelp = true;
			ismode = false;
			isobj = false;
			isquit = false;
  }
   
}

else if(ismode)
{
  // Here the banner is centered using the texture's own size rather than fixed numbers.
  GUI.DrawTexture     (new Rect(native_width/2 - (rg.width/2) , 90, rg.width,rg.height), rg);
  if(GUI.Button(new Rect(0 , native_height - 256, 256,256),"",tryme))
    Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
   
  if(GUI.Button(new Rect(native_width/2 - 167, native_height/2 -100,333,132),"",btn_practice)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			// Practice sets Global.mode to 1 and loads its scene directly, while time attack sets
  			// 0 and moves on to course selection.
  			Global.mode = 1;
  
  
  
 
 Application.LoadLevel("green_meadows");
  }
 
 if(GUI.Button(new Rect(native_width/2 - 195, native_height/2 + 75,389,151),"",btn_timeattack)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			Global.mode = 0;
  			isplay = false;
			ishelp = false;
			ismode = false;
			isobj = true;
			isquit = false;
  }
  
  if(GUI.Button(new Rect(native_width/2 - 80, native_height/2 + 300,160,86),"",back)) 
  {
    if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			isplay = true;
			ishelp = false;
			ismode = false;
			isobj = false;
			isquit = false;
  }
}
else if(isobj)
{
 GUI.DrawTexture     (new Rect(native_width/2 - 326 , 40, 652,334), rg);
// The overlay dims the screen and replaces the course buttons until Back or Escape clears locked.
if(locked)
{
  GUI.DrawTexture     (new Rect(0, 0, native_width,native_height), bg);
  GUI.DrawTexture     (new Rect(0, 0, native_width,native_height), dark);
  
  Texture unlock = null;
  // isGreenPark set shows unlockGP, and otherwise unlockGM is shown.
  if(isGreenPark)
  	unlock =  unlockGP;
  	else
  unlock =  unlockGM;
   

  GUI.DrawTexture     (new Rect(native_width/2 - 256, native_height/2 -177, 512, 300),unlock);
  
   if(GUI.Button(new Rect(native_width/2 - 80, native_height/2 + 450,160,86),"",back)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
    locked=false;
  }
}
else
{
  if(GUI.Button(new Rect(
      0     , 
      native_height - 256,256,256),"",tryme))

   Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
          


if(GUI.Button(new Rect(native_width/2 - 248, 400,496,213),"",btn_golfground)) 
  {
  if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
 Application.LoadLevel("GolfGroundScene");
  }
  

// Courses unlock from the stored gm_high score: above 25000 opens Green Meadows, above 50000 Green
// Park. A score of 30000 opens only the first; a missing key reads 0 and leaves both locked.
if(PlayerPrefs.GetInt("gm_high") > 25000)
{
	if(GUI.Button(new Rect(native_width/2 - 248, 630,496,213),"",btn_greenmeadows)) 
	  {
	  if(PlayerPrefs.GetInt("sound")==0)
		audio.PlayOneShot(click_sound);
	 Application.LoadLevel("GreenMeadowsScene");
	  }
}
else
{
	if(GUI.Button(new Rect(native_width/2 - 248, 630,496,213),"",btn_greenmeadowsLocked)) 
	  {
	  if(PlayerPrefs.GetInt("sound")==0)
		audio.PlayOneShot(click_sound);
  
  		// A locked course opens the overlay and records which course's unlock image to show.
  		locked=true;
  		
  		isGreenMeadow = true;
  		isGreenPark = false;
  	}
}
  
  if(PlayerPrefs.GetInt("gm_high") > 50000)
{
	if(GUI.Button(new Rect(native_width/2 - 248, 860,496,213),"",btn_greenpark)) 
	 {
	  if(PlayerPrefs.GetInt("sound")==0)
		audio.PlayOneShot(click_sound);
	 Application.LoadLevel("GreenParkScene");
	 }
}
else
{	
     if(GUI.Button(new Rect(native_width/2 - 248, 860,496,213),"",btn_greenparkLocked)) 
     {
     if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  
  		locked=true;
  		
  		isGreenMeadow = false;
  		isGreenPark = true;
  	}
  }
  
  if(GUI.Button(new Rect(native_width/2 - 110, native_height/2 + 450,219,94),"",back)) 
  {
    if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
  			isplay = true;
			ishelp = false;
			ismode = false;
			isobj = false;
			
			isquit = false;
  }
  
}
}
else if(isquit)
{
 GUI.DrawTexture(new Rect(0,0, native_width, native_height), dark);
 GUI.DrawTexture(new Rect(native_width/2 - 319,380, 638, 403), quit_bg);

 // Yes quits straight away without the click sound.
 if(GUI.Button(new Rect(native_width/2 - 188, 670,163,71),"",yes)) Application.Quit();
 if(GUI.Button(new Rect(native_width/2 + 30, 670,163,71),"",no)) 
 {
 if(PlayerPrefs.GetInt("sound")==0)
	audio.PlayOneShot(click_sound);
 		isplay = true;
		ishelp = false;
		ismode = false;
		isobj = false;
		isquit = false;
  }
 
}
 
		
}
}
