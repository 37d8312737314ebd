/*
 * Runs the main-menu scene of a boxing game: language choice, main menu, sound options, story,
 * versus, credits, how-to pages, name entry, character selection, and setting up a two-device
 * match. Start wires the touch events of the Animation2D buttons to handlers (klik_btn, netw,
 * klik_slide and others) and GKExtension network events to the Guest_/Host_/Instance_ handlers,
 * and places menu items off-screen while it records their resting positions. Handlers call animki,
 * which starts named Animate tweens. end_move receives each finished tween's id and, using
 * next_event and active, picks the next screen. Settings and match parameters go through static
 * PlayerPrefs wrappers, so they persist into the scenes opened with Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class boxMenu : MonoBehaviour {
	/// <summary>
	/// Reused by Update for the touch raycast that finds which character-select swipe area was
	/// touched.
	/// </summary>
	private Ray ray;
	private RaycastHit hit;
	private GameObject gobSlide;
	private Rect slide_left;
	private Rect slide_right;
	
	public enum State{LangSelect,StartMenu,Versus,Game,Options};
	
	#region boxing menu
	public comicStory comicSt;
	public GameObject o_game;
	public GameObject o_versus;
	public GameObject o_menuGl;
	public GameObject o_options;
	public GameObject o_selectLang;
	
	public GameObject semi;
	public Animation2D[] charSelTxt = new Animation2D[4];
	public GameObject char_sel;
	public GameObject char_sel_gui;
	public GameObject chooseGuard;
	public Animation2D guardLeft;
	public Animation2D guardRight;
	public Animation2D character;
	public Animation2D flags;
	public Animation2D select_char;
	public Animation2D back_btn;
	/// <summary>
	/// Resting positions of char_sel and char_sel_gui. Start shifts the objects 50 units sideways
	/// but keeps the original position here, and showSelect tweens them back to it.
	/// </summary>
	private Vector3[] vec_char = new Vector3[2];
	public Animation2D[] story = new Animation2D[2];
	private Vector3[] vec_story = new Vector3[2];
	public Animation2D[] options_txt = new Animation2D[4];
	private Vector3[] vec_options = new Vector3[4];
	public GameObject all_sliders;
	private Vector3 vec_sliders = new Vector3(0f,0f,0f);
	public Animation2D[] lang_b = new Animation2D[2];
	/// <summary>
	/// Resting positions of the five main-menu items. The items start 30 units higher, and showMenu
	/// tweens them down to these.
	/// </summary>
	private Vector3[] vec_menuGl = new Vector3[5];
	public Animation2D[] menu_gl = new Animation2D[5];
	private Vector3[] vec_versus = new Vector3[2];
	public Animation2D[] versus = new Animation2D[2];
	public Animation2D[] options_slide = new Animation2D[4];
	public Animation2D bkg;
	public GameObject black;
	public GameObject white;
	public GameObject loading_o;
	public GameObject loadnig_txt;
	public GameObject[] selectLangObj = new GameObject[2];
	/// <summary>
	/// Scratch targets for the langSelect tweens; only the first four entries are written.
	/// </summary>
	private Vector3[] vec_tab = new Vector3[10];
	/// <summary>
	/// Name of the screen now showing ("menu", "versus", "versus2", "options", "story", "about",
	/// "how_to", "select"). The back button branches on it, and Update only reads swipes while it
	/// is "select".
	/// </summary>
	private string active;
	
	public TextMesh tekst_str;
	public TextMesh tekst_sta;
	public TextMesh tekst_speed;
	
	/// <summary>
	/// Character stats indexed by character number 0..7, the same range that choosePlayer wraps
	/// around. str, sta and speed are shown as text and as bar widths in paski.
	/// </summary>
	private int[] str = new int[]{85,79,91,88,81,86,81,86};
	private int[] sta = new int[]{90,80,85,80,81,86,89,80};
	private int[] speed = new int[]{85,91,80,81,87,86,86,87};
	/// <summary>
	/// Index 0 is scaled by str, 1 by sta and 2 by speed.
	/// </summary>
	public GameObject[] paski = new GameObject[3];//zmiana wielkosci pasa
	
	public AudioSource muzaMenu;
	/// <summary>
	/// Only ever set to false here; loading() opens the fight scene only while it is false.
	/// </summary>
	private bool czyComicStory;
	//credits
	public GameObject credits_o;
	public GameObject creditsBkg;
	public Animation2D[] credits_txt = new Animation2D[2];
	public Animation2D credits_fake;
	//multi
	private iPhoneKeyboard keyboard;
	/// <summary>
	/// Set by ShowKeyboard; while true, FixedUpdate polls keyboard.done every physics step.
	/// </summary>
	private bool keyboardDisplayed;
	public GameObject netwAll;
	public GameObject guest2;
	public GameObject logoNetw;
	public Animation2D hostGame;
	public Animation2D joinGame;
	public Animation2D contactingHost;
	public Animation2D contactingGuest;
	public Animation2D devicesFound;
	public Animation2D acceptConnection;
	public Animation2D Yes;
	public Animation2D No;
	public Animation2D waitongForHost;
	public Animation2D getReady;
	public Animation2D howTo;

	//guest 2
	private string peerIDClient;
	/// <summary>
	/// Number of filled device-list slots (0..4). Guest_PeerAvailable writes to slot u, so the
	/// filled slots have to stay packed at the front.
	/// </summary>
	private int u;
	/// <summary>
	/// Allows device-list updates. Joining sets it to true; picking a device or pressing back while
	/// in versus2 sets it to false.
	/// </summary>
	private bool moznaWyswPeer;
	private byte[] buffer;
	private int testInt;
	/// <summary>
	/// Network role: 0 none, 1 hosting, 2 joining, as set by netw and cleared by back.
	/// </summary>
	private int stanNetw;
	public Animation2D[] devicesRect = new Animation2D[4];
	public TextMesh[] devicesName = new TextMesh[4];
	/// <summary>
	/// Sprite frame for the chosen language: 0 for "eng", 1 for "espanol". Every localised
	/// Animation2D is switched to it.
	/// </summary>
	public int frame;
	/// <summary>
	/// Peer IDs behind the four device rows; null marks an empty row. The "1dev".."4dev" buttons
	/// connect to entries 0..3.
	/// </summary>
	private string[] devicesID = new string[4];
	private int strona_guard = 1;
	
	/// <summary>
	/// How-to page index: 0..5 are pages and 6 closes the viewer.
	/// </summary>
	private int howToEkran;
	private int creditsEkran;
	
	//enter name
	public Animation2D enterName;
	public Animation2D waitForPlayerSelTxt;
	public TextMesh clientName;
	
	/// <summary>
	/// Start parks loading_o here.
	/// </summary>
	private Vector3 loadingOff = new Vector3(50f,100f,100f);
	private Vector3 loadingOn = new Vector3(0f,0f,-10.5f);
	/// <summary>
	/// Deferred action, run by end_move once the hide tween of the current screen finishes.
	/// </summary>
	private string next_event;
	
	/// <summary>
	/// Target position for the character-change tweens, recomputed by choosePlayer and end_move.
	/// </summary>
	private Vector3 vec_move_char = new Vector3(0f,0f,0f);
	/// <summary>
	/// Blocks new swipes while a character change is animating; reset when the incoming tween
	/// finishes.
	/// </summary>
	private bool czy_slide = true;
	private int opponentNumTest;
	private State gameState;//jakiej grze sterujac
	/// <summary>
	/// player_num is the character shown and selected; nextPlayer is the one being animated in, and
	/// it becomes player_num when that tween ends.
	/// </summary>
	private int player_num;
	private int nextPlayer;
	private Vector3 vec_pasek_scale = new Vector3(1f,1f,1f);
	public Animation2D[] pointSliders = new Animation2D[4];
	/// <summary>
	/// Local positions of an option slider knob: On for pref value 0, Off for pref value 1.
	/// </summary>
	private Vector3 sliderPosOff = new Vector3(0f,0f,0f);
	private Vector3 sliderPosOn = new Vector3(15.6f,0f,0f);
	/// <summary>
	/// Swipe area where the current touch began: 0 none, 1 left area (tag "sliderl"), 2 right area
	/// (tag "sliderr").
	/// </summary>
	private int strona;
	private Vector3 vec_touch_zero = new Vector3(0f, 0f, 0f);
	#endregion boxing menu
	
	#region prefsList
	/// <summary>
	/// Static get/set pairs sharing PlayerPrefs keys with other scenes. PlayerPrefs.GetInt returns
	/// 0 for a key never written, so every int getter reads 0 until set.
	/// </summary>
	public static void Num(int num){
		PlayerPrefs.SetInt("Num",num);
	}
	public static int Num(){
		return PlayerPrefs.GetInt("Num");
	}
	
	public static void czyVs(int num){
		PlayerPrefs.SetInt("czyVs",num);
	}
	public static int czyVs(){
		return PlayerPrefs.GetInt("czyVs");
	}
	
	public static void fightNum(int num){
		PlayerPrefs.SetInt("fightNum",num);
	}
	public static int fightNum(){
		return PlayerPrefs.GetInt("fightNum");
	}
	
	public static void multi(int stan){
		PlayerPrefs.SetInt("multi",stan);
	}
	public static int multi(){
		return PlayerPrefs.GetInt("multi");
	}
	
	public static void PlayerName(string name){
		PlayerPrefs.SetString("PlayerName",name);
	}
	public static string PlayerName(){
		return PlayerPrefs.GetString("PlayerName");
	}
	
	public static void playerNum(int numer){
		PlayerPrefs.SetInt("playerNum",numer);
	}
	public static int playerNum(){
		return PlayerPrefs.GetInt("playerNum");
	}
	
	public static void Language(int numer){
		PlayerPrefs.SetInt("Language",numer);
	}
	public static int Language(){
		return PlayerPrefs.GetInt("Language");
	}
	
	public static void OpponentNum(int numer){
		PlayerPrefs.SetInt("OpponentNum",numer);
	}
	public static int OpponentNum(){
		return PlayerPrefs.GetInt("OpponentNum");
	}
	
	public static void StateGame(int numer){
		PlayerPrefs.SetInt("StateGame",numer);
	}
	public static int StateGame(){
		return PlayerPrefs.GetInt("StateGame");
	}
	
	/// <summary>
	/// Key is "SoundsPrefs" plus the slot name, so slot 2 is stored as "SoundsPrefs2". The code
	/// treats 0 as on and 1 as off.
	/// </summary>
	public static void SoundsPrefs(string name, int stan){
		PlayerPrefs.SetInt("SoundsPrefs"+name,stan);
	}
	public static int SoundsPrefs(string name){
		return PlayerPrefs.GetInt("SoundsPrefs"+name);
	}
	#endregion prefsList
	
	/// <summary>
	/// Allows only landscape-left autorotation, then opens an empty name-phone-pad keyboard.
	/// FixedUpdate picks up the result once keyboard.done becomes true.
	/// </summary>
	private void ShowKeyboard() {
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = true;

        keyboardDisplayed = true;
        keyboard = iPhoneKeyboard.Open("", iPhoneKeyboardType.NamePhonePad, false, false);
    }
	
	void OnGUI(){
	}
	
	/// <summary>
	/// Runs once per scene load. It resets the mode prefs, subscribes every handler and places the
	/// menu items at their off-screen start positions before the language screen is used.
	/// </summary>
	private void Start(){
		gobSlide = GameObject.Find("sliderl");
		#region prefsInit
		// Clears these mode flags on every menu load, so a vs-CPU or multiplayer value written
		// earlier reads 0 here.
		Num(0);
		czyVs(0);
		multi(0);
		// Sound slot "2" controls the menu music: 1 mutes it and 0 plays it at full volume. Any
		// other value leaves the AudioSource volume unchanged.
		if(SoundsPrefs("2") == 1) {muzaMenu.volume = 0f;}
		if(SoundsPrefs("2") == 0) {muzaMenu.volume = 1f;}
		#endregion prefsInit
		
		
		
		
		howTo.TouchDown += klik_howTo;
		// Events from the GKExtension singleton drive the host and guest flows in the netw region.
		GKExtension.Instance.PeerUnavailable += Guest_PeerUnavailable;
		GKExtension.Instance.ConnecionFailed += connectionFailed;
	    GKExtension.Instance.PeerDisconnected += peerDisconnected;
		
	    GKExtension.Instance.ConnectionRequested += Host_ConnectionRequested;
		
		GKExtension.Instance.PeerAvailable += Guest_PeerAvailable;
	
	    GKExtension.Instance.PeerConnected += Guest_PeerConnected;
	    GKExtension.Instance.DataReceived += Instance_DataReceived;
		
		// All network buttons share netw, which tells them apart by GameObject name.
		hostGame.TouchDown += netw;
		joinGame.TouchDown += netw;
		Yes.TouchDown += netw;
		No.TouchDown += netw;
		
		for(int i=0;i<devicesRect.Length;i++){
			devicesRect[i].TouchDown += netw;
		}
		
		credits_fake.TouchDown += klik_credits_fake;
		
		loading_o.transform.position = loadingOff;
		
		guardLeft.TouchDown += klik_btn;
		guardRight.TouchDown += klik_btn;
		// Hidden until a submenu shows it.
		back_btn.gameObject.SetActiveRecursively(false);
		back_btn.TouchDown += klik_btn;
		
        // Every Animate tween reports its id here when it finishes. end_move is where screens
        // chain into one another.
        Animate.Instance.Finished += end_move;
		GameState = State.LangSelect;
		// Opaque black cover; the langSelect tweens fade its alpha to 0.
		black.renderer.sharedMaterial.color = new Color(0f,0f,0f,1f);
		
		// Ten iterations cover the longest array, and each block checks its own length. For each
		// item the position is read, offset, applied to the object and then un-offset, so the
		// vector keeps the resting spot. Example: a menu item at y=5 is moved to y=35 while
		// vec_menuGl keeps 5.
		for(int i=0;i<10;i++){
			if(i<menu_gl.Length)  {
				menu_gl[i].TouchDown += klik_btn;
				vec_menuGl[i] = menu_gl[i].gameObject.transform.position;
				vec_menuGl[i].y+=30;
				menu_gl[i].gameObject.transform.position = vec_menuGl[i];
				menu_gl[i].SetAbsolutePosition(menu_gl[i].gameObject.transform.position);
				vec_menuGl[i].y-=30;
			}
			if(i<lang_b.Length) {lang_b[i].TouchDown += klik_btn;}
			if(i<options_txt.Length) {
				options_txt[i].TouchDown += klik_btn;
				vec_options[i] = options_txt[i].gameObject.transform.position;
				vec_options[i].x-=40;
				options_txt[i].gameObject.transform.position = vec_options[i];
				options_txt[i].SetAbsolutePosition(options_txt[i].gameObject.transform.position);
				vec_options[i].x+=40;
			}
			if(i<versus.Length) {
				versus[i].TouchDown += klik_btn;
				vec_versus[i] = versus[i].gameObject.transform.position;
				vec_versus[i].x-=50;
				versus[i].gameObject.transform.position = vec_versus[i];
				versus[i].SetAbsolutePosition(versus[i].gameObject.transform.position);
				vec_versus[i].x+=50;
			}
			if(i<story.Length)  {
				story[i].TouchDown += klik_btn;
				vec_story[i] = story[i].gameObject.transform.position;
				vec_story[i].x+=50;
				story[i].gameObject.transform.position = vec_story[i];
				story[i].SetAbsolutePosition(story[i].gameObject.transform.position);
				vec_story[i].x-=50;
			}
			if(i<options_slide.Length)  {
				// Slider buttons stay non-interactive until showOptions enables them.
				options_slide[i].TouchDown += klik_slide;
				options_slide[i].Interactive = false;
			}
		}
		// Character confirmation fires on touch release, unlike the other buttons, which fire on
		// touch down.
		select_char.TouchUp += klik_btn;
		// char_sel starts 50 units to the right and char_sel_gui 50 to the left; vec_char keeps
		// their home positions.
		vec_char[0] = char_sel.transform.position;
		vec_char[0].x+=50;
		char_sel.transform.position = vec_char[0];
		vec_char[0].x-=50;
		vec_char[1] = char_sel_gui.transform.position;
		vec_char[1].x-=50;
		char_sel_gui.transform.position = vec_char[1];
		vec_char[1].x+=50;
		
		vec_sliders = all_sliders.transform.position;
		vec_sliders.x+=40;
		all_sliders.transform.position = vec_sliders;
		vec_sliders.x-=40;
		//********** SOUNDS OPTIONS SLIDERS INIT
		for(int i=0;i<4;i++){
			if(SoundsPrefs(i.ToString()) == 0) {pointSliders[i].transform.localPosition = sliderPosOn;}
			else if(SoundsPrefs(i.ToString()) == 1) {pointSliders[i].transform.localPosition = sliderPosOff;}
		}
		// On first-generation iPhone and iPod touch, versus button 1 is unhooked and hidden.
		if(iPhoneSettings.generation == iPhoneGeneration.iPhone || iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen){
			versus[1].TouchDown -= klik_btn;
			versus[1].gameObject.SetActiveRecursively(false);
		}
	}//start
	
	#region netw
	/// <summary>
	/// Removes a peer from the list and hides its row, then compacts the list so the filled slots
	/// stay at the front. Each later entry shifts into the first gap, which shows again, and its old
	/// row is hidden. u counts the filled slots.
	/// </summary>
	private void Guest_PeerUnavailable(string peerID) {
		if(moznaWyswPeer){
			for(int i=0;i<devicesID.Length;i++){
				if(peerID == devicesID[i]) { devicesID[i] = null; u--;
					devicesName[i].gameObject.SetActiveRecursively(false);
					devicesRect[i].gameObject.SetActiveRecursively(false);
					break;}
			}
			// Compaction pass: each empty slot pulls in the next filled slot after it. Example:
			// [A,B,C,null] with B leaving becomes [A,null,C,null], then C moves from k=2 to j=1,
			// giving [A,C,null,null].
			for(int j=0;j<devicesID.Length;j++){
				// The last slot has nothing after it to pull in, so it is skipped.
				if(devicesID[j] == null && j < devicesID.Length-1){
					for(int k=j+1;k<devicesID.Length;k++){
						if(devicesID[k]!=null){
							devicesID[j] = devicesID[k];
							devicesName[j].gameObject.SetActiveRecursively(true);
							devicesRect[j].gameObject.SetActiveRecursively(true);
							devicesName[j].text = devicesName[k].text;
							devicesID[k] = null;
							
							devicesName[k].text = string.Empty;
							devicesName[k].text = null;
							devicesName[k].gameObject.SetActiveRecursively(false);
							devicesRect[k].gameObject.SetActiveRecursively(false);
							break;
						}
					}//for 2
				}//if
			}//for 1
		}//if
	}
	
	private void connectionFailed(string disc) {
    }
	
	private void peerDisconnected(string disc) {
    }
	
	/// <summary>
	/// The host shows an accept prompt with the requester's display name. The answer arrives
	/// through the "yes" and "no" buttons in netw.
	/// </summary>
	private void Host_ConnectionRequested(string peerID){
		logoNetw.gameObject.SetActiveRecursively(false);
		contactingGuest.gameObject.SetActiveRecursively(false);
		
		acceptConnection.gameObject.SetActiveRecursively(true);
		Yes.gameObject.SetActiveRecursively(true);
		No.gameObject.SetActiveRecursively(true);
		clientName.gameObject.SetActiveRecursively(true);
		clientName.text = GKExtension.Instance.DisplayName(peerID);
		peerIDClient = peerID;
	}
	
	private void Guest_PeerAvailable(string peerID) {
		if(moznaWyswPeer){
			if(u == 0){
				logoNetw.gameObject.SetActiveRecursively(false);
				contactingHost.gameObject.SetActiveRecursively(false);
				devicesFound.gameObject.SetActiveRecursively(true);
			}
			// Fills slot u and advances it. Once four slots are filled, further peers are not
			// listed.
			if(u<4){
				logoNetw.gameObject.SetActiveRecursively(false);
				contactingHost.gameObject.SetActiveRecursively(false);
				devicesFound.gameObject.SetActiveRecursively(true);
				devicesID[u] = peerID;
				devicesName[u].gameObject.SetActiveRecursively(true);
				devicesName[u].text = GKExtension.Instance.DisplayName(peerID);
				devicesRect[u].gameObject.SetActiveRecursively(true);
				u++;
			}
		}
    }
	
	/// <summary>
	/// Encodes the int as 4 bytes with BitConverter and broadcasts it. Instance_DataReceived reacts
	/// only to payloads of exactly 4 bytes.
	/// </summary>
	public void Send(int info) {
		buffer = System.BitConverter.GetBytes(info);
		GKExtension.Instance.BroadcastData(buffer, buffer.Length, true);
	}
	
	/// <summary>
	/// Acts only on the joining side. It sends 3 to the host, takes player number 0 with opponent
	/// 1, and waits for the host's character pick.
	/// </summary>
	private void Guest_PeerConnected(string peerID) {
		if(stanNetw == 2){
			Send(3);
			waitongForHost.gameObject.SetActiveRecursively(false);
			getReady.gameObject.SetActiveRecursively(true);
			multi(2);//multiplayer
			playerNum(0);
			OpponentNum(1);
			boxing.Master(2);//userPlayer
			StartCoroutine("waitForPlayerSelect");
		}
    }
	
	/// <summary>
	/// The host goes to character select after 1 s. The guest shows a waiting text instead, until a
	/// 200..207 message arrives from the host.
	/// </summary>
	private IEnumerator waitForPlayerSelect(){
		if(stanNetw == 1){
			yield return new WaitForSeconds(1f);
			getReady.gameObject.SetActiveRecursively(false);
			pokazSelectChar();
		}
		if(stanNetw == 2){
			yield return new WaitForSeconds(1f);
			getReady.gameObject.SetActiveRecursively(false);
			waitForPlayerSelTxt.gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Short pause, then starts the loading screen, which opens the fight scene.
	/// </summary>
	private IEnumerator startMulti(){
		yield return new WaitForSeconds(0.5f);
		czyComicStory = false;
		startLoading();
	}
	
	/// <summary>
	/// Message codes: the host turns on multiplayer as player 1 when it receives 3, and starts the
	/// match on 10. On 200..207 the host stores value-200 as the opponent and starts. The guest on
	/// 200..207 stores the host's pick and opens its own character select. Example: the guest picks
	/// 5 and sends 205, so the host sets OpponentNum(5).
	/// </summary>
	private void Instance_DataReceived(byte[] data) {
		if(stanNetw == 1){
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 3){
				waitongForHost.gameObject.SetActiveRecursively(false);
				getReady.gameObject.SetActiveRecursively(true);
				multi(2);//multiplayer
				playerNum(1);
				OpponentNum(0);
				boxing.Master(1);//userPlayer
				StartCoroutine("waitForPlayerSelect");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 10){
				getReady.gameObject.SetActiveRecursively(false);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 200){
				OpponentNum(0);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 201){
				OpponentNum(1);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 202){
				OpponentNum(2);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 203){
				OpponentNum(3);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 204){
				OpponentNum(4);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 205){
				OpponentNum(5);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 206){
				OpponentNum(6);
				StartCoroutine("startMulti");
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 207){
				OpponentNum(7);
				StartCoroutine("startMulti");
			}
		}//host
		if(stanNetw == 2){
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 200){
				OpponentNum(0);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 201){
				OpponentNum(1);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 202){
				OpponentNum(2);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 203){
				OpponentNum(3);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 204){
				OpponentNum(4);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 205){
				OpponentNum(5);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 206){
				OpponentNum(6);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
			if(data.Length>0 && data.Length == 4 && System.BitConverter.ToInt32(data, 0) == 207){
				OpponentNum(7);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				pokazSelectChar();
			}
		}//guest
	}
	
	/// <summary>
	/// Dispatches on button name. Hosting and joining both drop any earlier session first.
	/// </summary>
	private void netw(Animation2D Source){
		if(Source.name == "hostgame") {
			GKExtension.Instance.Disconnect();
			hostGame.gameObject.SetActiveRecursively(false);
			joinGame.gameObject.SetActiveRecursively(false);
			contactingGuest.gameObject.SetActiveRecursively(true);
			// Starts networking with the first argument true and role 1. The device list is not
			// used on the host side.
			u = 0;
			GKExtension.Instance.StartNetworking(true,false);
			stanNetw = 1;
		}
		// Joining enables device-list updates through moznaWyswPeer and sets role 2.
		if(Source.name == "joingame") {
			GKExtension.Instance.Disconnect();
			hostGame.gameObject.SetActiveRecursively(false);
			joinGame.gameObject.SetActiveRecursively(false);
			contactingHost.gameObject.SetActiveRecursively(true);
			GKExtension.Instance.StartNetworking(false,false);
			stanNetw = 2;
			moznaWyswPeer = true;
		}
		// Accepting leads to Guest_PeerConnected on the guest side.
		if(Source.name == "yes"){
			GKExtension.Instance.AcceptConnection(peerIDClient);
			clientName.gameObject.SetActiveRecursively(false);
			acceptConnection.gameObject.SetActiveRecursively(false);
			Yes.gameObject.SetActiveRecursively(false);
			No.gameObject.SetActiveRecursively(false);
		}
		// Denying disconnects and brings back the host/join choice.
		if(Source.name == "no"){
			GKExtension.Instance.DenyConnection(peerIDClient);
			GKExtension.Instance.Disconnect();
			clientName.gameObject.SetActiveRecursively(false);
			acceptConnection.gameObject.SetActiveRecursively(false);
			Yes.gameObject.SetActiveRecursively(false);
			No.gameObject.SetActiveRecursively(false);
			hostGame.gameObject.SetActiveRecursively(true);
			joinGame.gameObject.SetActiveRecursively(true);
			logoNetw.gameObject.SetActiveRecursively(true);
		}
		// Row buttons "1dev".."4dev" connect to devicesID[0..3] only when that slot is filled.
		// They then hide the whole list and stop further list updates.
		if(Source.name == "1dev"){
			if(devicesID[0]!=null){
				devicesFound.gameObject.SetActiveRecursively(false);
				for(int i=0;i<4;i++){devicesName[i].gameObject.SetActiveRecursively(false);
					devicesRect[i].gameObject.SetActiveRecursively(false);
				}
				waitongForHost.gameObject.SetActiveRecursively(true);
				GKExtension.Instance.ConnectTo(devicesID[0]);
				moznaWyswPeer = false;
			}
		}
		if(Source.name == "2dev"){
			if(devicesID[1]!=null){
				devicesFound.gameObject.SetActiveRecursively(false);
				for(int i=0;i<4;i++){devicesName[i].gameObject.SetActiveRecursively(false);
					devicesRect[i].gameObject.SetActiveRecursively(false);
				}
				waitongForHost.gameObject.SetActiveRecursively(true);
				GKExtension.Instance.ConnectTo(devicesID[1]);
				moznaWyswPeer = false;
			}
		}
		if(Source.name == "3dev"){
			if(devicesID[2]!=null){
				devicesFound.gameObject.SetActiveRecursively(false);
				for(int i=0;i<4;i++){devicesName[i].gameObject.SetActiveRecursively(false);
					devicesRect[i].gameObject.SetActiveRecursively(false);
				}
				waitongForHost.gameObject.SetActiveRecursively(true);
				GKExtension.Instance.ConnectTo(devicesID[2]);
				moznaWyswPeer = false;
			}
		}
		if(Source.name == "4dev"){
			if(devicesID[3]!=null){
				devicesFound.gameObject.SetActiveRecursively(false);
				for(int i=0;i<4;i++){devicesName[i].gameObject.SetActiveRecursively(false);
					devicesRect[i].gameObject.SetActiveRecursively(false);
				}
				waitongForHost.gameObject.SetActiveRecursively(true);
				GKExtension.Instance.ConnectTo(devicesID[3]);
				moznaWyswPeer = false;
			}
		}
	}
	#endregion netw
	
	/// <summary>
	/// 0 loads the start song, 1 the character-select song. Any other value replays the current
	/// clip.
	/// </summary>
	private void Muza(int stan){
		if(stan == 0){
			muzaMenu.clip = Resources.Load("sounds/Menu/startSong") as AudioClip;
		}
		else if(stan == 1){
			muzaMenu.clip = Resources.Load("sounds/Menu/charSelect") as AudioClip;
		}
		muzaMenu.Play();
	}
	
	#region callbacks
	private void begin_drag(Animation2D Source){
	}
	
	private void dragg(Animation2D Source){
	}
	
	/// <summary>
	/// Shared handler for most menu buttons, which it tells apart by GameObject name.
	/// </summary>
	private void klik_btn(Animation2D Source){
		// Stores the language (1 for "espanol", 0 for "eng") and switches every localised sprite
		// to the matching frame before the logo animation starts.
		if(Source.name == "espanol"
		|| Source.name == "eng"){
			if(Source.name == "espanol") {Language(1);frame = 1;}
			if(Source.name == "eng") {Language(0);frame = 0;}
			
			// Five passes cover the longest localised array, and each access checks its length.
			// netwAll is switched on while frames are set and off again afterwards, and both it
			// and the waiting text's parent are moved to the origin.
			for(int i=0;i<5;i++){
				if(i<options_txt.Length){options_txt[i].SetFrame(frame);}
				if(i<menu_gl.Length){menu_gl[i].SetFrame(frame);}
				if(i<story.Length){story[i].SetFrame(frame);}
				if(i<charSelTxt.Length){charSelTxt[i].SetFrame(frame);}
				waitForPlayerSelTxt.SetFrame(frame);
				waitForPlayerSelTxt.gameObject.SetActiveRecursively(false);
				waitForPlayerSelTxt.transform.parent.transform.position = Vector3.zero;
				netwAll.SetActiveRecursively(true);
				enterName.SetFrame(frame);
				hostGame.SetFrame(frame);
				joinGame.SetFrame(frame);
				contactingHost.SetFrame(frame);
				contactingGuest.SetFrame(frame);
				devicesFound.SetFrame(frame);
				acceptConnection.SetFrame(frame);
				Yes.SetFrame(frame);
				No.SetFrame(frame);
				waitongForHost.SetFrame(frame);
				getReady.SetFrame(frame);
				netwAll.SetActiveRecursively(false);
				netwAll.transform.position = Vector3.zero;
			}
			animki("langSelect");
			Muza(0);
		}
		
		// Main-menu items first slide the menu out. end_move runs next_event when the last hide
		// tween, "m4h", finishes.
		if(Source.name == "a_about"
		|| Source.name == "a_how_to"
		|| Source.name == "a_sound"
		|| Source.name == "a_story"
		|| Source.name == "a_versus"){
			animki("hideMenu");
			next_event = Source.name;
		}
		
		if(Source.name == "back"){
			// Leaving the network screen hides every network widget, disconnects and clears the
			// device list and role, then returns to the versus choice.
			if(active == "versus2"){
				for(int i=0;i<devicesRect.Length;i++){
					devicesRect[i].gameObject.SetActiveRecursively(false);
					devicesName[i].gameObject.SetActiveRecursively(false);
				}
				joinGame.gameObject.SetActiveRecursively(false);
				hostGame.gameObject.SetActiveRecursively(false);
				logoNetw.gameObject.SetActiveRecursively(false);
				contactingHost.gameObject.SetActiveRecursively(false);
				contactingGuest.gameObject.SetActiveRecursively(false);
				devicesFound.gameObject.SetActiveRecursively(false);
				clientName.gameObject.SetActiveRecursively(false);
				acceptConnection.gameObject.SetActiveRecursively(false);
				Yes.gameObject.SetActiveRecursively(false);
				No.gameObject.SetActiveRecursively(false);
				waitongForHost.gameObject.SetActiveRecursively(false);
				getReady.gameObject.SetActiveRecursively(false);
				moznaWyswPeer = false;
				GKExtension.Instance.Disconnect();
				for(int i=0;i<devicesID.Length;i++){devicesID[i] = null;}
				u=0;
				stanNetw = 0;
				animki("showVersus");
				active="versus";
			}
			else if(active=="versus"){
				next_event = "showMenu";
				animki("hideVersus");
				back_btn.gameObject.SetActiveRecursively(false);
			}
			else if(active=="options"){animki("hideOptions");back_btn.gameObject.SetActiveRecursively(false);}
			else if(active=="about"){animki("showMenu");back_btn.gameObject.SetActiveRecursively(false);}
			else if(active=="how_to"){animki("showMenu");back_btn.gameObject.SetActiveRecursively(false);}
			else if(active=="story"){animki("hideStory");back_btn.gameObject.SetActiveRecursively(false);}
		}
		// Both versus choices hide the versus buttons first. end_move handles next_event when
		// "v0hide" finishes.
		if(Source.name == "b_vs_cpu") {animki("hideVersus");next_event = "game";}
		if(Source.name == "b_vs_human") {animki("hideVersus");next_event = "vshuman";}
		// New story game: hides the story buttons. The "s1hide" tween then opens the name
		// keyboard.
		if(Source.name == "c_new_game") {
			animki("hideStory");
			back_btn.gameObject.SetActiveRecursively(false);
			next_event = "keyboard";
		}
		// Confirms the character. Outside multiplayer, the opponent is 0 unless the player is 0,
		// in which case it is 1 (pick 3 gives opponent 0, pick 0 gives opponent 1), and the
		// comic_story scene loads. In multiplayer both sides send 200+pick. The host then waits
		// for the guest's pick; the guest starts the match at once.
		if(Source.name == "select_char"){
			if(multi() != 2){
				playerNum(player_num);
				//vs cpu
				if(playerNum() >0) {OpponentNum(0);}
				else if(playerNum() == 0) {OpponentNum(1);}
				comicStory.IntroOutro(0);
				boxing.Master(0);//aiplayer
				select_char.gameObject.SetActiveRecursively(false);
				Num(0);//ile razy pokazal
				
				Application.LoadLevel("comic_story");
			}
			if(multi() == 2){
				if(stanNetw == 1){
					playerNum(player_num);
					animki("hideSelect");
					semi.gameObject.SetActiveRecursively(true);
					waitForPlayerSelTxt.gameObject.SetActiveRecursively(true);
					Send(200+player_num);
				}
				if(stanNetw == 2){
					playerNum(player_num);
					animki("hideSelect");
					semi.gameObject.SetActiveRecursively(true);
					Send(200+player_num);
					StartCoroutine("startMulti");
				}
			}
		}
	}
	
	/// <summary>
	/// Fades the music volume through 1.0, 0.9 … 0.1, one step every 0.1 s.
	/// </summary>
	IEnumerator wylacz_muze(){
		for(int i=10;i>0;i--){
			muzaMenu.volume = i/10f;
			yield return  new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Random.Range(0,6) on ints gives 0..5, the same page frames showHowTo uses, shown as a hint
	/// while loading.
	/// </summary>
	void startLoading(){
		select_char.gameObject.SetActiveRecursively(false);
		StartCoroutine(wylacz_muze());
		//loading info -> random
		howTo.gameObject.SetActiveRecursively(true);
		howTo.SetFrame(Random.Range(0,6));
		
		loadnig_txt.gameObject.SetActiveRecursively(true);
		StartCoroutine("loading");
	}
	
	/// <summary>
	/// Saves StateGame 1 and opens box_test after a 0.1 s pause.
	/// </summary>
	IEnumerator loading(){
		yield return new WaitForSeconds(0.1f);
		//Game scene
		if(czyComicStory == false){
			StateGame(1);
			Application.LoadLevel("box_test");
		}
	}
	
	/// <summary>
	/// Maps the touched slider to its index by name and toggles that sound slot.
	/// </summary>
	private void klik_slide(Animation2D Source){
		for(int i = 0;i<options_slide.Length;i++){
			if(Source.name == options_slide[i].name){
				slide(i);
				break;
			}
		}
	}
	
	private void klik_howTo(Animation2D Source){
		howToEkran++;
		showHowTo();
	}
	
	private void klik_credits_fake(Animation2D Source){
		creditsEkran++;
		showCredits();
	}
	
	/// <summary>
	/// Pages 0..5 show as frames. Reaching 6 closes the viewer and brings the menu back.
	/// </summary>
	private void showHowTo(){
		if(howToEkran<6){
			howTo.gameObject.SetActiveRecursively(true);
			howTo.SetFrame(howToEkran);
		}
		else if(howToEkran == 6){
			howTo.gameObject.SetActiveRecursively(false);
			animki("showMenu");
		}
		
	}
	
	/// <summary>
	/// Screens 0..2 swap the background texture, and screens 1 and 2 show a text in the current
	/// language frame. Any later screen closes the credits and shows the menu.
	/// </summary>
	private void showCredits(){
		if(creditsEkran == 0){
			creditsBkg.gameObject.SetActiveRecursively(true);
			creditsBkg.renderer.sharedMaterial.mainTexture = Resources.Load("credits/credits1") as Texture;
			credits_fake.gameObject.SetActiveRecursively(true);
		}
		else if(creditsEkran == 1){
			creditsBkg.gameObject.SetActiveRecursively(true);
			creditsBkg.renderer.sharedMaterial.mainTexture = Resources.Load("credits/credits2") as Texture;
			credits_txt[0].gameObject.SetActiveRecursively(true);
			credits_txt[0].SetFrame(Language());
			credits_txt[1].gameObject.SetActiveRecursively(false);
		}
		else if(creditsEkran == 2){
			creditsBkg.gameObject.SetActiveRecursively(true);
			creditsBkg.renderer.sharedMaterial.mainTexture = Resources.Load("credits/credits3") as Texture;
			credits_txt[1].gameObject.SetActiveRecursively(true);
			credits_txt[1].SetFrame(Language());
			credits_txt[0].gameObject.SetActiveRecursively(false);
		}
		else if(creditsEkran>2){
			creditsBkg.gameObject.SetActiveRecursively(false);
			credits_txt[0].gameObject.SetActiveRecursively(false);
			credits_txt[1].gameObject.SetActiveRecursively(false);
			credits_fake.gameObject.SetActiveRecursively(false);
			animki("showMenu");
		}
	}
	#endregion callback
	
	/// <summary>
	/// Central tween-finished handler: each id advances the screen flow or the character carousel.
	/// </summary>
	private void end_move(string id){
		if(id == "white_alpha") {
			if(Language() == 0) {StartCoroutine(loading());}
			else if(Language() == 1){StartCoroutine(loading());}
			}
		if(id == "playerCenter") {
			//strzalki do wybierania
			chooseGuard.SetActiveRecursively(true);
		}
		// The old character has left to the left, at home-45. The sprite swaps, jumps to home+45
		// on the right, and home becomes the target. Example: home x=0 goes out to -45, jumps to
		// +45, then showNextPlayer tweens it back to 0.
		if(id == "char_out_left") {
			character.SetFrame(nextPlayer);
			flags.SetFrame(nextPlayer);
			vec_move_char.x+=90;
			char_sel.transform.position = vec_move_char;
			vec_move_char.x-=45;
			
			StartCoroutine(showNextPlayer());
		}
		if(id == "char_out_right") {
			character.SetFrame(nextPlayer);
			flags.SetFrame(nextPlayer);
			vec_move_char.x-=90;
			char_sel.transform.position = vec_move_char;
			vec_move_char.x+=45;
			
			StartCoroutine(showNextPlayer());
		}
		// The new character is in place, so it becomes the selection and swipes are allowed again.
		if(id == "char_in_left" || id == "char_in_right") {
			player_num = nextPlayer;
			czy_slide = true;
		}
		
		// "logo" is the language-screen tween, so the main menu follows once it ends.
		if(id == "logo"){
			animki("showMenu");
		}
		//hide list animations
		if(id == "m4h" || (id == "s1hide" && next_event == "keyboard")){
			switch(next_event){
				case "a_about":
					creditsEkran = 0;
					showCredits();
					active = "about";
				break;
				case "a_how_to":
					active = "how_to";
					howToEkran = 0;
					showHowTo();
				break;
				case "a_sound":
					animki("showOptions");
				break;
				case "a_story":
					animki("showStory");
				break;
				case "keyboard":
					semi.gameObject.SetActiveRecursively(false);
					StartCoroutine(waitForKeyboard());
				break;
				case "char_sel":
				break;
				case "a_versus":
					animki("showVersus");
				break;
			}//switch
		}//if
		//vs menu
		if(id == "v0hide" || id == "slidersh" || id == "s1hide") {
			if(next_event == "showMenu"){
				animki("showMenu");
			}
			if(next_event != "game" && next_event != "vshuman" && next_event != "char_sel" && next_event != "keyboard"){
				animki("showMenu");
			}
			// Vs CPU: random player 0..7 and a random opponent. On a clash the opponent is nudged:
			// 0→1, 7→6, otherwise +1. Example: both 4 gives opponent 5.
			if(next_event == "game") {
				boxing.Master(0);
				
				
				czyComicStory = false;
				playerNum(Random.Range(0,8));
				opponentNumTest = Random.Range(0,8);
				if(opponentNumTest == playerNum()){
					if(opponentNumTest == 0) {opponentNumTest = 1;}
					else if(opponentNumTest == 7) {opponentNumTest = 6;}
					else{opponentNumTest++;}
				}
				OpponentNum(opponentNumTest);
				czyVs(1);
				startLoading();
			}
			// active "versus2" makes back tear down the network setup.
			if(next_event == "vshuman"){
				joinGame.gameObject.SetActiveRecursively(true);
				hostGame.gameObject.SetActiveRecursively(true);
				logoNetw.gameObject.SetActiveRecursively(true);
				active = "versus2";
			}
		}
	}
	
	/// <summary>
	/// Opens character select showing nextPlayer's stats. A guest whose host took character 0
	/// starts on 1 instead. Bar width is 0.01111 × stat; for example, str 85 gives a scale of about
	/// 0.944.
	/// </summary>
	private void pokazSelectChar(){
		if(multi() == 2 && stanNetw == 2){
			if(OpponentNum() == 0){
				character.SetFrame(1);
				flags.SetFrame(1);
				nextPlayer = 1; player_num = 1;
			}
		}
		Muza(1);
		animki("showSelect");
		select_char.gameObject.SetActiveRecursively(true);
		semi.gameObject.SetActiveRecursively(false);
		
		tekst_speed.text = speed[nextPlayer].ToString();
		tekst_sta.text = sta[nextPlayer].ToString();
		tekst_str.text = str[nextPlayer].ToString();
		vec_pasek_scale.x = 0.01111f*str[nextPlayer];
		paski[0].transform.localScale =  vec_pasek_scale;
		vec_pasek_scale.x = 0.01111f*sta[nextPlayer];
		paski[1].transform.localScale =  vec_pasek_scale;
		vec_pasek_scale.x = 0.01111f*speed[nextPlayer];
		paski[2].transform.localScale =  vec_pasek_scale;
	}
	
	#region enterNAmeKeyboard
	/// <summary>
	/// After a 0.3 s delay, brings the name-entry panel to the origin, then opens the keyboard.
	/// </summary>
	private IEnumerator waitForKeyboard(){
		yield return new WaitForSeconds(0.3f);
		//zaslon 2 movetoposition to zero
		enterName.transform.parent.transform.position = Vector3.zero;
		yield return new WaitForSeconds(0.01f);
		ShowKeyboard();
	}
	#endregion enterNAmeKeyboard
	
	#region managePointGO
	/// <summary>
	/// Starts the tweens for one named screen change. Ids such as "logo", "m4h", "v0hide",
	/// "slidersh" and "s1hide" are what end_move reacts to. Hide branches offset the stored resting
	/// vectors, start the tweens and undo the offset. Vector3 is a struct passed by value, so each
	/// tween keeps the offset target.
	/// </summary>
	private void animki (string eventName){
		//*********************
		if(eventName == "langSelect"){
			vec_tab[0] = selectLangObj[0].transform.position;
			vec_tab[1] = selectLangObj[1].transform.position;
			vec_tab[2] = lang_b[0].gameObject.transform.position;
			vec_tab[3] = lang_b[1].gameObject.transform.position;
			vec_tab[0].x+=50;
			vec_tab[1].y-=10;
			vec_tab[2].x-=20;
			vec_tab[3].x+=20;
			
			Animate.Instance.MoveTo("logo", selectLangObj[0].transform,vec_tab[0] , 3f, 0f, Ease.EaseInOutElastic);//back double angle
			Animate.Instance.MoveTo("logo2", selectLangObj[1].transform, vec_tab[1], 3f, 0f, Ease.EaseInOutElastic);//back double angle
			Animate.Instance.MoveTo("logo3",lang_b[0].gameObject.transform, vec_tab[2], 3f, 0f, Ease.EaseInOutElastic);//back double angle
			Animate.Instance.MoveTo("logo4", lang_b[1].gameObject.transform, vec_tab[3], 3f, 0f, Ease.EaseInOutElastic);//back double angle
			// The black cover fades to transparent over 3.1 s after a 1 s delay.
			Animate.Instance.AlphaTo("bkg_alpha", black.renderer.material,0f, 3.1f, 1f, Ease.EaseInOutCubic);
		}
		//*********************
		else if(eventName == "showMenu") {
			active = "menu";
			Animate.Instance.MoveTo("semi", semi.gameObject.transform, Vector3.zero, 0.5f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("m0", menu_gl[0].gameObject.transform, vec_menuGl[0], 1.5f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("m1", menu_gl[1].gameObject.transform, vec_menuGl[1], 1.5f, 0.1f, Ease.EaseOutElastic);
			Animate.Instance.MoveTo("m2", menu_gl[2].gameObject.transform, vec_menuGl[2], 1.5f, 0.2f, Ease.EaseOutElastic);
			Animate.Instance.MoveTo("m3", menu_gl[3].gameObject.transform, vec_menuGl[3], 1.5f, 0.3f, Ease.EaseOutElastic);
			Animate.Instance.MoveTo("m4", menu_gl[4].gameObject.transform, vec_menuGl[4], 1.5f, 0.4f, Ease.EaseOutElastic);
		}
		else  if(eventName == "hideMenu") {
			for(int i=0;i<menu_gl.Length;i++){
				vec_menuGl[i].y+=30;
			}
			// Items leave in reverse order. menu_gl[0], with the longest delay, gets "m4h", so
			// end_move acts only after the whole menu has gone.
			Animate.Instance.MoveTo("m0h", menu_gl[4].gameObject.transform, vec_menuGl[4], 0.5f, 0f, Ease.EaseInBack);//back double angle
			Animate.Instance.MoveTo("m1h", menu_gl[3].gameObject.transform, vec_menuGl[3], 0.5f, 0.1f, Ease.EaseInBack);
			Animate.Instance.MoveTo("m2h", menu_gl[2].gameObject.transform, vec_menuGl[2], 0.5f, 0.2f, Ease.EaseInBack);
			Animate.Instance.MoveTo("m3h", menu_gl[1].gameObject.transform, vec_menuGl[1], 0.5f, 0.3f, Ease.EaseInCirc);
			Animate.Instance.MoveTo("m4h", menu_gl[0].gameObject.transform, vec_menuGl[0], 0.5f, 0.4f, Ease.EaseInCirc);
			for(int i=0;i<menu_gl.Length;i++){
				vec_menuGl[i].y-=30;
			}
		}
		//*********************
		else if(eventName == "showVersus") {
			back_btn.gameObject.SetActiveRecursively(true);
			active = "versus";
			Animate.Instance.MoveTo("v0", versus[0].gameObject.transform, vec_versus[0], 1f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("v1", versus[1].gameObject.transform, vec_versus[1], 1f, 0.1f, Ease.EaseOutElastic);
		}
		else if(eventName == "hideVersus") {
			for(int i=0;i<versus.Length;i++){
				vec_versus[i].x-=50;
			}
			Animate.Instance.MoveTo("v0hide", versus[0].gameObject.transform, vec_versus[0], 0.5f, 0f, Ease.EaseInBack);//back double angle
			Animate.Instance.MoveTo("v1hide", versus[1].gameObject.transform, vec_versus[1], 0.5f, 0.1f, Ease.EaseInBack);
			for(int i=0;i<versus.Length;i++){
				vec_versus[i].x+=50;
			}
		}
		//*********************
		else if(eventName == "showOptions") {
			back_btn.gameObject.SetActiveRecursively(true);
			active = "options";
			Animate.Instance.MoveTo("op0", options_txt[0].gameObject.transform, vec_options[0], 1f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("op1", options_txt[1].gameObject.transform, vec_options[1], 1f, 0.1f, Ease.EaseOutElastic);
			Animate.Instance.MoveTo("op2", options_txt[2].gameObject.transform, vec_options[2], 1f, 0.2f, Ease.EaseOutElastic);
			Animate.Instance.MoveTo("op3", options_txt[3].gameObject.transform, vec_options[3], 1f, 0.3f, Ease.EaseOutElastic);
			Animate.Instance.MoveTo("sliders", all_sliders.transform, vec_sliders, 1f, 0.4f, Ease.EaseOutBack);
			for(int i=0;i<options_slide.Length;i++){
				options_slide[i].Interactive = true;
			}
		}
		else if(eventName == "hideOptions") {
			// Slides the option texts 40 units left and the sliders 40 right, and disables the
			// knobs. Finishing "slidersh" takes end_move back to the menu.
			for(int i=0;i<options_txt.Length;i++){
				vec_options[i].x-=40;
			}
			vec_sliders.x+=40;
			
			back_btn.gameObject.SetActiveRecursively(true);
			active = "options";
			Animate.Instance.MoveTo("op0h", options_txt[0].gameObject.transform, vec_options[0], 1f, 0f, Ease.EaseInBack);//back double angle
			Animate.Instance.MoveTo("op1h", options_txt[1].gameObject.transform, vec_options[1], 1f, 0.1f, Ease.EaseInBack);
			Animate.Instance.MoveTo("op2h", options_txt[2].gameObject.transform, vec_options[2], 1f, 0.2f, Ease.EaseInBack);
			Animate.Instance.MoveTo("op3h", options_txt[3].gameObject.transform, vec_options[3], 1f, 0.3f, Ease.EaseInBack);
			Animate.Instance.MoveTo("slidersh", all_sliders.transform, vec_sliders, 1f, 0.4f, Ease.EaseInBack);
			for(int i=0;i<options_slide.Length;i++){
				options_slide[i].Interactive = false;
			}
			
			for(int i=0;i<options_txt.Length;i++){
				vec_options[i].x+=40;
			}
			vec_sliders.x-=40;
		}
		//*********************
		else if(eventName == "showStory") {
			back_btn.gameObject.SetActiveRecursively(true);
			active = "story";
			Animate.Instance.MoveTo("s0", story[0].gameObject.transform, vec_story[0], 1f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("s1", story[1].gameObject.transform, vec_story[1], 1f, 0.1f, Ease.EaseOutElastic);
		}
		else if(eventName == "hideStory") {
			for(int i=0;i<story.Length;i++){
				vec_story[i].x+=50;
			}
			Animate.Instance.MoveTo("s0hide", story[0].gameObject.transform, vec_story[0], 0.5f, 0f, Ease.EaseInBack);//back double angle
			Animate.Instance.MoveTo("s1hide", story[1].gameObject.transform, vec_story[1], 0.5f, 0.1f, Ease.EaseInBack);
			for(int i=0;i<story.Length;i++){
				vec_story[i].x-=50;
			}
		}
		//*********************
		else if(eventName == "showSelect") {
			back_btn.gameObject.SetActiveRecursively(false);
			active = "select";
			Animate.Instance.MoveTo("ss0", char_sel.gameObject.transform, vec_char[0], 1f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("ss1", char_sel_gui.gameObject.transform, vec_char[1], 1f, 0.1f, Ease.EaseOutElastic);
		}
		else if(eventName == "hideSelect") {
			vec_char[0].y+=50;
			vec_char[1].y+=50;
			
			Animate.Instance.MoveTo("ss01", char_sel.gameObject.transform, vec_char[0], 1f, 0f, Ease.EaseOutElastic);//back double angle
			Animate.Instance.MoveTo("ss11", char_sel_gui.gameObject.transform, vec_char[1], 1f, 0.1f, Ease.EaseOutElastic);
			select_char.gameObject.SetActiveRecursively(false);
			vec_char[0].y-=50;
			vec_char[1].y-=50;
		}
	}
	#endregion managePointGO
	
	private void show_bkg(){
		Animate.Instance.AlphaTo("bkg_alpha", black.renderer.material,0f, 3.1f, 1f, Ease.EaseInOutCubic);
	}
	
	#region gameState
	/// <summary>
	/// Only stores the value; no case of the switch does anything.
	/// </summary>
	public State GameState {
        set {
            gameState = value;
            switch(gameState) {
            case State.StartMenu:
                break;
			case State.LangSelect:
                break;
			case State.Versus:
			break;
			case State.Game:
			break;
			case State.Options:
			break;
            }
        }
    }
	#endregion gameState
	
	#region select playeronepressscreen
	/// <summary>
	/// Starts the outgoing tween and chooses nextPlayer, wrapping around 0..7. A guest also skips
	/// the character the host chose. Examples: guest at 3 with opponent 2 moving left gives 1; at 1
	/// with opponent 0 it gives 7.
	/// </summary>
	private void choosePlayer(string strona){
			if(strona == "left") {
				vec_move_char = char_sel.transform.position;
				vec_move_char.x-=45;
				Animate.Instance.MoveTo("char_out_left", char_sel.transform, vec_move_char, 2f);
				if(multi() != 2){
					//gracz
					if(player_num == 0) {nextPlayer = 7;}
					if(player_num>0) {nextPlayer = player_num-1;}
				}
				if(multi() == 2){
					//host
					if(stanNetw == 1){
						if(player_num == 0) {nextPlayer = 7;}
						if(player_num>0) {nextPlayer = player_num-1;}
					}
					//guest 2
					else if(stanNetw == 2){
						if(player_num == 0){
							if(OpponentNum()!=7) {nextPlayer = 7;}
							if(OpponentNum()==7) {nextPlayer = 6;}
						}
						if(player_num>0){
							if(player_num-1 != OpponentNum()) {nextPlayer = player_num-1;}
							if(player_num-1 == OpponentNum()) {
								if(player_num != 1) nextPlayer = player_num-2;
							else if(player_num == 1) nextPlayer = 7;
							}
						}
					}
				}
			}
			else if(strona == "right") {
				vec_move_char = char_sel.transform.position;
				vec_move_char.x+=45;
				Animate.Instance.MoveTo("char_out_right", char_sel.transform, vec_move_char, 2f);
				//vs multi
				if(multi() != 2){
					//gracz
					if(player_num == 7) {nextPlayer = 0;}
					if(player_num < 7) {nextPlayer = player_num+1;}
				}
				if(multi() == 2){
					if(stanNetw == 1){
						if(player_num == 7) {nextPlayer = 0;}
						if(player_num < 7) {nextPlayer = player_num+1;}
					}
					//guest 2
					else if(stanNetw == 2){
						if(player_num == 7){
							if(OpponentNum()!=0) {nextPlayer = 0;}
							if(OpponentNum()==0) {nextPlayer = 1;}
						}
						if(player_num < 7){
							if(player_num+1 != OpponentNum()) {nextPlayer = player_num+1;}
							if(player_num+1 == OpponentNum()) {
								if(player_num != 6) nextPlayer = player_num+2;
								else if(player_num == 6) nextPlayer = 0;
							}
						}
					}
				}
			}
	}//choosePlayer
	
	/// <summary>
	/// Runs after the sprite has jumped to its entry side. It refreshes the stats for nextPlayer
	/// and tweens it home with id "char_in_left".
	/// </summary>
	private IEnumerator showNextPlayer(){
		yield return new WaitForSeconds(0.01f);
		tekst_speed.text = speed[nextPlayer].ToString();
		tekst_sta.text = sta[nextPlayer].ToString();
		tekst_str.text = str[nextPlayer].ToString();
		vec_pasek_scale.x = 0.01111f*str[nextPlayer];
		paski[0].transform.localScale =  vec_pasek_scale;
		vec_pasek_scale.x = 0.01111f*sta[nextPlayer];
		paski[1].transform.localScale =  vec_pasek_scale;
		vec_pasek_scale.x = 0.01111f*speed[nextPlayer];
		paski[2].transform.localScale =  vec_pasek_scale;
		Animate.Instance.MoveTo("char_in_left", char_sel.transform, vec_move_char, 2f);
	}
	#endregion select playeronepressscreen
	
	/// <summary>
	/// Toggles a sound slot between 0 (on) and 1 (off) and moves its knob. Slot 2 also mutes or
	/// restores the menu music at once.
	/// </summary>
	private void slide(int numer){
		if(SoundsPrefs(numer.ToString()) == 0){
			pointSliders[numer].transform.localPosition = sliderPosOff;
			SoundsPrefs(numer.ToString(),1);
			//vol 0
			if(numer == 2) {muzaMenu.volume = 0f;}
		}
		else if(SoundsPrefs(numer.ToString()) == 1){
			pointSliders[numer].transform.localPosition = sliderPosOn;
			SoundsPrefs(numer.ToString(),0);
			//vol 1
			if(numer == 2) {muzaMenu.volume = 1f;}
		}
	}
	
	#region keyboard
	/// <summary>
	/// Polls the name keyboard. An empty entry stores "John", and longer entries keep their first 8
	/// characters (a 10-character name keeps 8). It then moves on to character select.
	/// </summary>
	void FixedUpdate () {
		if (keyboardDisplayed && keyboard.done) {
			if(keyboard.text.Equals(string.Empty)){
				PlayerName("John");
			}
			else{
				string pomocnicza = keyboard.text;
				if(pomocnicza.Length>8){pomocnicza = pomocnicza.Substring(0,8);
					PlayerName(pomocnicza);
				}
				else if(pomocnicza.Length<=8){PlayerName(pomocnicza);}
			}
			
			Debug.Log("KEYBOARDFINISHED");
			keyboardDisplayed = false;
			boxing.Master(0);
			enterName.gameObject.SetActiveRecursively(false);
			Muza(1);
			animki("showSelect");
			pokazSelectChar();
		}//keyboardDisplayed
	}//FixedUpdate
	#endregion keyboard
	
	#region touchSelect
	/// <summary>
	/// Character-select swipes with one finger only. A touch that begins on an area tagged
	/// "sliderl" or "sliderr" is recorded. It counts as a swipe when it ends more than 10 px beyond
	/// its start in that area's direction: from x=200 a left swipe must end below 190, a right one
	/// above 210.
	/// </summary>
	void Update(){
		if(active == "select"){
			if(czy_slide){
				if(Input.touchCount == 1) {
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						ray = camera.ScreenPointToRay(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
						if (Physics.Raycast(ray, out hit)) {
							if(hit.transform.tag == "sliderl"){
								vec_touch_zero = Input.GetTouch(0).position;
								strona=1;
							}
						}
						if (Physics.Raycast(ray, out hit)) {
							if(hit.transform.tag == "sliderr"){
								vec_touch_zero = Input.GetTouch(0).position;
								strona=2;
							}
						}
					}
					if(strona!=0){
						if(strona == 1){
							if(Input.GetTouch(0).phase == TouchPhase.Ended){
								if(vec_touch_zero.x-10 > Input.GetTouch(0).position.x){
									strona = 0;
									//strona/slider left
									choosePlayer("left");
									// Further swipes are blocked until the "char_in" tween
									// re-enables them.
									czy_slide = false;
								}			
							}
						}
						if(strona == 2){
							if(Input.GetTouch(0).phase == TouchPhase.Ended){
								if(vec_touch_zero.x+10 < Input.GetTouch(0).position.x){
									strona = 0;
									choosePlayer("right");
									czy_slide = false;
								}			
							}
						}
					}
				}//touch
			}//czyslide
		}//active == select
	}//update
	#endregion touchSelect
}//class
