/*
 * Turns trigger contacts between the two fighters' body-part colliders into boxing hits, with the
 * shared match state on the main camera's boxing component and the HUD on its gui_box component.
 * Start caches both components and the fighter names, and a short coroutine sets ready so that
 * triggers before it are ignored. OnTriggerEnter decides which hand struck which target during
 * which animation and passes the hit to pl1HitToPl2 or pl2HitToPl1. Those apply combo, guard, HP
 * and knockout rules, and a blocked hit goes to pl1GuardMove or pl2GuardMove. OnTriggerEnter and
 * OnTriggerExit also set the czyMoznaKierunek flags on contact with "liny".
 */
using UnityEngine;
using System.Collections;

public class bokser : MonoBehaviour {

	/// <summary>
	/// Public, but Start replaces it with the gui_box found on the main camera, as it does for box.
	/// </summary>
	public gui_box gui;

	public boxing box;

	/// <summary>
	/// Attacker names read once in Start; they only choose the damage passed to showHp, while the
	/// collider name checks read box.pla1Name and box.pla2Name live.
	/// </summary>
	private string pl1;

	private string pl2;

	/// <summary>
	/// Stays false for 0.1 s after Start, and both trigger handlers do nothing until it is set.
	/// </summary>
	private bool ready;

	// Use this for initialization
	void Start () {
		StartCoroutine ("st");
		box = Camera.main.GetComponent(typeof(boxing)) as boxing;
		gui = Camera.main.GetComponent(typeof(gui_box)) as gui_box;
		pl1 = box.pla1Name;
		pl2 = box.pla2Name;
	}

	IEnumerator st() {
		yield return new WaitForSeconds (0.1f);
		ready = true;
	}
	
	/// <summary>
	/// The combo counter only grows on player 1's landed hits, and it is reset when player 2 lands
	/// a hit or player 1 blocks one.
	/// </summary>
	void ComboUp() {
		gui.ComboCount++;
		gui.ShowCombo ();
	}

	void ComboZero() {
		gui.ComboCount = 0;
		gui.ShowCombo ();
	}

	/// <summary>
	/// Player 2 blocked a hit. A super punch from player 1 breaks the guard at once, while any
	/// other hit costs one StanGuardRight point, so a count of 3 drops the guard on the third
	/// ordinary block.
	/// </summary>
	void pl2GuardMove() {
		if (box.actualAnim == "left_super_punch" || box.actualAnim == "right_super_punch") {
			box.hit_s(2);
			gui.StanGuardRight = 0;
			gui.GuardCount ("right");
			box.pl2GuardState = false;
			box.player2.animation.Play ("guard_break");
			box.actualAnim2 = "guard_break";
			box.corDmg ();
		} else {
			box.hit_s(2);
			gui.StanGuardRight--;
			gui.GuardCount ("right");
			if (gui.StanGuardRight == 0) {
				box.stopPl2Guard();
				box.pl2GuardState = false;
			}
		}
	}

	/// <summary>
	/// Mirror of pl2GuardMove for player 1, except that reaching zero only clears pl1GuardState and
	/// calls no stop method on box.
	/// </summary>
	void pl1GuardMove() {
		if (box.actualAnim2 == "left_super_punch" || box.actualAnim2 == "right_super_punch") {
			box.hit_s(2);
			gui.StanGuardLeft = 0;
			gui.GuardCount ("left");
			box.pl1GuardState = false;
			box.player.animation.Play ("guard_break");
			box.actualAnim = "guard_break";
			box.corDmg();
		} else {
			box.hit_s(2);
			gui.StanGuardLeft--;
			gui.GuardCount ("left");
			if (gui.StanGuardLeft == 0) {
				box.pl1GuardState = false;
			}
		}
	}

	void OnTriggerExit(Collider kolizja) { // Kiedy sie oddalaja od siebie cialami (player i Oponent)
		if (ready) {
				// Checks each of the four entries in both kierunekPlayer arrays, so the same
				// collider can clear flags for either fighter.
				for (int i=0; i<4; i++) {
						if (gameObject.name == box.kierunekPlayer [i].name && kolizja.gameObject.name == "liny") {
								box.czyMoznaKierunek [i] = true;
						}
						if (gameObject.name == box.kierunekPlayer2 [i].name && kolizja.gameObject.name == "liny") {
								box.czyMoznaKierunek2 [i] = true;
						}
				}
		}
	}

	void pl2HitToPl1(string animName, int hit) { // kiedy pl2 trafia pl1
		// Player 1 takes no hit while playing a super punch or super power animation, not even a
		// guard count.
		if (box.actualAnim != "right_super_punch" && box.actualAnim != "left_super_punch" && box.actualAnim != "super_power1" && box.actualAnim != "super_power2" && box.actualAnim != "super_power3") {
			// Runs before the guard check, so the attacker's super move bar updates on blocked
			// hits too.
			if (boxing.Master () == 0 || boxing.Master () == 1) {
				gui.showSuperMoveBarRight ();
				box.Send (110);
			}
			if (!box.pl1GuardState){
				if (box.winPlayer == false && box.winPlayer2 == false) {
					// Face hits (1) play hit_s(0), body hits (2) play hit_s(1), and blocked hits
					// use hit_s(2).
					if (hit == 1) { box.hit_s(0); }
					if (hit == 2) { box.hit_s(1); }
					
					box.MoveZeroPl1 (); // ustawienie odleglosci
					ComboZero (); // ustawienie combo
					// Reads the bar scale before this hit's showHp call, so a bar at 0.07 still
					// takes the hurt branch and only a later hit at 0.06 or below ends the fight.
					if (gui.HpBarLeft.transform.localScale.x > 0.06) { // czy zostal jeszcze hp
						if (boxing.Master () == 0 || boxing.Master () == 1) { 
							// An attacker named "Rus", "Ger" or "Eng" passes 0.03 to showHp, and
							// any other name passes 0.02.
							if (pl2 != "Rus" && pl2 != "Ger" && pl2 != "Eng") {
								gui.showHp ("left", 0.02f);
							}
							if (pl2 == "Rus" || pl2 == "Ger" || pl2 == "Eng") {
								gui.showHp ("left", 0.03f);
							} 
							box.Send (21); }
						box.player.animation.Play (animName); 
						box.actualAnim = animName;
						box.corEndPunch ();
					} else if (gui.HpBarLeft.transform.localScale.x <= 0.06) { // ilosc hp == 0  
						if (boxing.Master () == 0 || boxing.Master () == 1) {
							if (pl2 != "Rus" && pl2 != "Ger" && pl2 != "Eng") {
								gui.showHp ("left", 0.02f);
							}
							if (pl2 == "Rus" || pl2 == "Ger" || pl2 == "Eng") {
								gui.showHp ("left", 0.03f);
							} 
							box.Send (21); } // wysłanie wiadomosci
						// The knockout state and losing animation for player 1 are applied only
						// when Master() is not 2.
						if (boxing.Master () != 2) {
							box.Send(600);
							box.gameStart = false;
							box.stopEndPunch2 ();
							box.player.animation.Play ("loosing_right_body"); // przegrana animacja
							box.actualAnim = "loosing";
							box.stopPlayer2HitCor (); // wylaczenie corutyn
							box.winPlayer2 = true;
						}
					}
				}
			} else if (box.pl1GuardState) {
				ComboZero();
				pl1GuardMove(); //gdy ktos jest w stanie obrony i jest trafiony
			}
		}
	}
	
	void pl1HitToPl2(string animName, int hit) { // kiedy pl1 trafi pl2
		// Player 2 is likewise ignored as a target while in a super animation.
		if (box.actualAnim2 != "right_super_punch" && box.actualAnim2 != "left_super_punch" && box.actualAnim2 != "super_power1" && box.actualAnim2 != "super_power2" && box.actualAnim2 != "super_power3") {
			if (boxing.Master () == 0 || boxing.Master () == 1) {
				gui.showSuperMoveBarLeft ();
				box.Send (111);
			}
			if (!box.pl2GuardState){
				if (box.winPlayer == false && box.winPlayer2 == false) {
					ComboUp (); // ustawienie combo
					if (hit == 1) { box.hit_s(0); }
					if (hit == 2) { box.hit_s(1); }
					
					box.MoveZeroPl2 (); // ustawienie odleglosci
					if (gui.HpBarRight.transform.localScale.x > 0.06) { // czy zostal jeszcze hp
						if (boxing.Master () == 0 || boxing.Master () == 1) {
							if (pl1 != "Rus" && pl1 != "Ger" && pl1 != "Eng") {
								gui.showHp ("right", 0.02f);
							}
							if (pl1 == "Rus" || pl1 == "Ger" || pl1 == "Eng") {
								gui.showHp ("right", 0.03f);
							} 
							box.Send (20); }
						box.player2.animation.Play (animName); 
						box.actualAnim2 = animName;
						box.corDmg();
					} else if (gui.HpBarRight.transform.localScale.x <= 0.06) { // ilosc hp == 0         
						box.stopPlayer2HitCor();
						box.stopCorDmg();
						box.winPlayer = true;	
						box.gameStart = false;
						if (boxing.Master () == 0 || boxing.Master () == 1) {
							if (pl1 != "Rus" && pl1 != "Ger" && pl1 != "Eng") {
								gui.showHp ("right", 0.02f);
							}
							if (pl1 == "Rus" || pl1 == "Ger" || pl1 == "Eng") {
								gui.showHp ("right", 0.03f);
							} 
							box.Send (20);
							box.Send(601); }
						// Players with Master() other than 0 show one fixed losing animation,
						// while Master() 0 picks it from player 1's last punch, for example
						// left_jab gives loosing_left_face.
						if (boxing.Master() != 0) {
							box.actualAnim2 = "loosing_right_body";
							box.player2.animation.Play ("loosing_right_body"); }
						if (boxing.Master() == 0) {
						if (box.actualAnim == "left_jab") {
							box.actualAnim2 = "loosing_left_face";
							box.player2.animation.Play ("loosing_left_face"); }
						else if (box.actualAnim == "right_jab") {
							box.actualAnim2 = "loosing_right_face";
							box.player2.animation.Play ("loosing_right_face"); }
						else if (box.actualAnim == "left_hook") {
							box.actualAnim2 = "loosing_left_body";
							box.player2.animation.Play ("loosing_left_body"); }
						else if (box.actualAnim == "right_hook") {
							box.actualAnim2 = "loosing_right_body";
							box.player2.animation.Play ("loosing_right_body"); }
						else { box.player2.animation.Play ("loosing"); 
							box.actualAnim2 = "loosing"; }
						} // przegrana animacja
					}
				}
			} else if (box.pl2GuardState) {
				pl2GuardMove(); //gdy ktos jest w stanie obrony i jest trafiony
			}
		}
	}

	void OnTriggerEnter(Collider kolizja) { // kiedy dochodzi do "kontaktu" ciał

		// Entering a "liny" collider clears the same direction flag that OnTriggerExit sets.
		if (ready) {
			for (int i=0; i<4; i++) {
					if (gameObject.name == box.kierunekPlayer [i].name && kolizja.gameObject.name == "liny") {
							box.czyMoznaKierunek [i] = false;
					}
					if (gameObject.name == box.kierunekPlayer2 [i].name && kolizja.gameObject.name == "liny") {
							box.czyMoznaKierunek2 [i] = false;
					}
			}

			//PLAYER 1
				if (kolizja.gameObject.name.Substring (0, 3) != box.pla1Name) { //player1
						// Contact between the two Cap colliders pushes player 2 back so the
						// fighters do not overlap.
						if (kolizja.gameObject.name == box.pla2Name + "Cap" && gameObject.name == box.pla1Name + "Cap") {
								box.player2MoveBack (); // podczas staniu obok siebie player2 cofa sie
						}
							
						// Contact with the opponent's hands never counts as a hit, so
						// glove-on-glove contact is ignored.
						if (kolizja.gameObject.name != box.pla2Name + "LHand" && kolizja.gameObject.name != box.pla2Name + "RHand") {
								if (kolizja.gameObject.name == box.pla2Name + "Head") {
										if (gameObject.name == box.pla1Name + "LHand") {
												// The head takes jabs from the matching hand, super
												// powers and either super punch, and return stops
												// the handler after the first scored hit.
												if (box.actualAnim == "left_jab" || box.actualAnim == "super_power1" || box.actualAnim == "super_power2" || box.actualAnim == "super_power3" || box.actualAnim == "left_super_punch" || box.actualAnim == "right_super_punch") {
													pl1HitToPl2 ("dmg_face_to_left", 1);
													box.Talk();
													box.dostal = true;
													return; }
										}
										if (gameObject.name == box.pla1Name + "RHand") {
												if (box.actualAnim == "right_jab" || box.actualAnim == "super_power1" || box.actualAnim == "super_power2" || box.actualAnim == "super_power3" || box.actualAnim == "left_super_punch" || box.actualAnim == "right_super_punch") {
													pl1HitToPl2 ("dmg_face_to_right", 1);
													box.Talk();
													box.dostal = true;
													return; }
										}
								}
							
								if (kolizja.gameObject.name == box.pla2Name + "Body") {
										if (gameObject.name == box.pla1Name + "LHand") {
												// The body takes only the same-side super punch, so
												// left_super_punch counts from the left hand and
												// right_super_punch from the right hand.
												if (box.actualAnim == "left_hook" || box.actualAnim == "super_power1" || box.actualAnim == "super_power2" || box.actualAnim == "super_power3" || box.actualAnim == "left_super_punch") {
													pl1HitToPl2 ("dmg_body_to_left", 2);
													// Talk and dostal are only triggered for player 1's
													// hits, and player 2's hits below skip them.
													box.Talk();
													box.dostal = true;
													return; }
										}
										if (gameObject.name == box.pla1Name + "RHand") {
												if (box.actualAnim == "right_hook" || box.actualAnim == "super_power1" || box.actualAnim == "super_power2" || box.actualAnim == "super_power3" || box.actualAnim == "right_super_punch") {
													pl1HitToPl2 ("dmg_body_to_right", 2);
													box.dostal = true;
													box.Talk();
													return; }
										}
								}
						}
				}
			//PLAYER 2
				if (kolizja.gameObject.name.Substring (0, 3) != box.pla2Name && gameObject.name != box.pla1Name + "LHand" && gameObject.name != box.pla1Name + "RHand") {  //opponent
						if (kolizja.gameObject.name == box.pla1Name + "Head") {
								if (gameObject.name == box.pla2Name + "LHand") {
										if (box.actualAnim2 == "left_jab" || box.actualAnim2 == "super_power1" || box.actualAnim2 == "super_power2" || box.actualAnim2 == "super_power3" || box.actualAnim2 == "left_super_punch" || box.actualAnim2 == "right_super_punch") {
												pl2HitToPl1 ("dmg_face_to_left", 1);
												return;
										}
								}
								if (gameObject.name == box.pla2Name + "RHand") {
										if (box.actualAnim2 == "right_jab" || box.actualAnim2 == "super_power1" || box.actualAnim2 == "super_power2" || box.actualAnim2 == "super_power3" || box.actualAnim2 == "left_super_punch"|| box.actualAnim2 == "right_super_punch") {
												pl2HitToPl1 ("dmg_face_to_right", 1);
												return;
										}
								}
						}
							
						if (kolizja.gameObject.name == box.pla1Name + "Body") {
								if (gameObject.name == box.pla2Name + "LHand") {
										// Same target rules as player 1: hooks and super powers,
										// plus only the same-side super punch.
										if (box.actualAnim2 == "left_hook" || box.actualAnim2 == "super_power1" || box.actualAnim2 == "super_power2" || box.actualAnim2 == "super_power3" || box.actualAnim2 == "left_super_punch") {
												pl2HitToPl1 ("dmg_body_to_left", 2);
												return;
										}
								}
								if (gameObject.name == box.pla2Name + "RHand") {
										if (box.actualAnim2 == "right_hook" || box.actualAnim2 == "super_power1" || box.actualAnim2 == "super_power2" || box.actualAnim2 == "super_power3"|| box.actualAnim2 == "right_super_punch") {
												pl2HitToPl1 ("dmg_body_to_right", 2);
												return;
										}
								}
						}
				}
		}
	}

	void hitt() {
	}

	// Update is called once per frame
	void Update () {
	}
}
