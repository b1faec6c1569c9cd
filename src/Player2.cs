/*
 * Drives the second player from the arrow keys and two keypad skills, each gated by its own
 * cooldown timer. Update runs every frame. It ticks the timers and shows their status text, picks
 * a new random second skill after one was used, moves the player, then handles skill key releases.
 * The first skill pushes a nearby opponent and rolls a random state that changes size, push and
 * speed, or blocks the second skill. The second skill is one of three moves picked by randskill2.
 * The static push, speed and silent values are the state that reload, the state roll and the
 * skills share.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the player on the Player2 object with the arrow keys and keypad; player1 is the
/// opponent.
/// </summary>
public class Player2 : MonoBehaviour {
	GameObject player2;
	GameObject player1;
	GameObject plane;
	GameObject state;
	/// <summary>
	/// Movement in units per second; the state roll sets it to 1 or 3, and reload restores 2.
	/// </summary>
	public static int speed = 2;
	/// <summary>
	/// Knockback distance per axis is push divided by 60, so 60 gives 1, 180 gives 3 and 20 gives
	/// about 0.33.
	/// </summary>
	public static int push = 60;
	public static float cooldown = 2.0f;
	/// <summary>
	/// Both timers start at 3, above the 2 second cooldown, so each skill is ready on the first
	/// frame.
	/// </summary>
	private float timer2 = 3.0f;
	private float timer1 = 3.0f;
	/// <summary>
	/// Set when the second skill is used; the next Update picks a new skill and icon, then clears
	/// it.
	/// </summary>
	bool reloadskill = false;
	int randstate;
	/// <summary>
	/// Chooses the second skill's effect; it starts at 2, the move that brings both players
	/// together.
	/// </summary>
	public static int randskill2 = 2;
	/// <summary>
	/// While true, the second skill key is ignored.
	/// </summary>
	public static bool silent = false;
	// Use this for initialization
	void Start () {
		player2  = GameObject.Find ("Player2");
		player1 = GameObject.Find ("Player1");
		plane = GameObject.Find ("Plane");
		state = GameObject.Find ("Player2_state");
	}
	/// <summary>
	/// Undoes one part of a state: 1 and 2 restore the default push, speed and scale, 3 clears
	/// silent, and 0 does nothing. Callers pass 0 to 3 in turn, so any earlier state is cleared
	/// before a new one is applied.
	/// </summary>
	void reload(int x) {
		switch (x) {
		case 0 : 
			break;
		case 1 : 
			push = 60;
			speed = 2;
			player2.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);
			break;
		case 2 : 
			push = 60;
			speed = 2;
			player2.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);
			break;
		case 3 : 
			silent = false;
			break;
		}
	}
	// Update is called once per frame
	void Update () {
		Sprite skill1Pic = Resources.Load("Game1/1",typeof(Sprite)) as Sprite;
		Sprite skill2Pic = Resources.Load ("Game1/2", typeof(Sprite)) as Sprite;
		Sprite skill3Pic = Resources.Load ("Game1/3", typeof(Sprite)) as Sprite;
		Sprite state1Pic = Resources.Load ("Game1/#0", typeof(Sprite)) as Sprite;
		Sprite state2Pic = Resources.Load ("Game1/#1", typeof(Sprite)) as Sprite;
		Sprite state3Pic = Resources.Load ("Game1/#2", typeof(Sprite)) as Sprite;
		Sprite state4Pic = Resources.Load ("Game1/#3", typeof(Sprite)) as Sprite;
		// Each timer counts up by frame time until it reaches cooldown, so a skill is usable again
		// 2 seconds after use; the label shows the not-ready text until then.
		if (timer1 < cooldown) {
			timer1 += Time.deltaTime;
			GameObject.Find ("Canvas/Player2_Skill1_CoolTime").GetComponent<Text>().text = "准备中";
		} else {
			GameObject.Find ("Canvas/Player2_Skill1_CoolTime").GetComponent<Text>().text = "就绪";
		}
		if (timer2 < cooldown) {
			timer2 += Time.deltaTime;
			GameObject.Find ("Canvas/Player2_Skill2_CoolTime").GetComponent<Text>().text = "准备中";
		} else {
			GameObject.Find ("Canvas/Player2_Skill2_CoolTime").GetComponent<Text>().text = "就绪";
		}
		if (reloadskill == true) {
			// Range(1, 4) yields 1..3, the skills that have an icon and an effect.
			randskill2 = UnityEngine.Random.Range (1, 4);
			reloadskill = false;
			switch (randskill2) {
			case 1 : 
				GameObject.Find("Player2_Skill2").GetComponent<Image>().sprite = skill1Pic;
				break;
			case 2 : 
				GameObject.Find ("Player2_Skill2").GetComponent<Image> ().sprite = skill2Pic;
				break;
			case 3 : 
				GameObject.Find ("Player2_Skill2").GetComponent<Image> ().sprite = skill3Pic;
				break;
			}
		}
		// Moves along the player's own axes: at speed 2 and 60 frames per second, each held key
		// moves about 0.033 per frame.
		if (Input.GetKey (KeyCode.LeftArrow)) {
			player2.transform.Translate (-speed * Time.deltaTime, 0, 0, Space.Self);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			player2.transform.Translate (speed * Time.deltaTime, 0, 0, Space.Self);
		}
		if (Input.GetKey (KeyCode.UpArrow)) {
			player2.transform.Translate (0, 0, speed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			player2.transform.Translate (0, 0, -speed * Time.deltaTime, Space.Self);
		}
		if (Input.GetKeyUp (KeyCode.Keypad1)) {
			// Acts only while the player is above height -1 and this skill's cooldown is done.
			if (player2.transform.position.y > -1f && timer1 >= cooldown) {
				float xx = player2.transform.position.x - player1.transform.position.x;
				float zz = player2.transform.position.z - player1.transform.position.z;
				// Distance is measured on the ground plane only, ignoring height; offsets of 2 and
				// 2 give about 2.83, which is inside the range of 3.
				if (Mathf.Sqrt (Mathf.Pow (xx, 2) + Mathf.Pow (zz, 2)) <= 3.0f) {
					if (player2.transform.position.x > player1.transform.position.x) {
						if (player2.transform.position.z > player1.transform.position.z) {
							// The opponent is moved away on both axes by push / 60, whatever the
							// frame time; at push 60 that is 1 per axis.
							player1.transform.Translate (-push / 60f, 0, -push / 60f, Space.Self);
						} else {
							player1.transform.Translate (-push / 60f, 0, push / 60f, Space.Self);
						}
					} else {
						if (player2.transform.position.z > player1.transform.position.z) {
							player1.transform.Translate (push / 60f, 0, -push / 60f, Space.Self);
						} else {
							player1.transform.Translate (push / 60f, 0, push / 60f, Space.Self);
						}
					}
				}
				// The cooldown reset, plane shrink and state roll happen even when the opponent
				// was out of range.
				timer1 = 0f;
				// Each skill use takes 0.15 off the plane's x and z scale.
				plane.transform.localScale = plane.transform.localScale - new Vector3 (0.15f, 0, 0.15f);
				// Range(1, 7) gives 1 to 6. State 1 makes the player large, hard-pushing and slow,
				// 2 makes it small, weak and fast, 3 silences the second skill, and 4 to 6 fall to
				// the default plain state.
				randstate = UnityEngine.Random.Range (1, 7);
				switch (randstate) {
				case 0 : 
					break;
				case 1 : 
					for(int i = 0 ; i <= 3; i++)
					{
						reload (i);
					}
					player2.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
					push = 180;
					speed = 1;
					state.GetComponent<Image>().sprite = state2Pic;
					break;
				case 2 : 	
					for(int i = 0 ; i <= 3; i++)
					{
						reload (i);
					}
					player2.transform.localScale = new Vector3 (0.17f, 0.17f, 0.17f);
					push = 20;
					speed = 3;
					state.GetComponent<Image>().sprite = state3Pic;
					break;
				case 3 : 	
					for(int i = 0 ; i <= 3; i++)
					{
						reload (i);
					}
					silent = true;
					state.GetComponent<Image>().sprite = state4Pic;
					break;
				default:
					for(int i = 0 ; i <= 3; i++)
					{
						reload (i);
					}
					state.GetComponent<Image>().sprite = state1Pic;		
					break;
				}
			}
		}
		if (Input.GetKeyUp (KeyCode.Keypad2)) {
			// Blocked while silent, so state 3 disables this skill until a later state roll clears
			// it.
			if (player2.transform.position.y > -1f && timer2 >= cooldown && silent == false) {
				switch (randskill2) {
				case 1 : 
					// Teleports to half a unit from the opponent on x, at height 1.
					player2.transform.position = new Vector3(player1.transform.position.x + 0.5f,1f,player1.transform.position.z);
					plane.transform.localScale = plane.transform.localScale - new Vector3 (0.15f, 0, 0.15f);
					break;
				case 2 : 
					// Case 2 moves both players toward each other by push / 60; case 3
					// moves them apart.
					if (player2.transform.position.x > player1.transform.position.x) {
						if (player2.transform.position.z > player1.transform.position.z) {
							player2.transform.Translate (-push / 60f, 0, -push / 60f, Space.Self);
							player1.transform.Translate (push / 60f, 0, push / 60f, Space.Self);
						} else {
							player2.transform.Translate (-push / 60f, 0, push / 60f, Space.Self);
							player1.transform.Translate (push / 60f, 0, -push / 60f, Space.Self);
						}
					} else {
						if (player2.transform.position.z > player1.transform.position.z) {
							player2.transform.Translate (push / 60f, 0, -push / 60f, Space.Self);
							player1.transform.Translate (-push / 60f, 0, push / 60f, Space.Self);
						} else {
							player2.transform.Translate (push / 60f, 0, push / 60f, Space.Self);
							player1.transform.Translate (-push / 60f, 0, -push / 60f, Space.Self);
						}
					}
					plane.transform.localScale = plane.transform.localScale - new Vector3 (0.15f, 0, 0.15f);
					break;
				case 3 : 		
					if (player2.transform.position.x > player1.transform.position.x) {
						if (player2.transform.position.z > player1.transform.position.z) {
							player2.transform.Translate (push / 60f, 0, push / 60f, Space.Self);
							player1.transform.Translate (-push / 60f, 0, -push / 60f, Space.Self);
						} else {
							player2.transform.Translate (push / 60f, 0, -push / 60f, Space.Self);
							player1.transform.Translate (-push / 60f, 0, push / 60f, Space.Self);
						}
					} else {
						if (player2.transform.position.z > player1.transform.position.z) {
							player2.transform.Translate (-push / 60f, 0, push / 60f, Space.Self);
							player1.transform.Translate (push / 60f, 0, -push / 60f, Space.Self);
						} else {
							player2.transform.Translate (-push / 60f, 0, -push / 60f, Space.Self);
							player1.transform.Translate (push / 60f, 0, push / 60f, Space.Self);
						}
					}
					plane.transform.localScale = plane.transform.localScale - new Vector3 (0.15f, 0, 0.15f);
					break;
				}
				// The new skill is picked on the next frame, because the reroll check runs before
				// this code in Update.
				reloadskill = true;	
				timer2 = 0f;
			}
		}
	}
}
