/*
 * Drives Game1 through the Session helpers: each test sends presses, holds, waits and clicks, then
 * checks the text that Screen returns or the players' fields. The constructor zeroes the score and
 * clicks into Game1 from the menu, so every test starts with Player1 at (-1, 1, 0) and Player2 at
 * (1, 1, 0).
 */
using UnityEngine;
using Xunit;

public class Game1Tests : Session
{
    public Game1Tests()
    {
        // The scores are reached through the Select type, so they carry over between tests unless
        // reset here; the round-end tests count from 0 : 0.
        Select.p1score = Select.p2score = 0;
        Do("click Button_Play", "click m1");
    }

    [Fact]
    public void PlayersMoveAtTheirSpeed()
    {
        // Holding D for 0.5 s carries Player1 from x = -1 to 0; with speed 1, Player2 covers one
        // unit of z in one second of UpArrow.
        Assert.Contains("Player1 at (0, 1, 0)", Screen("hold D 0.5"));
        Player2.speed = 1;
        Assert.Contains("Player2 at (1, 1, 1)", Screen("hold UpArrow 1"));
    }

    [Fact]
    public void PushShovesTheOtherShrinksThePlaneAndRollsAState()
    {
        string screen = Screen("press G");
        Assert.Contains("Player2 at (2, 1, 1)", screen);
        Assert.Contains("Plane at (0, 0, 0) scale (0.85, 1, 0.85)", screen);
        Assert.Contains("text Canvas/Player1_Skill1_CoolTime: 准备中", screen);
        // Takes the one character after the state image prefix, which is the state this push
        // rolled.
        string state = screen.Split("image Canvas/Player1_state: Game1/#")[1].Substring(0, 1);
        // Each state sets its own push and speed: 1 gives (180, 1), 2 gives (20, 3), any other
        // gives (60, 2); only state 3 silences.
        Assert.Equal(state == "1" ? (180, 1) : state == "2" ? (20, 3) : (60, 2), (Player1.push, Player1.speed));
        Assert.Equal(state == "3", Player1.silent);
        // State 1 grows Player1 to 1.5, state 2 shrinks it to 0.17, and otherwise it keeps its 0.5
        // scale and its place.
        Assert.Contains(state == "1" ? "scale (1.5, 1.5, 1.5)" : state == "2" ? "scale (0.17, 0.17, 0.17)" : "Player1 at (-1, 1, 0) scale (0.5,", screen);

        // A second G during the cooldown does nothing, so the plane stays at 0.85 and does not
        // shrink again.
        Assert.Contains("Plane at (0, 0, 0) scale (0.85, 1, 0.85)", Screen("press G"));
        Assert.Contains("text Canvas/Player1_Skill1_CoolTime: 就绪", Screen("wait 2"));
    }

    [Fact]
    public void Player2PushesPlayer1Away()
    {
        string screen = Screen("press Keypad1");
        Assert.Contains("Player1 at (-2, 1, 1)", screen);
        Assert.Contains("scale (0.85, 1, 0.85)", screen);
        Assert.Contains("text Canvas/Player2_Skill1_CoolTime: 准备中", screen);
        Assert.Contains("image Canvas/Player2_state: Game1/#", screen);
    }

    [Fact]
    public void APushOutOfReachMissesButStillCosts()
    {
        // Player2 runs three units in 1.5 s, from x = 1 to 4; the push misses it, yet the plane
        // still shrinks.
        string screen = Screen("hold RightArrow 1.5", "press G");
        Assert.Contains("Player2 at (4, 1, 0)", screen);
        Assert.Contains("scale (0.85, 1, 0.85)", screen);
    }

    [Fact]
    public void AFallenPlayerCannotPush()
    {
        // 2.5 s of A carry Player1 off the plane; once it has fallen, G leaves the plane at full
        // scale.
        Assert.Contains("Plane at (0, 0, 0) scale (1, 1, 1)", Screen("hold A 2.5", "wait 0.7", "press G"));
    }

    [Fact]
    public void TeleportLandsBesideTheOtherAndTheNextFrameRollsASkill()
    {
        // Skill 1 teleports Player1 to half a unit short of Player2, at x = 0.5.
        Player1.randskill1 = 1;
        string screen = Screen("press H");
        Assert.Contains("Player1 at (0.5, 1, 0)", screen);
        Assert.Contains("scale (0.85, 1, 0.85)", screen);
        Assert.Contains("text Canvas/Player1_Skill2_CoolTime: 准备中", screen);
        // Every roll is a skill with an icon, for both players.
        for (int i = 0; i < 20; i++)
        {
            Place(-1, 0, 1, 0);
            GameObject.Find("Plane").transform.localScale = new Vector3(1, 1, 1);
            screen = Screen("wait 2", "press H", "press Keypad2");
            // The trailing newline pins the whole skill number, so a roll of 1 cannot match a
            // longer id that starts with 1.
            Assert.Contains("image Canvas/Player1_Skill2: Game1/" + Player1.randskill1 + "\n", screen);
            Assert.Contains("image Canvas/Player2_Skill2: Game1/" + Player2.randskill2 + "\n", screen);
        }
    }

    [Fact]
    public void PullAndSeparateMoveBothPlayers()
    {
        Player1.randskill1 = 2;
        // Skill 2 draws the pair to x = 0, leaving Player1 at z = 1 and Player2 at z = -1.
        Assert.Contains("Player1 at (0, 1, 1) scale (0.5, 0.5, 0.5)\nPlayer2 at (0, 1, -1)", Screen("press H"));
        Player2.randskill2 = 3;
        // Skill 3 moves each player one more unit away on both x and z.
        Assert.Contains("Player1 at (1, 1, 2) scale (0.5, 0.5, 0.5)\nPlayer2 at (-1, 1, -2)", Screen("press Keypad2"));
        Player2.randskill2 = 1;
        // After the 2 s wait, skill 1 teleports Player2 half a unit beside Player1, to (1.5, 1,
        // 2).
        Assert.Contains("Player2 at (1.5, 1, 2)", Screen("wait 2", "press Keypad2"));
    }

    [Fact]
    public void TheSecondSkillIsRefusedWhileSilentAndDuringItsCooldown()
    {
        Player1.silent = true;
        Assert.Contains("Player1 at (-1, 1, 0)", Screen("press H"));
        Player1.silent = false;
        Player1.randskill1 = 1;
        Do("press H");
        // The frame after a use rolls a new skill, so the teleport is chosen again before the
        // cooldown check.
        Player1.randskill1 = 1;
        // Walking 0.5 s takes Player1 from 0.5 to 1.5; H within the cooldown leaves it there.
        Assert.Contains("Player1 at (1.5, 1, 0)", Screen("hold D 0.5", "press H"));
    }

    [Fact]
    public void AFallEndsTheRoundScoresOnceAndReloads()
    {
        // Player2 walks off the right edge, so blue wins; the score shows a second later.
        string screen = Screen("hold RightArrow 2.5", "wait 1");
        Assert.Contains("text Canvas/Panel/winner: <color=#3c62ac>蓝方胜利</color>", screen);
        Assert.Contains("text Canvas/Panel/score: 1 : 0", Screen("wait 1"));
        // Two more seconds reload the scene, putting Player2 back at its start with no panel.
        Assert.Contains("Player2 at (1, 1, 0)", Screen("wait 2"));
        Assert.DoesNotContain("Panel", Screen("wait 0.1"));
        // The scores prove the fall was counted exactly once.
        Assert.Equal((1, 0), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void Player1FallingWinsForRedAndAQuickMatchGoesOnToGame2()
    {
        // In a quick match a red win shows the next game's title and loads Game2 after 3 s.
        Select.isquickgame = true;
        string screen = Screen("hold A 2.5", "wait 1");
        Assert.Contains("红方胜利", screen);
        Assert.Contains("方块竞技：突袭", screen);
        Assert.StartsWith("scene Game2", Screen("wait 3"));
        Assert.Equal((0, 1), (Select.p1score, Select.p2score));
    }

    [Fact]
    public void HelpOpensAndClosesAndToMenuReturns()
    {
        Assert.Contains("image Canvas/Panelh", Screen("click Game1Help"));
        Assert.DoesNotContain("Panelh", Screen("click Game1Help"));
        Assert.StartsWith("scene MainMenu", Screen("click toMenu"));
    }
}
