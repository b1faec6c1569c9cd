/*
 * Runs a two-player, turn-based card duel on a grid. Blue is player1 and red is player2, and a
 * player whose y drops below -1 loses. Update drives each frame: it counts down the turn timer,
 * deals the current player a fresh six-card hand and a bonus card when a turn begins, reads that
 * player's keys, and passes each played card's id to activecard. activecard moves the two player
 * objects directly through move, push and blink, then calls breathe to charge energy and fire any
 * active status effects. endstep resets the per-turn fields and hands the turn over. ending scores
 * the round once and loads the next scene after a countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Game2 : MonoBehaviour
{
    /// <summary>
    /// Rich-text colour tags that wrap the blue and red side names in the UI; endcolor closes
    /// either one.
    /// </summary>
    private string p1color = "<color=#3c62ac>";
    private string p2color = "<color=#bd5959>";
    private string endcolor = "</color>";
    /// <summary>
    /// player1 acts when turns is 1 (blue) and player2 when turns is 2 (red).
    /// </summary>
    GameObject player1, player2;
    /// <summary>
    /// The six hand slots in key order: index 0 is played with Q or keypad 1, and index 5 with Y or
    /// keypad 6. Start fills them by object name, and every index from 0 to 5 is read later, so
    /// each name must resolve.
    /// </summary>
    public List<GameObject> cards = new List<GameObject>();
    /// <summary>
    /// Text labels under the slots, rewritten every frame to show the current player's keys.
    /// </summary>
    public List<GameObject> cardcs = new List<GameObject>();
    /// <summary>
    /// Lock overlays, one per slot, shown while that slot's cardactive entry is false.
    /// </summary>
    public List<GameObject> cardlock = new List<GameObject>();
    /// <summary>
    /// Whether each slot can be played. locked clears entries from index 0 upward, and unlock sets
    /// all six back to true.
    /// </summary>
    bool[] cardactive = { true, true, true, true, true, true };
    /// <summary>
    /// Card id held in each slot, from 0 to 39. 0 is an empty slot that activecard ignores, and
    /// Update sets every played slot back to 0.
    /// </summary>
    int[] cardindex = new int[6] { 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// Round counter shown in the round label. While it is 1, the turn banner says the side moves
    /// first.
    /// </summary>
    int steps = 1;
    /// <summary>
    /// Seconds left in the current turn. endstep resets it to 60, and Update ends the turn when it
    /// reaches 0. Cards 20 and 27 and bonus card 1 add to it, and each tire point takes 10 from it.
    /// </summary>
    float steptimer = 60;
    /// <summary>
    /// Height given to a player placed by blink.
    /// </summary>
    int h = 1;
    /// <summary>
    /// Tolerance for comparing float positions in move and in cards 16 and 28. Players within 0.4
    /// of each other on an axis count as being in the same lane.
    /// </summary>
    float accuracy = 0.4f;
    /// <summary>
    /// Id of this turn's bonus card, from 0 to 4. Update applies its effect once, when it is dealt.
    /// </summary>
    int pluscardindex;
    /// <summary>
    /// Whose turn it is: 1 for blue, 2 for red. Start picks it at random and endstep flips it.
    /// blink and breathe read it directly instead of taking it as an argument.
    /// </summary>
    int turns;
    /// <summary>
    /// Shared slot index. The deal loops use it as their counter, and loadcardimg reads it to
    /// choose the slot, so it must hold the right slot before that call.
    /// </summary>
    int s = 1;
    /// <summary>
    /// Id just dealt to a slot. loadcardimg builds its sprite path from this field, not from its
    /// argument.
    /// </summary>
    int randomcard;
    /// <summary>
    /// Id just drawn for the bonus card. loadpluscardimg reads this field, not its argument.
    /// </summary>
    int randompluscard;
    int randomcarda;
    /// <summary>
    /// When set, Update deals a fresh hand (and, with the next flag, a bonus card) on its next
    /// pass. Update clears both flags after every pass, so endstep's negation always turns them on.
    /// Both start true, so the first turn gets a hand.
    /// </summary>
    bool takingcards = true;
    bool takingpluscards = true;
    /// <summary>
    /// Energy for the current turn. endstep resets it to 2, cards with a cost check it and spend
    /// it, and Update clamps negative values to 0 at the start of a frame.
    /// </summary>
    int energy = 2;
    /// <summary>
    /// Penalty points queued by card 23 and charged by endstep to the next turn: each point takes 1
    /// energy and 10 seconds.
    /// </summary>
    int tirepoint;
    /// <summary>
    /// Number of slots to lock at the start of the next turn. locked stores its count here as well,
    /// so a lock made during a turn is applied again to the next player. Card 36 adds 3.
    /// </summary>
    int lockpoint;
    /// <summary>
    /// Set by ending while the game is over. It blocks the card keys, and it makes endstep clear
    /// the flag instead of ending the turn.
    /// </summary>
    bool endgame;
    /// <summary>
    /// Status effects that breathe fires after each card. [0] pushes the opponent 2, [1] refunds 1
    /// energy, and [2] redeals the hand every third card. endstep clears all of them.
    /// </summary>
    bool[] state = new bool[5] { false, false, false, false, false };
    /// <summary>
    /// Set by card 24. Until endstep clears it, move cards 1 to 12 move the opponent instead of the
    /// current player.
    /// </summary>
    bool control;
    /// <summary>
    /// Camera step size. Each keypad plus or minus press moves the camera speed / 60 units.
    /// </summary>
    int speed = 4;
    /// <summary>
    /// statecardcount is the n/3 counter for bonus card 4. ready is the marker shown when the
    /// players share a row or column.
    /// </summary>
    GameObject statecardcount, ready;
    /// <summary>
    /// Cards played this turn, counted in breathe. It drives the every-third-card redeal and the
    /// n/3 counter, and endstep resets it.
    /// </summary>
    int cardcount;
    /// <summary>
    /// Extra distance added to most push cards. Bonus card 2 and cards 32 and 38 raise it, and
    /// endstep clears it.
    /// </summary>
    int pushplus;
    /// <summary>
    /// Extra unit steps added to move cards 1 to 12. Bonus card 3 and card 32 raise it, and endstep
    /// clears it.
    /// </summary>
    int moveplus;
    /// <summary>
    /// pa is the end-of-game panel and ph the help panel. Both start hidden.
    /// </summary>
    GameObject pa, ph;
    /// <summary>
    /// Seconds left before ending loads the next scene. It counts down only while ending is being
    /// called, which happens once per frame.
    /// </summary>
    float restarttimer = 3;
    /// <summary>
    /// Makes sure a win is scored and shown once, even though ending runs again every frame while
    /// the loser stays below the board.
    /// </summary>
    bool isscored;
    /// <summary>
    /// Makes sure the next scene is asked for once, though ending runs on until it replaces this one.
    /// </summary>
    bool isloading;
    /// <summary>
    /// Finds the scene objects by name and wires the menu and help buttons. The three lists are
    /// filled in slot order and later read by index 0 to 5, so each name must exist in the scene.
    /// The first hand is not dealt here: Update deals it because takingcards starts true.
    /// </summary>
    void Start()
    {
        GameObject.Find("toMenu").GetComponent<Button>().onClick.AddListener(tomenu);
        player1 = GameObject.Find("Player1");
        player2 = GameObject.Find("Player2");
        cards.Add(GameObject.Find("Card1"));
        cards.Add(GameObject.Find("Card2"));
        cards.Add(GameObject.Find("Card3"));
        cards.Add(GameObject.Find("Card4"));
        cards.Add(GameObject.Find("Card5"));
        cards.Add(GameObject.Find("Card6"));
        cardcs.Add(GameObject.Find("Card0c"));
        cardcs.Add(GameObject.Find("Card1c"));
        cardcs.Add(GameObject.Find("Card2c"));
        cardcs.Add(GameObject.Find("Card3c"));
        cardcs.Add(GameObject.Find("Card4c"));
        cardcs.Add(GameObject.Find("Card5c"));
        cardlock.Add(GameObject.Find("lock1"));
        cardlock.Add(GameObject.Find("lock2"));
        cardlock.Add(GameObject.Find("lock3"));
        cardlock.Add(GameObject.Find("lock4"));
        cardlock.Add(GameObject.Find("lock5"));
        cardlock.Add(GameObject.Find("lock6"));
        // Random.Range with int bounds excludes the upper bound, so the first turn goes to 1 or 2
        // at random.
        turns = Random.Range(1, 3);
        pa = GameObject.Find("Canvas/Panel");
        pa.SetActive(false);
        ph = GameObject.Find("Canvas/Panelh");
        ph.SetActive(false);
        GameObject.Find("Game2Help").GetComponent<Button>().onClick.AddListener(tohelp);
        for (int i = 0; i < 5; i++)
        {
            state[i] = false;
        }
        unlock();
        statecardcount = GameObject.Find("Canvas/cardcount");
        statecardcount.SetActive(false);
        ready = GameObject.Find("Canvas/Ready");
        ready.SetActive(false);
    }

    /// <summary>
    /// Shows the result for x, the loser: 0 means player1 fell and red wins, and 1 means player2
    /// fell and blue wins. Update calls this every frame while a player stays below -1. Each call
    /// ticks the countdown by the frame time, while isscored and isloading limit the score change
    /// and the scene load to one each.
    /// </summary>
    public void ending(int x)
    {
        endgame = true;
        // The panel is set active again on every call and stays up until the loaded scene replaces
        // this one.
        pa.SetActive(true);
        if (!Select.isquickgame)
        {
            // The label shows whole seconds remaining, so 2.7 seconds shows as 2, followed by text
            // announcing a restart.
            GameObject.Find("Canvas/Panel/ftext").GetComponent<Text>().text = (int)restarttimer + "秒后重新开始";
            if (restarttimer > 0)
            {
                restarttimer -= Time.deltaTime;
            }
            else if (!isloading)
            {
                isloading = true;
                // Outside a quick game, the same scene is loaded again for a rematch.
                SceneManager.LoadSceneAsync("Game2");
            }
        }
        if (Select.isquickgame)
        {
            // In a quick game, the label names the next match and scene Game3 follows instead.
            GameObject.Find("Canvas/Panel/ftext").GetComponent<Text>().text = (int)restarttimer + "秒后进行下一场" + "\n" + "方块竞技：探索";
            if (restarttimer > 0)
            {
                restarttimer -= Time.deltaTime;
            }
            else if (!isloading)
            {
                isloading = true;
                SceneManager.LoadSceneAsync("Game3");
            }
        }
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
        // Refreshed on every call, so the tally shown already includes the point added above.
        GameObject.Find("Canvas/Panel/score").GetComponent<Text>().text = Select.p1score + " : " + Select.p2score;
    }

    /// <summary>
    /// Makes every slot playable and hides its overlay. It does not touch lockpoint, so a queued
    /// lock still applies at the next endstep.
    /// </summary>
    private void unlock()
    {
        for (int i = 0; i < 6; i++)
        {
            cardactive[i] = true;
            cardlock[i].SetActive(false);
        }
    }

    /// <summary>
    /// Leaves for the main menu; Start binds this to the toMenu button.
    /// </summary>
    private void tomenu()
    {
        SceneManager.LoadSceneAsync("MainMenu");
    }

    /// <summary>
    /// Ends the current turn: resets the per-turn fields, applies penalties queued by the player
    /// who just acted to the incoming player, swaps turns and asks Update for a fresh deal. It is
    /// called when the timer runs out or on Z or keypad 0. While the game is over, it only flips
    /// endgame, and ending sets it again later in the same frame.
    /// </summary>
    private void endstep()
    {
        if (!endgame)
        {
            unlock();
            steptimer = 60;
            cardcount = 0;
            energy = 2;
            pushplus = 0;
            moveplus = 0;
            // The tire penalty is charged after the reset. For example, tirepoint 2 leaves energy
            // 0 and 40 seconds. tirepoint 3 leaves energy -1 and 30 seconds, and Update clamps the
            // energy to 0 on the next frame.
            if (tirepoint != 0)
            {
                energy -= tirepoint;
                steptimer -= tirepoint * 10;
                tirepoint = 0;
            }
            // unlock above runs first, so only the queued count ends up locked: the incoming
            // player loses its first lockpoint slots, up to 6.
            if (lockpoint != 0)
            {
                locked(lockpoint);
                lockpoint = 0;
            }
            if (control)
            {
                control = !control;
            }
            for (int i = 0; i < 5; i++)
            {
                state[i] = false;
            }
            // Flips 1 to 2 and 2 to 1.
            if (turns == 2)
            {
                turns--;
            }
            else
            {
                turns++;
            }
            // Update clears both flags every frame, so negating them here sets them. When the
            // timer ended the turn, the deal happens later in this same frame; when a key ended
            // it, the deal happens on the next frame.
            takingcards = !takingcards;
            takingpluscards = !takingpluscards;
            steps++;
            // Round label for the new step count.
            GameObject.Find("Canvas/stepcount").GetComponent<Text>().text = "第" + steps + "回合";
        }
        else
        {
            endgame = !endgame;
        }
    }

    /// <summary>
    /// Sets slot s's sprite from Resources path Game2/ followed by randomcard. The argument is
    /// never read, so callers set s and randomcard first.
    /// </summary>
    private void loadcardimg(int x)
    {
        cards[s].GetComponent<Image>().sprite = Resources.Load("Game2/" + randomcard, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Shows the bonus card in Canvas/Card0 from Game2/# followed by randompluscard. As with
    /// loadcardimg, the field chooses the sprite, not the argument.
    /// </summary>
    private void loadpluscardimg(int x)
    {
        GameObject.Find("Canvas/Card0").GetComponent<Image>().sprite = Resources.Load("Game2/#" + randompluscard, typeof(Sprite)) as Sprite;
    }

    //turn 1:blue 2:red 方向键
    private void move(string target, int length, int turn)
    {
        // Moves the player of turn by length. Left and right are -x and +x; up and down are +z and
        // -z. If the other player shares the lane and stands ahead within length + 0.4, it is
        // shoved the same length first. Example: blue at x 3 and red at x 2 share a z; blue moving
        // left 1 sees a gap of 1, which is within 1.4, so red goes to 1 and blue to 2. An unknown
        // target does nothing.
        switch (target)
        {
            case "left":
                switch (turn)
                {
                    case 1:
                        {
                            // The lane test uses accuracy on the cross axis and length + accuracy
                            // on the travel axis. Every call in this class passes length 1 and
                            // loops for longer moves, so contact is checked again at each unit.
                            if (Mathf.Abs(player2.transform.position.z - player1.transform.position.z) < accuracy && Mathf.Abs(player2.transform.position.x - player1.transform.position.x) <= length + accuracy && player1.transform.position.x > player2.transform.position.x)
                            {
                                player2.transform.position += Vector3.left * length;
                            }
                            player1.transform.position += Vector3.left * length;
                        }
                        break;
                    case 2:
                        {
                            if (Mathf.Abs(player1.transform.position.z - player2.transform.position.z) < accuracy && Mathf.Abs(player1.transform.position.x - player2.transform.position.x) <= length + accuracy && player2.transform.position.x > player1.transform.position.x)
                            {
                                player1.transform.position += Vector3.left * length;
                            }
                            player2.transform.position += Vector3.left * length;
                        }
                        break;
                }
                break;
            case "right":
                switch (turn)
                {
                    case 1:
                        {
                            if (Mathf.Abs(player2.transform.position.z - player1.transform.position.z) < accuracy && Mathf.Abs(player2.transform.position.x - player1.transform.position.x) <= length + accuracy && player1.transform.position.x < player2.transform.position.x)
                            {
                                player2.transform.position += Vector3.right * length;
                            }
                            player1.transform.position += Vector3.right * length;
                        }
                        break;
                    case 2:
                        {
                            if (Mathf.Abs(player1.transform.position.z - player2.transform.position.z) < accuracy && Mathf.Abs(player1.transform.position.x - player2.transform.position.x) <= length + accuracy && player2.transform.position.x < player1.transform.position.x)
                            {
                                player1.transform.position += Vector3.right * length;
                            }
                            player2.transform.position += Vector3.right * length;
                        }
                        break;
                }
                break;
            case "up":
                switch (turn)
                {
                    case 1:
                        {
                            if (Mathf.Abs(player2.transform.position.x - player1.transform.position.x) < accuracy && Mathf.Abs(player2.transform.position.z - player1.transform.position.z) <= length + accuracy && player1.transform.position.z < player2.transform.position.z)
                            {
                                player2.transform.position += Vector3.forward * length;
                            }
                            player1.transform.position += Vector3.forward * length;
                        }
                        break;
                    case 2:
                        {
                            if (Mathf.Abs(player1.transform.position.x - player2.transform.position.x) < accuracy && Mathf.Abs(player1.transform.position.z - player2.transform.position.z) <= length + accuracy && player2.transform.position.z < player1.transform.position.z)
                            {
                                player1.transform.position += Vector3.forward * length;
                            }
                            player2.transform.position += Vector3.forward * length;
                        }
                        break;
                }
                break;
            case "down":
                switch (turn)
                {
                    case 1:
                        {
                            if (Mathf.Abs(player2.transform.position.x - player1.transform.position.x) < accuracy && Mathf.Abs(player2.transform.position.z - player1.transform.position.z) <= length + accuracy && player1.transform.position.z > player2.transform.position.z)
                            {
                                player2.transform.position += Vector3.back * length;
                            }
                            player1.transform.position += Vector3.back * length;
                        }
                        break;
                    case 2:
                        {
                            if (Mathf.Abs(player1.transform.position.x - player2.transform.position.x) < accuracy && Mathf.Abs(player1.transform.position.z - player2.transform.position.z) <= length + accuracy && player2.transform.position.z > player1.transform.position.z)
                            {
                                player1.transform.position += Vector3.back * length;
                            }
                            player2.transform.position += Vector3.back * length;
                        }
                        break;
                }
                break;
        }
    }
    //击退
    private void push(int length, int turn)
    {
        // Knocks the opponent of turn length units straight away from the mover, at any distance,
        // but only when the two share a row or column after truncating coordinates to int.
        // Example: blue at x 1 with z 2, red at x 5 with z 2.3, length 2: both z values truncate
        // to 2 and red is on the right, so red moves to x 7. Length 0 moves nothing.
        switch (turn)
        {
            case 1:
                // The int cast truncates toward zero, so any z strictly between -1 and 1 counts as
                // lane 0.
                if ((int)player1.transform.position.z == (int)player2.transform.position.z)
                {
                    if (player1.transform.position.x > player2.transform.position.x)
                    {
                        player2.transform.position += Vector3.left * length;
                    }
                    else
                    {
                        player2.transform.position += Vector3.right * length;
                    }
                }
                if ((int)player1.transform.position.x == (int)player2.transform.position.x)
                {
                    if (player1.transform.position.z > player2.transform.position.z)
                    {
                        player2.transform.position -= Vector3.forward * length;
                    }
                    else
                    {
                        // Subtracting Vector3.back adds +z, so an opponent with the larger z is
                        // pushed further along +z, away from the mover.
                        player2.transform.position -= Vector3.back * length;
                    }
                }
                break;
            case 2:
                if ((int)player2.transform.position.z == (int)player1.transform.position.z)
                {
                    if (player2.transform.position.x > player1.transform.position.x)
                    {
                        player1.transform.position += Vector3.left * length;
                    }
                    else
                    {
                        player1.transform.position += Vector3.right * length;
                    }
                }
                if ((int)player2.transform.position.x == (int)player1.transform.position.x)
                {
                    if (player2.transform.position.z > player1.transform.position.z)
                    {
                        player1.transform.position -= Vector3.forward * length;
                    }
                    else
                    {
                        player1.transform.position -= Vector3.back * length;
                    }
                }
                break;
        }
    }
    //闪现
    private void blink()
    {
        // Places the current player, chosen by turns, one unit beside the opponent on x, at the
        // opponent's z and at height h. It lands on the side it came from when its truncated x is
        // at most the opponent's, and on the other side otherwise. Example: blue at x 0, red at x
        // 4 with z 2; blue goes to (3, 1, 2). The opponent does not move.
        switch (turns)
        {
            case 1:
                {
                    if ((int)player1.transform.position.x <= (int)player2.transform.position.x)
                    {
                        player1.transform.position = new Vector3(player2.transform.position.x - 1, h, player2.transform.position.z);
                    }
                    else
                    {

                        player1.transform.position = new Vector3(player2.transform.position.x + 1, h, player2.transform.position.z);
                    }
                }
                break;
            case 2:
                {
                    if ((int)player2.transform.position.x <= (int)player1.transform.position.x)
                    {
                        player2.transform.position = new Vector3(player1.transform.position.x - 1, h, player1.transform.position.z);
                    }
                    else
                    {

                        player2.transform.position = new Vector3(player1.transform.position.x + 1, h, player1.transform.position.z);
                    }
                }
                break;
        }
    }
    //禁用
    private void locked(int x)
    {
        // Locks the first x slots, up to 6, starting with the Q / keypad 1 slot. It stores the
        // count in lockpoint, so endstep applies the same lock to the next player. A zero or
        // negative x locks nothing, and endstep then resets the stored value.
        lockpoint = x;
        if (lockpoint > 6)
        {
            lockpoint = 6;
        }
        if (lockpoint > 0)
        {
            for (int i = 0; i < lockpoint; i++)
            {
                cardactive[i] = false;
                if (!cardactive[i])
                {
                    cardlock[i].SetActive(true);
                }
                else
                {
                    cardlock[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs after a card's own effect has been applied: it charges x energy, counts the card, then
    /// fires the active status effects. Because it comes after the effect, a flag that the card
    /// itself sets (cards 25 and 30) already applies to that card. When this returns, Update
    /// empties the slot that was played.
    /// </summary>
    private void breathe(int x)
    {
        energy -= x;
        cardcount++;
        // Extra knockback of 2 from the current player; pushplus does not raise it.
        if (state[0])
        {
            push(2, turns);
        }
        // Refunds 1 energy per card. With card 30 at energy 2, breathe(1) takes energy to 1 and
        // this gives it back, so 2 remain and later 1-cost cards cost nothing overall.
        if (state[1])
        {
            energy += 1;
        }
        // While bonus card 4 is active, every third card redeals the whole hand and restarts the
        // count. Update then empties the slot of the card just played, so that slot ends empty
        // even after the redeal.
        if (state[2] && cardcount == 3)
        {
            cardcount = 0;
            for (s = 0; s < 6; s++)
            {
                randomcard = Random.Range(0, 40);
                loadcardimg(randomcard);
                cardindex[s] = randomcard;
            }
        }
        if (state[3])
        {

        }
        if (state[4])
        {
            int i = Random.Range(0, 4);
            switch (turns)
            {
                case 1:
                    switch (i)
                    {
                        case 0:
                            for (int n = 0; n < 1; n++)
                            {
                                move("left", 1, 2);
                            }
                            break;
                        case 1:
                            for (int n = 0; n < 1; n++)
                            {
                                move("right", 1, 2);
                            }
                            break;
                        case 2:
                            for (int n = 0; n < 1; n++)
                            {
                                move("up", 1, 2);
                            }
                            break;
                        case 3:
                            for (int n = 0; n < 1; n++)
                            {
                                move("down", 1, 2);
                            }
                            break;
                    }
                    break;
                case 2:
                    switch (i)
                    {
                        case 0:
                            for (int n = 0; n < 1; n++)
                            {
                                move("left", 1, 1);
                            }
                            break;
                        case 1:
                            for (int n = 0; n < 1; n++)
                            {
                                move("right", 1, 1);
                            }
                            break;
                        case 2:
                            for (int n = 0; n < 1; n++)
                            {
                                move("up", 1, 1);
                            }
                            break;
                        case 3:
                            for (int n = 0; n < 1; n++)
                            {
                                move("down", 1, 1);
                            }
                            break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Applies card x for the current player, chosen by turns. Cards with a cost check energy first
    /// and do nothing if it is short, but Update still empties the slot, so the card is used up
    /// anyway. Each branch that takes effect ends with breathe, passing its cost. Id 0 skips
    /// breathe, so an empty slot is not counted.
    /// </summary>
    private void activecard(int x)
    {
        switch (x)
        {
            case 0:
                break;
            // Cards 1 to 4 move one unit left, right, up or down, plus moveplus extra units, at no
            // cost. When control is set, the opponent walks instead: turn 1 moves player2 and turn
            // 2 moves player1.
            case 1:
                {
                    if (!control)
                    {
                        // One call per unit, so the mover shoves the other along on whichever step
                        // contact happens. Example: moveplus 1 gives two steps.
                        for (int i = 0; i < 1 + moveplus; i++)
                        {
                            move("left", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("left", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("left", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            case 2:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 1 + moveplus; i++)
                        {
                            move("right", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("right", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("right", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            case 3:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 1 + moveplus; i++)
                        {
                            move("up", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("up", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("up", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            case 4:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 1 + moveplus; i++)
                        {
                            move("down", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("down", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 1 + moveplus; i++)
                                {
                                    move("down", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            // Cards 5 to 8 are the same moves with two base units.
            case 5:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 2 + moveplus; i++)
                        {
                            move("left", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("left", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("left", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            case 6:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 2 + moveplus; i++)
                        {
                            move("right", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("right", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("right", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            case 7:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 2 + moveplus; i++)
                        {
                            move("up", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("up", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("up", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            case 8:
                {
                    if (!control)
                    {
                        for (int i = 0; i < 2 + moveplus; i++)
                        {
                            move("down", 1, turns);
                        }
                    }
                    else
                    {
                        switch (turns)
                        {
                            case 1:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("down", 1, 2);
                                }
                                break;
                            case 2:
                                for (int i = 0; i < 2 + moveplus; i++)
                                {
                                    move("down", 1, 1);
                                }
                                break;
                        }
                    }
                    breathe(0);
                }
                break;
            // Cards 9 to 12 move three base units and cost 1 energy.
            case 9:
                {
                    if (energy >= 1)
                    {
                        if (!control)
                        {
                            for (int i = 0; i < 3 + moveplus; i++)
                            {
                                move("left", 1, turns);
                            }
                        }
                        else
                        {
                            switch (turns)
                            {
                                case 1:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("left", 1, 2);
                                    }
                                    break;
                                case 2:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("left", 1, 1);
                                    }
                                    break;
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            case 10:
                {
                    if (energy >= 1)
                    {
                        if (!control)
                        {
                            for (int i = 0; i < 3 + moveplus; i++)
                            {
                                move("right", 1, turns);
                            }
                        }
                        else
                        {
                            switch (turns)
                            {
                                case 1:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("right", 1, 2);
                                    }
                                    break;
                                case 2:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("right", 1, 1);
                                    }
                                    break;
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            case 11:
                {
                    if (energy >= 1)
                    {
                        if (!control)
                        {
                            for (int i = 0; i < 3 + moveplus; i++)
                            {
                                move("up", 1, turns);
                            }
                        }
                        else
                        {
                            switch (turns)
                            {
                                case 1:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("up", 1, 2);
                                    }
                                    break;
                                case 2:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("up", 1, 1);
                                    }
                                    break;
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            case 12:
                {
                    if (energy >= 1)
                    {
                        if (!control)
                        {
                            for (int i = 0; i < 3 + moveplus; i++)
                            {
                                move("down", 1, turns);
                            }
                        }
                        else
                        {
                            switch (turns)
                            {
                                case 1:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("down", 1, 2);
                                    }
                                    break;
                                case 2:
                                    for (int i = 0; i < 3 + moveplus; i++)
                                    {
                                        move("down", 1, 1);
                                    }
                                    break;
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            // Cards 13 to 15 push the opponent 1, 2 or 3 units plus pushplus, for 1 energy. They
            // only move the opponent when push finds a shared row or column.
            case 13:
                {
                    if (energy >= 1)
                    {
                        push(1 + pushplus, turns);
                        breathe(1);
                    }
                }
                break;
            case 14:
                {
                    if (energy >= 1)
                    {
                        push(2 + pushplus, turns);
                        breathe(1);
                    }
                }
                break;
            case 15:
                {
                    if (energy >= 1)
                    {
                        push(3 + pushplus, turns);
                        breathe(1);
                    }
                }
                break;
            // Card 16 draws both players one unit toward each other when they share a truncated
            // row or column and their integer gap is at least 2, that is, above 1.6. Example: blue
            // at x 5, red at x 1, same z: blue goes to 4 and red to 2.
            case 16:
                {
                    if (energy >= 1)
                    {
                        if ((int)player1.transform.position.z == (int)player2.transform.position.z)
                        {
                            if (Mathf.Abs((int)player1.transform.position.x - (int)player2.transform.position.x) > 2 - accuracy)
                            {
                                if (player1.transform.position.x > player2.transform.position.x)
                                {
                                    // Blue steps first, then red. With a gap of exactly 2, blue's
                                    // step leaves them 1 apart, so red's step shoves blue back
                                    // through move's contact rule: blue at 3 and red at 1 end at 3
                                    // and 2.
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
                        if ((int)player1.transform.position.x == (int)player2.transform.position.x)
                        {
                            if (Mathf.Abs((int)player1.transform.position.z - (int)player2.transform.position.z) > 2 - accuracy)
                            {
                                if (player1.transform.position.z > player2.transform.position.z)
                                {
                                    move("down", 1, 1);
                                    move("up", 1, 2);
                                }
                                else
                                {
                                    move("up", 1, 1);
                                    move("down", 1, 2);
                                }
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            // Card 17 moves each player one unit away from the other along a shared truncated row
            // or column, at any distance, for 1 energy.
            case 17:
                {
                    if (energy >= 1)
                    {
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
                        if ((int)player1.transform.position.x == (int)player2.transform.position.x)
                        {
                            if (player1.transform.position.z > player2.transform.position.z)
                            {
                                move("up", 1, 1);
                                move("down", 1, 2);
                            }
                            else
                            {
                                move("down", 1, 1);
                                move("up", 1, 2);
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            // Cards 18 and 26 both blink beside the opponent for 1 energy.
            case 18:
                {
                    if (energy >= 1)
                    {
                        blink();
                        breathe(1);
                    }
                }
                break;
            // Card 19 redeals all six slots and unlocks them, for free. Update then empties the
            // played slot, so five newly dealt cards remain.
            case 19:
                for (s = 0; s < 6; s++)
                {
                    randomcard = Random.Range(0, 40);
                    loadcardimg(randomcard);
                    cardindex[s] = randomcard;
                }
                unlock();
                breathe(0);
                break;
            // Card 20 gives 2 energy and 5 seconds for free; card 27 gives 3 energy and 10
            // seconds.
            case 20:
                energy += 2;
                steptimer += 5;
                breathe(0);
                break;
            // Card 21 costs 2. It swaps the two players' positions, then pushes the opponent 2
            // plus pushplus from the new spot, if they share a row or column.
            case 21:
                {
                    if (energy >= 2)
                    {
                        float p1x, p1y, p1z, p2x, p2y, p2z;
                        p1x = player1.transform.position.x;
                        p1y = player1.transform.position.y;
                        p1z = player1.transform.position.z;
                        p2x = player2.transform.position.x;
                        p2y = player2.transform.position.y;
                        p2z = player2.transform.position.z;
                        player1.transform.position = new Vector3(p2x, p2y, p2z);
                        player2.transform.position = new Vector3(p1x, p1y, p1z);
                        push(2 + pushplus, turns);
                        breathe(2);
                    }
                }
                break;
            // Card 22 pushes the opponent from beside it. blink puts the current player on the
            // opponent's z, push fires along that row, and then only the current player's saved
            // position is written back. Example: blue at x 0, red at x 4: blue blinks to 3, red is
            // pushed to 6 with pushplus 0, and blue returns to 0.
            case 22:
                {
                    if (energy >= 1)
                    {
                        float p1x, p1y, p1z, p2x, p2y, p2z;
                        p1x = player1.transform.position.x;
                        p1y = player1.transform.position.y;
                        p1z = player1.transform.position.z;
                        p2x = player2.transform.position.x;
                        p2y = player2.transform.position.y;
                        p2z = player2.transform.position.z;
                        blink();
                        push(2 + pushplus, turns);
                        switch (turns)
                        {
                            case 1:
                                player1.transform.position = new Vector3(p1x, p1y, p1z);
                                break;
                            case 2:
                                player2.transform.position = new Vector3(p2x, p2y, p2z);
                                break;
                        }
                        breathe(1);
                    }
                }
                break;
            // Card 23 queues a tire point. endstep charges it to the next turn, so the opponent
            // starts with 1 less energy and 10 fewer seconds.
            case 23:
                {
                    if (energy >= 1)
                    {
                        tirepoint++;
                        breathe(1);
                    }
                }
                break;
            // Card 24 makes move cards steer the opponent until endstep clears control.
            case 24:
                {
                    if (energy >= 1)
                    {
                        control = true;
                        breathe(1);
                    }
                }
                break;
            // Card 25 turns on the state[0] extra push. breathe runs right after, so this card
            // already pushes the opponent 2, and each later card this turn does the same.
            case 25:
                {
                    if (energy >= 1)
                    {
                        state[0] = true;
                        breathe(1);
                    }
                }
                break;
            case 26:
                {
                    if (energy >= 1)
                    {
                        blink();
                        breathe(1);
                    }
                }
                break;
            case 27:
                energy += 3;
                steptimer += 10;
                breathe(0);
                break;
            // Card 28 doubles card 16: when the integer gap is at least 4 (above 3.6), each player
            // steps twice toward the other, alternating blue then red. Example: blue at x 6 and
            // red at x 0 end at 4 and 2.
            case 28:
                {
                    if (energy >= 1)
                    {
                        if ((int)player1.transform.position.z == (int)player2.transform.position.z)
                        {
                            if (Mathf.Abs((int)player1.transform.position.x - (int)player2.transform.position.x) > 4 - accuracy)
                            {
                                if (player1.transform.position.x > player2.transform.position.x)
                                {
                                    for (int n = 0; n < 2; n++)
                                    {
                                        move("left", 1, 1);
                                        move("right", 1, 2);
                                    }
                                }
                                else
                                {
                                    for (int n = 0; n < 2; n++)
                                    {
                                        move("right", 1, 1);
                                        move("left", 1, 2);
                                    }
                                }
                            }
                        }
                        if ((int)player1.transform.position.x == (int)player2.transform.position.x)
                        {
                            if (Mathf.Abs((int)player1.transform.position.z - (int)player2.transform.position.z) > 4 - accuracy)
                            {
                                if (player1.transform.position.z > player2.transform.position.z)
                                {
                                    for (int n = 0; n < 2; n++)
                                    {
                                        move("down", 1, 1);
                                        move("up", 1, 2);
                                    }
                                }
                                else
                                {
                                    for (int n = 0; n < 2; n++)
                                    {
                                        move("up", 1, 1);
                                        move("down", 1, 2);
                                    }
                                }
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            // Card 29 doubles card 17: each player takes two alternating steps away from the
            // other.
            case 29:
                {
                    if (energy >= 1)
                    {
                        if ((int)player1.transform.position.z == (int)player2.transform.position.z)
                        {
                            if (player1.transform.position.x > player2.transform.position.x)
                            {
                                for (int n = 0; n < 2; n++)
                                {
                                    move("right", 1, 1);
                                    move("left", 1, 2);
                                }
                            }
                            else
                            {
                                for (int n = 0; n < 2; n++)
                                {
                                    move("left", 1, 1);
                                    move("right", 1, 2);
                                }
                            }
                        }
                        if ((int)player1.transform.position.x == (int)player2.transform.position.x)
                        {
                            if (player1.transform.position.z > player2.transform.position.z)
                            {
                                for (int n = 0; n < 2; n++)
                                {
                                    move("up", 1, 1);
                                    move("down", 1, 2);
                                }
                            }
                            else
                            {
                                for (int n = 0; n < 2; n++)
                                {
                                    move("down", 1, 1);
                                    move("up", 1, 2);
                                }
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            // Card 30 turns on the 1-energy refund. The breathe call right after refunds this
            // card's own cost.
            case 30:
                {
                    if (energy >= 1)
                    {
                        state[1] = true;
                        breathe(1);
                    }
                }
                break;
            // Card 31 spends all energy on one push. The distance is the energy left after paying
            // 1, plus pushplus. Example: energy 3 pushes 2, and energy 1 pushes 0, which moves
            // nothing without pushplus. Energy ends at 0 either way.
            case 31:
                {
                    if (energy >= 1)
                    {
                        energy--;
                        push(energy + pushplus, turns);
                        energy = 0;
                        breathe(0);
                    }
                }
                break;
            // Card 32 adds 1 to both bonuses for the rest of the turn and unlocks the slots now,
            // without clearing lockpoint.
            case 32:
                {
                    if (energy >= 1)
                    {
                        pushplus++;
                        moveplus++;
                        unlock();
                        breathe(1);
                    }
                }
                break;
            // Card 33 is free and pushes 2 plus pushplus only when energy is odd, such as 1 or 3
            // but not 0 or 2.
            case 33:
                {
                    if (energy % 2 != 0)
                    {
                        push(2 + pushplus, turns);
                    }
                    breathe(0);
                }
                break;
            // Card 34 redeals the hand, then locks slot 0 now and, through lockpoint, for the next
            // player as well.
            case 34:
                {
                    if (energy >= 1)
                    {
                        for (s = 0; s < 6; s++)
                        {
                            randomcard = Random.Range(0, 40);
                            loadcardimg(randomcard);
                            cardindex[s] = randomcard;
                        }
                        locked(1);
                        breathe(1);
                    }
                }
                break;
            // Card 35 moves the opponent five random unit steps. Random.Range(0, 4) picks 0 to 3,
            // one value per direction. Through move's contact rule, the opponent can shove the
            // current player while walking.
            case 35:
                {
                    if (energy >= 1)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            int j = Random.Range(0, 4);
                            switch (j)
                            {
                                case 0:
                                    for (int n = 0; n < 1; n++)
                                    {
                                        if (turns == 1)
                                        {
                                            move("left", 1, 2);
                                        }
                                        else if (turns == 2)
                                        {
                                            move("left", 1, 1);
                                        }
                                    }
                                    break;
                                case 1:
                                    for (int n = 0; n < 1; n++)
                                    {
                                        if (turns == 1)
                                        {
                                            move("right", 1, 2);
                                        }
                                        else if (turns == 2)
                                        {
                                            move("right", 1, 1);
                                        }
                                    }
                                    break;
                                case 2:
                                    for (int n = 0; n < 1; n++)
                                    {
                                        if (turns == 1)
                                        {
                                            move("up", 1, 2);
                                        }
                                        else if (turns == 2)
                                        {
                                            move("up", 1, 1);
                                        }
                                    }
                                    break;
                                case 3:
                                    for (int n = 0; n < 1; n++)
                                    {
                                        if (turns == 1)
                                        {
                                            move("down", 1, 2);
                                        }
                                        else if (turns == 2)
                                        {
                                            move("down", 1, 1);
                                        }
                                    }
                                    break;
                            }
                        }
                        breathe(1);
                    }
                }
                break;
            // Card 36 queues three locks for the next player, added to any lock already stored
            // this turn. locked caps the total at 6 when endstep applies it.
            case 36:
                {
                    if (energy >= 1)
                    {
                        lockpoint += 3;
                        breathe(1);
                    }
                }
                break;
            // Card 37 is free and blinks only when energy is odd.
            case 37:
                {
                    if (energy % 2 != 0)
                    {
                        blink();
                    }
                    breathe(0);
                }
                break;
            // Card 38 adds 2 to pushplus for this turn and locks the first two slots now and for
            // the next player.
            case 38:
                {
                    if (energy >= 1)
                    {
                        pushplus += 2;
                        locked(2);
                        breathe(1);
                    }
                }
                break;
            // Two rounds of blink and push, with the current player's position put back after the
            // first. Costs 2.
            case 39:
                {
                    if (energy >= 2)
                    {
                        float p1x, p1y, p1z, p2x, p2y, p2z;
                        p1x = player1.transform.position.x;
                        p1y = player1.transform.position.y;
                        p1z = player1.transform.position.z;
                        p2x = player2.transform.position.x;
                        p2y = player2.transform.position.y;
                        p2z = player2.transform.position.z;
                        blink();
                        push(2 + pushplus, turns);
                        switch (turns)
                        {
                            case 1:
                                player1.transform.position = new Vector3(p1x, p1y, p1z);
                                break;
                            case 2:
                                player2.transform.position = new Vector3(p2x, p2y, p2z);
                                break;
                        }
                        // The second blink starts from the restored position and is not undone.
                        // The current player stays where blink put it, beside the opponent's spot
                        // before the second push, which moves the opponent 1 plus pushplus.
                        // locked(1) then locks slot 0 now and next turn.
                        blink();
                        push(1 + pushplus, turns);
                        locked(1);
                        breathe(2);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Toggles the help panel; Start binds this to the Game2Help button.
    /// </summary>
    private void tohelp()
    {
        if (!ph.active)
        {
            ph.SetActive(true);
        }
        else
        {
            ph.SetActive(false);
        }
    }

    /// <summary>
    /// Runs each frame in a fixed order: clamp energy, tick the timer, rebuild the status line,
    /// deal if a turn has just begun, show the row-or-column marker, read the current player's card
    /// keys, relabel the keys, check for a fall and move the camera. Dealing comes before the key
    /// reads, so a card played on a turn's first frame comes from the new hand.
    /// </summary>
    void Update()
    {
        // Negative energy comes from the tire penalty in endstep. Without the clamp, -1 would
        // count as odd for cards 33 and 37.
        if (energy < 0)
        {
            energy = 0;
        }
        // endstep does not reset the timer once the game is over, so from then on it is called
        // every frame and only flips endgame.
        if (steptimer > 0)
        {
            steptimer -= Time.deltaTime;
        }
        else
        {
            endstep();
        }
        // The status line is rebuilt every frame: energy, whole seconds left and both bonuses,
        // followed by one word for each active status appended below.
        GameObject.Find("Canvas/energypoint").GetComponent<Text>().text = "剩余能量 " + energy + " 剩余时间 " + (int)steptimer + " 移动加成 " + moveplus + " 击退加成 " + pushplus + " 状态";
        if (state[0])
        {
            GameObject.Find("Canvas/energypoint").GetComponent<Text>().text += " 压制";
        }
        if (state[1])
        {
            GameObject.Find("Canvas/energypoint").GetComponent<Text>().text += " 振奋";
        }
        if (state[3])
        {
            GameObject.Find("Canvas/energypoint").GetComponent<Text>().text += string.Empty;
        }
        if (state[4])
        {
            GameObject.Find("Canvas/energypoint").GetComponent<Text>().text += " 干扰";
        }
        if (control)
        {
            GameObject.Find("Canvas/energypoint").GetComponent<Text>().text += " 控制";
        }
        // Deals six ids from 0 to 39, since Random.Range excludes 40; a dealt 0 is an empty slot.
        // s and randomcard are set before loadcardimg because it reads them.
        if (takingcards)
        {
            for (s = 0; s < 6; s++)
            {
                randomcard = Random.Range(0, 40);
                loadcardimg(randomcard);
                cardindex[s] = randomcard;
            }
        }
        // Draws the bonus card, 0 to 4, and applies it at once. It comes after endstep's reset, so
        // it adds to the fresh turn values. 1 gives 1 energy and 10 seconds, 2 and 3 raise
        // pushplus and moveplus, 4 turns on the every-third-card redeal and shows its counter, and
        // 0 has no effect.
        if (takingpluscards)
        {
            randompluscard = Random.Range(0, 5);
            loadpluscardimg(randompluscard);
            pluscardindex = randompluscard;
            switch (pluscardindex)
            {
                case 0: statecardcount.SetActive(false); break;
                case 1: energy += 1; steptimer += 10; statecardcount.SetActive(false); break;
                case 2: pushplus += 1; statecardcount.SetActive(false); break;
                case 3: moveplus += 1; statecardcount.SetActive(false); break;
                case 4: state[2] = true; statecardcount.SetActive(true); break;
            }
        }
        // Shows progress toward the third card. For example, after 4 cards without bonus 4 it
        // reads 1/3.
        statecardcount.GetComponent<Text>().text = (cardcount % 3) + "/3";
        // Uses the same truncated row-or-column test as push, so the marker shows when push cards
        // can reach the opponent.
        if ((int)player1.transform.position.x == (int)player2.transform.position.x || (int)player1.transform.position.z == (int)player2.transform.position.z)
        {
            ready.SetActive(true);
        }
        else
        {
            ready.SetActive(false);
        }
        // Cleared after every pass, so each turn gets one deal until endstep sets the flags again.
        takingcards = false;
        takingpluscards = false;

        switch (turns)
        {
            case 1:
                {
                    // In the first round the banner says this side moves first; in later rounds it
                    // says it is this side's turn.
                    if (steps == 1)
                    {
                        GameObject.Find("Canvas/step").GetComponent<Text>().text = p1color + "蓝方先手" + endcolor;
                    }
                    else
                    {
                        GameObject.Find("Canvas/step").GetComponent<Text>().text = p1color + "蓝方回合" + endcolor;
                    }
                    //Activing cards
                    if (Input.GetKeyUp(KeyCode.Q) && !endgame && cardactive[0])
                    {
                        // Q plays slot 0 only while the game is running and the slot is unlocked.
                        // The slot is emptied after activecard returns, even when an energy check
                        // made the card do nothing. This also overwrites any card a redeal inside
                        // activecard put in this slot.
                        activecard(cardindex[0]);
                        cards[0].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[0] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.W) && !endgame && cardactive[1])
                    {
                        activecard(cardindex[1]);
                        cards[1].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[1] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.E) && !endgame && cardactive[2])
                    {
                        activecard(cardindex[2]);
                        cards[2].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[2] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.R) && !endgame && cardactive[3])
                    {
                        activecard(cardindex[3]);
                        cards[3].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[3] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.T) && !endgame && cardactive[4])
                    {
                        activecard(cardindex[4]);
                        cards[4].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[4] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.Y) && !endgame && cardactive[5])
                    {
                        activecard(cardindex[5]);
                        cards[5].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[5] = 0;
                    }
                    // Z ends blue's turn early. It is read after the card keys, so cards released
                    // on the same frame still play.
                    if (Input.GetKeyUp(KeyCode.Z))
                    {
                        endstep();
                    }
                    break;
                }
            case 2:
                {
                    if (steps == 1)
                    {
                        GameObject.Find("Canvas/step").GetComponent<Text>().text = p2color + "红方先手" + endcolor;
                    }
                    else
                    {
                        GameObject.Find("Canvas/step").GetComponent<Text>().text = p2color + "红方回合" + endcolor;
                    }
                    // Red uses keypad 1 to 6 for the same six slots, with the same locking and
                    // emptying rules.
                    if (Input.GetKeyUp(KeyCode.Keypad1) && !endgame && cardactive[0])
                    {
                        activecard(cardindex[0]);
                        cards[0].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[0] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.Keypad2) && !endgame && cardactive[1])
                    {
                        activecard(cardindex[1]);
                        cards[1].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[1] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.Keypad3) && !endgame && cardactive[2])
                    {
                        activecard(cardindex[2]);
                        cards[2].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[2] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.Keypad4) && !endgame && cardactive[3])
                    {
                        activecard(cardindex[3]);
                        cards[3].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[3] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.Keypad5) && !endgame && cardactive[4])
                    {
                        activecard(cardindex[4]);
                        cards[4].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[4] = 0;
                    }
                    if (Input.GetKeyUp(KeyCode.Keypad6) && !endgame && cardactive[5])
                    {
                        activecard(cardindex[5]);
                        cards[5].GetComponent<Image>().sprite = Resources.Load("Game2/0", typeof(Sprite)) as Sprite;
                        cardindex[5] = 0;
                    }
                    // Keypad 0 ends red's turn early, after this frame's card keys.
                    if (Input.GetKeyUp(KeyCode.Keypad0))
                    {
                        endstep();
                    }
                    break;
                }
        }
        switch (turns)
        {
            // The key labels follow the current turn, so the hand always shows the keys that play
            // it.
            case 1:
                cardcs[0].GetComponent<Text>().text = " Q";
                cardcs[1].GetComponent<Text>().text = " W";
                cardcs[2].GetComponent<Text>().text = " E";
                cardcs[3].GetComponent<Text>().text = " R";
                cardcs[4].GetComponent<Text>().text = " T";
                cardcs[5].GetComponent<Text>().text = " Y";
                break;
            case 2:
                cardcs[0].GetComponent<Text>().text = " 1";
                cardcs[1].GetComponent<Text>().text = " 2";
                cardcs[2].GetComponent<Text>().text = " 3";
                cardcs[3].GetComponent<Text>().text = " 4";
                cardcs[4].GetComponent<Text>().text = " 5";
                cardcs[5].GetComponent<Text>().text = " 6";
                break;
        }
        // Falling off the board loses: player1 falling gives ending(0), so red wins. One check runs
        // a frame, so if both fall together red wins and the countdown ticks once.
        if (player1.transform.position.y < -1)
        {
            ending(0);
        }
        else if (player2.transform.position.y < -1)
        {
            ending(1);
        }
        // KeyUp is true for a single frame, so each press moves the camera speed / 60 along its
        // own z, whatever the frame time.
        if (Input.GetKeyUp(KeyCode.KeypadMinus))
        {
            transform.Translate(0, 0, speed / 60f, Space.Self);
        }
        if (Input.GetKeyUp(KeyCode.KeypadPlus))
        {
            transform.Translate(0, 0, -speed / 60f, Space.Self);
        }
    }
}
