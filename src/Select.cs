/*
 * Menu script that wires six buttons to scene loads and sets static flags before some of them.
 * Quick start and random start set their flag and then load a game scene. The flags and score
 * fields are static, so they keep their values across scene changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Select : MonoBehaviour {
	public static bool isquickgame = false;
	public static bool israndomgame = false;
	public static int p1score = 0;
	public static int p2score = 0;
	// Use this for initialization
	void Start () {
		GameObject.Find("m1").GetComponent<Button>().onClick.AddListener(togame1);
		GameObject.Find("m2").GetComponent<Button>().onClick.AddListener(togame2);
		GameObject.Find("m3").GetComponent<Button>().onClick.AddListener(togame3);
		GameObject.Find("mr").GetComponent<Button>().onClick.AddListener(torandomstart);
		GameObject.Find("mf").GetComponent<Button>().onClick.AddListener(toquickstart);
		GameObject.Find("toMenu").GetComponent<Button>().onClick.AddListener(tomenu);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void togame1() {
		Application.LoadLevelAsync("Game1");
	}
	void togame2() {
		Application.LoadLevelAsync("Game2");
	}
	void togame3() {
		Application.LoadLevelAsync("Game3");
	}
	void toquickstart() {
		isquickgame = true;
		Application.LoadLevelAsync("Game1");
	}
	void torandomstart() {
		israndomgame = true;
		// Range(1, 4) gives 1 to 3, so each of the three game scenes is equally likely.
		switch (UnityEngine.Random.Range(1, 4)) {
		case 1:
			Application.LoadLevelAsync("Game1");
			break;
		case 2:
			Application.LoadLevelAsync("Game2");
			break;
		case 3:
			Application.LoadLevelAsync("Game3");
			break;
		}
	}
	void tomenu() {
		Application.LoadLevelAsync("MainMenu");
	}
}
