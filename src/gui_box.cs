/*
 * Drives the in-fight HUD and pause menu of a boxing match: health, guard, super-move and combo
 * displays, round markers, and a pause screen with continue, how-to and main-title choices. Its
 * public show and hide methods update the displays from counters it keeps itself, and it writes
 * back to the boxing component on the main camera through box.moznaGuardPl1/Pl2, box.pause and
 * box.Send. Tweens are started through Animate.Instance with string ids. animFinished, subscribed
 * in Start, continues the guard countdowns and other sequences as each id finishes. Pause-menu
 * touches are polled every frame through MenuGame, and pausing sets Time.timeScale to 0 until
 * continue or loading sets it back to 1.
 */
using UnityEngine;
using System.Collections;

public class gui_box : MonoBehaviour
{	
	Ray ray;
	RaycastHit hit; 
    public boxing box;

	public Transform HpBarLeft;
	public Transform HpBarRight;
	
	public Animation2D GuardCountLeft;
    public Animation2D GuardCountRight;
	
	public Transform SuperMoveBarLeft;
	public Transform SuperMoveBarRight;
	
	
	public Animation2D RoundCountLeft;
    public Animation2D RoundCountRight;
	
	public Animation2D pause;
	
	public Animation2D PlayerPicLeft;
	public Animation2D PlayerPicRight;
	
	public GameObject guiAll;
	public GameObject menuGameGl;
	
	public Animation2D howToButton;
	public Animation2D continueButton;
	public Animation2D maintitleButton;

	/// <summary>
	/// Resting on-screen position of the HUD root; Start overwrites it with the position the HUD
	/// has in the scene.
	/// </summary>
	private Vector3 guiAllPosStart = new Vector3(-24,-16,0);
	/// <summary>
	/// Hidden HUD position, 20 units above the start position, computed in Start and used when
	/// pausing, hiding and in ukryjGuiMulti.
	/// </summary>
	private Vector3 guiAllPosFake = new Vector3(0,0,0);
	
	private Vector3 posHp = new Vector3(0,0,0);
	
	private Vector3 posSuperMove1 = new Vector3(0,0,0);
	private Vector3 posSuperMove2 = new Vector3(0,0,0);
	
	public Animation2D loading_txt;
	
	public GameObject[] howTo = new GameObject[6];
	/// <summary>
	/// Index of the how-to slide on show; 6 means past the last slide and returns to the pause
	/// menu.
	/// </summary>
	private int howToEkran = 0;
	public GameObject semi;
	
	private Rect rectContinue;
	private Rect rectHowTo;
	private Rect rectMain;
	
	public GameObject combo_o;
	public Animation2D comboCounter;
	public Animation2D comboCounter10;
	public GameObject loading_o;
	private Vector3 loadingOff = new Vector3(50,100,100);
	private Vector3 loadingOn = new Vector3(-24,-16,-10.5f);
	/// <summary>
	/// Set by startLoading so the scene load is requested once even if several menu touches arrive.
	/// </summary>
	private bool loadingBool = false;
	
	public GameObject white;
	
	/// <summary>
	/// menuHowTo routes touches in MenuGame to slide paging and menuActive routes them to the pause
	/// buttons; both are false during play.
	/// </summary>
	private bool menuHowTo = false;
	private bool menuActive = false;
	/// <summary>
	/// When false, tapping the pause sprite does nothing at all, not even the multiplayer 501
	/// message.
	/// </summary>
	public bool czyPauseMulti = true;
	
	public Animation2D guardTimeLeft;
	public GameObject guardTimeLeft_o;
	
	public Animation2D guardTimeRight;
	public GameObject guardTimeRight_o;
	
	private Vector3 guardTimeScale = new Vector3(0.5f,0.5f,1);
		
	/// <summary>
	/// Number shown while a guard is disabled; it runs 3, 2, 1, 0 through ShowGuardTime* and
	/// animFinished.
	/// </summary>
	private int guardTimeCountLeft = 3;
	private int guardTimeCountRight = 3;
				
	public int ComboCount = 0;
	private Vector3 comboScaleZero = new Vector3(0f,0f,0f);
	private Vector3 comboScale = new Vector3(1f,1f,1f);
	
	/// <summary>
	/// Remaining guard points per side, 5 when full; GuardCount shows frame StanGuard-1, so 5 shows
	/// frame 4, and 0 starts the guard cooldown.
	/// </summary>
	public int StanGuardLeft = 5;
	public int StanGuardRight = 5;
	/// <summary>
	/// Super-move bar steps since the last reset; 6, 12 and 18 unlock the three super-move levels.
	/// </summary>
	public int licznikSuperMoveLeft = 0;
	public int licznikSuperMoveRight = 0;
	public bool moznaSuperMove = false;
	public bool moznaSuperMove2 = false;
	
	public string superMoveName = "";
	public string superMoveName2 = "";
	/// <summary>
	/// When set, the next showSuperMoveBar* call empties the bar instead of filling it, then clears
	/// the flag.
	/// </summary>
	public bool reset_left = false;
	public bool reset_right = false;
	
	/// <summary>
	/// Leaves the fight for the box_menu scene. Time.timeScale is set back to 1 first because the
	/// pause menu sets it to 0 and WaitForSeconds in the loading coroutine counts scaled time, so
	/// the wait would never end.
	/// </summary>
	public void startLoading()
	{
		if(!loadingBool)
		{
			loadingBool = true;
			Time.timeScale = 1f;
			menuGameGl.gameObject.SetActiveRecursively(false);
			semi.gameObject.SetActiveRecursively(false);
			
			// Random.Range with int bounds excludes the upper bound, so one of slides 0 to 5 is
			// shown as the loading screen.
			howTo[Random.Range(0,6)].gameObject.SetActiveRecursively(true);
			
			loading_txt.gameObject.SetActiveRecursively(true);
			StartCoroutine("loading");
		}
	}
	
	IEnumerator loading()
	{
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel("box_menu");
	}
	
	
	void Start ()
	{
		loadingBool = false;
		// klik_menu receives every TouchDown of the pause sprite.
		pause.TouchDown += klik_menu;
		
		//others scripts
		box = (boxing) Camera.main.GetComponent(typeof(boxing));

		// The scene position becomes the on-screen position, and the HUD starts 20 units higher,
		// out of view until showBars moves it back; a HUD at y -16 starts at y 4.
		guiAllPosFake = guiAll.transform.position;
		guiAllPosStart = guiAllPosFake;
		guiAllPosFake.y += 20;
		guiAll.transform.position = guiAllPosFake;
		// Subscribed before any tween is started, so guard countdowns and other follow-ups in
		// animFinished see every finished id.
		Animate.Instance.Finished += animFinished;
		
		combo_o.gameObject.SetActiveRecursively(false);
		GuardCountLeft.gameObject.SetActiveRecursively(false);
		GuardCountRight.gameObject.SetActiveRecursively(false);
		
		
		// HP bars use x scale 1 for full health; showHp lowers it.
		posHp = HpBarLeft.localScale;
		posHp.x = 1;
		HpBarLeft.localScale = posHp;
		
		posHp = HpBarRight.localScale;
		posHp.x = 1;
		HpBarRight.localScale = posHp;
		
		// Relies on box having been fetched above.
		ShowRoundCount();
	}

	
	/// <summary>
	/// Runs from Update, which Unity still calls while Time.timeScale is 0, so the paused menu
	/// keeps answering. Only a single touch in its Began phase counts, so a held finger acts once.
	/// </summary>
	void MenuGame()
	{
			// Each new single touch advances one how-to slide; after the last slide, showHowTo
			// returns to the pause menu, whose buttons answer only a touch that begins later.
			if (menuHowTo && iPhoneInput.touchCount == 1) {
			if (iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Began) {
				howToEkran++;
				showHowTo();
			}
		}
		else if ( menuActive && iPhoneInput.touchCount == 1 && iPhoneInput.GetTouch(0).phase == iPhoneTouchPhase.Began) {
			
			// The touch is cast as a ray from the camera named guiCamera, and the tag of the
			// collider it hits picks the button.
			ray = GameObject.Find("guiCamera").camera.ScreenPointToRay(new Vector3(iPhoneInput.GetTouch(0).position.x, iPhoneInput.GetTouch(0).position.y, 0));
			if (Physics.Raycast(ray, out hit) && hit.transform.tag=="continue") {
				// Continue undoes each step klik_menu took (HUD position, menu, time scale, dim
				// overlay, box pause); in multiplayer, multi() == 2, the peer is sent 502.
				box.pause(false);
				guiAll.transform.position = guiAllPosStart;
				menuGameGl.gameObject.SetActiveRecursively(false);
				Time.timeScale = 1f;
				menuActive = false;
				semi.gameObject.SetActiveRecursively(false);
                if(boxMenu.multi() == 2)
                {
                	box.Send(502);
                }
			}
			
			if (Physics.Raycast(ray, out hit) && hit.transform.tag=="maintitle") {
				// Main title sends 500 to the peer in multiplayer before leaving; startLoading
				// ignores repeated calls.
				if(boxMenu.multi()==2)
                {
                	box.Send(500);
                }
                startLoading();
			}
			if (Physics.Raycast(ray, out hit) && hit.transform.tag=="howto") {
				// How-to starts at slide 0 and hands later touches to the slide branch of
				// MenuGame.
				howToEkran = 0;
				showHowTo();
				menuGameGl.gameObject.SetActiveRecursively(false);
				menuActive = false;
				menuHowTo = true;
				semi.gameObject.SetActiveRecursively(false);
			}	
		}
	}
	
	/// <summary>
	/// Shows only slide howToEkran and hides the others. At 6 the pause menu and dim overlay come
	/// back, and since no index equals 6 in a six-slide array, every slide ends up hidden.
	/// </summary>
	void showHowTo()
	{
		if ( howToEkran == 6) {
			menuHowTo = false;
			menuActive = true;
			menuGameGl.gameObject.SetActiveRecursively(true);
			for (int i = 0; i < 6; i++ ) {
				howTo[i].gameObject.SetActiveRecursively(false);
			semi.gameObject.SetActiveRecursively(true);
			
			}
		}
		for (int i = 0; i < howTo.Length; i++) {
			if ( i == howToEkran ) {
				howTo[i].gameObject.SetActiveRecursively(true);
			}
			else if( i != howToEkran) {
				howTo[i].gameObject.SetActiveRecursively(false);
			}
		}
	}

	//do online
    public void ukryjGuiMulti()
    {
        // Moves the HUD at once to its hidden position, without a tween.
        guiAll.transform.position = guiAllPosFake;
    }
    
	/// <summary>
	/// In multiplayer 501 is sent before the name check. The HUD is then hidden, the menu buttons
	/// take the frame given by boxMenu.Language(), and Time.timeScale 0 freezes scaled time until
	/// continue or startLoading sets it back.
	/// </summary>
	void klik_menu(Animation2D Source) {
		if(czyPauseMulti)
		{
			if(boxMenu.multi()==2)
			{
				box.Send(501);
			}
			if ( Source.name == "pause" ) {
			guiAll.transform.position = guiAllPosFake;
			menuGameGl.gameObject.SetActiveRecursively(true);
			howToButton.SetFrame(boxMenu.Language());
			continueButton.SetFrame(boxMenu.Language());
			maintitleButton.SetFrame(boxMenu.Language());
			Time.timeScale = 0f;
			menuActive = true;
			semi.gameObject.SetActiveRecursively(true);
			box.pause(true);
			}
		}
		
	}
	
	public void ShowPic()
	{
		PlayerPicLeft.SetFrame(boxMenu.playerNum());
		PlayerPicRight.SetFrame(boxMenu.OpponentNum());
	}
	
	//wyswietlony punkt rundy na pasku wlasciwego zawodnika
	public void ShowRoundCount()
	{
		// Round markers show frame wins-1 and are hidden at zero wins; two wins shows frame 1.
		if(box.winRoundPlayer > 0)
		{
			RoundCountLeft.SetFrame( box.winRoundPlayer - 1);
			RoundCountLeft.gameObject.SetActiveRecursively(true);	
		}
		if(box.winRoundPlayer == 0)
		{
			RoundCountLeft.gameObject.SetActiveRecursively(false);
		}
		
		if(box.winRoundPlayer2 > 0)
		{
			RoundCountRight.SetFrame( box.winRoundPlayer2 - 1);
			RoundCountRight.gameObject.SetActiveRecursively(true);	
		}
		if(box.winRoundPlayer2 == 0)
		{
			RoundCountRight.gameObject.SetActiveRecursively(false);
		}
	}
	
	//resetowanie bar po pokonaniu przeciwnika
	public void restartBars()
	{
		// With ComboCount at 0, ShowCombo hides the combo display.
		ComboCount = 0;
		ShowCombo();
		StanGuardLeft = 5;
		StanGuardRight= 5;
		hideGuardCount("left");
		hideGuardCount("right");
		moznaSuperMove = false;
		// Each reset flag is set before its showSuperMoveBar* call; otherwise that call would add
		// a step instead of emptying the bar.
		reset_left = true;
		showSuperMoveBarLeft();
		reset_right = true;
		showSuperMoveBarRight();
		posHp = HpBarLeft.localScale;
		posHp.x = 1;
		HpBarLeft.localScale = posHp;
		
		posHp = HpBarRight.localScale;
		posHp.x = 1;
		HpBarRight.localScale = posHp;
	}
	
	//wyswietlanie czasu obrony
	 private IEnumerator pokazCzasGuardLeft() {
        // Runs after each countdown tween: waits 0.1 s of scaled time, lowers the count by one and
        // shows the next number, so 3 is followed by 2, 1 and 0.
        yield return new WaitForSeconds(0.1f);
        guardTimeCountLeft--;
        if(guardTimeCountLeft >=0)
        {
        	ShowGuardTimeLeft(guardTimeCountLeft);
        }
    }    
    
    /// <summary>
    /// Shows timeCount as a number that grows from zero scale to guardTimeScale; when the tween
    /// with id leftGuardTime finishes, animFinished either continues the countdown or ends it at 0.
    /// </summary>
    public void ShowGuardTimeLeft(int timeCount)
    {
    	guardTimeCountLeft = timeCount;
    	guardTimeLeft_o.gameObject.SetActiveRecursively(true);
        
        guardTimeLeft_o.transform.localScale = Vector3.zero;
       	guardTimeLeft.SetFrame(timeCount);
       	Animate.Instance.ScaleTo("leftGuardTime",guardTimeLeft_o.transform,guardTimeScale, 0.9f, 0.0f, Ease.EaseInOutBack);
    }
    
    private IEnumerator pokazCzasGuardRight() {
        yield return new WaitForSeconds(0.1f);
        guardTimeCountRight--;
        if(guardTimeCountRight >=0)
        {
        	ShowGuardTimeRight(guardTimeCountRight);
        }
    }    
    
    /// <summary>
    /// Right-side mirror of ShowGuardTimeLeft; its tween finishes under id rightGuardTime.
    /// </summary>
    public void ShowGuardTimeRight(int timeCount)
    {
    	guardTimeCountRight = timeCount;
    	guardTimeRight_o.gameObject.SetActiveRecursively(true);
        
        guardTimeRight_o.transform.localScale = Vector3.zero;
       	guardTimeRight.SetFrame(timeCount);
       	Animate.Instance.ScaleTo("rightGuardTime",guardTimeRight_o.transform,guardTimeScale, 0.9f, 0.0f, Ease.EaseInOutBack);
    }
    
	//wyswietlanie combo
	public void ShowCombo()
	{
		// A combo shows from 2 hits. Tens and units use separate sprites: 23 gives tens frame 2
		// and units frame 3. From 100 the hundreds are dropped, so 123 also shows 2 and 3.
		if(ComboCount >= 2)
		{
			combo_o.SetActiveRecursively(true);
           	combo_o.transform.localScale = comboScaleZero;
         	// When this tween finishes, animFinished under comboShow sets the scale back to zero,
         	// so each combo display pops in and then vanishes.
         	Animate.Instance.ScaleTo("comboShow",combo_o.transform,comboScale, 0.5f, 0.01f, Ease.EaseOutBack);
           	if(ComboCount <= 9)
           	{
           		comboCounter.SetFrame(ComboCount);
           		comboCounter10.gameObject.SetActiveRecursively(false);
           	}
           	if(ComboCount > 9)
           	{
           		comboCounter10.gameObject.SetActiveRecursively(true);
           		comboCounter10.SetFrame(ComboCount/10 %10);
           		comboCounter.SetFrame(ComboCount %10);
           	}
		}
		else if(ComboCount < 2)
		{
			combo_o.transform.localScale = comboScaleZero;
			combo_o.gameObject.SetActiveRecursively(false);
		}
	}
	
	//wyswietlenie ilosc punktow obrony (strzalek)
	public void hideGuardCount(string player)
	{
		// Any string other than left or right does nothing.
		if(player == "left")
		{
			GuardCountLeft.gameObject.SetActiveRecursively(false);
		}
		if(player == "right")
		{
			GuardCountRight.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Shows guard points as frame StanGuard-1. At 0 the side loses its guard (moznaGuardPl1 or Pl2
	/// false) and a countdown from 3 starts; when it ends, animFinished restores the guard and sets
	/// the points back to 5.
	/// </summary>
	public void GuardCount(string player)
	{
		if(player == "left")
		{
			if(StanGuardLeft > 0)
			{
				GuardCountLeft.gameObject.SetActiveRecursively(true);
				GuardCountLeft.SetFrame(StanGuardLeft - 1);
			}
			if(StanGuardLeft == 0)
			{
				GuardCountLeft.gameObject.SetActiveRecursively(false);
				box.moznaGuardPl1 = false;	
				ShowGuardTimeLeft(3);
			}
		}
		
		if(player == "right")
		{
			if(StanGuardRight > 0)
			{
				GuardCountRight.gameObject.SetActiveRecursively(true);
				GuardCountRight.SetFrame(StanGuardRight - 1);
			}
			if(StanGuardRight == 0)
			{
				box.moznaGuardPl2 = false;
				ShowGuardTimeRight(3);
				GuardCountRight.gameObject.SetActiveRecursively(false);	
			}
		}
	}

	public void hideBars ()
	{
		// Slides the HUD to its hidden position, and showBars slides it back; animFinished has no
		// branch for either id.
		Animate.Instance.MoveTo("gui_znika",guiAll.transform,guiAllPosFake, 1.0f, 0.01f, Ease.EaseInBack);
	}
	
	public void showBars()
	{
		Animate.Instance.MoveTo("gui_pokaz",guiAll.transform,guiAllPosStart, 1.0f, 0.01f, Ease.EaseOutBack);
	}

	/// <summary>
	/// Each tween started here through Animate.Instance reports back by id; ids without a branch
	/// are ignored.
	/// </summary>
	void animFinished(string id) 
	{
	   if( id == "leftGuardTime"){
	   		// Above zero the next number is scheduled. At zero the last number's tween has
	   		// finished, so the display is hidden, guarding is allowed again and the points return
	   		// to 5.
	   		if(guardTimeCountLeft > 0)
        	{
        		StartCoroutine(pokazCzasGuardLeft());
        	}
       		else if(guardTimeCountLeft == 0)
       		{
       			guardTimeLeft_o.gameObject.SetActiveRecursively(false);	
       			guardTimeLeft_o.transform.localScale = Vector3.zero;
       			box.moznaGuardPl1 = true;
       			StanGuardLeft = 5;
       		}
	   }
	   if( id == "rightGuardTime"){
	   		if(guardTimeCountRight > 0)
        	{
        		StartCoroutine(pokazCzasGuardRight());
        	}
       		else if(guardTimeCountRight == 0)
       		{
       			guardTimeRight_o.gameObject.SetActiveRecursively(false);	
       			guardTimeRight_o.transform.localScale = Vector3.zero;
       			box.moznaGuardPl2 = true;
       			StanGuardRight = 5;
       		}
	   }
	   // white_alpha starts loading box_menu for language 0 or 1; any other language value does
	   // nothing here.
	   if( id == "white_alpha"){
	   		if(boxMenu.Language() == 0)
	   		{
	   			StartCoroutine(loading());
	   		}
	   		else if(boxMenu.Language() == 1)
	   		{
	   			StartCoroutine(loading());
	   		}
	   }
	   
	   if( id == "comboShow")
	   {
	   		combo_o.transform.localScale = comboScaleZero;
	   }
	   
	   if( id == "powLeft")
	   {
	   } 
	}
	
	//wyswietlanie paska wypelnieniao dla specjala
	public void showSuperMoveBarLeft()
	{
		// Each call adds a step of 0.055 to the bar's x scale while that scale is at most 0.98;
		// from 0, eighteen calls reach 0.99, after which the bar stays put while the counter keeps
		// rising. Six calls unlock super_power1 with button frame 0, twelve unlock super_power2
		// with frame 1, and eighteen unlock super_power3 with frame 2.
		if(!reset_left){
			if(SuperMoveBarLeft.localScale.x <= 0.98f)
			{
				posSuperMove1 = SuperMoveBarLeft.localScale;
				posSuperMove1.x = posSuperMove1.x + 0.055f;
			}
			licznikSuperMoveLeft = licznikSuperMoveLeft + 1;
			SuperMoveBarLeft.localScale = posSuperMove1;
			if(licznikSuperMoveLeft >= 6)
			{
				moznaSuperMove = true;
			}
			if(licznikSuperMoveLeft >= 6 && licznikSuperMoveLeft < 12)
			{
				superMoveName = "super_power1";
				box.superComboButton.gameObject.SetActiveRecursively(true);
				box.superComboButton.SetFrame(0);
			}
			if(licznikSuperMoveLeft >= 12 && licznikSuperMoveLeft < 18)
			{
				superMoveName = "super_power2";
				box.superComboButton.gameObject.SetActiveRecursively(true);
				box.superComboButton.SetFrame(1);
			}	
			if(licznikSuperMoveLeft >= 18)
			{
				superMoveName = "super_power3";
				box.superComboButton.gameObject.SetActiveRecursively(true);
				box.superComboButton.SetFrame(2);
			}
		}
		else if(reset_left)
		{
			// Reset empties the bar, hides the super-combo button and clears the flag, so the next
			// call fills again.
			licznikSuperMoveLeft = 0;
			box.superComboButton.gameObject.SetActiveRecursively(false);
			posSuperMove1 = SuperMoveBarLeft.localScale;
			posSuperMove1.x = 0;
			SuperMoveBarLeft.localScale = posSuperMove1;
			moznaSuperMove = false;
			reset_left = false;
		}
	}
	
	public void showSuperMoveBarRight()
	{
		// Same steps and thresholds as the left bar, but it only sets the move name and leaves the
		// super-combo button alone.
		if(!reset_right){
			if(SuperMoveBarRight.localScale.x <= 0.98f)
			{
				posSuperMove2 = SuperMoveBarRight.localScale;
				posSuperMove2.x = posSuperMove2.x + 0.055f;
			}
			licznikSuperMoveRight = licznikSuperMoveRight + 1;
			SuperMoveBarRight.localScale = posSuperMove2;
			if(licznikSuperMoveRight >= 6)
			{
				moznaSuperMove2 = true;
			}
			if(licznikSuperMoveRight >= 6 && licznikSuperMoveRight < 12)
			{
				superMoveName2 = "super_power1";
			}
			if(licznikSuperMoveRight >= 12 && licznikSuperMoveRight < 18)
			{
				superMoveName2 = "super_power2";
			}
			if(licznikSuperMoveRight >= 18)
			{
				superMoveName2 = "super_power3";
			}
		}
		if(reset_right)
		{
			licznikSuperMoveRight = 0;
			posSuperMove2 = SuperMoveBarRight.localScale;
			posSuperMove2.x = 0;
			SuperMoveBarRight.localScale = posSuperMove2;
			moznaSuperMove2 = false;
			reset_right = false;
		}
	}
	
	
	
	//wyswietlenie HP
	public void showHp(string player, float hit)
	{
		
		// Subtracts hit from the bar's x scale only while that scale is above 0.04; once it is at
		// or below 0.04, further hits leave it unchanged. An x of 0.3 with a hit of 0.1 gives 0.2.
		if(player == "left")
		{
			if( HpBarLeft.localScale.x > 0.04f )
			{
				posHp = HpBarLeft.localScale;
				posHp.x = posHp.x - hit;
				HpBarLeft.localScale = posHp;
				if( HpBarLeft.localScale.x < 0.04f)
				{
				} 
			}
			
		}
		
		if(player == "right")
		{
			if( HpBarRight.localScale.x > 0.04f )
			{
				posHp = HpBarRight.localScale;
				posHp.x = posHp.x - hit;
				HpBarRight.localScale = posHp;
				if( HpBarRight.localScale.x < 0.04f)
				{
				} 
			}
		}
	}
	

	// Update is called once per frame
	void Update ()
	{
		MenuGame();
	}
}
