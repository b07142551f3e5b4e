/*
 * Runs the game's main menu and setup wizard with Unity's immediate-mode GUI. Start reads the
 * saved choices from PlayerPrefs into its own fields and into static fields on controller and
 * banda, then opens the title page. A group of boolean flags picks the page: first is the title
 * group (play, help, quit), second is the selection steps (character, dress, course, weather,
 * kit), isname is name entry, and loading is the loading screen. Update swaps the background,
 * scrolls help, shows the character models and handles Escape as a back key, while OnGUI draws the
 * active page and changes the flags when a button is clicked. Confirming a name saves the choices,
 * sets first_play so later visits can jump between steps, and loads the level named by load_name.
 */
using UnityEngine;

/// <summary>
/// Plays sound through the legacy audio property, so the GameObject needs an AudioSource. It also
/// calls SendMessage on itself and on the main camera, so listeners for those messages are expected
/// there.
/// </summary>
public class menu : MonoBehaviour {
	
	/// <summary>
	/// Parent object whose child 0 and child 1 are the two selectable character models. Update
	/// shows it only during the character and dress steps.
	/// </summary>
	public GameObject characters;	
	public GameObject background;
	/// <summary>
	/// bg1 is the title-page background; bg3 is used for the selection steps and name entry.
	/// </summary>
	public Sprite bg1, bg3;
	
	/// <summary>
	/// All Rects in OnGUI are written in this 1280x800 layout space, and OnGUI scales them to the
	/// real screen.
	/// </summary>
	private float native_width = 1280;
	private float native_height = 800;
	
	/// <summary>
	/// Page flags. Each handler that sets one of them clears the others in the same group, so a
	/// single branch of OnGUI's if/else chains runs.
	/// </summary>
	private bool isplay = false, ishelp = false, ischar = false, isdress= false;
	private bool iscourse = false, isweather= false, iskit = false, isquit = false;
	private bool first = false, second = false, isname = false, loading = false;
	/// <summary>
	/// Mouse y recorded at button-down; Update measures the help drag from this point.
	/// </summary>
	private float mpos;
		
	public Texture patti, title, vincent1, vincent2, vincent3, mail_top1, mail_top2, mail_top3 ;
	public Texture mail_bottom1, mail_bottom2, mail_bottom3, quit_bg;
	public Material vincent_mat, mail_top_mat, mail_bottom_mat;
	public Texture eyn;
	public GUIStyle yes, no, tbox;
	public GUIStyle play, mgames, help, sound_on, sound_off, music_off, music_on,share;
	public GUIStyle i, ls, play_play, next_next, bag1, bag2, bag3;
	public GUIStyle sunny, cloudy, rainy;
	/// <summary>
	/// Vertical offset of the help image, kept between -1210 and 0.
	/// </summary>
	float vslide=0f;
	
	/// <summary>
	/// Items currently being browsed with the arrow buttons. The committed choices are stored
	/// separately in banda_mat, controller.banda_set, banda.danda_set and load_name.
	/// </summary>
	int sel_character_index =0, sel_dress_index=0, sel_course_index=0, sel_weather_index=0, sel_kit_index=0;
	/// <summary>
	/// Committed dress index (0 to 2), saved under "banda_mat" and used to retexture the materials
	/// when the level starts.
	/// </summary>
	int banda_mat=0;
	public Texture sel_character_tex, sel_dress_tex;
	public Texture sel_course_tex, sel_weather_tex, sel_kit_tex, taala, help_bg, selected_text, click_item, tick;
	public Texture load_bg;
	/// <summary>
	/// Name of the scene to load: "par3", "par4" or "par5".
	/// </summary>
	string load_name;
	public GUIStyle sel_character, sel_dress, sel_course, sel_weather, sel_kit;
	public GUIStyle next, back;
	public GUIStyle forward, bakward;
	public GUIStyle pine_vally, oakmont, cypress;
	
	public AudioClip bg_music, click_sound;
	public AudioClip aud_select_char, aud_select_dress, aud_select_course, aud_select_weather, aud_select_bag, aud_select_name;
	
 	public void Start() {
   	// Sets timeScale back to 1 so time-driven behaviour in the menu runs even if timeScale was
   	// changed before this scene loaded.
   	Time.timeScale = 1;
   
	// Sets up and requests a display ad through AdController before the menu is shown.
	AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
	AdController.loadAd();
   
   // Restores the saved dress, course and character. On a first run the defaults are dress 0,
   // course "par3" and character 0.
   banda_mat =  PlayerPrefs.GetInt("banda_mat",0) ;
    load_name = PlayerPrefs.GetString("course","par3");
    
    controller.banda_set = PlayerPrefs.GetInt("banda",0);
    
    
    
    
    // The saved pair ("c","w") encodes the weather. (5,2) gives 1, (5,1) gives 0 and (3,1) gives
    // 2, the same mapping the weather buttons in OnGUI write. Any other pair, including (0,0) on a
    // first run, is rewritten to (5,1) with weather 0.
    if (PlayerPrefs.GetInt("c", 0) == 5 && PlayerPrefs.GetInt("w", 0) == 2) {
    	banda.weather_num = 1;
    } else if (PlayerPrefs.GetInt("c", 0) == 5 && PlayerPrefs.GetInt("w", 0) == 1) {
    	banda.weather_num = 0;
    } else if (PlayerPrefs.GetInt("c", 0) == 3 && PlayerPrefs.GetInt("w", 0) == 1) {
    	    	banda.weather_num = 2;
    } else {
    	    	PlayerPrefs.SetInt("c",5);
		PlayerPrefs.SetInt("w",1);

    	banda.weather_num = 0;
    }
    // Restores the committed kit index, 0 if none was saved.
    banda.danda_set =  PlayerPrefs.GetInt("stik",0);
    
	// This asks other components on this object to show their welcome-menu screen. telterel_button
	// messages on the main camera report each menu action.
	SendMessage("telterel_screen");   
   // Opens on the title page of the first group.
   isplay = true;
   ishelp = false;
   ischar = false;
   isdress= false;
   iscourse = false;
   isweather= false;
   iskit = false;
   isquit = false;
   
   first = true;
   second = false;
   isname = false;
   
   // Restores the saved player name, or an empty string if none was saved, so the text field
   // starts out prefilled.
   controller.naam = PlayerPrefs.GetString("name",string.Empty);
   
   // A "music" value of 0 means music is on. GetInt returns 0 for a missing key, so music plays on
   // the first launch.
   if (PlayerPrefs.GetInt("music") == 0) {
	    	audio.loop = true;
	    	audio.clip = bg_music;
    		audio.Play();
   }
	}
	
	
 	public void Update() {
 		
 	// Switches the background sprite for each page group. While loading, none of these flags is
 	// set, so the last sprite stays.
 	if(first)
 	background.GetComponent<SpriteRenderer>().sprite = bg1;
 	else
 	if(second || isname)
	background.GetComponent<SpriteRenderer>().sprite = bg3;
	
	// Drag scrolling for the help page. mpos is not updated while the button is held, so the
	// scroll speed depends on the total drag distance. Dragging 100 px up moves vslide by -10
	// every frame until it reaches -1210, the point where the bottom of the 2010-high image meets
	// the bottom of the 800-high layout.
	if(ishelp)
			{
				
				if(Input.GetMouseButtonDown(0))
				mpos = Input.mousePosition.y;
				if(Input.GetMouseButton(0))
				{	vslide -= (Input.mousePosition.y - mpos ) / 10;
					vslide = Mathf.Clamp(vslide, -1210f , 0f);
					
				}
				
			}


 		// The 3D character models are shown only in the character and dress steps, and hidden on
 		// every other page.
 		if((isdress || ischar) && second)
 		characters.SetActive(true);
 		else
 		characters.SetActive(false);
 		
	
	// Escape works as a back key. On the title group it leaves help or the quit dialog, or
	// otherwise opens the quit dialog. From the selection steps it returns to the title page. From
	// name entry it returns to the step that was open. During loading it changes nothing.
	if(Input.GetKeyDown(KeyCode.Escape))
	{
		if(PlayerPrefs.GetInt("sound") == 0)
	   	audio.PlayOneShot(click_sound);
	   	
		if(first)
		if(ishelp)
		{
			ishelp = false;
			isplay = true;
		}
		else
		if(isquit)
		{
			isquit = false;
			isplay = true;
		}
		else
		{
			isquit = true;
   			isplay = false;
   				   					   
		}
		else
		if(second)
		{
			second = false;
			first = true;
			isplay = true;
		}
		else
		if(isname)
		{second = true;isname = false;}
	}	
	
	}

 	public void OnGUI() {
	// Scale factors from layout space to the screen. At 1920x1200, rx and ry are both 1.5, so a
	// button at (318,570) is drawn at (477,855).
	float rx = Screen.width / native_width;
    float ry = Screen.height / native_height;
 	GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));

	// The pages are chosen by nested if/else on the flags, so only the first matching page is
	// drawn in each OnGUI pass.
	if(first)
	{
		if(isplay)
		{
		    GUI.DrawTexture(new Rect(0, 0, native_width, 103), patti);	   
			// Centres the title on (640,400), the middle of the 1280x800 layout.
			GUI.DrawTexture(new Rect(640 - title.width/2, 400 - title.height/2 , title.width, title.height), title);
			
			// Play opens the selection group at the character step and resets every step flag. A
			// voice clip then announces the character step.
			if (GUI.Button(new Rect(318, 570, 312, 110),  string.Empty , play))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
				Camera.main.gameObject.SendMessage("telterel_button","play");
				
				isplay = false;
				ishelp = false;
				ischar = true;
				isdress= false;
				iscourse = false;
				isweather= false;
				iskit = false;
				isquit = false;
   				first = false;
   				second = true;
   				isname = false;
   					

				if(PlayerPrefs.GetInt("sound") == 0)
				audio.PlayOneShot(aud_select_char);
			}
			

		     
		    // Opens an external store search page for more games.
		    if (GUI.Button(new Rect(650, 570, 312, 110),  string.Empty , mgames))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
			    Camera.main.gameObject.SendMessage("telterel_button","More Games");
	    		Application.OpenURL("market://search?q=pub:Example Studio");
		    }
		    
		    
		    // Sharing is handled by whichever component on this GameObject answers the "myshare"
		    // message.
		    if (GUI.Button(new Rect(390, 8, 131, 124),  string.Empty , share))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
			    Camera.main.gameObject.SendMessage("telterel_button","Share");
	    		
				SendMessage("myshare");
		    }

 
		    
		    if (GUI.Button(new Rect(515, 8, 131, 124),  string.Empty , help))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
			    Camera.main.gameObject.SendMessage("telterel_button","help");
		        ishelp = true;
		        isplay = false;
		    }
 
		    // Only the button for the current music state is drawn. Clicking it flips the saved
		    // key and starts or stops the looping background track to match.
		    if(PlayerPrefs.GetInt("music") == 0)
		    {
			    if (GUI.Button(new Rect(640, 8, 131, 124),  string.Empty , music_on))
			    {
					if(PlayerPrefs.GetInt("sound") == 0)
					   	audio.PlayOneShot(click_sound);
		        	PlayerPrefs.SetInt("music", 1);
		        	audio.Stop();
			    }
		    }
		    else
			if (GUI.Button(new Rect(640, 8, 131, 124),  string.Empty , music_off))
			{
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
		        PlayerPrefs.SetInt("music", 0);
		        audio.loop = true;
		    	audio.clip = bg_music;
	    		audio.Play();
		    }

 
		    // A "sound" value of 0 means effects are on. Every click and voice clip in this class
		    // checks this key before it plays.
		    if(PlayerPrefs.GetInt("sound") == 0)
		    {
				if (GUI.Button(new Rect(770, 8, 131, 124),  string.Empty , sound_on))
				PlayerPrefs.SetInt("sound",1);
			
		    }
		    else
		    if (GUI.Button(new Rect(770, 8, 131, 124),  string.Empty , sound_off))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
			    PlayerPrefs.SetInt("sound",0);
		    }
		    
		    
		    
		    
		    // Info button in the bottom-right corner. It logs the click and opens the privacy
		    // policy page.
		    if (GUI.Button(new Rect(1218, 738, 62, 62),  string.Empty , i))
		    {
		    	   
			    Camera.main.gameObject.SendMessage("telterel_button","Privacy Policy");
	    		Application.OpenURL("http://www.studio.example/privacy.htm");

		    }
		    
		}
		else
		if(ishelp)
		{
			// The help image is drawn at the drag offset that Update keeps in vslide.
			GUI.DrawTexture(new Rect(0, 0 + vslide , native_width, 2010), help_bg);
		}
		else
		if(isquit)
		{
				    // Quit confirmation dialog, centred in the same way as the title.
				    GUI.DrawTexture(new Rect(640 - quit_bg.width/2, 400 - quit_bg.height/2 , quit_bg.width, quit_bg.height), quit_bg);


		   
		    if (GUI.Button(new Rect(442, 420, 178, 104),  string.Empty , yes))
		    {
			    Camera.main.gameObject.SendMessage("telterel_button","Quit_YES");
			    // Application.Quit ends the app on a device but does nothing in the editor.
			    Application.Quit();
		   
		    }

		    if (GUI.Button(new Rect(660, 420, 178, 104),  string.Empty , no))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
				Camera.main.gameObject.SendMessage("telterel_button","Quit_NO");
				isquit = false;
			    isplay = true;
		    }

		}
		
		
		
	}
	else
	if(second)
    {
		// Back returns to the title page. The step flags are left as they are, and Play resets
		// them later.
		if (GUI.Button(new Rect(10, 610, 226, 80),  string.Empty , back))
		{
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	        second = false;
	        first = true;
	        isplay = true;
		}
	    
	    // After a name has been confirmed once (first_play is 1), this button goes straight to
	    // name entry and the step tabs can be clicked. Before that, the user has to go through the
	    // steps in order with next_next.
	    if(PlayerPrefs.GetInt("first_play",0) == 1)
	    {
		    if (GUI.Button(new Rect(1050, 610, 226, 80),  string.Empty , play_play))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(aud_select_name);
			    Camera.main.gameObject.SendMessage("telterel_button","Next");

		    	isname = true;
		    	second = false;
		    }
	    }
	    else
	    if (GUI.Button(new Rect(1050, 610, 226, 80),  string.Empty , next_next))
	    {
			// The sound check wraps the whole if/else chain. The clip played announces the step
			// that is about to open, not the current one.
			if(PlayerPrefs.GetInt("sound") == 0)				
			if(ischar)
			audio.PlayOneShot(aud_select_dress);
			else
			if(isdress)				
			audio.PlayOneShot(aud_select_course);
			else
			if(iscourse)				
			audio.PlayOneShot(aud_select_weather);
			else
			if(isweather)				
			audio.PlayOneShot(aud_select_bag);
			else
			if(iskit)				
			audio.PlayOneShot(aud_select_name);
		
		
	    	// Steps advance in a fixed order: character, dress, course, weather, kit, then name
	    	// entry.
	    	if(ischar)
	    	{
			    ischar = false;
				isdress= true;
				iscourse = false;
				isweather= false;
				iskit = false;
			}
			else
			if(isdress)
	    	{
			    ischar = false;
				isdress= false;
				iscourse = true;
				isweather= false;
				iskit = false;
			}
			else
			if(iscourse)
	    	{
			    ischar = false;
				isdress= false;
				iscourse = false;
				isweather= true;
				iskit = false;
			}
			else
			if(isweather)
	    	{
			    ischar = false;
				isdress= false;
				iscourse = false;
				isweather= false;
				iskit = true;
			}
			else
			if(iskit)
			{
		    	isname = true;
		    	second = false;
			}
	    }
	    
	    // GUI.Button is evaluated first, so each tab is always drawn. The click is acted on only
	    // when first_play is 1 and that tab's step is not already open.
	    if (GUI.Button(new Rect(0, 0, 282, 106),  string.Empty , sel_character) && !ischar && PlayerPrefs.GetInt("first_play",0) == 1)
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			audio.PlayOneShot(aud_select_char);

		    ischar = true;
			isdress= false;
			iscourse = false;
			isweather= false;
			iskit = false;
		    Camera.main.gameObject.SendMessage("telterel_button","Select Character");
		}
		
	    if (GUI.Button(new Rect(282, 0, 260, 106),  string.Empty , sel_dress) && !isdress && PlayerPrefs.GetInt("first_play",0) == 1)
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			audio.PlayOneShot(aud_select_dress);
		    ischar = false;
			isdress= true;
			iscourse = false;
			isweather= false;
			iskit = false;
		    Camera.main.gameObject.SendMessage("telterel_button","Customise ur Character");
	    }	    
	    
	    if (GUI.Button(new Rect(542, 0, 259, 106),  string.Empty , sel_course) && !iscourse && PlayerPrefs.GetInt("first_play",0) == 1)
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			audio.PlayOneShot(aud_select_course);
		    ischar = false;
			isdress= false;
			iscourse = true;
			isweather= false;
			iskit = false;
		    Camera.main.gameObject.SendMessage("telterel_button","Select Course");
		}
		
	    if (GUI.Button(new Rect(801, 0, 259, 106),  string.Empty , sel_weather) && !isweather && PlayerPrefs.GetInt("first_play",0) == 1)
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			audio.PlayOneShot(aud_select_weather);
		    ischar = false;
			isdress= false;
			iscourse = false;
			isweather= true;
			iskit = false;
		    Camera.main.gameObject.SendMessage("telterel_button","Select Weather");

	    }
	    
	    if (GUI.Button(new Rect(1060, 0, 221,106),  string.Empty , sel_kit) && !iskit && PlayerPrefs.GetInt("first_play",0) == 1)
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			audio.PlayOneShot(aud_select_bag);
		    ischar = false;
			isdress= false;
			iscourse = false;
			isweather= false;
			iskit = true;
		    Camera.main.gameObject.SendMessage("telterel_button","Select Gear");

	    }
	    
	    

	    	

// Character step. The highlighted tab texture is drawn over its button.
if(ischar)
		{
		GUI.DrawTexture(new Rect(0, 0, 282, 106), sel_character_tex);

// Shows the model that matches the browsed index (range 0 to 1) and hides the other one.
if(sel_character_index == 0)
{
characters.transform.GetChild(0).gameObject.SetActive(true);
characters.transform.GetChild(1).gameObject.SetActive(false);
}
else
if(sel_character_index == 1)
{
characters.transform.GetChild(0).gameObject.SetActive(false);
characters.transform.GetChild(1).gameObject.SetActive(true);
}


    // Each arrow is hidden at its end of the range, which keeps sel_character_index within 0 and
    // 1.
    if (sel_character_index != 0 && GUI.Button(new Rect(100, 334, 132, 144),  string.Empty , bakward))
    {
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_character_index --;
}

	if (sel_character_index != 1 && GUI.Button(new Rect(1036, 334, 132, 144),  string.Empty , forward))
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_character_index ++;
    }

	    // The large centre button commits the browsed character to controller.banda_set and saves
	    // it under "banda".
	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	controller.banda_set  = sel_character_index;
	    	PlayerPrefs.SetInt("banda", sel_character_index);
	    }	
	    
	    
	    // Shows the "selected" badge when the browsed item is the committed one, and otherwise
	    // shows the prompt to click it.
	    if(controller.banda_set == sel_character_index)
	    GUI.DrawTexture(new Rect(843, 150 , 332 , 83), selected_text);
	    else
	    {
	    GUI.DrawTexture(new Rect(760, 150 , 500 , 42 ), click_item);
	    }
		}
		else
		if(isdress)
		{
		// Dress step. The dress index ranges from 0 to 2.
		GUI.DrawTexture(new Rect(282, 0, 260, 106), sel_dress_tex);	

 
 	if (sel_dress_index != 0 && GUI.Button(new Rect(100, 334, 132, 144),  string.Empty , bakward))
    {
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_dress_index --;
    }

	if (sel_dress_index != 2 && GUI.Button(new Rect(1036, 334, 132, 144),  string.Empty , forward))
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);

    	sel_dress_index ++;
    }


// Previews the browsed dress on the visible model: character 0 uses the mail_top and mail_bottom
// materials, and character 1 uses vincent_mat. Setting mainTexture changes every renderer that
// shares the material.
if(sel_character_index == 0)
{
if(sel_dress_index == 0)
	{
		mail_top_mat.mainTexture = mail_top1;
		mail_bottom_mat.mainTexture = mail_bottom1;

	    // Commits the dress. banda_mat is set to the browsed index for either character, because
	    // only one dress index is stored.
	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	banda_mat  = 0;
	    	PlayerPrefs.SetInt("banda_mat", sel_dress_index);
	    }	
	}
	else
	if(sel_dress_index == 1)
	{
		mail_top_mat.mainTexture = mail_top2;
		mail_bottom_mat.mainTexture = mail_bottom2;

	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	banda_mat  = 1;
	    	PlayerPrefs.SetInt("banda_mat", sel_dress_index);
	    }	
	}
	else
	if(sel_dress_index == 2)
	{
		mail_top_mat.mainTexture = mail_top3;
		mail_bottom_mat.mainTexture = mail_bottom3;
	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	banda_mat  = 2;
	    	PlayerPrefs.SetInt("banda_mat", sel_dress_index);
	    }	
	}
}	else
	if(sel_character_index == 1)
{
if(sel_dress_index == 0)
	{
		vincent_mat.mainTexture = vincent1;
	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	banda_mat  = 0;
	    	PlayerPrefs.SetInt("banda_mat", sel_dress_index);
	    }	
	}
	else
	if(sel_dress_index == 1)
	{
		vincent_mat.mainTexture = vincent2;
	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	banda_mat  = 1;
	    	PlayerPrefs.SetInt("banda_mat", sel_dress_index);
	    }	
	}
	else
	if(sel_dress_index == 2)
	{
		vincent_mat.mainTexture = vincent3;
	    if (GUI.Button(new Rect(540 , 150 , 200 , 500),  string.Empty , ls))
	    {
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
	    	banda_mat  = 2;
	    	PlayerPrefs.SetInt("banda_mat", sel_dress_index);
	    }	
	}
}
	    // The badge compares the committed dress with the browsed one, whichever character is
	    // shown.
	    if(banda_mat == sel_dress_index)
	    GUI.DrawTexture(new Rect(843, 150 , 332 , 83), selected_text);
	    else
	    {
	    GUI.DrawTexture(new Rect(760, 150 , 500 , 42 ), click_item);
	    }


	}
	else
	if(iscourse)
	{
		// Course step. The browsed index 0, 1 or 2 maps to the scene "par3", "par4" or "par5".
		GUI.DrawTexture(new Rect(542, 0, 259, 106), sel_course_tex);

 
 	


 if(sel_course_index == 0)
 	{
		    // Course 0 is always selectable. Clicking its card makes "par3" the scene to load and
		    // saves it.
		    if (GUI.Button(new Rect(277, 168, 726, 464),  string.Empty , pine_vally))
		    {
				if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
		    	load_name = "par3";
		    	PlayerPrefs.SetString("course", load_name);
			    Camera.main.gameObject.SendMessage("telterel_button","Pine_Valley");
		    } 		
 	}
	else
	if(sel_course_index == 1)
 	{
		    // Course 1 can be selected only while the "oakmont" key is 1, and this class reads
		    // that key without setting it. The card is still drawn when locked, and the lock image
		    // taala is drawn over it.
		    if (GUI.Button(new Rect(277, 168, 726, 464),  string.Empty , oakmont) && PlayerPrefs.GetInt("oakmont", 0) == 1)
		    {
								if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
		    	load_name = "par4";
		    	PlayerPrefs.SetString("course", load_name);
			    Camera.main.gameObject.SendMessage("telterel_button","Oakmont");
		    }
		    
	    	if(PlayerPrefs.GetInt("oakmont", 0) == 0) 
	    	GUI.DrawTexture(new Rect(640 - taala.width/2, 400 - taala.height/2 , taala.width, taala.height), taala);
    }	
    else
	if(sel_course_index == 2)
 	{
 	
		    // Course 2 has the same lock, controlled by the "cypress" key.
		    if (GUI.Button(new Rect(277, 168, 726, 464),  string.Empty , cypress) && PlayerPrefs.GetInt("cypress", 0) == 1)
		    {
			    	if(PlayerPrefs.GetInt("sound") == 0)
				   	audio.PlayOneShot(click_sound);
		    	load_name = "par5";
		    	PlayerPrefs.SetString("course", load_name);
			    Camera.main.gameObject.SendMessage("telterel_button","Cypress");

		    }
		    
	    	if(PlayerPrefs.GetInt("cypress", 0) == 0) 
	    	GUI.DrawTexture(new Rect(640 - taala.width/2, 400 - taala.height/2 , taala.width, taala.height), taala);
    }





 
 	// The arrows keep sel_course_index between 0 and 2.
 	if (sel_course_index != 0 && GUI.Button(new Rect(100, 334, 132, 144),  string.Empty , bakward))
    {
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_course_index --;
    }

	if (sel_course_index != 2 && GUI.Button(new Rect(1036, 334, 132, 144),  string.Empty , forward))
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_course_index ++;
    }

	    // && binds tighter than ||, so each scene-name and index pair is tested as a unit. With
	    // load_name "par4", the badge appears only when index 1 is browsed.
	    if(load_name.Equals("par5") && sel_course_index == 2 || load_name.Equals("par4") && sel_course_index == 1 || load_name.Equals("par3") && sel_course_index == 0)
	    GUI.DrawTexture(new Rect(474, 540 , 332 , 83), selected_text);
	    else
	    {
	    GUI.DrawTexture(new Rect(760, 120 , 500 , 42 ), click_item);
	    }



	}
	else
	if(isweather)
	{
		// Weather step. The three buttons are always shown side by side, with no browsing.
		GUI.DrawTexture(new Rect(801, 0, 259, 106), sel_weather_tex);

 
 	// Each button writes the ("c","w") pair and banda.weather_num together, using the mapping that
 	// Start reads back on the next launch.
 	if(GUI.Button(new Rect(216, 245, 256, 310),  string.Empty , sunny))
    {
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
	    	PlayerPrefs.SetInt("c",3);
		PlayerPrefs.SetInt("w",1);
		banda.weather_num = 2;
	    Camera.main.gameObject.SendMessage("telterel_button","Sunny Weather");
    }


	if(GUI.Button(new Rect(512, 245, 256, 310),  string.Empty , cloudy))
	{	    	banda.weather_num = 0;
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
		   	PlayerPrefs.SetInt("c",5);
		PlayerPrefs.SetInt("w",1);
	    Camera.main.gameObject.SendMessage("telterel_button","Cloudy Weather");
	}
	
	
	if(GUI.Button(new Rect(808, 245, 256, 310),  string.Empty , rainy))
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
		   	PlayerPrefs.SetInt("c",5);
		PlayerPrefs.SetInt("w",2);
		banda.weather_num = 1;
	    Camera.main.gameObject.SendMessage("telterel_button","Rainy Weather");
	}

	// The tick is placed from the saved pair, not from banda.weather_num, so it marks the choice
	// that will persist.
	if(PlayerPrefs.GetInt("c", 0) == 5 && PlayerPrefs.GetInt("w", 0) == 2)
	GUI.DrawTexture(new Rect(770, 200 , 128 , 128 ), tick);
	else
	if(PlayerPrefs.GetInt("c", 0) == 5 && PlayerPrefs.GetInt("w", 0) == 1)
	GUI.DrawTexture(new Rect(474, 200 , 128 , 128 ), tick);
	else
	if(PlayerPrefs.GetInt("c", 0) == 3 && PlayerPrefs.GetInt("w", 0) == 1)
	GUI.DrawTexture(new Rect(178 , 200 , 128 , 128 ), tick);
	}
	else
	if(iskit)
	{
		// Kit step. The kit index ranges from 0 to 2.
		GUI.DrawTexture(new Rect(1060, 0, 221,106), sel_kit_tex);

 
 	if (sel_kit_index != 0 && GUI.Button(new Rect(100, 334, 132, 144),  string.Empty , bakward))
    {
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_kit_index --;
    }

	if (sel_kit_index != 2 && GUI.Button(new Rect(1036, 334, 132, 144),  string.Empty , forward))
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
    	sel_kit_index ++;
    }



// Clicking the shown bag commits it to banda.danda_set and saves it under "stik".
if(sel_kit_index == 0)
	{
		if(GUI.Button(new Rect(478, 178, 324, 444),  string.Empty , bag1))
		{
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
			banda.danda_set = 0;
	    	PlayerPrefs.SetInt("stik", sel_kit_index);
		    Camera.main.gameObject.SendMessage("telterel_button","1st KIT");
		}
	}
	else
	if(sel_kit_index == 1)
	{
		if(GUI.Button(new Rect(478, 178, 324, 444),  string.Empty , bag2))	
		{
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
			banda.danda_set = 1;
	    	PlayerPrefs.SetInt("stik", sel_kit_index);
		    Camera.main.gameObject.SendMessage("telterel_button","2nd KIT");
		}
	}
	else
	if(sel_kit_index == 2)
	{
		if(GUI.Button(new Rect(478, 178, 324, 444),  string.Empty , bag3))
		{
			if(PlayerPrefs.GetInt("sound") == 0)
			   	audio.PlayOneShot(click_sound);
			banda.danda_set = 2;
	    	PlayerPrefs.SetInt("stik", sel_kit_index);
		    Camera.main.gameObject.SendMessage("telterel_button","3rd KIT");
		}
	}

	    // The badge compares the committed kit with the browsed one.
	    if(banda.danda_set == sel_kit_index)
	    GUI.DrawTexture(new Rect(843, 150 , 332 , 83), selected_text);
	    else
	    {
	    GUI.DrawTexture(new Rect(760, 150 , 500 , 42 ), click_item);
	    }
	
	}
		
	}
	else
	if(isname)
	{
		    // Back returns to the selection step that was open before.
		    if (GUI.Button(new Rect(10, 610, 226, 80),  string.Empty , back))
    {
		if(PlayerPrefs.GetInt("sound") == 0)
		   	audio.PlayOneShot(click_sound);
	    	second = true;
	    	isname = false;
}
    	GUI.DrawTexture(new Rect(640 - eyn.width/2, 200 , eyn.width, eyn.height), eyn);
	     // The text field edits controller.naam directly every frame, so the typed text is visible
	     // there before it is saved.
	     controller.naam = GUI.TextField(new Rect(272, 360, 736, 80), controller.naam ,tbox);



	    // The next button appears only for names of 3 or more characters. Names over 9 characters
	    // are cut to 9, so "abcdefghijk" is saved as "abcdefghi".
	    if(controller.naam.Length > 2)
	if (GUI.Button(new Rect(1050, 610, 226, 80),  string.Empty , next))
    {
    	if(controller.naam.Length > 9)
	    controller.naam = controller.naam.Substring(0,9);	
	    	
	    PlayerPrefs.SetString("name",controller.naam);
	    Camera.main.gameObject.SendMessage("telterel_button","Next");
	    	// Setting first_play to 1 unlocks the step tabs and the play_play shortcut on later
	    	// visits.
	    	PlayerPrefs.SetInt("first_play",1);
		banda.hole = 0;

	// Reapplies the committed dress to the shared materials, because browsing in the dress step
	// may have left a different preview texture on them.
	if(controller.banda_set == 0)
	{
		if(banda_mat == 0)
	{
		mail_top_mat.mainTexture = mail_top1;
		mail_bottom_mat.mainTexture = mail_bottom1;
}
	else
	if(banda_mat == 1)
	{
		mail_top_mat.mainTexture = mail_top2;
		mail_bottom_mat.mainTexture = mail_bottom2;
	}
	else
	if(banda_mat == 2)
	{
		mail_top_mat.mainTexture = mail_top3;
		mail_bottom_mat.mainTexture = mail_bottom3;
	}
	}
	else
	if(controller.banda_set == 1)
{
		if(banda_mat == 0)
		vincent_mat.mainTexture = vincent1;
	else
	if(banda_mat == 1)
	vincent_mat.mainTexture = vincent2;
	else
	if(banda_mat == 2)
	vincent_mat.mainTexture = vincent3;
}


   	// Clearing isname lets the if/else chain in OnGUI reach the loading branch on the next pass.
   	isname = false;
   	// loading keeps the loading image drawn by the final branch of OnGUI while the level loads.
   	loading = true;
    // load_name holds "par3", "par4" or "par5" from the course step, or the saved "course" value.
    Application.LoadLevel(load_name);
}	
	
	}
	else
	if(loading)
	 GUI.DrawTexture(new Rect(0, 0, native_width , native_height), load_bg);	
   }
   
   
   
   
	
}
