/*
 * Drives the player character through its public methods and the input messages SendMessage
 * delivers. After stepping frames it checks position, health bar, death count and the bonus and
 * malus readouts. Pushes are stamped with Unix seconds from Now, so a past stamp stands for an
 * older push.
 */
using System;
using System.IO;
using StarterAssets;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    private static long Now => DateTimeOffset.Now.ToUnixTimeSeconds();

    [Fact]
    public void ClickOnTheDoorOpensItAndASecondShutsIt()
    {
        LoadLevel();
        GameObject door = GameObject.Find("Door");
        door.SendMessage("OnMouseDown");
        Assert.Equal(90f, door.transform.eulerAngles.y);
        door.SendMessage("OnMouseDown");
        Assert.Equal(0f, door.transform.eulerAngles.y);
    }

    [Fact]
    public void DeathTurnsOnTheRagdollAndFiveSecondsLaterRevivesAtSpawnWithTheWorldReset()
    {
        LoadLevel();
        GameObject crate = GameObject.Find("Crate");
        // The crate is moved and hidden before the death so that the reset shows in its position
        // and active state afterwards.
        crate.transform.position = new Vector3(9f, 9f, 9f);
        crate.SetActive(false);
        Player.transform.position = new Vector3(5f, 0f, 5f);

        Player.GetComponent<PlayerInfo>().damage(150);

        Assert.Equal(1, UIManager.death);
        SteamUserStats.GetAchievement("DIE_ONCE", out bool achieved);
        Assert.True(achieved);
        Assert.False(Player.GetComponent<Animator>().enabled);
        Assert.False(Get<Rigidbody>("Ragdoll").isKinematic);
        // 48 frames of 0.1 s make 4.8 s, and the player is still dead. Four more frames reach 5.2
        // s, past the five seconds to revival.
        Frames(48);
        Assert.True(Player.GetComponent<PlayerInfo>().isDead());
        Frames(4);
        Assert.False(Player.GetComponent<PlayerInfo>().isDead());
        Assert.Equal(1f, Get<Image>("Health").fillAmount);
        Assert.True(Player.GetComponent<Animator>().enabled);
        Assert.Equal(new Vector3(0f, 1f, 0f), Player.transform.position);
        Assert.True(crate.activeSelf);
        Assert.Equal(new Vector3(3f, 0f, 2f), crate.transform.position);
    }

    [Fact]
    public void SuicideKillsThePlayerThroughTheImpactReceiver()
    {
        LoadLevel();
        // suicide goes through the impact receiver, so the player is dead at once and, one frame
        // later, expected above the spawn height of 1.
        Pause.suicide();
        Assert.True(Player.GetComponent<PlayerInfo>().isDead());
        Frames(1);
        Assert.True(Player.transform.position.y > 1f);
    }

    [Fact]
    public void MalusLevelUpKnocksThePlayerUpward()
    {
        LoadLevel();
        // One malus push is expected to reach level 2 at once and knock the player above 5 within
        // ten frames.
        Player.GetComponent<PlayerBonusMalusManager>().pushMalus(Now);
        Frames(10);
        Assert.True(Player.transform.position.y > 5f);
        Assert.Equal("2\n0/2", Get<Text>("MalusInfo").text);
    }

    [Fact]
    public void MoveInputMovesThePlayerAndFartherOnceABonusLevelIsReached()
    {
        LoadLevel();
        Player.SendMessage("OnMove", new Vector2(0f, 1f));
        Frames(10);
        float slow = Player.transform.position.z;
        // Ten 0.1 s frames give 2 units, a speed of 2 per second. After one bonus push and one
        // settling frame, the same ten frames must give 2.3, which is 15% farther.
        Assert.Equal(2f, slow, 3);
        Player.GetComponent<PlayerBonusMalusManager>().pushBonus(Now);
        Frames(1);
        float before = Player.transform.position.z;
        Frames(10);
        Assert.Equal(2.3f, Player.transform.position.z - before, 3);
    }

    [Fact]
    public void MenuInputOpensThePauseMenuAndClosesItOnlyAfterTheGuard()
    {
        LoadLevel();
        Player.SendMessage("OnMenu", 1f);
        Frames(1);
        Assert.True(Pause.gamePaused);
        Assert.True(Pause.gameObject.activeSelf);
        // No further input is sent. The pause is expected to hold through 0.5 s of frames after
        // opening and to be closed by 0.7 s.
        Frames(4);
        Assert.True(Pause.gamePaused);
        Frames(2);
        Assert.False(Pause.gamePaused);
        Assert.False(Pause.gameObject.activeSelf);
    }

    [Fact]
    public void DamageLowersTheHealthBarWithAHitSoundAndIsIgnoredWhileDead()
    {
        LoadLevel();
        PlayerInfo info = Player.GetComponent<PlayerInfo>();
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured only around the damage call and restored right after, so the
        // log holds that hit's sound line, hit1 or hit2.
        Console.SetOut(log);
        info.damage(30);
        Console.SetOut(console);
        Frames(1);
        Assert.Equal(0.7f, Get<Image>("Health").fillAmount, 3);
        Assert.Matches("sound: hit[12]", log.ToString());

        // The first 100 kills, and the second lands while dead and must not add a death.
        info.damage(100);
        info.damage(100);
        Assert.Equal(1, UIManager.death);
    }

    [Fact]
    public void BonusLevelsTakeTwoToTheLevelPointsAndUseBonusStepsDown()
    {
        LoadLevel();
        PlayerBonusMalusManager manager = Player.GetComponent<PlayerBonusMalusManager>();
        manager.pushBonus(Now);
        manager.pushBonus(Now);
        Frames(1);
        Assert.Equal("2\n1/2", Get<Text>("BonusInfo").text);
        Assert.Equal(0.5f, Get<Image>("BonusProgress").fillAmount);

        // Two uses in a row only take the point back. After a 300 ms pause, a third use drops the
        // level to 1.
        manager.useBonus();
        manager.useBonus();
        Frames(1);
        Assert.Equal("2\n0/2", Get<Text>("BonusInfo").text);
        System.Threading.Thread.Sleep(300);
        manager.useBonus();
        Frames(1);
        Assert.Equal("1\n0/1", Get<Text>("BonusInfo").text);
    }

    [Fact]
    public void BonusAndMalusLevelsDropByOneAMinuteWithoutPushes()
    {
        LoadLevel();
        PlayerBonusMalusManager manager = Player.GetComponent<PlayerBonusMalusManager>();
        // Stamps 61 s in the past put every push beyond a minute old, the condition for the
        // one-level drop the test expects.
        for (int i = 0; i < 3; i++) manager.pushBonus(Now - 61);
        for (int i = 0; i < 3; i++) manager.pushMalus(Now - 61);
        Frames(3);
        Assert.Equal("2\n0/2", Get<Text>("BonusInfo").text);
        Assert.Equal("2\n0/2", Get<Text>("MalusInfo").text);
    }

    [Fact]
    public void InputMessagesSetTheInputStateAndFocusReappliesTheCursorLock()
    {
        LoadLevel();
        StarterAssetsInputs input = Player.GetComponent<StarterAssetsInputs>();
        foreach (string action in new[] { "OnJump", "OnSprint", "OnFly", "OnGrapple", "OnMenu" }) Player.SendMessage(action, 1f);
        Player.SendMessage("OnLook", new Vector2(3f, 4f));
        Assert.True(input.jump && input.sprint && input.fly && input.grapple && input.menu);
        Assert.Equal(new Vector2(3f, 4f), input.look);
        input.cursorInputForLook = false;
        Player.SendMessage("OnLook", new Vector2(1f, 1f));
        Assert.Equal(new Vector2(3f, 4f), input.look);
        Player.SendMessage("OnJump", 0f);
        Assert.False(input.jump);

        // OnApplicationFocus is expected to reapply Locked only while cursorLocked is true; with
        // it false, the lock state stays None.
        Cursor.lockState = CursorLockMode.None;
        Player.SendMessage("OnApplicationFocus", true);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        input.cursorLocked = false;
        Player.SendMessage("OnApplicationFocus", true);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
