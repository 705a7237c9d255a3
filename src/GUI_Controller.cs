/*
 * Draws the in-game HUD and the pause, mission-success and mission-failed overlays with the
 * immediate-mode GUI, and moves between them by flipping static flags that other scripts can also
 * read and set. Every rectangle is laid out in a 1280x800 reference space and scaled to the real
 * screen through GUI.matrix. Update watches KilledAnimals against GameController.enemiesShouldDie
 * and, once the target is reached, starts a coroutine that switches to the success overlay after a
 * second. The success overlay saves campaign progress to PlayerPrefs and shows an interstitial,
 * guarded so this happens once per scene load.
 */
using UnityEngine;
using System.Collections;



public class GUI_Controller : MonoBehaviour 
{
	// Instance Variables
	private float originalWidth = 1280;		// Reference GUI Screen Width
	/// <summary>
	/// All Rect coordinates below are in this space; on a 1920x1200 screen the scale becomes 1.5 on
	/// both axes, so a 250-wide panel draws 375 pixels wide.
	/// </summary>
	private float originalHeight = 800;		// Reference GUI Screen Height

	private Vector3 scale;					// GUI Scale
	/// <summary>
	/// These statics outlive a scene reload, which is why Awake and Start set them again.
	/// </summary>
	public static bool gameover = true;
	public static bool gamestart = true;
	private bool pause;				   //pause the game
	/// <summary>
	/// OnGUI runs repeatedly while an overlay is up, so this flag limits the progress save and
	/// interstitial to the first pass.
	/// </summary>
	private bool adstatus = true;

	public static bool resume;			//resume the game			
	public static bool missionfailed;
	public static bool missionSuccess;
	public static int weaponNumber = 2;
	public static int magzenebullets;
	public static int totalbullets;
 	public  static float health;

	/// <summary>
	/// Keeps Update from starting the success coroutine again on every later frame.
	/// </summary>
	private bool calledOnce = true;

	//for the textures
	public Texture pausebgtext;
	public Texture gameoverbg;
	public Texture failedbgtext;
	public Texture completebgtext;


	//buttons styles
	public GUIStyle pausebtnstyle;
	public GUIStyle resumestyle;
	public GUIStyle retrystyle;
	public GUIStyle nextstyle;
	public GUIStyle homestyle;
	public GUIStyle textstyle;

	public GUIStyle lblstyle;
	public GUIStyle bulletstyle;

	public GUIStyle titlestyle;
	public Texture BG;
	public Texture SuccessBG;
	public Texture counterbg;
	public Texture healthbg;
	public Texture ammobg;

	public static int KilledAnimals;

	public GameObject joystick;
	public GameObject playerRadarScript;
	public GameObject weaponObj;
	public PlayerWeapons PlayerWeaponsComponent;

	void Awake()
	{
		// Requires a main camera that carries a CameraKick component.
		weaponObj = Camera.main.transform.GetComponent<CameraKick>().weaponObj;

		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		GoogleMobileAdsDemoScript.RequestInterstitial ();
		adstatus = true;
		calledOnce =true;
		gamestart = true;
		gameover = false;
		// Time.timeScale is global and is left at 0 by the pause and result screens, so it must be
		// restored when the scene reloads.
		Time.timeScale = 1;
		pause = false;
		resume = true;
		missionfailed=false;
		missionSuccess =false;
	}
	void Start(){
		GoogleMobileAdsDemoScript.RequestInterstitial ();
		// The kill counter is static, so it would otherwise carry over from the previous attempt.
		KilledAnimals =0;	
		adstatus = true;
		gamestart = true;
		gameover = false;
		pause = false;
		resume = true;
		missionfailed=false;
		missionSuccess =false;
	}

	void Update()                                                   //Call 'missionSuccess' when all enemies died in particular level
	{
		
		// With enemiesShouldDie at 10, the tenth kill starts the coroutine and calledOnce then
		// stops further starts; a target of 0 or less triggers on the first frame.
		if (calledOnce && (KilledAnimals >= GameController.enemiesShouldDie)) {
			StartCoroutine (waitforSuccess ());
			calledOnce = false;
		}

	

	}
	IEnumerator waitforSuccess()
	{
		// WaitForSeconds uses scaled time, so this wait stalls while timeScale is 0, for example
		// during pause.
		yield return new WaitForSeconds(1);
		resume = false;
		missionSuccess = true;
		missionfailed = false;
	}
 
	/// <summary>
	/// OnGUI can run several times per frame for layout and repaint events, so every state change
	/// inside it may repeat.
	/// </summary>
	void OnGUI ()
	{
		
		// Set GUI Scale
		scale.x = Screen.width/originalWidth; 
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		// Saved here and restored at the end so the scaling does not leak into other GUI scripts.
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		
		
		// While resume is true the HUD shows the kill count, the ammo counts and health.
		if(resume)
		{
			joystick.SetActive (true);

			GUI.DrawTexture (new Rect (110, 120, 250, 70), counterbg);
			GUI.Label (new Rect (220, 123, 200, 70),  KilledAnimals.ToString()  + " / "+  GameController.enemiesShouldDie.ToString (), bulletstyle);

			// Rows are placed from the vertical centre: 800 / 2 - 180 gives y = 220.
			GUI.DrawTexture (new Rect (20, (originalHeight / 2) - 180, 70, 70), ammobg);
			GUI.Label (new Rect (120, (originalHeight / 2) - 170, 100, 50), magzenebullets.ToString () + " / " + totalbullets.ToString (), bulletstyle);
			
			GUI.DrawTexture (new Rect (20, (originalHeight / 2) - 100, 70, 70), healthbg);
			GUI.Label (new Rect (120, (originalHeight / 2) - 110, 100, 84), health.ToString () + " / 100", bulletstyle);
			// The pause button is hidden once the mission has failed.
			if(!missionfailed)
			{
				if(GUI.Button (new Rect (0,110,101,95), string.Empty, pausebtnstyle))
				{
					joystick.SetActive (false);
					gameover = true;
					// A timeScale of 0 freezes time-scaled gameplay until Resume sets it back to
					// 1.
					Time.timeScale = 0;
					resume = false;
					pause = true;
					Heyzap.HZInterstitialAd.Show();
				}
			}
		}
			
		// The overlays are independent if-blocks, so more than one can draw when several flags are
		// set.
		if(!resume)
		{
			
			if(pause == true)
			{
				
				// 640 - 305.5 = 334.5, which centres the 611-wide panel horizontally in the
				// reference space.
				GUI.DrawTexture (new Rect (originalWidth / 2 - 305.5f, originalHeight / 2 - 227.5f, 611, 455), pausebgtext);
				
				
				
				if(GUI.Button (new Rect (originalWidth / 2 - 227, originalHeight / 2 - 50, 217, 70), string.Empty, resumestyle))
				{
					gameover = false;
					Time.timeScale = 1;
					resume = true;
					pause = false;
					
				}
				
				
				if(GUI.Button (new Rect (originalWidth / 2 + 10, originalHeight / 2 - 50, 217, 70), string.Empty, retrystyle))
				{
					gamestart = true;
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					// Reloading the current scene runs Awake and Start again, which resets the
					// static flags.
					Application.LoadLevel (Application.loadedLevel);
				}
				
				if(GUI.Button (new Rect (originalWidth / 2 - 108.5f, originalHeight / 2 + 50, 217, 70), string.Empty, homestyle))
				{
					gamestart = true;
					// The radar prefabs are destroyed before leaving for the menu.
					playerRadarScript.GetComponent<Radar> ().DestroypreviousRadarPrefabs ();
					
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel ("Menu");
				}
				
			}
			
			
			if(missionSuccess == true)
			{
				gameover = true;
				
					#region ADD IMPLEMENTATION

					if (adstatus)
					{
					Debug.Log(PlayerPrefs.GetInt("currentLevel"));	
						joystick.SetActive (false);
						if(Application.loadedLevelName=="GamePlay1")
						{
							Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign1Completed"));
							// Progress only advances when the furthest unlocked level is cleared:
							// currentLevel 3 with campaign1Completed 3 becomes 4, while replaying
							// level 1 leaves it at 4.
							if(PlayerPrefs.GetInt("currentLevel")==PlayerPrefs.GetInt("campaign1Completed"))
							{
								Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign1Completed"));
								PlayerPrefs.SetInt("campaign1Completed",PlayerPrefs.GetInt("campaign1Completed")+1);
							}

						}
						if(Application.loadedLevelName=="GamePlay2")
						{
							Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign2Completed"));
							if(PlayerPrefs.GetInt("currentLevel")==PlayerPrefs.GetInt("campaign2Completed"))
							{
								Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign2Completed"));
								PlayerPrefs.SetInt("campaign2Completed",PlayerPrefs.GetInt("campaign2Completed")+1);
							}
						}
						if(Application.loadedLevelName=="GamePlay3")
						{
							Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign3Completed"));
							if(PlayerPrefs.GetInt("currentLevel")==PlayerPrefs.GetInt("campaign3Completed"))
							{
								Debug.Log("add status called  " + PlayerPrefs.GetInt("currentLevel") + " : " + PlayerPrefs.GetInt("campaign3Completed"));
								PlayerPrefs.SetInt("campaign3Completed",PlayerPrefs.GetInt("campaign3Completed")+1);
							}
						}
						GoogleMobileAdsDemoScript.ShowInterstitial ();
						adstatus = false;
					}

					#endregion
				
				// This is set on every pass while the success overlay is shown.
				Time.timeScale = 0;

				GUI.DrawTexture (new Rect (originalWidth / 2 - 305.5f, originalHeight / 2 - 227.5f, 611, 455), completebgtext);

				
				if(GUI.Button (new Rect (originalWidth / 2 - 227, originalHeight / 2 - 50, 217, 70), string.Empty, nextstyle))
				{
					gamestart = true;
					// The level index is capped at 11: currentLevel 10 becomes 11, and 11 stays
					// 11.
					if(PlayerPrefs.GetInt("currentLevel") >= 11)
					{
						PlayerPrefs.SetInt("currentLevel",11);
					}
					else
					{
						PlayerPrefs.SetInt("currentLevel",PlayerPrefs.GetInt("currentLevel")+1);
					}
					
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					// The same scene is reloaded and picks up the new currentLevel.
					Application.LoadLevel (Application.loadedLevel);
				}
				
				if(GUI.Button (new Rect (originalWidth / 2 + 10, originalHeight / 2 - 50, 217, 70),string.Empty, retrystyle))
				{
					gamestart = true;
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel (Application.loadedLevel);
				}
				
				if(GUI.Button (new Rect (originalWidth / 2 - 108.5f, originalHeight / 2 + 50, 217, 70), string.Empty, homestyle))
				{
					gamestart=true;
					playerRadarScript.GetComponent<Radar> ().DestroypreviousRadarPrefabs ();
					
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel ("Menu");
				}
				
				
				
			}
			
			
			if(missionfailed == true)
			{
				gameover = true;
				
				Time.timeScale = 0;
				
				// The failure screen shows its interstitial once, guarded by the same flag as the
				// success screen.
				if (adstatus)
				{
					joystick.SetActive (false);
				GoogleMobileAdsDemoScript.ShowInterstitial ();
					adstatus = false;
				}
				
				GUI.DrawTexture (new Rect (originalWidth / 2 - 305.5f, originalHeight / 2 - 227.5f, 611, 455), failedbgtext);

				
				if(GUI.Button (new Rect (originalWidth / 2 - 227, originalHeight / 2 - 50, 217, 70), string.Empty, retrystyle))
				{
					gamestart = true;
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel (Application.loadedLevel);
				}
				
				if(GUI.Button (new Rect (originalWidth / 2 + 10, originalHeight / 2 - 50, 217, 70), string.Empty, homestyle))
				{
					gamestart=true;
					playerRadarScript.GetComponent<Radar> ().DestroypreviousRadarPrefabs ();
					
					Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
					Handheld.StartActivityIndicator ();
					Application.LoadLevel ("Menu");
				}
			}
		}
		// Restores the matrix saved before drawing.
		GUI.matrix = svMat;
	}	
}
