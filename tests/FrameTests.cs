/*
 * Exercises the shared game frame through Level: pickups into ItemPack slots, item drops onto
 * targets, and input gated by ui.isGameStart. It also covers object lookup with GetObj, panning
 * between the two screens, and the lose and win endings. Each test builds a fresh Level and drives
 * it only through taps, drags and timed Run calls, then reads results from shown objects, pack
 * contents and PlayerPrefs keys.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's frame: the pack, the item rules, touches, the arrows, the endings, sound.</summary>
public class FrameTests
{
    [Fact]
    public void TapPicksUpIntoTheNextFreeSlot()
    {
        var L = new Level("Player -PlayerJi Sun");
        // The Sun object carries Prop id 160, so tapping it is a pickup of that id.
        L.Add<Sun>("Sun", s => s.Action).gameObject.AddComponent<Prop>().id = 160;
        // Item 101 is given first to fill slot 0, so the pickup must land in slot 1.
        L.Give(101);
        L.Play();
        Assert.True(L.Tap("Sun"));
        // Level names every item sprite after its id, so the slot's sprite name proves which item
        // went in.
        Assert.True(L.pack.IsContainsItem(160) && L.pack.slots[1].enabled && L.pack.slots[1].sprite.name == "160");
        Assert.True(L.Shown("PlayerJi") && !L.Shown("Player") && !L.Shown("Sun"));
    }

    [Fact]
    public void ItemIdPicksTheReactionAndTheFormDecidesPackAndLock()
    {
        var L = new Level("Win -Mi -Mi2 Player -PlayerKeNanNo Boss -BossQuestion BossArea ShiZijia2");
        L.Add<Windows>("Win");
        L.Add<Player>("Player");
        L.Add<Boss>("BossArea");
        L.Play();
        // Dropping 179 on Win gets no reaction: it stays in the pack, Mi stays hidden and input is
        // not locked.
        L.Use(179, "Win");
        Assert.True(L.pack.IsContainsItem(179) && !L.Shown("Mi") && L.ui.isGameStart);
        // Dropping 140 on the same target shows Mi and uses the item up, still without locking
        // input.
        L.Use(140, "Win");
        Assert.True(L.Shown("Mi") && !L.pack.IsContainsItem(140) && L.ui.isGameStart);
        // Dropping 142 on BossArea keeps the item and leaves ShiZijia2 hidden.
        L.Use(142, "BossArea");
        Assert.True(!L.Shown("ShiZijia2") && L.pack.IsContainsItem(142));
        // Dropping 107 on Player uses it up and locks input, while 142 from the earlier drop is
        // still held.
        L.Use(107, "Player");
        Assert.True(L.Shown("PlayerKeNanNo") && !L.pack.IsContainsItem(107) && L.pack.IsContainsItem(142) && !L.ui.isGameStart);
        // After every drop, no item may be left mid-drag.
        Assert.Null(L.pack.dragItem);
    }

    [Fact]
    public void TouchesMissImagesTurnedOffAndTapsWaitForTheInputLock()
    {
        var L = new Level("BossArea -BossMang Player -PlayerWin Boss -9992 Wall -RenZhe -Bu -RenZhe2 RenZhe2End");
        L.Add<Boss>("BossArea");
        L.Add<Wall>("Wall", w => w.Action);
        L.Play();
        L.Use(118, "BossArea");
        L.Use(102, "BossArea");
        // Of the two drops on BossArea, the result shows BossMang, keeps 102 and leaves 9992
        // hidden.
        Assert.True(L.Shown("BossMang") && L.pack.IsContainsItem(102) && !L.Shown("9992"));
        // With the input flag cleared by hand, the Wall tap must change nothing. Setting the flag
        // back lets the same tap show RenZhe and lock input again.
        L.ui.isGameStart = false;
        L.Tap("Wall");
        Assert.False(L.Shown("RenZhe"));
        L.ui.isGameStart = true;
        Assert.True(L.Tap("Wall") && L.Shown("RenZhe") && !L.ui.isGameStart);
    }

    [Fact]
    public void GetObjFindsHiddenObjectsAtAnyDepth()
    {
        var L = new Level("-Group Win");
        // Deep sits under the hidden Group and is hidden itself, so GetObj must search inactive
        // descendants below the first level.
        Level.Obj("Deep", L["Group"]).SetActive(false);
        var win = L.Add<Windows>("Win");
        L.Play();
        Assert.True(win.GetObj("Deep") != null && win.GetObj("Group") != null && win.GetObj("Nothing") == null);
    }

    [Fact]
    public void ArrowsPanBetweenTheTwoScreens()
    {
        // Level creates Left inactive, so a left tap fails before any pan.
        var L = new Level("Player").Play();
        Assert.False(Host.Tap(L.left));
        Assert.True(Host.Tap(L.right));
        L.Run(0.15f);
        // 0.15 s into the pan, the scene is strictly between 0 and -1920. At 0.35 s it sits
        // exactly at -1920, with the arrows swapped.
        Assert.InRange(L.scene.transform.localPosition.x, -1919, -1);
        L.Run(0.2f);
        Assert.True(L.scene.transform.localPosition.x == -1920 && L.left.activeSelf && !L.right.activeSelf);
        Assert.True(Host.Tap(L.left));
        L.Run(0.4f);
        Assert.True(L.scene.transform.localPosition.x == 0 && L.right.activeSelf && !L.left.activeSelf);
    }

    /// <summary>Also YinShuiJi's tap, and HidePlayer.</summary>
    [Fact]
    public void LosingPlaysTheOverSceneThenLeavesTheLevelForTheMenu()
    {
        var L = new Level("YinShuiJi Player PlayerWin -PlayerShen -Dian");
        L.Add<YinShuiJi>("YinShuiJi", y => y.Action);
        L.Play();
        // The tap hides both Player objects and shows PlayerShen. By 0.55 s the level is lost
        // under that ending.
        L.Tap("YinShuiJi");
        Assert.True(!L.Shown("Player") && !L.Shown("PlayerWin") && L.Shown("PlayerShen"));
        L.Run(0.55f);
        L.Lost("漏电的手机");
        Assert.True(L.Shown("Dian") && !L.Shown("PlayerShen"));
        // Counted from the check after the loss, Over shows XiaoHuang at 1.9 s and the run objects
        // replace it by 2.1 s. The menu stays closed at 7.7 s and opens by 8.2 s, when Over is
        // closed and no Scene object is left under the canvas.
        var over = L.over.GetComponent<Over>();
        L.Run(1.9f);
        Assert.True(over.GetObj("XiaoHuang").activeSelf);
        L.Run(0.2f);
        Assert.True(over.GetObj("XiaoHuangRun").activeSelf && over.GetObj("MuscleMenRun").activeSelf && !over.GetObj("XiaoHuang").activeSelf);
        L.Run(5.6f);
        Assert.False(L.menu.activeSelf);
        L.Run(0.5f);
        Assert.True(L.menu.activeSelf && !L.over.activeSelf && L.canvas.GetComponentsInChildren<Transform>(true).All(t => t.name != "Scene"));
    }

    [Fact]
    public void WinningUnlocksTheNextLevelAndRecommendsAGame()
    {
        // With level 3, the win is expected to store the Level4 key.
        var L = new Level("DoorClose -DoorOpen PlayerWin -PlayerRun PlayerRunEnd Player -BossFind", level: 3);
        L.Add<Door>("DoorClose", d => d.Action).successAchievementName = "溜了";
        var panel = L.success.GetComponent<Success>();
        // The Success panel's OnBtn is wired to a Button added here, so Host.Tap can press the
        // panel.
        L.success.AddComponent<Button>().onClick.AddListener(panel.OnBtn);
        L.Play();
        Assert.True(L.Tap("DoorClose") && L.Shown("PlayerRun") && !L.Shown("PlayerWin") && L.Shown("DoorOpen"));
        L.Won("溜了");
        Assert.True(PlayerPrefs.HasKey("Level4") && !panel.succeed.activeSelf);
        // Single requires the shown image to match exactly one of Level's two GameUrl entries.
        // Pressing the panel must open that entry's url.
        GameUrl shown = panel.game.games.Single(g => g.sprite == panel.image.sprite);
        Assert.True(Host.Tap(L.success) && Application.lastOpenedURL == shown.url);
        L.Run(1.1f);
        Assert.False(L.Shown("PlayerRun"));
    }
}
