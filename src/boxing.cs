/*
 * Runs one boxing match scene in Unity, from loading the fighters to moving on after the match.
 * Start reads sound, mode and fighter settings from boxMenu, spawns the arena and both fighters,
 * places each fighter's direction markers and lays out six touch buttons. Update then turns
 * touches and device tilt into player 1's punches, guard, walking and dodges. The opponent is
 * driven either by the random player2HitCor coroutine in single play, or in multiplayer by 4-byte
 * integer codes that arrive through GKExtension and are sent back the same way by Send. Coroutines
 * timed to clip length (endPunch, endMove, endDmg) return each fighter to "standing" and count
 * round wins, and Animate finish ids handled in anim_finished chain the fades, countdown and
 * nextRound. Shared flags such as gameStart, czy_hit, czy_move, saveTime, hit_unlock and block
 * decide which input path may run, so the order in which they are set and cleared matters.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Linq;
using System;
using UnityEngine;


public class boxing : MonoBehaviour
{

	public gui_box gui;
	public cameraFollow cameraF;


	//dźwięki
	public AudioSource hit_sound;

	/// <summary>
	/// The six button textures are found by the names "1" to "6" in Start; their pixelInset
	/// rectangles are copied into the Rect fields that offense and defense test touches against.
	/// </summary>
	private  GUITexture gobj1;
	private  GUITexture gobj2;
	private  GUITexture gobj3;
	private  GUITexture gobj4;
 	private  GUITexture gobj5;
	private  GUITexture gobj6;

	public AudioSource bkg_sound;
	public AudioSource otherS;
	public AudioSource crowdS;
	public AudioSource voice;

	/// <summary>
	/// Index 0 holds the face impact clip and index 1 the body impact clip; hit_s picks between
	/// them by number.
	/// </summary>
	private AudioClip[] fight_clip = new AudioClip[2];
	/// <summary>
	/// Eight names with the last one repeated, so Start can index this with boxMenu.Num() up to 7
	/// as well as with the fixed 0.
	/// </summary>
	private string[] battleBkgSoundStr = new string[]{"battle_1","battle_2","battle_3","battle_4","battle_5","battle_6","battle_7","battle_7"};
	private string[] voicesEngIntroStr = new string[]{"intro_0","intro_1","intro_2","intro_3","intro_4","intro_5","intro_6","intro_7"};
	/// <summary>
	/// Filled in Start with "0a".."22a" for language 0 or "0b".."22b" for language 1; Talk only
	/// indexes it below 23.
	/// </summary>
	private string[] voicesEngGameStr = new string[23];


	//gracze
	public GameObject player;
	public GameObject player2;


	/// <summary>
	/// Name of the clip player 1 is playing; endPunch, endMove and unikiEnd read the clip length
	/// through it, so it must hold a clip name on player 1's Animation whenever one of them starts.
	/// </summary>
	public string actualAnim;
	public string actualAnim2;

 	//tekstury przycisków
	private  Rect left_attack;
	/// <summary>
	/// Screen-pixel rectangles with a bottom-left origin, the same origin as touch positions, so
	/// Contains can test a touch position against them directly.
	/// </summary>
	private  Rect right_attack;
	private  Rect left_hook;
	private  Rect right_hook;
	private  Rect left_def;
	private  Rect right_def;

	//labelki gracza r3d
	private  GUIText gtx1;
	private  GUIText gtx2;
	private  GUIText gtx3;
	private  GUIText gtx4;
	private  GUIText gtx5;
	private  GUIText gtx6;

	//kierunki gracza 1
	public GameObject[] kierunekPlayer = new GameObject[6];

	//kierunki gracza 2
	public GameObject[] kierunekPlayer2 = new GameObject[6];

	/// <summary>
	/// The "Cap" objects set the ray height for the walk checks, and their names identify the other
	/// fighter among the ray hits.
	/// </summary>
	public GameObject colliderNogiPl1;
	public GameObject colliderNogiPl2;

	//dotyk info
	private int touchesCount;

	//długość trwania akcji animacji FIX
	private float clipLength;
	public float clipLength2;

	//unlock trafienia
	private bool czy_hit=true;
	/// <summary>
	/// Blocks a new tilt dodge until unikiEnd has waited out the current one.
	/// </summary>
	private bool czy_uniki = true;
	/// <summary>
	/// When set, Update restores czy_hit only once no finger is on the screen, so a touch still
	/// held after a super punch cannot start the next attack.
	/// </summary>
	private bool hit_unlock;

	//timer start
	private bool saveTime = true;
	/// <summary>
	/// True means the next frame with a finger on an attack button stamps timeHitZero, marking the
	/// start of a hold.
	/// </summary>
	private float timeHitZero;
	private float timeHit;

	/// <summary>
	/// True while the two-finger guard is up; it keeps defense from restarting guard_start every
	/// frame and is cleared in Update once the touch count is not 2.
	/// </summary>
	private bool block;
	public bool free=true;

	//player1
	private Vector3 playerPos = new Vector3(0,0,0);
	public bool dostal;

	//player 2
	private Vector3 playerPos2 = new Vector3(0,0,0);

	//hp
	public TextMesh[] hp = new TextMesh[2];
	public int[] hp_hit = new int[2];

	//zmiana pozycji postaci
	private float playerRot;

	//raycast
	private Ray ray;

	//nazwy
	public string pla1Name;
	public string pla2Name;

	//zmienne startowe
	public bool gameStart=false;

	//fade
	public GameObject black;


	/// <summary>
	/// Spawn positions in opposite corners; poz_start holds the closer positions used from the
	/// countdown and each new round on.
	/// </summary>
	private Vector3 pl1PosStart = new Vector3(-0.87f,0.72f,-0.86f);
	private Vector3 pl2Posstrat = new Vector3(0.82f,0.72f,0.85f);

	private Vector3[] poz_start = new Vector3[]{new Vector3(-0.11f,0.72f,-0.08f),new Vector3(0.21f,0.72f,0.1f)};


	public GameObject playersPic_o;
	/// <summary>
	/// Indexed by pl1Num and pl2Num; each entry is both the prefab name and the name prefix used to
	/// find a fighter's Target, marker and Cap objects.
	/// </summary>
	private string[] playersString = new string[] {"Mex","Jap","Ger","Eng","Usw","Usb","Bra","Rus"};

	public Animation2D[] playersPic = new Animation2D[2];

	public Animation2D vs;
	public Animation2D countDown;
	/// <summary>
	/// One flag per direction (0 forward, 1 back, 2 left, 3 right); Start sets all of them true,
	/// and a swipe or AI step only runs in a direction whose flag is true.
	/// </summary>
	public bool[] czyMoznaKierunek = new bool[4];
	public bool[] czyMoznaKierunek2 = new bool[4];
	public GameObject playerTarget;
	public GameObject player2Target;

	//flash
	public Animation2D[] flash = new Animation2D[8];
	private bool czyTalk = true;
	public Animation2D superComboButton;

	//win
	public bool winPlayer;
	/// <summary>
	/// Round wins per side; reaching 2 makes that side's end-of-round animation "victory" and ends
	/// the match in nextRound.
	/// </summary>
	public int winRoundPlayer;
	public int winRoundPlayer2;
	public bool winPlayer2;

	//playernum
	public int pl1Num;
	public int pl2Num;

	//zmienne multi
	private bool Multi;
	//master/slave
	public bool gameMaster;

	/// <summary>
	/// Picks the arena prefab: 0, 1 or 2 load arena1, arena2 or arena3.
	/// </summary>
	public int randArena;
	private int randFlash;
	public int randomVoice;

	//fight
	public Animation2D fight;

	private bool multiReady;
	private bool multiReady2;
	private bool koniec;
	private bool aktSuperMove;
	private bool pl2RuszaSie;
	private int randomHit;
	private float randomTime;
	private bool pl1Stoi;
	private bool test_move;

	private Vector3 posPl = new Vector3(0,0,0);
	private Vector3 posPl2 = new Vector3(0,0,0);
	private Vector3 vecRotate = new Vector3(0,0,0);
	private Vector3 direction2 = new Vector3(0,0,0);
	private Vector3 rayPos2 = new Vector3(0,0,0);
	private Vector3 direction = new Vector3(0,0,0);
	private Vector3 rayPos = new Vector3(0,0,0);
	/// <summary>
	/// The value "pusty" means no walk is pending; moveEventLoop keeps the last walk so stopEndMove
	/// can repeat it while the finger stays down.
	/// </summary>
	private string moveEventLoop = "pusty";
	private string moveEvent = "pusty";
	private Vector3 vecMoveFinger = new Vector3(0,0,0);
	/// <summary>
	/// Four punch clip names indexed 0 to 3 by player2HitCor.
	/// </summary>
	private string[] player2Hits = new string[]{"left_hook","left_jab","right_hook","right_jab"};

	/// <summary>
	/// Resuming also clears sprawdz_end_touch, which drops any swipe that was in progress when the
	/// game was paused.
	/// </summary>
	public void pause (bool stan) {
		if (stan){
			gameStart = false;
		}
		else if (!stan){
			sprawdz_end_touch = false;
			gameStart = true;
		}
	}
	/// <summary>
	/// Losing the peer returns straight to the "box_menu" scene.
	/// </summary>
	private void peerDisconnected (string disc) {
		Application.LoadLevel("box_menu");
	}
	/// <summary>
	/// In multiplayer the peer receives 500, which hides its GUI and starts its loading screen.
	/// </summary>
	void OnApplicationQuit() {
		if (Multi){
			Send(500);
		}
	}

	/// <summary>
	/// Start runs the setup in an order the later steps depend on: sound levels, master role,
	/// arena, fighters, direction markers, then the intro and buttons.
	/// </summary>
	void Start () {
		GKExtension.Instance.PeerDisconnected += new PeerEventHandler (peerDisconnected);
		fight_clip[0] = (AudioClip)Resources.Load("sounds/gameSounds/fight_clip/face_impact");
		fight_clip[1] = (AudioClip)Resources.Load("sounds/gameSounds/fight_clip/body_impact");
		crowdS.clip = (AudioClip)Resources.Load("sounds/gameSounds/crowd/Crowd_2");


		// A SoundsPrefs value of 1 mutes a channel and 0 sets its level; any other value keeps the
		// inspector volume. Key "1" is the voice, "2" the background music, "3" the crowd and "0"
		// the other sounds and hits.
		if (boxMenu.SoundsPrefs("1") == 1){
			voice.volume = 0;
		}
		if (boxMenu.SoundsPrefs("1") == 0){
			voice.volume = 1;
		}

		if (boxMenu.SoundsPrefs("2") == 1){
			bkg_sound.volume = 0;
		}
		if (boxMenu.SoundsPrefs("2") == 0){
			bkg_sound.volume = 0.7f;
		}

		if (boxMenu.SoundsPrefs("3") == 1){
			crowdS.volume = 0;
		}
		if (boxMenu.SoundsPrefs("3") == 0){
			crowdS.volume = 1;
		}


		if (boxMenu.SoundsPrefs("0") == 1){
			otherS.volume = 0;
			hit_sound.volume = 0;
		}
		if (boxMenu.SoundsPrefs("0") == 0){
			otherS.volume = 1;
			hit_sound.volume = 1;
		}


		// Only a stored value of 1 makes this device the master; any other value, including 0 when
		// nothing was stored, does not.
		if (Master() == 1){
			gameMaster = true;
		}
		else{
			gameMaster = false;
		}


		GKExtension.Instance.DataReceived += new DataReceivedHandler(Instance_DataReceived);
		// When boxMenu.multi() is 2 the match is multiplayer: arena 0 and the first music track,
		// with no intro voice loaded.
		if (boxMenu.multi() == 2){
			Multi = true;
			randArena = 0;
			bkg_sound.clip = Resources.Load("sounds/gameSounds/battleBkgSound/" + battleBkgSoundStr[0]) as AudioClip;
		}
		else if (boxMenu.multi() != 2){
			Multi = false;
			// czyVs 1 is the one-off versus match: arena 1, the first track and intro voice 7.
			if (boxMenu.czyVs() ==1){
				randArena = 1;
				bkg_sound.clip = Resources.Load("sounds/gameSounds/battleBkgSound/" + battleBkgSoundStr[0]) as AudioClip;
				if (boxMenu.Language() == 0){
					voice.clip = Resources.Load("sounds/gameSounds/voicesEngIntro/" + voicesEngIntroStr[7]) as AudioClip;
				}
				else if (boxMenu.Language() == 1){
					voice.clip = Resources.Load("sounds/gameSounds/voicesEspIntro/" + voicesEngIntroStr[7]) as AudioClip;
				}
			}
			// czyVs 0 is the career ladder, with the stage taken from boxMenu.Num(). Stages 0 and
			// 3 use arena 0, stages 1, 4 and 6 arena 1, and stages 2 and 5 arena 2; any other
			// stage, such as 7, leaves randArena at its default 0. For Num 4 this gives arena2,
			// "battle_5" and "intro_4".
			if (boxMenu.czyVs() == 0){
				switch (boxMenu.Num()){
					case 0:
						randArena = 0;
							break;
					case 1:
						randArena = 1;
							break;
					case 2:
						randArena = 2;
							break;
					case 3:
						randArena = 0;
							break;
					case 4:
						randArena = 1;
							break;
					case 5:
						randArena = 2;
							break;
					case 6:
						randArena = 1;
							break;
				}
				bkg_sound.clip = Resources.Load("sounds/gameSounds/battleBkgSound/" + battleBkgSoundStr[boxMenu.Num()]) as AudioClip;
				if (boxMenu.Language() == 0){
					voice.clip = Resources.Load("sounds/gameSounds/voicesEngIntro/" + voicesEngIntroStr[boxMenu.Num()]) as AudioClip;
				}
				else if (boxMenu.Language() == 1){
					// Language 1 loads from the voicesEspIntro folder but uses the same file names
					// as language 0.
					voice.clip = Resources.Load("sounds/gameSounds/voicesEspIntro/" + voicesEngIntroStr[boxMenu.Num()]) as AudioClip;
				}
			
			}
		}

		//area
		if (randArena == 0){
			Instantiate(Resources.Load("areny/arena1"));
		}
		else if (randArena == 1){
			Instantiate(Resources.Load("areny/arena2"));
		}
		else if (randArena == 2){
			Instantiate(Resources.Load("areny/arena3"));
		}


		//wybor postaci
		pl1Num = boxMenu.playerNum();
		pl2Num = boxMenu.OpponentNum();
		


		// A StateGame of 0 is moved to 1 when a match scene starts.
		if (boxMenu.StateGame() == 0){
			boxMenu.StateGame(1);
		}

		// All eight flashes start hidden; flash_cor then shows them one at a time.
		for (int i=0;i<8;i++){
			flash[i].gameObject.SetActiveRecursively(false);
		}

		// A language other than 0 or 1 leaves every entry null.
		for (int i=0;i<voicesEngGameStr.Length;i++){
			if (boxMenu.Language() == 0){
				voicesEngGameStr[i] = i.ToString() + "a";
			}
			if (boxMenu.Language() == 1){
				voicesEngGameStr[i] = i.ToString() + "b";
			}
		}

		for (int i=0;i<4;i++){
			czyMoznaKierunek[i] = true;
			czyMoznaKierunek2[i] = true;
		}

		fight.gameObject.SetActiveRecursively(false);

		// The super combo button is wired to klik_superComboButton and then hidden.
		superComboButton.TouchDown += new Animation2DEventHandler(klik_superComboButton);
		superComboButton.gameObject.SetActiveRecursively(false);


		// gui is replaced here by the gui_box component on the main camera, overriding any value
		// set in the inspector.
		gui = Camera.main.GetComponent(typeof(gui_box)) as gui_box;

		playersPic_o.SetActiveRecursively(true);
		// Portrait frames follow the fighter indices and start fully transparent; ukryjFoto fades
		// them in and back out.
		playersPic[0].SetFrame(pl1Num);
		playersPic[1].SetFrame(pl2Num);



		playersPic[0].renderer.material.color = new Color(1,1,1,0);
		playersPic[1].renderer.material.color = new Color(1,1,1,0);


		vs.renderer.material.color = new Color(1,1,1,0);
		black.renderer.material.color = new Color(0,0,0,0);

		// Instantiate names each clone "<name>(Clone)", so both fighters are renamed below;
		// without this, pla1Name and pla2Name would carry the suffix and every later
		// GameObject.Find built from them would use the wrong prefix.
		player = (GameObject) Instantiate(Resources.Load("PrefPlayers/"+playersString[pl1Num]));
		player2 = (GameObject) Instantiate(Resources.Load("PrefPlayers/"+playersString[pl2Num]));

		cameraF.player1 = player;
		cameraF.player2 = player2;

		cameraF.startt();
		


        player.gameObject.name=playersString[pl1Num];
        player2.gameObject.name=playersString[pl2Num];

		pla1Name = player.gameObject.name;
		pla2Name = player2.gameObject.name;

		playerTarget = GameObject.Find(pla1Name + "Target");
		player2Target = GameObject.Find(pla2Name + "Target");




		// In single play player 1 takes the first corner. In multiplayer the non-master device
		// (Master 2) swaps them, so the master's fighter sits in the first corner on both devices.
		if (boxMenu.multi() != 2){
			player.gameObject.transform.position = pl1PosStart;
			player2.gameObject.transform.position = pl2Posstrat;
        }


        if (boxMenu.multi() == 2){
            if (Master() == 2){
                player2.gameObject.transform.position = pl1PosStart;
                player.gameObject.transform.position = pl2Posstrat;
            }
            if (Master() == 1){
                player.gameObject.transform.position = pl1PosStart;
                player2.gameObject.transform.position = pl2Posstrat;
            }
        }




        // Each fighter's six markers are looked up by name prefix; ustaw_kierunki needs all of
        // them found first.
        kierunekPlayer[0] = GameObject.Find(pla1Name+"forward");
		kierunekPlayer[1] = GameObject.Find(pla1Name+"back");
		kierunekPlayer[2] = GameObject.Find(pla1Name+"left");
		kierunekPlayer[3] = GameObject.Find(pla1Name+"right");
		kierunekPlayer[4] = GameObject.Find(pla1Name+"leftFake");
		kierunekPlayer[5] = GameObject.Find(pla1Name+"rightFake");
		kierunekPlayer2[0] = GameObject.Find(pla2Name+"forward");
		kierunekPlayer2[1] = GameObject.Find(pla2Name+"back");
		kierunekPlayer2[2] = GameObject.Find(pla2Name+"left");
		kierunekPlayer2[3] = GameObject.Find(pla2Name+"right");
		kierunekPlayer2[4] = GameObject.Find(pla2Name+"leftFake");
		kierunekPlayer2[5] = GameObject.Find(pla2Name+"rightFake");


		colliderNogiPl1 = GameObject.Find(pla1Name + "Cap");
		colliderNogiPl2 = GameObject.Find(pla2Name + "Cap");
		
		ustaw_kierunki();

		// Both idle clips loop, so "standing" and "guard_loop" hold until another clip replaces
		// them.
		player2.animation["standing"].wrapMode = WrapMode.Loop;
        player.animation["standing"].wrapMode = WrapMode.Loop;
        player.animation["guard_loop"].wrapMode = WrapMode.Loop;
        player2.animation["guard_loop"].wrapMode = WrapMode.Loop;



		// Every fade and walk started through Animate reports its id to anim_finished, which
		// drives the scene flow.
		Animate.Instance.Finished += new AnimateEventHandler(anim_finished);



		// Multiplayer starts the music and camera test at once; single play waits 2 seconds in
		// firstCor and then plays the intro voice.
		if (Multi){
			testSpeed();
		}
		if (!Multi){
			FirstTalkStart();
		}

		oklaski(2);
		StartCoroutine("flash_cor");

		//BUTTONS
		float szer = Screen.width;
		var xm = szer / 6;
		var ym = szer / 6;

		gobj1 = GameObject.Find("1").guiTexture;
		gobj1.pixelInset = new Rect(0,0,xm,ym);
		left_hook = gobj1.pixelInset;
		GameObject.Find("Text1").guiText.text = "LBL\nGII";
		GameObject.Find("Text1").guiText.pixelOffset = new Vector2(xm/2,ym/2);

		gobj2 = GameObject.Find("2").guiTexture;
		gobj2.pixelInset = new Rect(0,ym,xm,ym);
 		left_attack=gobj2.pixelInset;
		GameObject.Find("Text2").guiText.text = "UBL\nGSI";
		GameObject.Find("Text2").guiText.pixelOffset = new Vector2(xm/2,ym + ym/2);

		gobj3 = GameObject.Find("3").guiTexture;
		gobj3.pixelInset = new Rect(szer - xm,0,xm,ym);
		right_hook = gobj3.pixelInset;
		GameObject.Find("Text3").guiText.text = "LBR\nGID";
		GameObject.Find("Text3").guiText.pixelOffset = new Vector2(szer - xm/2,ym/2);


		gobj4 = GameObject.Find("4").guiTexture;
		// xm is used as the y offset here; it equals ym, so this button stacks above right hook
		// like the left pair.
		gobj4.pixelInset = new Rect(szer - xm,xm,xm,ym);
		right_attack=gobj4.pixelInset;
		GameObject.Find("Text4").guiText.text = "UBR\nGSD";
		GameObject.Find("Text4").guiText.pixelOffset = new Vector2(szer - xm/2,ym + ym/2);

		gobj5 = GameObject.Find("5").guiTexture;
		gobj5.pixelInset = new Rect(szer/2 - xm,0,xm,ym);
		left_def = gobj5.pixelInset;
		GameObject.Find("Text5").guiText.text = "LD\nDI";
		GameObject.Find("Text5").guiText.pixelOffset = new Vector2(szer/2 - xm/2,ym/2);

		gobj6 = GameObject.Find("6").guiTexture;
		gobj6.pixelInset = new Rect(szer/2,0,xm,ym);
		right_def = gobj6.pixelInset;
		GameObject.Find("Text6").guiText.text = "RD\nDD";
		GameObject.Find("Text6").guiText.pixelOffset = new Vector2(szer/2 + xm/2,ym/2);
	}

	/// <summary>
	/// The role is kept in PlayerPrefs under "Master"; the getter returns 0 if it was never stored.
	/// </summary>
	public static void Master(int stan){
		PlayerPrefs.SetInt("Master",stan);
	}
	public static int Master(){
		return PlayerPrefs.GetInt("Master");
	}
	void testSpeed(){
		bkg_sound.Play();
		cameraF.fight = true;
		cameraF.startTest();
		StartCoroutine("ukryjFoto");

	}

	 /// <summary>
	 /// Loops until stopped. Each pass shows one of the eight flashes (Range with ints excludes 8)
	 /// for 0.02 s and then waits 0.21 s, about four flashes a second.
	 /// </summary>
	 private IEnumerator flash_cor(){
		for(;;){
			randFlash = UnityEngine.Random.Range(0,8);
			flash[randFlash].gameObject.SetActiveRecursively(true);
			flash[randFlash].Play();
			yield return new WaitForSeconds(0.02f);
		 	flash[randFlash].gameObject.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.21f);
		}
	}

	/// <summary>
	/// Only rodzaj 2 has an effect: the crowd clip starts looping.
	/// </summary>
	void oklaski(int rodzaj){
		if (rodzaj == 2){
			crowdS.loop = true;
			crowdS.Play();
		}

	}
	private IEnumerator oklaskiKonczy(){
		yield return new WaitForSeconds(crowdS.clip.length);
		oklaski(1);
	}

	/// <summary>
	/// Runs the single-play intro: after 2 s the music, portrait fade and intro voice start
	/// together, and the camera is given the voice length to time its intro shot.
	/// </summary>
	private IEnumerator firstCor(){
		yield return new WaitForSeconds(2);
		bkg_sound.Play();
		StartCoroutine("ukryjFoto");
		voice.Play();
		float czas = voice.clip.length;
		cameraF.startFirstTalk(czas);
	}
	void FirstTalkStart(){
		StartCoroutine("firstCor");
	}

	/// <summary>
	/// Range(0,34) yields 0..33 and only values under 23 play a line, so about 23 of every 34 calls
	/// speak. czyTalk stays false until voiceStop has waited one clip length, so lines never
	/// overlap.
	/// </summary>
	public void Talk(){
		
		if (czyTalk){
			randomVoice = UnityEngine.Random.Range(0,34);
			if (randomVoice < 23){
				if (boxMenu.Language() == 0){
					voice.clip = Resources.Load("sounds/gameSounds/voices/" + voicesEngGameStr[randomVoice]) as AudioClip;
				}
				else if (boxMenu.Language() == 1){
					voice.clip = Resources.Load("sounds/gameSounds/voices/esp/" + voicesEngGameStr[randomVoice]) as AudioClip;
				}
        
				voice.Play();
				czyTalk = false;
				StartCoroutine("voiceStop");
			}
		}
	}

	private IEnumerator voiceStop(){
		yield return new WaitForSeconds(voice.clip.length);
		czyTalk = true;
	}


	/// <summary>
	/// Reached when the "black_bkg_in_Victory" fade ends. While neither side has 2 round wins it
	/// resets both fighters and the bars and fades in from black; the end of
	/// "black_bkg_outNewRound" then starts the countdown again.
	/// </summary>
	public void nextRound(){
		if (Multi){
			if (winRoundPlayer <2 && winRoundPlayer2 <2){
				koniec = false;
				winPlayer = false;
				winPlayer2 = false;


				gui.restartBars();
				gui.ShowRoundCount();


				actualAnim = "standing";
				actualAnim2 = "standing";
				player.animation.Play(actualAnim);
				player2.animation.Play(actualAnim2);


				// The same master swap as in Start keeps the master's fighter at poz_start[0] on
				// both devices.
				if (Master() == 2){
					player.transform.position = poz_start[1];
					player2.transform.position = poz_start[0];
				}
				if (Master() == 1){
					player.transform.position = poz_start[0];
					player2.transform.position = poz_start[1];

				}


				cameraF.winShow = false;
				cameraF.fight = true;
				cameraF.newRound();
				
		
				black.SetActiveRecursively(true);
				Animate.Instance.AlphaTo("black_bkg_outNewRound",black.renderer.material,0,0.4f,0.01f,Ease.EaseInCubic);


				}
			else if (winRoundPlayer >= 2){
				// In multiplayer a match win on either side shows the loading screen and sends 500
				// so the peer does the same.
				startLoading();
				Send(500);
			}
			else if (winRoundPlayer2 >= 2){
				startLoading();
				Send(500);
			}

			else{
				Application.LoadLevel(Application.loadedLevel);
			}



		}
		if (!Multi){
			if (winRoundPlayer <2 && winRoundPlayer2 <2){
				// The opponent coroutines are stopped first so none of them plays a clip on
				// player2 during the reset.
				StopCoroutine("corDmg");
				StopCoroutine("player2HitCor");
				StopCoroutine("player2Guard");
				koniec = false;
				winPlayer = false;
				winPlayer2 = false;


				gui.restartBars();
				gui.ShowRoundCount();


				actualAnim = "standing";
				actualAnim2 = "standing";
				player.animation.Play(actualAnim);
				player2.animation.Play(actualAnim2);


				player.transform.position = poz_start[0];
				player2.transform.position = poz_start[1];

				cameraF.winShow = false;
				cameraF.fight = true;
				cameraF.newRound();


				

				black.SetActiveRecursively(true);
				Animate.Instance.AlphaTo("black_bkg_outNewRound",black.renderer.material,0,0.4f,0.01f,Ease.EaseInCubic);



			}
			else if (winRoundPlayer >= 2){

				// In the career ladder a win moves to the next stage and opponent, skipping player
				// 1's own fighter. Example: player 3 beats opponent 2, the opponent becomes 3,
				// equals the player and becomes 4. If the opponent would land on the player's
				// index 7, or is already 7, the outro comic plays instead.
				if (boxMenu.czyVs() == 0){
					boxMenu.Num(boxMenu.Num() + 1);
					if (boxMenu.OpponentNum() < 7){
						boxMenu.OpponentNum(boxMenu.OpponentNum() + 1);
						if (boxMenu.OpponentNum() == boxMenu.playerNum()){
							if (boxMenu.playerNum() != 7){
								boxMenu.OpponentNum(boxMenu.OpponentNum() + 1);
							}
							else if (boxMenu.playerNum() == 7){
								comicStory.IntroOutro(1);
								Application.LoadLevel("comic_story");
								return;
							}
						}

						Application.LoadLevel(Application.loadedLevel);
					}
					else if (boxMenu.OpponentNum() == 7){
						comicStory.IntroOutro(1);
						Application.LoadLevel("comic_story");
					}
				}

				if (boxMenu.czyVs() == 1){
					startLoading();
				}

			}

			else{
				// In single play this is reached when player 2 has 2 round wins, and it reloads
				// the same scene for a rematch.
				Application.LoadLevel(Application.loadedLevel);
			}


		}

	}

	/// <summary>
	/// Needs a running round and a charged bar; in single play it also waits until the opponent is
	/// out of its own super clip. The codes 80, 81 and 82 match super_power1 to 3, so the peer
	/// plays the same clip. endPunch is stopped before the restart so an earlier timer cannot
	/// return the fighter to standing partway through the super.
	/// </summary>
	public void klik_superComboButton (Animation2D Source) {
		if (gameStart){
			if (gui.moznaSuperMove){
				if (Multi || (!Multi && (actualAnim2 != "super_power1" && actualAnim2 != "super_power2" && actualAnim2 != "super_power3" )) ){
					StopCoroutine("endPunch");
					player.animation.Stop();

					if (gui.superMoveName == "super_power1"){
						Send(80);
					}
					else if (gui.superMoveName == "super_power2"){
						Send(81);
					}
					else if (gui.superMoveName == "super_power3"){
						Send(82);
					}
				
					actualAnim = gui.superMoveName;
					player.animation.Play(actualAnim);
					StartCoroutine("endPunch");
					czy_hit = false;
					gui.moznaSuperMove = false;
					gui.reset_left = true;
					gui.showSuperMoveBarLeft();
				}
			}
		}
	}


	public void MoveZeroPl1(){
		posPl = player.transform.position;
		Animate.Instance.MoveTo("aa",player.transform,posPl,20);
	}

	public void MoveZeroPl2(){
		posPl2 = player2.transform.position;
		Animate.Instance.MoveTo("bb",player2.transform,posPl2, 20);
	}

	/// <summary>
	/// Begins the round intro with a 1.5 s fade to black; its "black_bkg_in" finish moves the
	/// fighters and leads to the countdown.
	/// </summary>
	public void start_odliczanie(){

		if (!Multi){
			StopCoroutine("player2HitCor");
		}
		gui.ShowPic();
		black.SetActiveRecursively(true);
		Animate.Instance.AlphaTo("black_bkg_in",black.renderer.material,1,1.5f,0.01f,Ease.EaseInCubic);
	}

	 /// <summary>
	 /// Shows 3, 2 and 1 for a second each, then rings the bell and shows the bars; after one more
	 /// second input opens (gameStart, czy_hit). The side markers are rebuilt because the fighters
	 /// were moved to poz_start.
	 /// </summary>
	 private IEnumerator odliczanie(){

		player.transform.LookAt(player2Target.transform);
		player2.transform.LookAt(playerTarget.transform);

		yield return new WaitForSeconds(1);
		countDown.gameObject.SetActiveRecursively(true);
		countDown.SetFrame(3);
		yield return new WaitForSeconds(1);

		countDown.SetFrame(2);

		yield return new WaitForSeconds(1);
		countDown.SetFrame(1);
		yield return new WaitForSeconds(1);
		countDown.gameObject.SetActiveRecursively(false);

		fight.gameObject.SetActiveRecursively(true);

		otherS.clip = (AudioClip)Resources.Load("sounds/gameSounds/otherSounds/bell");
		otherS.Play();
		gui.showBars();
		yield return new WaitForSeconds(1);
		fight.gameObject.SetActiveRecursively(false);
		gameStart = true;
		czy_hit = true;
		if (!Multi){
			StartCoroutine("player2HitCor");
		}
		ustawKierunki2();
		ustaw_kierunki2_pl2();
	}

	private void show_hp(string player){

		if (player == pla1Name){
			hp[0].text = (hp_hit[0]-1).ToString();
		}

		if (player == pla2Name){
			hp[1].text = (hp_hit[1]-1).ToString();
		}
	}

	/// <summary>
	/// Player 1 faces y 90 and player 2 faces y 270, so their markers are mirrored: forward is +x
	/// for player 1 and -x for player 2, each 0.15 away. The fake side markers sit 0.15 away along
	/// z, and ustawKierunki2 and ustaw_kierunki2_pl2 then place the real side markers from them.
	/// </summary>
	private void ustaw_kierunki(){

		vecRotate.y = 90;
		player.gameObject.transform.rotation=Quaternion.Euler(vecRotate);
		
		colliderNogiPl1.gameObject.transform.localPosition = new Vector3(0,-0.006f,0);
		colliderNogiPl1.gameObject.transform.localScale = new Vector3(0.006f,0.0045f,0.008f);
		colliderNogiPl1.gameObject.transform.rotation =Quaternion.Euler(new Vector3(0,40,0));
		
		
		vecRotate.y = 270;
		player2.gameObject.transform.rotation=Quaternion.Euler(vecRotate);
		colliderNogiPl2.gameObject.transform.localPosition = new Vector3(0,-0.006f,0);
		colliderNogiPl2.gameObject.transform.localScale = new Vector3(0.006f,0.0045f,0.008f);
		colliderNogiPl2.gameObject.transform.rotation =Quaternion.Euler(new Vector3(0,40,0));

		playerPos = player.transform.position;
		playerPos.x+=0.15f;
		kierunekPlayer[0].gameObject.transform.position = playerPos;
		playerPos = player.transform.position;
		playerPos.x-=0.15f;
		kierunekPlayer[1].gameObject.transform.position = playerPos;

		playerPos = player.transform.position;
		playerPos.z+=0.15f;
		playerPos.x+=0.00887f;
		kierunekPlayer[4].gameObject.transform.position = playerPos;
		playerPos = player.transform.position;
		playerPos.z-=0.15f;
		playerPos.x-=0.00196f;
		kierunekPlayer[5].gameObject.transform.position = playerPos;


		playerPos2 = player2.transform.position;
		playerPos2.x-=0.15f;
		kierunekPlayer2[0].gameObject.transform.position = playerPos2;
		playerPos2 = player2.transform.position;
		playerPos2.x+=0.15f;
		kierunekPlayer2[1].gameObject.transform.position = playerPos2;

		playerPos2 = player2.transform.position;
		playerPos2.z-=0.15f;
		playerPos2.x-=0.00887f;
		kierunekPlayer2[4].gameObject.transform.position = playerPos2;
		playerPos2 = player2.transform.position;
		playerPos2.z+=0.15f;
		playerPos2.x+=0.00196f;
		kierunekPlayer2[5].gameObject.transform.position = playerPos2;
		ustawKierunki2();
		ustaw_kierunki2_pl2();
		player.transform.LookAt(player2Target.transform);
		player2.transform.LookAt(playerTarget.transform);
	}

	/// <summary>
	/// After 1 s both portraits and the vs image fade in over 1.5 s, stay 3 s and fade out; the
	/// "player_alpha2" finish then disables the portrait object.
	/// </summary>
	private IEnumerator ukryjFoto(){
		yield return new WaitForSeconds(1);
		Animate.Instance.AlphaTo("player_alpha12",playersPic[0].renderer.material,1,1.5f,0.01f,Ease.EaseInCubic);
		Animate.Instance.AlphaTo("player_alpha22",playersPic[1].renderer.material,1,1.5f,0.01f,Ease.EaseInCubic);
		Animate.Instance.AlphaTo("player_alp",vs.renderer.material,1,1.5f,0.01f,Ease.EaseInCubic);
		yield return new WaitForSeconds(3);
		Animate.Instance.AlphaTo("player_alpha1",playersPic[0].renderer.material,0,1.5f,0.01f,Ease.EaseInCubic);
		Animate.Instance.AlphaTo("player_alpha2",playersPic[1].renderer.material,0,1.5f,0.01f,Ease.EaseInCubic);
		Animate.Instance.AlphaTo("player_ha2",vs.renderer.material,0,1.5f,0.01f,Ease.EaseInCubic);

	}


	/// <summary>
	/// Routes Animate finish ids. "black_bkg_in" places the fighters for the round, and in
	/// multiplayer marks this device ready and sends 99, so the countdown starts in Update only
	/// when both devices are ready.
	/// </summary>
	void anim_finished (string id) {
		if (id == "player_alpha2"){
			playersPic_o.SetActiveRecursively(false);
		}

		//rozpoczecie pokazywanie graczy VS
		if(id == "black_bkg_in"){

			//pozycja graczy
			if (boxMenu.multi() == 2){
				if (Master() == 2){
					player.transform.position = poz_start[1];
					player2.transform.position = poz_start[0];
				}
				if (Master() == 1){
					player.transform.position = poz_start[0];
					player2.transform.position = poz_start[1];
				}
			}
			if (boxMenu.multi() != 2){
				player.transform.position = poz_start[0];
				player2.transform.position = poz_start[1];
			}
			Animate.Instance.AlphaTo("black_bkg_out",black.renderer.material,0,1,0.01f,Ease.EaseInCubic);
			Animate.Instance.AlphaTo("vss",vs.renderer.material,0,1,0.01f,Ease.EaseInCubic);
			if (!Multi){

				StartCoroutine(odliczanie());
			}

			if (Multi){
				multiReady = true;
				Send(99);

			}
		}

		if (id == "black_bkg_in_Victory"){
			nextRound();
		}

		if (id == "black_bkg_outNewRound"){
			
			black.gameObject.SetActiveRecursively(false);
			StartCoroutine("odliczanie");
		}

		// After player 1's walk the side markers are aimed again, and in single play the opponent
		// may answer by walking forward.
		if (id == "walk"){
			ustawKierunki2();
			if (!Multi){
				player2Move();
			}

		}

		// After the opponent's walk it may move again, its markers follow its new position, and
		// the AI loop restarts.
		if (id == "walk2"){
			pl2RuszaSie = false;
			ustaw_kierunki2_pl2();
			if (!Multi){
				StopStartPlayer2HitCor();
			}


		}

		// After the AI steps back its attack loop stays stopped; czekaj_na_ruch brings it forward
		// again after 5 s.
		if (id == "walkback"){
			pl2RuszaSie = false;
			ustaw_kierunki2_pl2();
			stopPlayer2HitCor();
		}


	}

	/// <summary>
	/// A number other than 0 or 1 replays whatever clip was last set.
	/// </summary>
	public void hit_s(int numer){
		if (numer == 0){
			hit_sound.clip = fight_clip[0];
		}
		else if (numer == 1){
			hit_sound.clip = fight_clip[1];
		}

		hit_sound.Play();
	}

	public void stopCorDmg(){
		StopCoroutine("endDmg");
	}
	/// <summary>
	/// Restarting endDmg keeps only one timer running. endDmg reads the length of actualAnim2 when
	/// it starts, so each caller here sets actualAnim2 before calling corDmg.
	/// </summary>
	public void corDmg() {
		StopCoroutine("endDmg");
		StartCoroutine("endDmg");
			


	}

	/// <summary>
	/// After the opponent's clip ends it returns to standing, or if it won the round the win is
	/// counted: the second win plays "victory", the first only "standing", and the round-end fade
	/// is scheduled.
	/// </summary>
	private IEnumerator endDmg(){
		clipLength2 = player2.animation[actualAnim2].length;
		yield return new WaitForSeconds(clipLength2);
		
		
		dostal = false;
		if (!winPlayer2){
			actualAnim2 = "standing";
			player2.animation.Play("standing");
		}
		else if (winPlayer2){
			winRoundPlayer2++;
			if (winRoundPlayer2 >= 2){
				actualAnim2 = "victory";
			}
			else if (winRoundPlayer2 < 2){
				actualAnim2 = "standing";
			}

			player2.animation.Play(actualAnim2);

			cameraF.playerWin("right");
			StartCoroutine("stopVictoryAnimPlayer2");

			gameStart = false;

		}


	}

	/// <summary>
	/// If the finger is still down after the walk clip, single play repeats the step through
	/// stopEndMove and multiplayer returns to standing. When the walk ended, standing is played and
	/// hit_unlock waits for the finger to lift.
	/// </summary>
	private IEnumerator endMove(){
		clipLength = player.animation[actualAnim].length;
		yield return new WaitForSeconds(clipLength);
		if (czy_move){
			if (!Multi){
				StartCoroutine("stopEndMove");
			}
			if (Multi){
				czy_hit = true;
				actualAnim = "standing";
				player.animation.Play("standing");
				saveTime = true;
				hit_unlock = true;
			}
		}
		else if (!czy_move){
			czy_hit = true;
			actualAnim = "standing";
			player.animation.Play("standing");
			saveTime = true;
			hit_unlock = true;
		}
		

	}
	/// <summary>
	/// Repeats the last walk while the finger is held: it moves to that marker if its direction is
	/// allowed, otherwise playerPos keeps its previous value. It then replays the walk and starts
	/// endMove again, which loops back here.
	/// </summary>
	private IEnumerator stopEndMove(){
		if (!Multi){
			StopCoroutine("endMove");

			if (moveEventLoop == "walk_left" && czyMoznaKierunek[2]){
				playerPos = kierunekPlayer[2].transform.position;
			}
			if (moveEventLoop == "walk_forward" && czyMoznaKierunek[0]){
				playerPos = kierunekPlayer[0].transform.position;
			}
			if (moveEventLoop == "walk_back" && czyMoznaKierunek[1]){
				playerPos = kierunekPlayer[1].transform.position;
			}
			if (moveEventLoop == "walk_right" && czyMoznaKierunek[3]){
				playerPos = kierunekPlayer[3].transform.position;
			}

			Animate.Instance.MoveTo("walk",player.transform,playerPos, 1.4f);
			yield return new WaitForSeconds(0.001f);

			actualAnim = moveEventLoop;
			player.animation.Play(moveEventLoop);
			StartCoroutine("endMove");

		}
	}

	public void corEndPunch(){
		StopCoroutine("endPunch");
		StartCoroutine("endPunch");
	}

	/// <summary>
	/// In single play a super clip runs in slow motion for its length. When the clip ends, other
	/// moves unlock at once, while the two super punches only set hit_unlock so Update waits for
	/// the finger to lift. koniec keeps one knockout from counting twice.
	/// </summary>
	private IEnumerator endPunch(){

		clipLength = player.animation[actualAnim].length;
		if (actualAnim == "super_power3" || actualAnim == "super_power2" || actualAnim == "super_power1"){
			if (!Multi){
				cameraF.slowMotionStart(clipLength);
			}

		}
		yield return new WaitForSeconds(clipLength);
		// super moc
		if (actualAnim != "left_super_punch" && actualAnim != "right_super_punch"){
			actualAnim = "standing";
			czy_hit = true;
			saveTime = true;
			czy_move = false;
		}
		if (actualAnim == "left_super_punch" || actualAnim == "right_super_punch"){
			hit_unlock = true;
			actualAnim = "standing";
		}

		if (!winPlayer){
			actualAnim = "standing";
			player.animation.Play("standing");
		}
		else if (winPlayer && !koniec){
			koniec = true;
			winRoundPlayer++;
			if (winRoundPlayer >= 2){
				actualAnim = "victory";
			}
			else if (winRoundPlayer < 2){
				actualAnim = "standing";
			}
			player.animation.Play(actualAnim);
			cameraF.playerWin("left");
			StartCoroutine("stopVictoryAnimPlayer1");
			gameStart = false;

			
		}

	}



	/// <summary>
	/// A "victory" clip is cut 0.7 s before its end (a 2.5 s clip fades at 1.8 s); any other ending
	/// waits 3 s. The 1.5 s "black_bkg_in_Victory" fade then leads to nextRound.
	/// </summary>
	private IEnumerator stopVictoryAnimPlayer2(){
		if (actualAnim2 == "victory"){
			clipLength2 = player2.animation[actualAnim2].length;
			yield return new WaitForSeconds(clipLength2 - 0.7f);
		}
		else{
			yield return new WaitForSeconds(3);
		}

		black.SetActiveRecursively(true);
		Animate.Instance.AlphaTo("black_bkg_in_Victory",black.renderer.material,1,1.5f,0.01f,Ease.EaseInCubic);
		gui.hideBars();
	}

	private IEnumerator stopVictoryAnimPlayer1(){
		if (actualAnim == "victory"){
			clipLength = player.animation[actualAnim].length;
			yield return new WaitForSeconds(clipLength - 0.7f);
		}
		else{
			yield return new WaitForSeconds(3);
		}

		black.SetActiveRecursively(true);
		Animate.Instance.AlphaTo("black_bkg_in_Victory",black.renderer.material,1,1.5f,0.01f,Ease.EaseInCubic);
		gui.hideBars();
	}

	/// <summary>
	/// Only stops the timer; stopEndPunch also resets player 1 to standing and unlocks input.
	/// </summary>
	public void stopEndPunch2(){
		StopCoroutine("endPunch");
	}
	public void stopEndPunch(){
		StopCoroutine("endPunch");
		actualAnim = "standing";
		player.animation.Play("standing");
		czy_hit = true;
		saveTime = true;
		hit_unlock = true;
	}
	/// <summary>
	/// Called through Invoke once guard_start has played, so guard_loop takes over; Update cancels
	/// it if the fingers lift first.
	/// </summary>
	private void start_block(){
		actualAnim = "guard_loop";
		player.animation.Play(actualAnim);
	}

	public bool moznaGuardPl1 = true;
	public bool moznaGuardPl2 = true;
	public bool pl1GuardState  = false;
	public bool pl2GuardState = false;
	
	
	/// <summary>
	/// The guard needs exactly two touches, one on each guard button, in either order.
	/// </summary>
	private void defense(){

		if (touchesCount == 2){
			if ((left_def.Contains(iPhoneInput.GetTouch(0).position) && right_def.Contains(iPhoneInput.GetTouch(1).position))
			|| (left_def.Contains(iPhoneInput.GetTouch(1).position) && right_def.Contains(iPhoneInput.GetTouch(0).position))){
				if (!block && moznaGuardPl1){
					gui.GuardCount("left");

					pl1GuardState = true;
					
					actualAnim = "guard_start";
					player.animation.Play(actualAnim);
					clipLength = player.animation[actualAnim].length;
					Invoke("start_block",clipLength);
					block = true;
					czy_move = false;
					if (Multi){
							Send(70);
					}
				}

			}
		}

	}
	/// <summary>
	/// Reused for every Send.
	/// </summary>
	byte[] buffer;
	
	/// <summary>
	/// Sends the int as 4 bytes in the machine's byte order; the receiver accepts only packets of
	/// length 4, so every message is a single code.
	/// </summary>
	public void Send (int info) {
		if (Multi) {
			buffer = BitConverter.GetBytes (info);
			GKExtension.Instance.BroadcastData (buffer, buffer.Length,true);
		}
	}
	
	/// <summary>
	/// Turns each 4-byte code from the peer into an action on the local copy of the opponent
	/// (player2) or on this side. Packets of another length and codes not listed here change
	/// nothing.
	/// </summary>
	void Instance_DataReceived (byte[] data) {

		// Codes 1 to 6 are the opponent's attack clips. Code 7 returns it to standing, which the
		// sender uses when a hold is released between 0.7 s and 2.3 s.
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 1){
			actualAnim2 = "left_super_punch";
			player2.animation.Play(actualAnim2);
			corDmg();

		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 2){
			actualAnim2 = "right_super_punch";
			player2.animation.Play(actualAnim2);
			corDmg();
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 3){
			actualAnim2 = "left_jab";
			player2.animation.Play(actualAnim2);
			corDmg();
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 4){
			actualAnim2 = "right_jab";
			player2.animation.Play(actualAnim2);
			corDmg();
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 5){
			actualAnim2 = "left_hook";
			player2.animation.Play(actualAnim2);
			corDmg();
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 6){
			actualAnim2 = "right_hook";
			player2.animation.Play(actualAnim2);
			corDmg();
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 7){
			actualAnim2 = "standing";
			player2.animation.Play(actualAnim2);
			corDmg();
		}

		//trafienie
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 20){
			if (player.name != "Rus" && player.name != "Ger" && player.name != "Eng"){
				gui.showHp("left", 0.02f);
			}
			if (player.name == "Rus" || player.name == "Ger" || player.name == "Eng"){
				gui.showHp("left", 0.03f);
			}
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 21){
			if (player2.name != "Rus" && player2.name != "Ger" && player2.name != "Eng"){
				gui.showHp("right", 0.02f);
			}
			if (player2.name == "Rus" || player2.name == "Ger" || player2.name == "Eng"){
				gui.showHp("right", 0.03f);
			}
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 30){
			actualAnim2 = "avoid_left";
			player2.animation.Play(actualAnim2);
			corDmg();
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 31){
			actualAnim2 = "avoid_right";
			player2.animation.Play(actualAnim2);
			corDmg();
		}

		// 70 and 71 raise and lower the opponent's guard; 70 also stops endDmg so the guard loop
		// is not reset to standing.
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 70){
			StopCoroutine("endDmg");
			gui.GuardCount("right");

			actualAnim2 = "guard_loop";
			player2.animation.Play(actualAnim2);
			pl2GuardState = true;
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 71){
			actualAnim2 = "standing";
			player2.animation.Play(actualAnim2);
			if (gui.StanGuardRight == 0){
				gui.GuardCount("right");
			}
			if (gui.StanGuardRight  != 0){
				gui.hideGuardCount("right");
			}
			pl2GuardState = false;
		}

		// 80 to 82 play the opponent's super and reset its super bar, as klik_superComboButton
		// does on the sending side.
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 80){
			stopCorDmg();
			actualAnim2 = "super_power1";
			player2.animation.Play(actualAnim2);
			gui.moznaSuperMove2 = false;
			gui.reset_right = true;
			gui.showSuperMoveBarRight();
			corDmg();
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 81){
			stopCorDmg();
			actualAnim2 = "super_power2";
			player2.animation.Play(actualAnim2);
			gui.moznaSuperMove2 = false;
			gui.reset_right = true;
			gui.showSuperMoveBarRight();
			corDmg();
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 82){
			stopCorDmg();
			actualAnim2 = "super_power3";
			player2.animation.Play(actualAnim2);
			gui.moznaSuperMove2 = false;
			gui.reset_right = true;
			gui.showSuperMoveBarRight();
			corDmg();
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 99){
			multiReady2 = true;
		}

		// 101 to 104 walk the opponent to its back, forward, left or right marker, in the same
		// order as codes 102, 101, 103 and 104 sent by move; its "walk2" finish re-aims its
		// markers.
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 101){
			actualAnim2 = "walk_back";
			player2.animation.Play("walk_back");
			corDmg();
			Animate.Instance.MoveTo("walk2",player2.transform,kierunekPlayer2[1].transform.position, 0.28f, 0.08f, Ease.Linear);
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 102){
			actualAnim2 = "walk_forward";
			player2.animation.Play("walk_forward");
			corDmg();
			Animate.Instance.MoveTo("walk2",player2.transform,kierunekPlayer2[0].transform.position, 0.28f, 0.08f, Ease.Linear);
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 103){
			actualAnim2 = "walk_left";
			player2.animation.Play("walk_left");
			corDmg();
			Animate.Instance.MoveTo("walk2",player2.transform,kierunekPlayer2[2].transform.position, 0.28f, 0.08f, Ease.Linear);
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 104){
			actualAnim2 = "walk_right";
			player2.animation.Play("walk_right");
			corDmg();
			Animate.Instance.MoveTo("walk2",player2.transform,kierunekPlayer2[3].transform.position, 0.28f, 0.08f, Ease.Linear);
		}

		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 110){
			gui.showSuperMoveBarLeft();
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 111){
			gui.showSuperMoveBarRight();
		}

		//pauza
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 500){
			gui.ukryjGuiMulti();
			startLoading();
		
		
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 501){
			pause(true);
			Time.timeScale = 0;
			gui.czyPauseMulti = false;
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 502){
			pause(false);
			Time.timeScale = 1;
			gui.czyPauseMulti = true;
		}
		// 600 means the opponent lost the round: winPlayer makes the next endPunch count the win.
		// 601 means the local player lost: winPlayer2 makes endDmg count it for the opponent.
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 600){

			stopPlayer2HitCor();
			stopCorDmg();

			winPlayer = true;
			gameStart = false;
			actualAnim2 = "loosing_right_body";
			player2.animation.Play("loosing_right_body");
		}
		if (data.Length == 4 && BitConverter.ToInt32(data, 0) == 601){
			gameStart = false;
			stopEndPunch2();
			player.animation.Play("loosing_right_body");
			actualAnim = "loosing_right_body";
			stopPlayer2HitCor();
			winPlayer2 = true;
		}


		
	}

	private void startLoading(){
		gui.startLoading();
	}


	
	

	/// <summary>
	/// Works with one finger on any attack button while czy_hit is set. On the press a super punch
	/// starts at once (left for left attack or hook, right for the right pair). On release the hold
	/// time decides: under 0.7 s it becomes a jab or hook from the button under the finger, from
	/// 0.7 s to under 2.3 s it returns to standing, and from 2.3 s on the super punch plays to its
	/// end.
	/// </summary>
	private void offense() {
		if (czy_hit && touchesCount == 1){
			//block
			if (left_attack.Contains(iPhoneInput.GetTouch(0).position)
			 || right_attack.Contains(iPhoneInput.GetTouch(0).position)
			 || left_hook.Contains(iPhoneInput.GetTouch(0).position)
			 || right_hook.Contains(iPhoneInput.GetTouch(0).position)){

				//time
				if (saveTime){
					// The first frame with a finger on a button marks the start of the hold;
					// saveTime is set again when the move finishes.
					timeHitZero = Time.time;
					saveTime = false;
				}


				if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Began){
					if (left_attack.Contains(iPhoneInput.GetTouch(0).position)
					 || left_hook.Contains(iPhoneInput.GetTouch(0).position)){

						//////////
						if (Multi){
							Send (1);
						}
						/////////

						actualAnim = "left_super_punch";
						player.animation.Play(actualAnim);
						StartCoroutine("endPunch");
					}
					if (right_attack.Contains(iPhoneInput.GetTouch(0).position)
						|| right_hook.Contains(iPhoneInput.GetTouch(0).position)){

						//////////
						if (Multi){
							Send (2);
						}
						/////////
						actualAnim = "right_super_punch";
						player.animation.Play(actualAnim);
						StartCoroutine("endPunch");
					}
				}

				// Example: pressed at 10.0 s and released at 10.4 s gives 0.4 s, a jab or hook; a
				// release at 11.0 s gives 1.0 s and cancels to standing.
				if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Ended){
					if ((timeHit - timeHitZero) < 0.7f){
						StopCoroutine("endPunch");
						player.animation.Stop();
						//jak lekkko to left_punch
						if (left_attack.Contains(iPhoneInput.GetTouch(0).position)){
							actualAnim = "left_jab";
							if (Multi){
								Send (3);
							}
							
						}
						if (right_attack.Contains(iPhoneInput.GetTouch(0).position)){
							actualAnim = "right_jab";
							if (Multi){
								Send (4);
							}
							
						}
						if (left_hook.Contains(iPhoneInput.GetTouch(0).position)){
							actualAnim = "left_hook";	
							if (Multi){
								Send (5);
							}

							
						}
						if (right_hook.Contains(iPhoneInput.GetTouch(0).position)){
							actualAnim = "right_hook";	
							if (Multi){
								Send (6);
							}
							

						}

						czy_hit = false;
						
						
						player.animation.Play(actualAnim);
						StartCoroutine("endPunch");
					}
					//jak dłużej to super punch
					else if ((timeHit - timeHitZero) >= 0.7f && (timeHit - timeHitZero) < 2.3f){
						
						//////////////
						if (Multi){
							Send (7);
						}
						////////////

						StopCoroutine("endPunch");
						player.animation.Play("standing");
						czy_hit =true;
						saveTime = true;
					}
				}
			}
		}

	}
	/// <summary>
	/// The step back uses the same "walk2" finish as the AI's forward walk, so the AI loop restarts
	/// when it ends.
	/// </summary>
	public void player2MoveBack(){
		MoveZeroPl2();
		StopCoroutine("player2HitCor");
		actualAnim2 = "walk_back";
		player2.animation.Play("walk_back");
		corDmg();
		pl2RuszaSie = true;
		Animate.Instance.MoveTo("walk2",player2.transform, kierunekPlayer2[1].transform.position, 0.4f, 0.1f, Ease.Linear);
	}
	/// <summary>
	/// Computer opponent walks forward only when the short ray toward player 1 from its feet height
	/// hits nothing or only colliders other than player 1's "Cap" collider; it then starts one walk.
	/// </summary>
	private void player2Move(){

		if (gameStart && !Multi && !pl2RuszaSie){

			// The guard is dropped first, and a walk only starts if no guard state is left.
			stopPl2Guard();

			if (!pl2GuardState){

				//sprawdzenie czy przed sobą jest pl 2 jak jest to pl 2 stoi
				rayPos2 = player2.transform.position;
				rayPos2.y =colliderNogiPl2.transform.position.y;

				direction2 = (player.transform.position - player2.transform.position).normalized;
				RaycastHit[] hits2 = Physics.RaycastAll(rayPos2,direction2,0.3f);
				
				if (hits2.Length ==0){
					StopCoroutine("player2HitCor");
					actualAnim2 = "walk_forward";
					player2.animation.Play("walk_forward");
					corDmg();
					pl2RuszaSie = true;
					// The AI loop is stopped while walking; the "walk2" finish restarts it.
					Animate.Instance.MoveTo("walk2",player2.transform, kierunekPlayer2[0].transform.position, 0.4f, 0.1f, Ease.Linear);
					
				}
					

				for (int i=0; i<hits2.Length;i++){
					if (hits2[i].collider.name == pla1Name+"Cap" ){
						stopPl2Guard();
						StopStartPlayer2HitCor();
					
						break;
					}

					else if (i == hits2.Length - 1) {
						StopCoroutine("player2HitCor");

						actualAnim2 = "walk_forward";
						player2.animation.Play("walk_forward");
						corDmg();
						pl2RuszaSie = true;
						Animate.Instance.MoveTo("walk2",player2.transform, kierunekPlayer2[0].transform.position, 0.4f, 0.1f, Ease.Linear);
					}
				}
			}
		}

	}

	/// <summary>
	/// Player 1 steps forward only if the 0.3-unit ray from its feet toward the opponent finds
	/// nothing, or finds colliders other than the opponent's Cap. Unlike the other walks it is
	/// timed by endPunch, which clears czy_move, so a held finger gives one forward step rather
	/// than a repeating walk.
	/// </summary>
	private void sprawdzPozycje(){

		rayPos = player.transform.position;
		rayPos.y =colliderNogiPl1.transform.position.y;

		direction = (player2.transform.position - player.transform.position).normalized;
		RaycastHit[] hits = Physics.RaycastAll(rayPos,direction,0.3f);
		
		
		for (int i=0; i<hits.Length;i++){
			
			if (hits[i].collider.name == pla2Name+"Cap" ){
				
				break;
			}
			else if (i == hits.Length - 1){
				move();
				player.animation.Play(moveEvent);
				actualAnim = moveEvent;
				StartCoroutine("endPunch");
				czy_move = true;
				czy_hit = false;
				moveEventLoop = moveEvent;
				
			}
		}
		if (hits.Length == 0){

			move();
			player.animation.Play(moveEvent);
			actualAnim = moveEvent;
			StartCoroutine("endPunch");
			czy_move = true;
			czy_hit = false;
			moveEventLoop = moveEvent;
		}



	}

	
	
	/// <summary>
	/// czy_move is true while a walk is running or repeating; sprawdz_end_touch is true while a
	/// swipe has a recorded start and no direction yet.
	/// </summary>
	private bool czy_move;
	private bool sprawdz_end_touch= false;





	
	
	/// <summary>
	/// Does nothing while the opponent is walking (pl2RuszaSie). Otherwise it locks the punch input
	/// and sends the matching code 101 to 104 with the walk.
	/// </summary>
	private void move(){
		pl1Stoi = false;
		if(!pl2RuszaSie){
			StopCoroutine("endPunch");
			czy_hit = false;
			saveTime = false;
			hit_unlock = false;

			playerPos = player.transform.localPosition;
		
			if (moveEvent == "walk_left"){
				playerPos = kierunekPlayer[2].transform.position;
				if (Multi){
					Send(103);	

				}
				
			}
			if (moveEvent == "walk_forward"){
				playerPos = kierunekPlayer[0].transform.position;
				if (Multi){
					Send(102);	

				}
			}
			if (moveEvent == "walk_back"){
				playerPos = kierunekPlayer[1].transform.position;
				Send(101);

			}
			if (moveEvent == "walk_right"){
				playerPos = kierunekPlayer[3].transform.position;
				if (Multi){
					Send(104);	

				}
			}
			
			Animate.Instance.MoveTo("walk",player.transform, playerPos, 0.28f, 0.08f, Ease.Linear);
		}
	}


	/// <summary>
	/// A swipe counts once the finger is more than 50 px from where it landed, and horizontal
	/// travel is checked first. Example: start (300,200), now (240,230) gives 240+50 &lt; 300, so
	/// left, even though y also moved 30. After one direction is taken sprawdz_end_touch is
	/// cleared, so a touch triggers one move.
	/// </summary>
	private void moveArrow(){
		if(czy_hit && !czy_move){
		if (iPhoneInput.touchCount == 1){
			


			if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Began){
				vecMoveFinger = iPhoneInput.GetTouch(0).position;
				sprawdz_end_touch=true;
			}
			
			if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Moved){

			}
			if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Ended){
				czy_move = false;
				moveEvent = "pusty";
				
			}
			
			//lewo
			if(sprawdz_end_touch){

				if (iPhoneInput.GetTouch(0).position.x + 50 < vecMoveFinger.x){
					if (czyMoznaKierunek[2]){
						moveEvent = "walk_left";
						sprawdz_end_touch = false;
					}
					
				}
				//prawo
				else if (iPhoneInput.GetTouch(0).position.x - 50 > vecMoveFinger.x){
					if (czyMoznaKierunek[3]){
						moveEvent = "walk_right";
						sprawdz_end_touch = false;
					}
				}
				//góra
				else if (iPhoneInput.GetTouch(0).position.y - 50 > vecMoveFinger.y){
					if (czyMoznaKierunek[0]){
						moveEvent = "walk_forward";

						sprawdz_end_touch = false;
					}
				}
				//dół
				else if (iPhoneInput.GetTouch(0).position.y + 50 < vecMoveFinger.y){
					if (czyMoznaKierunek[1]){
						moveEvent = "walk_back";
						sprawdz_end_touch = false;
					}
				}
			}



		}

		//tylko do testu!
		if (Input.GetKeyDown("left")){
			moveEvent = "walk_left";
		}
		if (Input.GetKeyDown("up")){
			moveEvent = "walk_forward";
		}
		if (Input.GetKeyDown("right")){
			moveEvent = "walk_right";
		}
		if (Input.GetKeyDown("down")){
			moveEvent = "walk_back";
		}

		// Forward goes through the collision check in sprawdzPozycje; the other walks start at
		// once and repeat through endMove while the finger is held.
		if (moveEvent != "pusty"){
			if (moveEvent == "walk_forward"){
				sprawdzPozycje();
				
			}
			else if (moveEvent != "walk_forward"){
				move();
				player.animation.Play(moveEvent);
				actualAnim = moveEvent;
				moveEventLoop = moveEvent;
				StartCoroutine("endMove");
				czy_move = true;
				czy_hit = false;
			}
			
		}
		}

		// With no fingers down any pending walk is dropped, so the next swipe starts clean.
		if (iPhoneInput.touchCount == 0){
			czy_move = false;
			moveEvent = "pusty";
		}
		
	}

	private IEnumerator unikiEnd(){
		clipLength = player.animation[actualAnim].length;
		yield return new WaitForSeconds (clipLength);
		czy_uniki = true ;
		actualAnim = "standing";
		player.animation.Play("standing");

	}

	private void test_anim () {
		if (iPhoneInput.touchCount == 1){
			if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Began){

				player2.animation.Play("left_jab");
			}
		}
	}
	
	/// <summary>
	/// Both branches put the AI back to standing, clear its guard and restart its loop in single
	/// play; they differ only in the guard counter call, hiding it when StanGuardRight is non-zero
	/// and calling GuardCount("right") when it is zero.
	/// </summary>
	public void stopPl2Guard(){
		if (gui.StanGuardRight != 0){
			StopCoroutine("player2Guard");
			actualAnim2 = "standing";
			player2.animation.Play(actualAnim2);
			pl2GuardState = false;
			stopPlayer2HitCor();
			gui.hideGuardCount("right");

			if (!Multi){
				StartCoroutine("player2HitCor");
			}
		}
		else if (gui.StanGuardRight == 0){
			StopCoroutine("player2Guard");
			actualAnim2 = "standing";
			player2.animation.Play(actualAnim2);
			pl2GuardState = false;
			stopPlayer2HitCor();
			gui.StanGuardRight = 0;
			gui.GuardCount("right");
			if (!Multi){
				StartCoroutine("player2HitCor");
			}
		}
	}

	/// <summary>
	/// Holds the guard for 3 s and then restarts the attack loop; when moznaGuardPl2 is false it
	/// restarts the loop at once.
	/// </summary>
	private IEnumerator player2Guard(){
		if (moznaGuardPl2){
			StopCoroutine("player2HitCor");
			StopCoroutine("endDmg");


			gui.GuardCount("right");

			actualAnim2 = "guard_loop";
			player2.animation.Play(actualAnim2);
			pl2GuardState = true;
			yield return new WaitForSeconds (3);
			actualAnim2 = "standing";
			player2.animation.Play(actualAnim2);


			if (gui.StanGuardRight == 0){
				gui.StanGuardRight = 0;
				gui.GuardCount("right");
			}
			if (gui.StanGuardRight  != 0){
				gui.hideGuardCount("right");
			}
			pl2GuardState = false;

			StopStartPlayer2HitCor();
		}
		else {
			StopStartPlayer2HitCor();
		}
	}
	public void stopPlayer2HitCor(){
			StopCoroutine("player2HitCor");
	}
	public void StopStartPlayer2HitCor(){
			StopCoroutine("player2HitCor");
			StartCoroutine("player2HitCor");
	}
	/// <summary>
	/// pl1Stoi is checked only once at the start; if it is set, the AI tries to walk forward after
	/// 5 s.
	/// </summary>
	private IEnumerator czekaj_na_ruch (){
		if (pl1Stoi){
			yield return new WaitForSeconds(5);
			player2Move();
		}
	}
	/// <summary>
	/// Runs only when started in single play during a round. Each pass draws 0..9, or 0..10 when
	/// the AI's super is charged. Values 0 to 7 fold onto the four punches (6 becomes 2,
	/// "right_hook") with a 0.6 to 1 s pause. 8 guards and leaves the loop, 9 steps back when
	/// allowed, and 10 plays the super if player 1 is not in one.
	/// </summary>
	private IEnumerator player2HitCor () {
		if (gameStart && !Multi){
			for(;;){
				MoveZeroPl2();
				if (!gui.moznaSuperMove2){
					randomHit = UnityEngine.Random.Range(0,10);
				}
				else if (gui.moznaSuperMove2){
					randomHit = UnityEngine.Random.Range(0,11);
				}

				//trafienie
				if (randomHit < 8){
					if (randomHit > 3){
						randomHit = randomHit -4;
					}
					randomTime = UnityEngine.Random.Range(0.6f, 1);
					player2.animation.Play(player2Hits[randomHit]);
					actualAnim2 = player2Hits[randomHit];
					corDmg();
				}
				//guard
				else if (randomHit == 8){
					StartCoroutine("player2Guard");
					break;
				}
				//super hit
				else if (randomHit == 10){

					if (actualAnim != "super_power1" && actualAnim != "super_power2" && actualAnim != "super_power3"){
						actualAnim2 = gui.superMoveName2;
						player2.animation.Play(actualAnim2);
						randomTime = player2.animation[actualAnim2].length + 0.1f;

						gui.moznaSuperMove2 = false;
						gui.reset_right = true;
						gui.showSuperMoveBarRight();

						corDmg();
					}
				}
				//up
				else if (randomHit == 9){
					if (czyMoznaKierunek2[1]){
						pl2RuszaSie = true;
						actualAnim2 = "walk_back";
						player2.animation.Play("walk_back");
						corDmg();
						Animate.Instance.MoveTo("walkback",player2.transform, kierunekPlayer2[1].transform.position, 0.28f, 0.08f, Ease.Linear);
						// The back step adds 5 s to the last pause, so 0.8 becomes 5.8; randomTime
						// also keeps its previous value when a step back or super is skipped.
						randomTime = randomTime + 5;
						pl1Stoi = true;
						StartCoroutine(czekaj_na_ruch());
					}
				}

			
				yield return new WaitForSeconds(randomTime);
				
			}
		}


	}


	/// <summary>
	/// Each side marker is placed from its fake marker, toward the opponent's target, by a distance
	/// equal to the sum of the squared x and z offsets between player 1's target and that fake
	/// marker. Example: offsets of 0.15 and 0 give 0.0225.
	/// </summary>
	void ustawKierunki2(){
		//ustawienie kierunków krzywo pl1

		kierunekPlayer[2].transform.position = kierunekPlayer[4].transform.position +  ((player2Target.transform.position - kierunekPlayer[4].transform.position).normalized * ( (playerTarget.transform.position.x - kierunekPlayer[4].transform.position.x)*(playerTarget.transform.position.x - kierunekPlayer[4].transform.position.x)  + (playerTarget.transform.position.z - kierunekPlayer[4].transform.position.z) * (playerTarget.transform.position.z - kierunekPlayer[4].transform.position.z)));
		kierunekPlayer[3].transform.position = kierunekPlayer[5].transform.position +  ((player2Target.transform.position - kierunekPlayer[5].transform.position).normalized * ( (playerTarget.transform.position.x - kierunekPlayer[5].transform.position.x)*(playerTarget.transform.position.x - kierunekPlayer[5].transform.position.x)  + (playerTarget.transform.position.z - kierunekPlayer[5].transform.position.z) * (playerTarget.transform.position.z - kierunekPlayer[5].transform.position.z)));
		}

		/// <summary>
		/// Mirror of ustawKierunki2 for player 2: it aims toward player 1's target and measures the
		/// offsets from player 2's target.
		/// </summary>
		void ustaw_kierunki2_pl2(){
		kierunekPlayer2[2].transform.position = kierunekPlayer2[4].transform.position +  ((playerTarget.transform.position - kierunekPlayer2[4].transform.position).normalized * ( (player2Target.transform.position.x - kierunekPlayer2[4].transform.position.x)*(player2Target.transform.position.x - kierunekPlayer2[4].transform.position.x)  + (player2Target.transform.position.z - kierunekPlayer2[4].transform.position.z) * (player2Target.transform.position.z - kierunekPlayer2[4].transform.position.z)));
		kierunekPlayer2[3].transform.position = kierunekPlayer2[5].transform.position +  ((playerTarget.transform.position - kierunekPlayer2[5].transform.position).normalized * ( (player2Target.transform.position.x - kierunekPlayer2[5].transform.position.x)*(player2Target.transform.position.x - kierunekPlayer2[5].transform.position.x)  + (player2Target.transform.position.z - kierunekPlayer2[5].transform.position.z) * (player2Target.transform.position.z - kierunekPlayer2[5].transform.position.z)));
		}

		//ustawienie kierunków krzywo pl1
		void ustawKierunkiDy(){
		// While test_move is set, the left marker is turned in 30 degree steps around player 2
		// until its local z reaches 0.15.
		if (test_move){
			while (kierunekPlayer[2].transform.localPosition.z < 0.15f){
				kierunekPlayer[2].transform.RotateAround(player2.transform.position,Vector3.up,30);
			}
		}
	}


	bool multiFirst;
	// Runs every frame, so each touch phase is seen exactly once whatever the physics step rate.
	void Update () {

		// The multiplayer countdown starts once both ready flags are set, this device's from
		// anim_finished and the peer's from code 99; clearing them means it starts only once per
		// pair.
		if (Multi && !multiFirst){
			if (multiReady && multiReady2){

				StartCoroutine(odliczanie());
				multiFirst = false;
				multiReady = false;
				multiReady2 = false;
			}
		}
		//uniki
		if (touchesCount == 0 && czy_uniki && gameStart){
			if (iPhoneInput.acceleration.y >=0.35f){
				actualAnim = "avoid_left";
				czy_uniki = false;
				player.animation.Play(actualAnim);
				StartCoroutine("unikiEnd");

				if (Multi){
					Send (30);
				}

			}
			else if (iPhoneInput.acceleration.y <=-0.35){
				actualAnim = "avoid_right";
				czy_uniki = false;
				player.animation.Play(actualAnim);
				StartCoroutine("unikiEnd");
				
				if (Multi){
					Send (31);
				}
		}
		}

		//unlock anim
		if (hit_unlock){


			if (touchesCount == 0){
				czy_hit = true;
				saveTime = true;
				hit_unlock = false;
				aktSuperMove = false;

			}
		}



		//unlock block
		if (block){
			if (touchesCount != 2){
				CancelInvoke("start_block");
				actualAnim = "standing";
				player.animation.Play("standing");
				block = false;
				if (gui.StanGuardLeft  != 0){
					gui.hideGuardCount("left");
					if (Multi){
						Send (71);
					}
				}
				else if (gui.StanGuardLeft == 0){
					gui.StanGuardLeft = 0;
					gui.GuardCount("left");
					if (Multi){
						Send (71);
					}
				}
				pl1GuardState = false;
			}
		}
		
		// Any guard_loop still playing without two fingers is dropped, including one that
		// start_block started after block was cleared.
		if (touchesCount != 2){
			if (actualAnim == "guard_loop"){
				actualAnim = "standing";
				player.animation.Play("standing");
				gui.hideGuardCount("left");
			}
		}
		

		//zapisywanie tapnięć
		touchesCount = iPhoneInput.touchCount;
		// timeHit is stamped every frame; offense compares it with timeHitZero to measure how long
		// a button was held.
		timeHit = Time.time;
		// During a round both fighters face each other's target every frame, and input is read in
		// the order punches, guard, walking.
		if (gameStart){
			player.transform.LookAt(player2Target.transform);
			player2.transform.LookAt(playerTarget.transform);

			offense();
			defense();
 			moveArrow();
		}
	} // end Update
	
}
