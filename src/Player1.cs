/*
 * Drives the blue piece in real time: WASD moves it in world space at speed units per second, G
 * pushes player2 away and H fires a randomly chosen second skill, each behind its own cooldown.
 * Every skill use shrinks the Plane object by 0.15 on x and z. After each G the piece gets a
 * random state that changes its size, push strength and speed or silences H, with reload restoring
 * defaults first. The tuning values are static, so they hold across scene loads, and Start does
 * not reset them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player1 : MonoBehaviour {

    GameObject player1;
    GameObject player2;
    GameObject plane;
    GameObject state;
    bool reloadskill;
    /// <summary>
    /// Seconds since each skill was last used; starting at 3, above the 2-second cooldown, makes
    /// both skills ready from the first frame.
    /// </summary>
    float timer1 = 3f;
    float timer2 = 3f;
    /// <summary>
    /// Defaults restored by reload: speed 2 and push 60, which the /60 scale turns into one unit
    /// per axis.
    /// </summary>
    public static int speed = 2;
    public static int push = 60;
    public static float cooldown = 2f;
    int randstate;
    /// <summary>
    /// Second skill id, 1..3; starting at 2 means the first H press uses skill 2 before any roll.
    /// </summary>
    public static int randskill1 = 2;
    /// <summary>
    /// While true, H does nothing; state 3 sets it and reload(3) clears it.
    /// </summary>
    public static bool silent;
    // Use this for initialization
    void Start () {
        player1 = GameObject.Find("Player1");
        player2 = GameObject.Find("Player2");
        plane = GameObject.Find("Plane");
        state = GameObject.Find("Player1_state");
    }

    /// <summary>
    /// Undoes the part of a state that case x covers: 1 and 2 both restore push, speed and the 0.5
    /// scale, 3 lifts silence, and any other x, such as the 0 from the callers' loops, does
    /// nothing.
    /// </summary>
    void reload(int x)
    {
        switch (x)
        {
            case 1:
            case 2:
                push = 60;
                speed = 2;
                player1.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                break;
            case 3:
                silent = false;
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // All seven sprites are loaded through Resources every frame, whether or not one is
        // needed.
        Sprite skill1Pic = Resources.Load("Game1/1", typeof(Sprite)) as Sprite;
        Sprite skill2Pic = Resources.Load("Game1/2", typeof(Sprite)) as Sprite;
        Sprite skill3Pic = Resources.Load("Game1/3", typeof(Sprite)) as Sprite;
        Sprite state1Pic = Resources.Load("Game1/#0", typeof(Sprite)) as Sprite;
        Sprite state2Pic = Resources.Load("Game1/#1", typeof(Sprite)) as Sprite;
        Sprite state3Pic = Resources.Load("Game1/#2", typeof(Sprite)) as Sprite;
        Sprite state4Pic = Resources.Load("Game1/#3", typeof(Sprite)) as Sprite;
        // Each timer counts up by frame time until it reaches cooldown, and its label switches to
        // the ready text once it does.
        if (timer1 < cooldown)
        {
            timer1 += Time.deltaTime;
            GameObject.Find("Canvas/Player1_Skill1_CoolTime").GetComponent<UnityEngine.UI.Text>().text = "准备中";
        }
        else
        {
            GameObject.Find("Canvas/Player1_Skill1_CoolTime").GetComponent<UnityEngine.UI.Text>().text = "就绪";
        }
        if (timer2 < cooldown)
        {
            timer2 += Time.deltaTime;
            GameObject.Find("Canvas/Player1_Skill2_CoolTime").GetComponent<UnityEngine.UI.Text>().text = "准备中";
        }
        else
        {
            GameObject.Find("Canvas/Player1_Skill2_CoolTime").GetComponent<UnityEngine.UI.Text>().text = "就绪";
        }
        // Rolls a new second skill after each use. Random.Range(1, 4) gives 1..3, the skills that
        // have an icon and an effect.
        if (reloadskill)
        {
            randskill1 = Random.Range(1, 4);
            reloadskill = false;
            switch (randskill1)
            {
                case 1:
                    GameObject.Find("Player1_Skill2").GetComponent<UnityEngine.UI.Image>().sprite = skill1Pic;
                    break;
                case 2:
                    GameObject.Find("Player1_Skill2").GetComponent<UnityEngine.UI.Image>().sprite = skill2Pic;
                    break;
                case 3:
                    GameObject.Find("Player1_Skill2").GetComponent<UnityEngine.UI.Image>().sprite = skill3Pic;
                    break;
            }
        }
        // Keys are read with GetKey, so movement continues while held, and two keys such as W and
        // D move diagonally at about 1.41 times speed.
        if (Input.GetKey(KeyCode.A))
        {
            player1.transform.Translate(-speed * Time.deltaTime, 0, 0, Space.World);
        }

        if (Input.GetKey(KeyCode.D))
        {
            player1.transform.Translate(speed * Time.deltaTime, 0, 0, Space.World);
        }

        if (Input.GetKey(KeyCode.W))
        {
            player1.transform.Translate(0, 0, speed * Time.deltaTime, Space.World);
        }

        if (Input.GetKey(KeyCode.S))
        {
            player1.transform.Translate(0, 0, -speed * Time.deltaTime, Space.World);
        }

        if (Input.GetKeyUp(KeyCode.G))
        {
            // Needs the piece still on the board (y above -1) and the cooldown over.
            if (player1.transform.position.y > -1 && timer1 >= cooldown)
            {
                float x = player1.transform.position.x - player2.transform.position.x;
                float z = player1.transform.position.z - player2.transform.position.z;
                // A push works only within 3 units on the xz plane. It moves player2 diagonally
                // away by push / 60 on each axis, whatever the frame time.
                if (Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(z, 2)) <= 3)
                {
                    if (player1.transform.position.x > player2.transform.position.x)
                    {
                        if (player1.transform.position.z > player2.transform.position.z)
                        {
                            player2.transform.Translate(-push / 60f, 0, -push / 60f, Space.World);
                        }
                        else
                        {

                            player2.transform.Translate(-push / 60f, 0, push / 60f, Space.World);
                        }
                    }
                    else
                    {
                        if (player1.transform.position.z > player2.transform.position.z)
                        {
                            player2.transform.Translate(push / 60f, 0, -push / 60f, Space.World);
                        }
                        else
                        {
                            player2.transform.Translate(push / 60f, 0, push / 60f, Space.World);
                        }
                    }
                }
                // The cooldown reset, board shrink and state roll happen even when player2 was out
                // of range and nothing moved.
                timer1 = 0;
                plane.transform.localScale -= new Vector3(0.15f, 0, 0.15f);
                // Random.Range(1, 7) yields 1..6: 1 gives scale 1.5, push 180 (3 units) and speed
                // 1; 2 gives scale 0.17, push 20 (about 0.33 units) and speed 3; 3 silences H; 4
                // to 6 keep the defaults, so a plain state comes half the time. Each case first
                // runs reload(0..3) to undo the previous state.
                randstate = Random.Range(1, 7);
                switch (randstate)
                {
                    case 1:
                        for (int i = 0; i <= 3; i++)
                        {
                            reload(i);
                        }
                        player1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        push = 180;
                        speed = 1;
                        state.GetComponent<UnityEngine.UI.Image>().sprite = state2Pic;
                        break;
                    case 2:
                        for (int i = 0; i <= 3; i++)
                        {
                            reload(i);
                        }
                        player1.transform.localScale = new Vector3(0.17f, 0.17f, 0.17f);
                        push = 20;
                        speed = 3;
                        state.GetComponent<UnityEngine.UI.Image>().sprite = state3Pic;
                        break;
                    case 3:
                        for (int i = 0; i <= 3; i++)
                        {
                            reload(i);
                        }
                        silent = true;
                        state.GetComponent<UnityEngine.UI.Image>().sprite = state4Pic;
                        break;
                    default:
                        for (int i = 0; i <= 3; i++)
                        {
                            reload(i);
                        }
                        state.GetComponent<UnityEngine.UI.Image>().sprite = state1Pic;
                        break;
                }
            }
        }
        
        if (Input.GetKeyUp(KeyCode.H))
        {
            if (player1.transform.position.y > -1 && timer2 >= cooldown && silent == false)  { 
                switch (randskill1)
                {
                    case 1:
                        // Skill 1 puts the piece half a unit to the minus-x side of player2, at
                        // height 1 and the same z, with no range check.
                        player1.transform.position = new Vector3(player2.transform.position.x - 0.5f, 1, player2.transform.position.z);
                        plane.transform.localScale -= new Vector3(0.15f, 0, 0.15f);
                        break;
                    case 2:
                        // Skill 2 moves both pieces push/60 per axis toward each other along the
                        // diagonal, while skill 3 below moves them the same amount apart; neither
                        // checks distance.
                        if (player1.transform.position.x > player2.transform.position.x)
                        {
                            if (player1.transform.position.z > player2.transform.position.z)
                            {
                                player1.transform.Translate(-push / 60f, 0, -push / 60f, Space.World);
                                player2.transform.Translate(push / 60f, 0, push / 60f, Space.World);
                            }
                            else
                            {
                                player1.transform.Translate(-push / 60f, 0, push / 60f, Space.World);
                                player2.transform.Translate(push / 60f, 0, -push / 60f, Space.World);
                            }
                        }
                        else
                        {
                            if (player1.transform.position.z > player2.transform.position.z)
                            {
                                player1.transform.Translate(push / 60f, 0, -push / 60f, Space.World);
                                player2.transform.Translate(-push / 60f, 0, push / 60f, Space.World);
                            }
                            else
                            {
                                player1.transform.Translate(push / 60f, 0, push / 60f, Space.World);
                                player2.transform.Translate(-push / 60f, 0, -push / 60f, Space.World);
                            }
                        }
                        plane.transform.localScale -= new Vector3(0.15f, 0, 0.15f);
                        break;
                    case 3:
                        if (player1.transform.position.x > player2.transform.position.x)
                        {
                            if (player1.transform.position.z > player2.transform.position.z)
                            {
                                player1.transform.Translate(push / 60f, 0, push / 60f, Space.World);
                                player2.transform.Translate(-push / 60f, 0, -push / 60f, Space.World);
                            }
                            else
                            {
                                player1.transform.Translate(push / 60f, 0, -push / 60f, Space.World);
                                player2.transform.Translate(-push / 60f, 0, push / 60f, Space.World);
                            }
                        }
                        else
                        {
                            if (player1.transform.position.z > player2.transform.position.z)
                            {
                                player1.transform.Translate(-push / 60f, 0, push / 60f, Space.World);
                                player2.transform.Translate(push / 60f, 0, -push / 60f, Space.World);
                            }
                            else
                            {
                                player1.transform.Translate(-push / 60f, 0, -push / 60f, Space.World);
                                player2.transform.Translate(push / 60f, 0, push / 60f, Space.World);
                            }
                        }
                        plane.transform.localScale -= new Vector3(0.15f, 0, 0.15f);
                        break;
                }
                // reloadskill makes the top of the next Update roll a new skill and icon, and
                // timer2 restarts the cooldown.
                reloadskill = true;
                timer2 = 0;
            }
        }
    }
}
