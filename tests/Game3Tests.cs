/*
 * Plays stage three through typed commands, reaching known hands by writing the stage script's
 * private fields with Session's Set and Get, then checking the printed screen. Each test starts a
 * fresh host, opens Game3 from the main menu with scores at zero, and starts at turn counter zero.
 * DrawUntil repeats a turn's first draw until it shows a wanted card.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Game3Tests : Session
{
    /// <summary>Opens Game3 with blue to move.</summary>
    public Game3Tests()
    {
        // Scores are zeroed before the stage opens, so a later "1 : 0" counts from nothing.
        Select.p1score = Select.p2score = 0;
        Do("click Button_Play", "click m3");
        // Set and Get reflect on the type of game, so it must be assigned before either is used.
        game = GameObject.Find("Canvas").GetComponent<Game3>();
        Set("turns", 0);
    }

    /// <summary>Blue draws afresh, as the turn's first card, until the draw is card; other draws are undone.</summary>
    void DrawUntil(int card)
    {
        // Writing i == 0 forces at least one draw even when index 0 already holds card; after 500
        // misses the loop stops and the assert below fails rather than hanging.
        for (int i = 0; i < 500 && (i == 0 || Get<List<int>>("cardindex")[0] != card); i++)
        {
            // Emptying the hand and zeroing the counts and energies restores a turn with no cards,
            // so the press draws into index 0.
            Get<List<int>>("cardindex").Clear();
            Set("cardcount", 0);
            Set("colorcard", new int[4]);
            Set("gainenergy", 0);
            Set("p1energy", 0);
            Set("allowpick", true);
            Do("press Q");
        }
        Assert.Equal(card, Get<List<int>>("cardindex")[0]);
    }

    [Fact]
    public void DrawingFillsTheNextSlotUpToSeven()
    {
        // Slot order follows Board, so the seventh draw shows in Card0.
        string[] slots = { "Card1", "Card2", "Card3", "Card4", "Card5", "Card6", "Card0" };
        for (int i = 0; i < 7; i++)
        {
            Set("colorcard", new int[4]);
            Set("allowpick", true);
            string screen = Screen("press Q");
            // The trailing "\n" pins the whole sprite name, so card 1 cannot match "Game3/12".
            Assert.Contains("image Canvas/" + slots[i] + ": Game3/" + Get<List<int>>("cardindex")[i] + "\n", screen);
            // The first five draws may be 0 to 12; the last two only 0 to 11.
            Assert.InRange(Get<List<int>>("cardindex")[i], 0, i < 5 ? 12 : 11);
            // Blue's energy may be any whole number, negative included; red's stays 0.
            Assert.Matches("text Canvas/energypoint: 蓝方能量 -?[0-9]+ : 0 红方能量", screen);
        }
        Set("allowpick", true);
        // An eighth allowed press must still leave seven cards.
        Do("press Q");
        Assert.Equal(7, Get<List<int>>("cardindex").Count);
    }

    [Fact]
    public void Card10EndsDrawingAndCard12BlocksEndingTheTurn()
    {
        DrawUntil(10);
        Do("press Q");
        Assert.Single(Get<List<int>>("cardindex"));
        Assert.Contains("第2回合", Screen("press W"));
        Set("turns", 0);
        DrawUntil(12);
        // The first card is a 12 here, so ending the turn must not reach round three.
        Assert.DoesNotContain("第3回合", Screen("press W"));
        List<int> drawn = Get<List<int>>("cardindex");
        // drawn is the live list, so each press is seen; drawing goes on while the last card is a
        // 12.
        while (drawn[drawn.Count - 1] == 12)
        {
            Set("colorcard", new int[4]);
            Do("press Q");
        }
        Assert.Contains("第3回合", Screen("press W"));
    }

    [Fact]
    public void AnOverloadLocksTheKeysThenPassesTheTurnUnplayed()
    {
        DrawUntil(6);
        // The 0.1-second wait lets the frames after the draw show blue's energy at 4.
        Assert.Contains("蓝方能量 4 : 0", Screen("wait 0.1"));
        // The added card, extra energy and two cards of the last colour bring the hand into
        // overload.
        Get<List<int>>("cardindex").Add(3);
        Set("gainenergy", 5);
        Set("colorcard", new[] { 0, 0, 0, 2 });
        string screen = Screen("wait 0.5");
        Assert.Contains("text Canvas/stoptip: 过载！1秒后结束回合", screen);
        // Presses during the overload must neither draw nor end the turn, so the hand keeps 2
        // cards.
        Do("press Q", "press W");
        Assert.Equal(2, Get<List<int>>("cardindex").Count);
        // At 60 frames a second, 1.6 seconds is 96 frames, past the one-second warning; blue must
        // gain nothing and stay at x = -2.
        screen = Screen("wait 1.6");
        Assert.Contains("text Canvas/step: <color=#bd5959>红方回合</color>", screen);
        Assert.Contains("蓝方能量 4 : 0 红方能量", screen);
        Assert.Contains("Player1 at (-2, 1, 0)", screen);
        Assert.DoesNotContain("stoptip", screen);
    }

    [Fact]
    public void EndingATurnPlaysTheDrawnCardsInOrderAndBanksTheEnergy()
    {
        Set("cardindex", new List<int> { 3, 1, 7, 8, 9, 11 });
        Set("cardcount", 6);
        Set("gainenergy", 4);
        Set("p2energy", 5);
        string screen = Screen("press W");
        Assert.Contains("Player1 at (0, 1, 0) scale (1, 1, 1)\nPlayer2 at (3, 1, 0)", screen);
        Assert.Contains("蓝方能量 16 : 2 红方能量", screen);
        Assert.Contains("text Canvas/step: <color=#bd5959>红方回合</color>", screen);
        Assert.Contains("text Canvas/stepcount: 第2回合", screen);
        // Resources.Load names a sprite after its path, so Card0 shows "Game3/x".
        Assert.Contains("image Canvas/Card0: Game3/x", screen);
    }

    [Fact]
    public void RedsCardsMoveTheOtherWayWithItsOwnKeys()
    {
        Set("turns", 1);
        // With turns at 1 red moves; Place sets blue at x = -3 and red at x = 0 before red draws.
        Place(-3, 0, 0, 0);
        Do("press Keypad1");
        Assert.Single(Get<List<int>>("cardindex"));
        Set("p2energy", 0);
        Set("cardindex", new List<int> { 4, 7, 2, 5 });
        Set("colorcard", new int[4]);
        Set("gainenergy", 0);
        Set("allowjump", true);
        string screen = Screen("press Keypad2");
        Assert.Contains("Player1 at (-2, 1, 0) scale (1, 1, 1)\nPlayer2 at (2, 1, 0)", screen);
        Assert.Contains("蓝方能量 0 : 3 红方能量", screen);
        Assert.Contains("text Canvas/step: <color=#3c62ac>蓝方回合</color>", screen);
    }

    [Fact]
    public void SixtyEnergyWinsAndTheStageReloads()
    {
        Set("p1energy", 58);
        Set("gainenergy", 2);
        string screen = Screen("press W", "wait 1");
        Assert.Contains("text Canvas/Panel/winner: <color=#3c62ac>蓝方胜利</color>", screen);
        Assert.Contains("text Canvas/Panel/score: 1 : 0", Screen("wait 1"));
        screen = Screen("wait 1.5");
        Assert.Contains("蓝方能量 0 : 0 红方能量", screen);
        Assert.DoesNotContain("Panel", screen);
        Assert.Equal((1, 0), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void BlueFallingWinsForRedAndAQuickMatchGoesOnToGame1()
    {
        Select.isquickgame = true;
        // The board is 7 wide at origin, so it reaches x = ±3.5; blue at x = -5 lies off it and
        // Fall drops it, while red at x = 2 stays.
        Place(-5, 0, 2, 0);
        string screen = Screen("wait 1");
        Assert.Contains("红方胜利", screen);
        Assert.Contains("方块竞技：核心", screen);
        Assert.StartsWith("scene Game1", Screen("wait 3"));
        Assert.Equal((0, 1), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void HelpOpensAndClosesAndToMenuReturns()
    {
        // The same button both opens and closes the help panel.
        Assert.Contains("image Canvas/Panelh", Screen("click Game2Help"));
        Assert.DoesNotContain("Panelh", Screen("click Game2Help"));
        Assert.StartsWith("scene MainMenu", Screen("click toMenu"));
    }
}
