/*
 * Runs a turn-based card duel on a board: the blue side (player1, Q to draw, W to end the turn)
 * and the red side (player2, keypad 1 and 2) take turns drawing random cards into seven slots.
 * Update routes keys either to pickcard, which applies each card's immediate energy and records it
 * in cardindex and colorcard, or to endstep, which replays the drawn cards as piece moves through
 * move and then banks gainenergy. Two draws from one colour group overload the turn, and stopstep
 * ends it after a countdown. nextstep resets all per-turn state and hands over the turn. A side
 * wins when the other piece drops below y -1 or it reaches 60 energy, and ending then shows the
 * score and loads the next scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Game3 : MonoBehaviour
{
    GameObject player1;
    GameObject player2;
    /// <summary>
    /// Energy per side; reaching 60 wins. It can go below zero, because card 11 and a negative
    /// gainenergy subtract with no floor.
    /// </summary>
    int p1energy;
    int p2energy;
    /// <summary>
    /// Seven slot images, appended in Start as Card1..Card6 then Card0, so draw n paints slot n-1
    /// and the seventh draw lands on Card0.
    /// </summary>
    public List<GameObject> cards = new List<GameObject>();
    /// <summary>
    /// Float tolerance: pieces share a row when their z differ by less than 0.4, and a shove in
    /// move reaches up to length + 0.4 on x.
    /// </summary>
    float accuracy = 0.4f;
    string p1color = "<color=#3c62ac>";
    string p2color = "<color=#bd5959>";
    string endcolor = "</color>";
    /// <summary>
    /// Turn number shown on stepcount; while it is 1, Update shows the first-move label instead of
    /// the normal turn label.
    /// </summary>
    int steps = 1;
    /// <summary>
    /// Draw counts per colour group, indexed 0..3; any slot reaching 2 overloads the turn in
    /// Update. Cleared in nextstep at every turn change.
    /// </summary>
    int[] colorcard = new int[4];
    List<int> cardindex = new List<int>();
    /// <summary>
    /// Draws made this turn, 0..7; also the slot index for the next draw.
    /// </summary>
    int cardcount;
    int randomcard;
    /// <summary>
    /// Whose turn it is: 0 blue, 1 red; set at random in Start and flipped by nextstep.
    /// </summary>
    int turns;
    /// <summary>
    /// Set by ending; from then on every draw and end-turn key is ignored.
    /// </summary>
    bool endgame;
    /// <summary>
    /// Energy banked by draws this turn, added to the current side only when the turn is ended by
    /// choice. An overload discards it, because nextstep resets it to 0.
    /// </summary>
    int gainenergy;
    GameObject pa;
    GameObject ph;
    GameObject st;

    bool alive = true;
    /// <summary>
    /// Seconds before ending loads the next scene; the label truncates it, so 2.7 shows as 2.
    /// </summary>
    float restarttimer = 3f;
    float resteptimer = 2f;
    bool isscored;
    /// <summary>
    /// Makes sure the next scene is asked for once, though ending runs on until it replaces this one.
    /// </summary>
    bool isloading;
    /// <summary>
    /// allowpick gates drawing and allowjump gates ending the turn; card 10 clears allowpick for
    /// the rest of the turn, card 12 clears allowjump until the next draw.
    /// </summary>
    bool allowpick = true;
    bool allowjump = true;
    /// <summary>
    /// True during an overload countdown, blocking both sides' keys.
    /// </summary>
    bool lockkey;
    // Use this for initialization
    void Start()
    {
        GameObject.Find("toMenu").GetComponent<Button>().onClick.AddListener(tomenu);
        GameObject.Find("Game2Help").GetComponent<Button>().onClick.AddListener(tohelp);
        player1 = GameObject.Find("Player1");
        player2 = GameObject.Find("Player2");
        cards.Add(GameObject.Find("Card1"));
        cards.Add(GameObject.Find("Card2"));
        cards.Add(GameObject.Find("Card3"));
        cards.Add(GameObject.Find("Card4"));
        cards.Add(GameObject.Find("Card5"));
        cards.Add(GameObject.Find("Card6"));
        cards.Add(GameObject.Find("Card0"));
        // Integer Random.Range excludes its upper bound, so this yields 0 or 1 and picks the side
        // that moves first.
        turns = Random.Range(0, 2);
        pa = GameObject.Find("Canvas/Panel");
        // Panels are found before being hidden, because GameObject.Find does not return inactive
        // objects; the stored references are used later to show them.
        pa.SetActive(false);
        ph = GameObject.Find("Canvas/Panelh");
        ph.SetActive(false);
        st = GameObject.Find("Canvas/stoptip");
        st.SetActive(false);
    }

    void tomenu()
    {
        Application.LoadLevelAsync("MainMenu");
    }
    
    void tohelp()
    {
        if (ph.active == false)
            ph.SetActive(true);
        else
            ph.SetActive(false);
    }
    /// <summary>
    /// Called every frame once a side has won. x is the winner: 0 red, 1 blue. The score and the
    /// winner label are set once, guarded by isscored; the timer refreshes each call.
    /// </summary>
    public void ending(int x)
    {
        endgame = true;
        pa.SetActive(true);
        // A normal game restarts this scene, while a quick game moves on to the Game1 scene; both
        // count restarttimer down by frame time and request the load once.
        if (!Select.isquickgame)
        {
            GameObject.Find("Canvas/Panel/ftext").GetComponent<Text>().text = (int)restarttimer + "秒后重新开始";
            if (restarttimer > 0)
            {
                restarttimer -= Time.deltaTime;
            }
            else if (!isloading)
            {
                isloading = true;
                Application.LoadLevelAsync("Game3");
            }
        }
        if (Select.isquickgame)
        {
            GameObject.Find("Canvas/Panel/ftext").GetComponent<Text>().text = (int)restarttimer + "秒后进行下一场\n方块竞技：核心";
            if (restarttimer > 0)
            {
                restarttimer -= Time.deltaTime;
            }
            else if (!isloading)
            {
                isloading = true;
                Application.LoadLevelAsync("Game1");
            }
        }
        // x decides which series score rises: 0 adds to p2score, 1 to p1score.
        switch (x)
        {
            case 0:
                if (!isscored)
                {
                    Select.p2score++;
                    isscored = true;
                    GameObject.Find("Canvas/Panel/winner").GetComponent<Text>().text = p2color + "红方胜利" + endcolor;
                }
                break;
            case 1:
                if (!isscored)
                {
                    Select.p1score++;
                    isscored = true;
                    GameObject.Find("Canvas/Panel/winner").GetComponent<Text>().text = p1color + "蓝方胜利" + endcolor;
                }
                break;
        }
        // The series score is kept in Select's static fields, so it survives scene loads.
        GameObject.Find("Canvas/Panel/score").GetComponent<Text>().text = Select.p1score + " : " + Select.p2score;
    }

    


    void endstep()
    {
        // Once the game is over, a press does nothing, not even change the turn.
        if (!endgame)
        {
            if (alive)
            {
                // Cards act in draw order, so an earlier move changes the positions that later
                // cards test.
                for (int i = 0; i < cardindex.Count; i++)
                {
                    int index = cardindex[i];
                    // Cards 1 to 4 move the current side's own piece, mirrored per side: card 1
                    // sends blue right and red left, and cards 3 and 4 move two units. Cards 0, 10
                    // and 12 do nothing here.
                    switch (index)
                    {
                        case 0:

                            break;
                        case 1:
                            switch (turns)
                            {
                                case 0:
                                    move("right", 1, 1);
                                    break;
                                case 1:
                                    move("left", 1, 2);
                                    break;
                            }

                            break;
                        case 2:
                            switch (turns)
                            {
                                case 0:
                                    move("left", 1, 1);
                                    break;
                                case 1:
                                    move("right", 1, 2);
                                    break;
                            }

                            break;
                        case 3:
                            switch (turns)
                            {
                                case 0:
                                    move("right", 2, 1);
                                    break;
                                case 1:
                                    move("left", 2, 2);
                                    break;
                            }
                            break;
                        case 4:
                            switch (turns)
                            {
                                case 0:
                                    move("left", 2, 1);
                                    break;
                                case 1:
                                    move("right", 2, 2);
                                    break;
                            }
                            break;
                        case 5:
                            // Cards 5 and 6 pay twice: energy at draw in pickcard, plus this bonus
                            // at turn end.
                            gainenergy += 3;
                            break;
                        case 6:
                            gainenergy += 6;
                            break;
                        case 7:
                            // Card 7 acts when both pieces share a row (truncated z) and their
                            // truncated x differ by at least 2, moving each one unit toward the
                            // other. Trace: blue at x 4, red at 2; blue moves to 3, then red's
                            // move finds blue within 1.4 ahead and shoves it to 4 as red reaches
                            // 3.
                            if ((int)player1.transform.position.z == (int)player2.transform.position.z)
                            {
                                if (Mathf.Abs((int)player1.transform.position.x - (int)player2.transform.position.x) > 2 - accuracy)
                                {
                                    if (player1.transform.position.x > player2.transform.position.x)
                                    {
                                        move("left", 1, 1);
                                        move("right", 1, 2);
                                    }
                                    else
                                    {
                                        move("right", 1, 1);
                                        move("left", 1, 2);
                                    }
                                }
                            }
                            break;
                        case 8:
                            // Card 8 moves the pieces one unit apart on a shared row; each mover
                            // heads away from the other, so no shove occurs and the gap grows by
                            // 2.
                            if ((int)player1.transform.position.z == (int)player2.transform.position.z)
                            {
                                if (player1.transform.position.x > player2.transform.position.x)
                                {
                                    move("right", 1, 1);
                                    move("left", 1, 2);
                                }
                                else
                                {
                                    move("left", 1, 1);
                                    move("right", 1, 2);
                                }
                            }
                            break;
                        case 9:
                            // cardcount is the number drawn this turn, so with 4 cards drawn each
                            // card 9 banks 8 more on top of the 2 it gave at draw.
                            gainenergy += cardcount * 2;
                            break;
                        case 10:
                            break;
                        case 11:
                            // Card 11 takes 3 from the opposing side.
                            switch (turns)
                            {
                                case 0:
                                    p2energy -= 3;
                                    break;
                                case 1:
                                    p1energy -= 3;
                                    break;
                            }
                            break;
                        case 12:
                            break;
                        default:
                            break;
                    }
                }
                // The banked total is applied even when negative. Example: drawing cards 2 and 3
                // banks 6 - 4 = 2.
                switch (turns)
                {
                    case 0:
                        p1energy += gainenergy;
                        break;
                    case 1:
                        p2energy += gainenergy;
                        break;
                }
            }
            nextstep();
        }
    }

    /// <summary>
    /// Runs while a turn is overloaded. It counts resteptimer down from 2 seconds, then ends the
    /// turn without applying cards or banking energy. Update sets alive back to true after each
    /// call, so the overload must be found again next frame from colorcard, which stays set until
    /// nextstep clears it.
    /// </summary>
    void stopstep()
    {
        // Setting lockkey first also blocks the key checks that follow in this same frame.
        lockkey = true;
        if (!alive)
        {
            if (resteptimer > 0)
            {
                resteptimer -= Time.deltaTime;
                st.SetActive(true);
                GameObject.Find("Canvas/stoptip").GetComponent<Text>().text = "过载！" + (int)resteptimer + "秒后结束回合";
            }
            else
            {
                lockkey = false;
                st.SetActive(false);
                nextstep();
                // Restored after the turn change so the next overload again waits 2 seconds.
                resteptimer = 2f;

            }
        }
    }

    void nextstep()
    {
        // Clearing colorcard is what stops Update from detecting the overload again.
        for (int i = 0; i < 4; i++)
        {
            colorcard[i] = 0;
        }
        cardindex.Clear();
        switch (turns)
        {
            case 0:
                turns = 1;
                break;
            case 1:
                turns = 0;
                break;
        }
        gainenergy = 0;
        alive = true;
        allowpick = true;
        allowjump = true;
        cardcount = 0;
        // Repaints all seven slots with the Game3/x sprite, wiping the previous turn's card faces.
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].GetComponent<Image>().sprite = Resources.Load("Game3/x", typeof(Sprite)) as Sprite;
        }
        steps++;
        GameObject.Find("Canvas/stepcount").GetComponent<Text>().text = "第" + steps + "回合";
    }

    void pickcard()
    {
        // Every draw re-enables ending the turn, so card 12's block lasts only until the following
        // draw.
        allowjump = true;
        // The first five draws pick from 0..12, the sixth and seventh from 0..11, so card 12 never
        // comes as a seventh draw, when no further draw could lift its block.
        if (cardcount < 5)
        {
            randomcard = Random.Range(0, 13);
        }
        else
        {
            randomcard = Random.Range(0, 12);
        }
        // Recorded for endstep and shown in slot cardcount using the sprite named by the card id.
        cardindex.Add(randomcard);
        cards[cardcount].GetComponent<Image>().sprite = Resources.Load("Game3/" + randomcard, typeof(Sprite)) as Sprite;
        // Colour groups: slot 0 holds cards 0 and 10, slot 1 cards 1, 7 and 8, slot 2 cards 3 and
        // 5, slot 3 cards 6 and 9; cards 2, 4, 11 and 12 are in none. Drawing 1 then 8, for
        // example, overloads the turn.
        switch (randomcard)
        {
            case 0:
                colorcard[0]++;
                gainenergy += 1;
                break;
            case 1:
                colorcard[1]++;
                gainenergy -= 2;
                break;
            case 2:
                gainenergy += 6;
                break;
            case 3:
                colorcard[2]++;
                gainenergy -= 4;
                break;
            case 4:
                gainenergy += 9;
                break;
            case 5:
                colorcard[2]++;
                // Cards 5 and 6 add straight to the current side's energy, so unlike banked
                // amounts they are kept through an overload.
                switch (turns)
                {
                    case 0:
                        p1energy += 2;
                        break;
                    case 1:
                        p2energy += 2;
                        break;
                }
                break;
            case 6:
                colorcard[3]++;
                switch (turns)
                {
                    case 0:
                        p1energy += 4;
                        break;
                    case 1:
                        p2energy += 4;
                        break;
                }
                break;
            case 7:
                colorcard[1]++;
                gainenergy -= 3;
                break;
            case 8:
                colorcard[1]++;
                gainenergy += 7;
                break;
            case 9:
                colorcard[3]++;
                gainenergy += 2;
                break;
            case 10:
                colorcard[0]++;
                gainenergy += 1;
                // Card 10 ends drawing for this turn; only nextstep sets allowpick back.
                allowpick = false;
                break;
            case 11:
                gainenergy += 1;
                break;
            case 12:
                gainenergy += 4;
                allowjump = false;
                break;
        }
        // Incremented after use as an index, so slots fill 0..6; Update caps at 7 before the next
        // frame's key check, keeping the index in range.
        cardcount++;
    }


    /// <summary>
    /// Moves one piece along x by length units; target is "left" or "right", turn 1 moves player1
    /// and 2 moves player2. If the other piece shares the row, lies ahead in that direction and is
    /// within length + 0.4 on x, it is shoved the same distance first. Example: blue at x 0, red at
    /// 1, move("right", 1, 1) leaves red at 2 and blue at 1.
    /// </summary>
    void move(string target, int length, int turn)
    {
        switch (target)
        {
            case "left":
                switch (turn)
                {
                    case 1:
                        if (Mathf.Abs(player2.transform.position.z - player1.transform.position.z) < accuracy)
                        {
                            if (Mathf.Abs(player2.transform.position.x - player1.transform.position.x) <= length + accuracy)
                            {
                                if (player1.transform.position.x > player2.transform.position.x)
                                {
                                    player2.transform.position = new Vector3(player2.transform.position.x - length, player2.transform.position.y, player2.transform.position.z);
                                }
                            }
                        }
                        player1.transform.position = new Vector3(player1.transform.position.x - length, player1.transform.position.y, player1.transform.position.z);
                        break;
                    case 2:
                        if (Mathf.Abs(player1.transform.position.z - player2.transform.position.z) < accuracy)
                        {
                            if (Mathf.Abs(player1.transform.position.x - player2.transform.position.x) <= length + accuracy)
                            {
                                if (player2.transform.position.x > player1.transform.position.x)
                                {
                                    player1.transform.position = new Vector3(player1.transform.position.x - length, player1.transform.position.y, player1.transform.position.z);
                                }
                            }
                        }
                        player2.transform.position = new Vector3(player2.transform.position.x - length, player2.transform.position.y, player2.transform.position.z);
                        break;
                }

                break;
            case "right":
                switch (turn)
                {
                    case 1:
                        if (Mathf.Abs(player2.transform.position.z - player1.transform.position.z) < accuracy)
                        {
                            if (Mathf.Abs(player2.transform.position.x - player1.transform.position.x) <= length + accuracy)
                            {
                                if (player1.transform.position.x < player2.transform.position.x)
                                {
                                    player2.transform.position = new Vector3(player2.transform.position.x + length, player2.transform.position.y, player2.transform.position.z);
                                }
                            }
                        }
                        player1.transform.position = new Vector3(player1.transform.position.x + length, player1.transform.position.y, player1.transform.position.z);
                        break;
                    case 2:
                        if (Mathf.Abs(player1.transform.position.z - player2.transform.position.z) < accuracy)
                        {
                            if (Mathf.Abs(player1.transform.position.x - player2.transform.position.x) <= length + accuracy)
                            {
                                if (player2.transform.position.x < player1.transform.position.x)
                                {
                                    player1.transform.position = new Vector3(player1.transform.position.x + length, player1.transform.position.y, player1.transform.position.z);
                                }
                            }
                        }
                        player2.transform.position = new Vector3(player2.transform.position.x + length, player2.transform.position.y, player2.transform.position.z);
                        break;
                }
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Seven draws fill every slot, so drawing stops; only nextstep resets allowpick.
        if (cardcount == 7)
        {
            allowpick = false;
        }
        // Overload: any colour group with two or more draws this turn.
        for (int i = 0; i < 4; i++)
        {
            if (colorcard[i] >= 2)
            {
                alive = false;
            }
        }
        if (!alive)
        {
            stopstep();
            alive = true;
        }
        GameObject.Find("energypoint").GetComponent<Text>().text = "蓝方能量 " + p1energy + " : " + p2energy + " 红方能量";
        switch (turns) {
            case 0:
                if (steps == 1)
                {
                    GameObject.Find("Canvas/step").GetComponent<Text>().text = p1color + "蓝方先手" + endcolor;
                }
                else
                {
                    GameObject.Find("Canvas/step").GetComponent<Text>().text = p1color + "蓝方回合" + endcolor;
                }
                // GetKeyUp fires once on release, so one press draws one card; only the side whose
                // turn it is reads its keys.
                if (Input.GetKeyUp(KeyCode.Q) && !lockkey && allowpick && !endgame)
                {
                    pickcard();
                }
                if (Input.GetKeyUp(KeyCode.W) && !lockkey && allowjump && !endgame)
                {
                    endstep();
                }
                break;
            case 1:
                if (steps == 1)
                {
                    GameObject.Find("Canvas/step").GetComponent<Text>().text = p2color + "红方先手" + endcolor;
                }
                else
                {
                    GameObject.Find("Canvas/step").GetComponent<Text>().text = p2color + "红方回合" + endcolor;
                }
                // Red draws with keypad 1 and ends with keypad 2.
                if (Input.GetKeyUp(KeyCode.Keypad1) && !lockkey && allowpick && !endgame)
                {
                    pickcard();
                }
                if (Input.GetKeyUp(KeyCode.Keypad2) && !lockkey && allowjump && !endgame)
                {
                    endstep();
                }
                break;
        }
        // ending keeps being called every frame after the win, once a frame. If both conditions
        // hold in the same frame, the first check runs alone and red wins.
        if (player1.transform.position.y < -1 || p2energy >= 60)
        {
            // Blue fell or red reached 60: ending(0) credits red.
            ending(0);
        }
        else if (player2.transform.position.y < -1 || p1energy >= 60)
        {
            // Red fell or blue reached 60: blue wins.
            ending(1);
        }
    }
}
