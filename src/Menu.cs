/*
 * Runs the game's state machine through the static GAMESTATE, which the other scripts poll. State
 * 0 is the title screen, 1 waits for a tap to launch, 2 is play and 3 is the pause after death.
 * Update advances each state on timers and input, and OnGUI draws either the title or the score
 * banner. The player reports to this script through AddScore and PlayerDead, and the best score is
 * kept in PlayerPrefs.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	public Texture2D title;
	public Transform menuToilet;
	public GUIStyle style;
	public Texture2D scoreDunny;
	public Texture2D highScoreDunny;
	public Texture2D banner;
	public Texture2D soundOn;
	public Texture2D soundOff;
	public GUIStyle scoreStyle;

	public bool textGrow = true;
	float titleTarget = -80;
	public float titleCurrent = -400;
	public float textTimer;
	public float textPulse;
	public bool activateMenu = true;
	public float toiletTarget = 1.166359F;
	public float toiletCurrent = 10;
	public float duration = 4.0F;
	public int textFactor;
	public float titleFactor;

	/// <summary>
	/// Starts at 0, so the title screen comes first.
	/// </summary>
	public static int GAMESTATE;
	public float transitionTimer = 1.5F;

	/// <summary>
	/// Scroll speed that every Scroll object reads: 6 during play and 0 after death.
	/// </summary>
	public static float GAMESPEED;

	public int score;
	public int highScore;
	public Transform man;
	public GameObject player;
	public bool beatScore;

	public AudioClip launch;
	public AudioClip death;

	float deathTimer = 1;
	bool playedDeath;

	Object[] dunnies;

	// Variables for screen fade
	Color fadeColor = Color.black;
	bool fading;
	float introTimer = 6.4F;
	float idleTimer = 10F;



	// Use this for initialization
	void Start () {
		fadeColor.a = 0;
		// Seeds the key so that GetInt below reads a stored zero on the first run.
		if(!PlayerPrefs.HasKey("hScore"))
		{
			PlayerPrefs.SetInt("hScore",0);
			PlayerPrefs.Save();
		}
		highScore = PlayerPrefs.GetInt("hScore");

	}
	
	// Update is called once per frame
	void Update () {

		if (GAMESTATE == 0){

			if (titleCurrent < titleTarget){
				titleCurrent += Time.deltaTime*titleFactor/duration;
			}

			// Input is ignored until the 6.4 second intro has run down.
			if (introTimer < 0){
				// Start the game when the user clicks or presses space
				if(Input.GetMouseButton(0) || Input.GetButtonDown("Fire1")){
					fadeColor.a = 1;
					transitionTimer = 1.5F;
					GAMESTATE = 1;
					// menuExit makes MenuDunny start a fresh glide toward its state 1 target.
					MenuDunny.menuExit = true;
					Man.manEnter = true;
				}

				// Fading In and Out of Text
				if (fading){
					if (fadeColor.a > 0){
						// Alpha changes by 2 per second, so each fade in or out of the prompt
						// takes about half a second.
						fadeColor.a -= 0.1F*Time.deltaTime*20;
					}
					else{
						fading = false;
					}
				}
				else if (fadeColor.a < 1){
					fadeColor.a += 0.1F*Time.deltaTime*20;
				}
				else{
					fading = true;
				}
			}
			else{
				introTimer -= Time.deltaTime;
			}
			scoreStyle.normal.textColor = fadeColor;
		}

		// pre game transition state
		if (GAMESTATE == 1){
			transitionTimer -= Time.deltaTime;

			// Start the game when the user clicks or presses space
			if(Input.GetMouseButton(0) || Input.GetButtonDown("Fire1")){
				// The 1.5 second wait keeps a press still held from the title or death screen from
				// launching at once.
				if(transitionTimer < 0){
					Instantiate(player, man.position + new Vector3(1,0,0), man.rotation);
					audio.PlayOneShot(launch,1.0F);
					score = 0;
					
					transitionTimer = 1.5F;
					idleTimer = 10F;
					GAMESTATE = 2;
					GAMESPEED = 6F;
				}
			}
			// If there is no launch within 10 seconds, the game returns to the title screen.
			if(idleTimer < 0){
				idleTimer = 10F;
				GAMESTATE = 0;
				Man.manEnter = true;
				MenuDunny.menuExit = true;
			}
			else{
				idleTimer -= Time.deltaTime;
			}
		}

		// post game state
		if (GAMESTATE == 3){
			if (!playedDeath){
				audio.PlayOneShot(death,0.9F);
				playedDeath = true;
			}

			// PlayerDead sets this to 1.5, so the death pause lasts 1.5 seconds.
			if(deathTimer <= 0)
			{
				// Removes the dunnies still on screen before the next run.
				dunnies = GameObject.FindGameObjectsWithTag("Dunny");
				foreach (Object dunny in dunnies){
					Destroy(dunny);
				}
				transitionTimer = 1.5F;

				playedDeath = false;
				GAMESTATE = 1;
			}
			else
			{
				deathTimer -= Time.deltaTime;
			}
		}
	}

	void OnGUI(){
		if(GAMESTATE == 0)
		{
			GUI.DrawTexture(new Rect(titleCurrent,40,700,350),title);
			GUI.Label(new Rect(230,315,100,50), "Tap to shart!", scoreStyle);
		}

		if (GAMESTATE > 0)
		{
			// Only a volume of exactly 0 shows the muted icon; pressing the button toggles the
			// volume between 0 and 1.
			if (AudioListener.volume == 0){
				if (GUI.Button(new Rect(Screen.width - 390,10,90,90), soundOff, scoreStyle)){
					AudioListener.volume = 1;
				}
			}
			else{
				if (GUI.Button(new Rect(Screen.width - 390,10,90,90), soundOn, scoreStyle)){
					AudioListener.volume = 0;
				}
			}
			GUI.DrawTexture(new Rect(Screen.width - 290, 10, 290, 90), banner);
			GUI.DrawTexture(new Rect(Screen.width - 260, 25, 60, 60), scoreDunny);
		    GUI.DrawTexture(new Rect(Screen.width - 150, 25, 60, 60), highScoreDunny);
		    GUI.Label(new Rect(Screen.width - 190, 45, 20,10), score.ToString(), scoreStyle);
		    GUI.Label(new Rect(Screen.width - 80, 45,20,10), highScore.ToString(), scoreStyle);
		}
	}

	/// <summary>
	/// The score is set to the goal id rather than added to. Ids count up from 1 each run, so
	/// passing dunny 5 gives a score of 5.
	/// </summary>
	public void AddScore(int goal){
		score = goal;
	}

	public void PlayerDead(){
		// Only a strictly higher score replaces the stored best.
		if(highScore < score){
			highScore = score;
			PlayerPrefs.SetInt("hScore", score);
			PlayerPrefs.Save();
		}

		deathTimer = 1.5F;


		// State 3 makes Update play the death sound and count down before returning to state 1. A
		// GAMESPEED of 0 stops all scrolling.
		GAMESTATE = 3;
		GAMESPEED = 0F;
	}
}
