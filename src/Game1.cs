using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Round controller for one arena match: a player whose y drops below -1 loses, the score is
/// recorded once, and a countdown then reloads this scene or the next quick-match scene.
/// </summary>
public class Game1 : MonoBehaviour {
	
	private GameObject player1;
	private GameObject player2;
	private GameObject plane;

	public static bool endgame;

	private GameObject pa;
	private GameObject ph;

	string p1color = "<color=#3c62ac>";
	string p2color = "<color=#bd5959>";
	string endcolor = "</color>";

	float restarttimer=3;

	bool isscored;
	// Keeps ending from asking for the next scene again on the frames before it replaces this one.
	bool isloading;
	// Use this for initialization
	void Start () {
		player1 = GameObject.Find ("Player1");
		player2 = GameObject.Find ("Player2");
		plane = GameObject.Find ("Plane");

		GameObject.Find ("toMenu").GetComponent<Button> ().onClick.AddListener (tomenu);
		pa = GameObject.Find ("Canvas/Panel");
		pa.SetActive (false);			

		ph=GameObject.Find ("Canvas/Panelh");
		ph.SetActive (false);
		GameObject.Find ("Game1Help").GetComponent<Button> ().onClick.AddListener (tohelp);
	}

	/// <summary>
	/// Called every frame while a player is below -1, so the countdown ticks down by Time.deltaTime
	/// per call; x 0 means player 1 fell, 1 means player 2 fell.
	/// </summary>
	public void ending(int x){
		endgame = true;
		pa.SetActive (true);

		if (!Select.isquickgame) {
			GameObject.Find ("Canvas/Panel/ftext").GetComponent<Text> ().text = (int)restarttimer + "秒后重新开始";
			if (restarttimer > 0)
				restarttimer -= Time.deltaTime;
			else if (!isloading) {
				isloading = true;
				Application.LoadLevelAsync ("Game1");
			}
		}
		if (Select.isquickgame) {
			GameObject.Find ("Canvas/Panel/ftext").GetComponent<Text> ().text = (int)restarttimer + "秒后进行下一场\n方块竞技：突袭";
			if (restarttimer > 0)
				restarttimer -= Time.deltaTime;			
			else if (!isloading) {
				isloading = true;
				Application.LoadLevelAsync ("Game2");
			}
		}

		// isscored keeps the per-frame calls from adding more than one point per round, or from
		// changing the winner shown.
		switch (x) {
		case 0:
			if (!isscored) {
				Select.p2score++;
				GameObject.Find ("Canvas/Panel/winner").GetComponent<Text> ().text = p2color+"红方胜利"+endcolor;
			}
			isscored = true;
			break;
		case 1:
			if (!isscored) {
				Select.p1score++;
				GameObject.Find ("Canvas/Panel/winner").GetComponent<Text> ().text = p1color+"蓝方胜利"+endcolor;
			}
			isscored = true;
			break;
		}

		GameObject.Find ("Canvas/Panel/score").GetComponent<Text> ().text = Select.p1score + " : " + Select.p2score;
	}
	
	// Update is called once per frame
	void Update () {
		// Resetting rotation every frame keeps both players upright.
		player1.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
		player2.transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
		// One check runs a frame, so the countdown ticks once; if both fall in one frame, red wins.
		if (player1.transform.position.y<-1) {
			ending (0);
		}
		else if (player2.transform.position.y<-1) {
			ending (1);
		}
	}

	void tomenu(){
		Application.LoadLevel ("MainMenu");
	}

	void tohelp(){
		if (!ph.active) {
			ph.SetActive (true);
		} else {
			ph.SetActive (false);
		}
	}
}
