/*
 * Plays Game2, a turn-based card duel, through the Session helpers, reading and writing fields of
 * the Game2 component by name with Get and Set. The constructor keeps the opening screen, then
 * fixes turn, energy, bonuses and states so each card can be checked with exact numbers. Hand
 * replaces the six-card hand; Q to Y play slots 1 to 6 for blue and keypad digits play for red,
 * while Z and Keypad0 end a turn. Place puts Player1 at its x and z, then Player2 at its x and z.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game2Tests : Session
{
    /// <summary>
    /// Taken before the constructor's Set calls, so it shows the randomly dealt opening turn.
    /// </summary>
    readonly string dealt;

    /// <summary>Opens Game2, then gives blue the move with 2 energy and no bonus or state.</summary>
    public Game2Tests()
    {
        Select.p1score = Select.p2score = 0;
        dealt = Screen("click Button_Play", "click m2");
        game = GameObject.Find("Main Camera").GetComponent<Game2>();
        Set("turns", 1);
        Set("energy", 2);
        Set("pushplus", 0);
        Set("moveplus", 0);
        Set("state", new bool[5]);
    }

    /// <summary>
    /// Slot values are card ids; 0 leaves a slot empty, as a played slot then shows id 0.
    /// </summary>
    void Hand(params int[] cards) => Set("cardindex", cards);

    [Fact]
    public void ATurnStartsWithADealtHand()
    {
        // Six hand cards with ids from 0 to 39, then the bonus card Card0 with an id from 0 to 4,
        // each on its own line.
        Assert.Matches(@"(image Canvas/Card[1-6]: Game2/([0-9]|[1-3][0-9])\n){6}image Canvas/Card0: Game2/#[0-4]\n", dealt);
        // The bonus card's key label depends on which side opened.
        Assert.Matches("text Canvas/Card0c:  (Q|1)\n", dealt);
        Assert.Matches("text Canvas/step: .*(蓝|红)方先手", dealt);
        Assert.Contains("image Canvas/Ready", dealt);
        Place(-2, 0, 1, 1);
        // After the constructor hands blue the move, a short wait refreshes the labels, turn text
        // and 2 energy, and removes the Ready image.
        string screen = Screen("wait 0.1");
        Assert.Contains("text Canvas/Card5c:  Y\n", screen);
        Assert.Contains("text Canvas/step: <color=#3c62ac>蓝方先手</color>", screen);
        Assert.Contains("text Canvas/energypoint: 剩余能量 2 剩余时间 ", screen);
        Assert.DoesNotContain("Ready", screen);
    }

    [Fact]
    public void BonusCardsTakeEffectAtOnce()
    {
        for (int turn = 0; turn < 12; turn++)
        {
            // Even passes end blue's turn with Z and odd ones end red's with Keypad0, so twelve
            // bonus cards are drawn.
            string screen = Screen(turn % 2 == 0 ? "press Z" : "press Keypad0", "wait 0.1");
            int bonus = Get<int>("pluscardindex");
            Assert.Contains("image Canvas/Card0: Game2/#" + bonus, screen);
            // Bonus 1 adds one energy and ten seconds (3 and 69 against 2 and 59), bonus 3 one
            // move bonus, bonus 2 one push bonus, and bonus 4 resets the card counter to 0/3.
            Assert.Contains((bonus == 1 ? "剩余能量 3 剩余时间 69" : "剩余能量 2 剩余时间 59")
                + " 移动加成 " + (bonus == 3 ? 1 : 0) + " 击退加成 " + (bonus == 2 ? 1 : 0), screen);
            Assert.Equal(bonus == 4, screen.Contains("text Canvas/cardcount: 0/3"));
        }
    }

    [Fact]
    public void APlayedCardActsOnceAndNeedsItsEnergyAndAnOpenSlot()
    {
        // Card 3 moves Player1 to (-2, 1, 1) and empties slot 1, so a second Q on the empty slot
        // does nothing.
        Hand(3, 4, 9, 38, 0, 0);
        string screen = Screen("press Q");
        Assert.Contains("Player1 at (-2, 1, 1)", screen);
        Assert.Contains("image Canvas/Card1: Game2/0", screen);
        Assert.Contains("Player1 at (-2, 1, 1)", Screen("press Q"));
        Set("energy", 0);
        // With no energy, E empties slot 3 but Player1 does not move.
        screen = Screen("press E");
        Assert.Contains("Player1 at (-2, 1, 1)", screen);
        Assert.Contains("image Canvas/Card3: Game2/0", screen);
        Set("energy", 1);
        // Card 38 puts up locks on slots 1 and 2; W then leaves card 4 in slot 2 and Player1 in
        // place.
        screen = Screen("press R", "press W");
        Assert.Contains("image Canvas/lock1", screen);
        Assert.Contains("image Canvas/lock2", screen);
        Assert.DoesNotContain("lock3", screen);
        Assert.Contains("Player1 at (-2, 1, 1)", screen);
        Assert.Equal(4, Get<int[]>("cardindex")[1]);
    }

    [Fact]
    public void EndingATurnPassesItWithFatigueAndLocks()
    {
        Hand(23, 36, 0, 0, 0, 0);
        Do("press Q", "press W");
        Hand(0, 0, 0, 0, 0, 0);
        // The hand is emptied first, so the nonzero cardindex afterwards shows a fresh deal for
        // red.
        string screen = Screen("press Z", "wait 0.1");
        bool bonus = Get<int>("pluscardindex") == 1;
        Assert.Contains("text Canvas/stepcount: 第2回合", screen);
        Assert.Contains("text Canvas/step: <color=#bd5959>红方回合</color>", screen);
        Assert.Contains("text Canvas/Card0c:  1\n", screen);
        // Red gets one energy and ten seconds less than the usual 2 and 59, unless its bonus is
        // card 1, which makes up the difference.
        Assert.Contains(bonus ? "剩余能量 2 剩余时间 59" : "剩余能量 1 剩余时间 49", screen);
        Assert.Contains("image Canvas/lock3", screen);
        Assert.DoesNotContain("lock4", screen);
        Assert.NotEqual(new int[6], Get<int[]>("cardindex"));
        Hand(1, 0, 0, 0, 0, 0);
        Assert.Contains("Player2 at (2, 1, 0)", Screen("press Keypad1"));
        // With half a second left, a one-second wait runs the turn out, moving to round 3 and
        // clearing every lock.
        Set("steptimer", 0.5f);
        screen = Screen("wait 1");
        Assert.Contains("text Canvas/stepcount: 第3回合", screen);
        Assert.DoesNotContain("lock", screen);
    }

    [Fact]
    public void PushingThePlayerOffEndsTheMatchAndReloads()
    {
        // Player2 starts at x = 3, so card 14 shoves it off; 2.5 s after the score shows, the
        // scene reloads with Player2 at (2, 1, 0).
        Place(-2, 0, 3, 0);
        Hand(14, 0, 0, 0, 0, 0);
        string screen = Screen("press Q", "wait 1");
        Assert.Contains("text Canvas/Panel/winner: <color=#3c62ac>蓝方胜利</color>", screen);
        Assert.Contains("text Canvas/Panel/score: 1 : 0", Screen("wait 1"));
        screen = Screen("wait 2.5");
        Assert.Contains("Player2 at (2, 1, 0)", screen);
        Assert.DoesNotContain("Panel", screen);
        Assert.Equal((1, 0), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void RedWinningAQuickMatchGoesOnToGame3()
    {
        Select.isquickgame = true;
        // Turn 2 gives red the move; card 13 on Keypad1 shoves Player1 off from x = -3.
        Set("turns", 2);
        Place(-3, 0, 2, 0);
        Hand(13, 0, 0, 0, 0, 0);
        string screen = Screen("press Keypad1", "wait 1");
        Assert.Contains("红方胜利", screen);
        Assert.Contains("方块竞技：探索", screen);
        Assert.StartsWith("scene Game3", Screen("wait 3"));
        Assert.Equal((0, 1), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void CameraKeysHelpAndMenu()
    {
        // KeypadMinus moves the camera 0.07 along z and KeypadPlus moves it back.
        Assert.Contains("Main Camera at (0, 0, 0.07)", Screen("press KeypadMinus"));
        Assert.Contains("Main Camera at (0, 0, 0)", Screen("press KeypadPlus"));
        Assert.Contains("image Canvas/Panelh", Screen("click Game2Help"));
        Assert.DoesNotContain("Panelh", Screen("click Game2Help"));
        Assert.StartsWith("scene MainMenu", Screen("click toMenu"));
    }

    [Fact]
    public void StepCardsMoveShoveAndUnderControlMoveTheOther()
    {
        // Cards 6 and 2 walk Player1 to x = 1; the second card 2 steps it into Player2's cell at x
        // = 2 and shoves Player2 to 3.
        Hand(6, 2, 2, 9, 24, 8);
        Assert.Contains("Player1 at (1, 1, 0)", Screen("press Q", "press W"));
        Assert.Contains("Player1 at (2, 1, 0) scale (1, 1, 1)\nPlayer2 at (3, 1, 0)", Screen("press E"));
        // Cards 9 and 24 bring up the control state; with moveplus at 1, the last card then moves
        // Player2 three units along z.
        Assert.Contains("控制", Screen("press R", "press T"));
        Set("moveplus", 1);
        Assert.Contains("Player1 at (-1, 1, 0) scale (1, 1, 1)\nPlayer2 at (3, 1, -3)", Screen("press Y"));
    }

    [Fact]
    public void PushCardsShoveAlongARowOrColumn()
    {
        Set("energy", 5);
        Place(-3, 0, -2, 0);
        Hand(13, 33, 14, 33, 31, 15);
        // Cards 13 and 33 shove Player2 from x = -2 to -1, and 14 and 33 carry it on to 3.
        Assert.Contains("Player2 at (-1, 1, 0)", Screen("press Q", "press W"));
        Assert.Contains("Player2 at (3, 1, 0)", Screen("press E", "press R"));
        GameObject.Find("Player1").transform.position = new Vector3(3, 1, -3);
        Set("pushplus", 1);
        // With Player1 at (3, 1, -3) and pushplus at 1, cards 31 and 15 push Player2 up its column
        // to z = 3, spending all 5 energy.
        string screen = Screen("press T", "press Y");
        Assert.Contains("Player2 at (3, 1, 3)", screen);
        Assert.Contains("剩余能量 0", screen);
    }

    [Fact]
    public void PullAndSeparateCards()
    {
        Set("energy", 5);
        Hand(16, 16, 28, 17, 29, 0);
        string[] keys = { "Q", "W", "E", "R", "T" };
        float[][] from = { new float[] { -2, 0, 1, 0 }, new float[] { -2, 0, 1, 1 }, new float[] { -3, 0, 2, 0 }, new float[] { -1, 0, 0, 0 }, new float[] { 0, -1, 0, 1 } };
        string[] to = { "(-1, 1, 0)|(0, 1, 0)", "(-2, 1, 0)|(1, 1, 1)", "(-1, 1, 0)|(0, 1, 0)", "(-2, 1, 0)|(1, 1, 0)", "(0, 1, -3)|(0, 1, 3)" };
        for (int i = 0; i < keys.Length; i++)
        {
            Place(from[i][0], from[i][1], from[i][2], from[i][3]);
            string[] at = to[i].Split('|');
            // For example, card 16 with the players at x = -2 and 1 pulls each one unit closer,
            // leaving them at -1 and 0.
            Assert.Contains("Player1 at " + at[0] + " scale (1, 1, 1)\nPlayer2 at " + at[1], Screen("press " + keys[i]));
        }
    }

    [Fact]
    public void BlinkSwapAndStrikeCards()
    {
        Set("energy", 6);
        Hand(18, 21, 22, 39, 37, 21);
        Place(-3, 0, 2, 1);
        // Card 18 lands Player1 one unit short of Player2 at (2, 1, 1).
        Assert.Contains("Player1 at (1, 1, 1)", Screen("press Q"));
        Place(-1, 0, 1, 0);
        Assert.Contains("Player1 at (1, 1, 0) scale (1, 1, 1)\nPlayer2 at (-3, 1, 0)", Screen("press W"));
        Place(-3, 0, 0, 0);
        Assert.Contains("Player1 at (-3, 1, 0) scale (1, 1, 1)\nPlayer2 at (2, 1, 0)", Screen("press E"));
        Place(-3, 0, 0, 0);
        // Card 39 moves both players, puts up lock1 and spends the last of the 6 energy.
        string screen = Screen("press R");
        Assert.Contains("Player1 at (1, 1, 0) scale (1, 1, 1)\nPlayer2 at (3, 1, 0)", screen);
        Assert.Contains("image Canvas/lock1", screen);
        Assert.Contains("剩余能量 0 ", screen);
        Place(-3, 0, 0, 0);
        Assert.Contains("Player1 at (-3, 1, 0) scale (1, 1, 1)\nPlayer2 at (0, 1, 0)", Screen("press T"));
        Set("energy", 1);
        // Card 21 worked at W, but with energy 1 the positions after T stay unchanged.
        Assert.Contains("Player1 at (-3, 1, 0) scale (1, 1, 1)\nPlayer2 at (0, 1, 0)", Screen("press Y"));
    }

    [Fact]
    public void EnergyTimeAndStateCards()
    {
        Set("energy", 0);
        Set("steptimer", 30f);
        Hand(20, 27, 30, 25, 0, 0);
        // Card 20 brings energy from 0 to 2 and card 27 brings it to 5, the shown time rising from
        // 34 to 44.
        Assert.Contains("剩余能量 2 剩余时间 34", Screen("press Q"));
        Assert.Contains("剩余能量 5 剩余时间 44", Screen("press W"));
        Assert.Contains("剩余能量 5 剩余时间 44 移动加成 0 击退加成 0 状态 振奋", Screen("press E"));
        Place(-2, 0, 0, 0);
        string screen = Screen("press R");
        // Card 25 adds a second state and leaves Player2 at (2, 1, 0).
        Assert.Contains("剩余能量 5 剩余时间 44 移动加成 0 击退加成 0 状态 压制 振奋", screen);
        Assert.Contains("Player2 at (2, 1, 0)", screen);
    }

    [Fact]
    public void RedealCardsAndTheEveryThirdCardBonus()
    {
        // Card 38 puts up lock2, then card 19 clears the locks and deals a new hand.
        Hand(38, 0, 19, 0, 0, 0);
        Assert.Contains("image Canvas/lock2", Screen("press Q"));
        Assert.DoesNotContain("lock", Screen("press E"));
        Assert.NotEqual(new int[6], Get<int[]>("cardindex"));
        Hand(34, 0, 0, 0, 0, 0);
        Assert.Contains("image Canvas/lock1", Screen("press Q"));
        // State 2 turns on the every-third-card counter, which statecardcount shows.
        Get<bool[]>("state")[2] = true;
        Set("cardcount", 0);
        Hand(20, 20, 20, 1, 1, 1);
        Text counter = Get<GameObject>("statecardcount").GetComponent<Text>();
        Do("press W");
        Assert.Equal("1/3", counter.text);
        Do("press E");
        Assert.Equal("2/3", counter.text);
        // Reopening every slot lets Q play again, and that third card resets the counter to 0/3.
        Set("cardactive", new[] { true, true, true, true, true, true });
        Do("press Q");
        Assert.Equal("0/3", counter.text);
    }
}
