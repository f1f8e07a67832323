/*
 * Checks the end-of-level door script and the tutorial path that leads to it. Each test builds a
 * Level from a space-separated name list and wires a Door method to the DoorClose button. It plays
 * the level and reads the outcome from the objects shown, the input flag ui.isGameStart and the
 * ending keys stored in PlayerPrefs. The Door helper fixes the common start: swap in a pose, tap
 * the door, and require DoorOpen with input locked. Longer sequences are then followed with
 * Level.Run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The door that ends each level, and the tutorial level's magnifier that leads to it.</summary>
public class DoorTests
{
    /// <summary>
    /// A leading '-' makes Level create the object hidden, so only DoorClose, Player, PlayerRunEnd
    /// and PlayerRun2End start shown.
    /// </summary>
    const string Names = "DoorClose -DoorOpen Player -PlayerWin -PlayerRun PlayerRunEnd -BossFind -PlayerKeNan -PlayerKeNanRun -PlayerTurn -Yes -PlayerLa3 -PlayerRun2 PlayerRun2End -PlayerNiuLang";

    /// <summary>
    /// tap chooses which Door method the button calls, so one helper serves every level's variant.
    /// pose names the object left shown in Player's place.
    /// </summary>
    static Level Door(System.Func<Door, UnityEngine.Events.UnityAction> tap, string pose)
    {
        var L = new Level(Names);
        // Both names are set so that endings recorded under them can be checked by Won and Lost;
        // some variants below expect other ending names.
        var door = L.Add<Door>("DoorClose", tap);
        (door.successAchievementName, door.failAchievementName) = ("跑了", "被抓");
        L.Play();
        // The swap happens after Play's frame and before the tap, so the chosen pose is the only
        // one of these shown when the door is tapped.
        if (pose != "Player")
        {
            L["Player"].SetActive(false);
            L[pose].SetActive(true);
        }
        // Every variant must accept the first tap, show DoorOpen and lock input before the caller
        // checks the ending.
        Assert.True(L.Tap("DoorClose") && L.Shown("DoorOpen") && !L.ui.isGameStart);
        return L;
    }

    [Fact]
    public void TheHeroCaughtAtTheDoorLosesAsTheBossFadesIn()
    {
        var L = Door(d => d.Action, "Player");
        L.Lost("被抓");
        var bossFind = L["BossFind"].GetComponent<Image>();
        // BossFind is shown at once but with alpha 0, so the fade is checked through the Image
        // colour.
        Assert.True(L.Shown("BossFind") && bossFind.color.a == 0 && L.Shown("PlayerRun"));
        // Run(1.1f) steps 22 frames of 0.05 s. After that the alpha must be exactly 1 and
        // PlayerRunEnd must have replaced PlayerRun.
        L.Run(1.1f);
        Assert.True(bossFind.color.a == 1 && L.Shown("PlayerRunEnd") && !L.Shown("PlayerRun"));
        // Once the level is lost, the door must not accept another tap.
        Assert.False(L.Tap("DoorClose"));
    }

    [Fact]
    public void EachLevelsDoorWinsOnItsOwnPose()
    {
        // The method and the pose together pick the ending. ActionS23 wins only on PlayerWin, and
        // ActionS20 loses on PlayerWin but wins on Yes.
        Door(d => d.ActionS5, "PlayerKeNan").Won("跑了");
        Door(d => d.ActionS8, "PlayerTurn").Won("隐身跑路");
        Door(d => d.ActionS23, "PlayerWin").Won("分隔两地");
        Door(d => d.ActionS23, "PlayerNiuLang").Lost("被抓");
        Door(d => d.ActionS20, "PlayerWin").Lost("被抓");
        var L = Door(d => d.ActionS14, "Yes");
        Assert.True(L.Shown("PlayerRun") && !L.Shown("PlayerLa3"));
        L.Won("跑了");
        L = Door(d => d.ActionS20, "Yes");
        Assert.True(!L.Shown("Player") && L.Shown("PlayerRun"));
        L.Won("跑了");
    }

    [Fact]
    public void TheLastDoorTakesThreeTapsThroughTheNight()
    {
        // Adds the night-sequence objects; only H starts shown.
        var L = new Level(Names + " -BanWan -ShenYe H -H2 -H3 -Black2 -bg3 -bg4");
        L.Add<Door>("DoorClose", d => d.ActionS24);
        L.Play();
        L.Tap("DoorClose");
        L.Run(1.1f);
        // 1.1 s after the first tap, the second tap either fails or BanWan is still hidden.
        Assert.False(L.Tap("DoorClose") && L.Shown("BanWan"));
        // At 2.1 s in total the first stage is over: H2 replaces H, BanWan shows and input is back
        // for the next tap.
        L.Run(1f);
        Assert.True(L.Shown("BanWan") && L.Shown("H2") && !L.Shown("H") && L.Shown("Player") && L.ui.isGameStart);
        L.Tap("DoorClose");
        L.Run(2.1f);
        Assert.True(L.Shown("ShenYe") && L.Shown("H3") && !L.Shown("BanWan") && L.ui.isGameStart);
        L.Tap("DoorClose");
        L.Run(2.1f);
        // After the third tap, bg3 replaces ShenYe and the right arrow is hidden, but no success
        // panel shows yet. bg4 follows 4 s later, before the win.
        Assert.True(L.Shown("bg3") && !L.Shown("ShenYe") && !L.right.activeSelf && !L.success.activeSelf);
        L.Run(4f);
        Assert.True(L.Shown("bg4") && !L.Shown("bg3"));
        L.Won("翘班成功");
    }

    [Fact]
    public void TheTutorialLeadsFromTheMagnifierToTheDoor()
    {
        // level 25 is passed, yet after Play the first assertion expects ui.currentLevel to read
        // 1.
        var L = new Level(Names + " Boss -BossFire Light -Light2 -FangDaJing2 Light0 Magnifier Tutorial -S1 -S2 -S3 -S4 -S5 -S6 -Hand End1", level: 25);
        // DoorClose starts with raycastTarget off; the last assertion expects a tap on it to
        // succeed by step S5.
        L["DoorClose"].GetComponent<Image>().raycastTarget = false;
        // PlayerWin starts shown here, unlike in Names, because WinPose requires it later.
        L["PlayerWin"].SetActive(true);
        L.Add<FangDaJing>("Light0");
        var magnifier = L.Add<FangDaJing>("Magnifier", f => f.Action);
        // Id 101 is what the pickup puts in the pack and what Use later drags onto Light0.
        magnifier.gameObject.AddComponent<Prop>().id = 101;
        var tutorial = L.Add<Tutorial>("Tutorial");
        tutorial.steps = new[] { L["S1"], L["S2"], L["S3"], L["S4"], L["S5"], L["S6"] };
        (tutorial.hand, tutorial.end1) = (L["Hand"], L["End1"].transform);
        L.Add<Door>("DoorClose", d => d.Action);
        L.Play();
        var (left, right) = (L.left.GetComponent<Button>(), L.right.GetComponent<Button>());
        Assert.True(L.ui.currentLevel == 1 && !left.interactable && !right.interactable && L.Shown("S1"));
        L.Tap("Magnifier");
        Assert.True(L.pack.IsContainsItem(101) && !L.Shown("Magnifier") && L.Shown("S2") && right.interactable);
        // The right arrow hides S2 at once, and S3 appears only after 0.35 s of stepping.
        Host.Tap(L.right);
        Assert.False(L.Shown("S2") || L.Shown("S3"));
        L.Run(0.35f);
        Assert.True(L.Shown("S3") && L.Shown("Hand"));
        // Dropping 101 on Light0 uses it up and locks input. After 1.05 s, BossFire has replaced
        // Boss, S4 shows and the left arrow works.
        L.Use(101, "Light0");
        Assert.True(L.Shown("FangDaJing2") && !L.Shown("Hand") && !L.ui.isGameStart && !L.pack.IsContainsItem(101));
        L.Run(1.05f);
        Assert.True(L.Shown("BossFire") && !L.Shown("Boss") && L.Shown("S4") && left.interactable);
        L.WinPose();
        Host.Tap(L.left);
        L.Run(0.35f);
        // At S5 the door tap moves on to S6, and input stays enabled with no success panel.
        Assert.True(L.Shown("S5") && L.Tap("DoorClose") && L.Shown("S6") && L.ui.isGameStart && !L.success.activeSelf);
    }
}
