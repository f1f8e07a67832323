/*
 * Tests of the Boss and Player props. Each case builds a Level from the All name list, with only
 * the chosen names shown, adds the prop, starts play and uses an item id on it. Time is then
 * advanced, and the test checks which poses are shown, the value of ui.isGameStart, whether the
 * item has left the pack, and how the round ended: Lost with a reason, or WinPose.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossPlayerTests
{
    /// <summary>
    /// Space-separated; M1 and M2 are the two move targets, and BossArea is the Boss prop's own
    /// object.
    /// </summary>
    const string All = "9992 Apple2 AppleBox Boss Boss2 BossAngry BossBiTi BossDie1 BossDie2 BossHongHuang BossJiaoSha BossJing BossMang BossNo BossNoHongHuang BossNoJiaoSha BossPiao BossQiQiu BossQiQiu2 BossQiQiuEnd2 BossQiQiuQi BossQuestion BossShan BossShanAndSaoBa BossSingleQiQiu BossSingleQiQiuQI BossSleep BossSleep1 BossSleep2 BossTong BossXia BossYanJing BossYanJingAndSaoBa BossYanJingAndShan BossYanJingAndShanAndSaoBa BossYanJingAndShanAndSaoBaEnd BossZhi BossZhiCry Box BoxNo ColaPen ColaSea ColaSea2 FengOpen Fo FoNo FoSmile FoSmileDa HeartBad2 HeartGood2 JiaYa2 JiaYaBox KuLou KuLouTou2 KuLouTouBox No Player PlayerBang PlayerGui PlayerKeNan PlayerKeNanNo PlayerKeNanNoRun PlayerKeNanNoRunLeft PlayerKeNanRun2 PlayerLa3 PlayerNiuLang PlayerTurn PlayerWin Quan2 QuanBox QueQiao ShiZijia2 XiQue Yes YinHe BossArea M1 M2";

    /// <summary>Lays out every name, shown only the prop's own object o and those in on, then drops item id on o.</summary>
    static Level Drop<T>(string o, string on, int id, int lv) where T : BaseProp, new()
    {
        // o is added to on so that the prop's own object is always kept; with on empty, s also
        // holds "", which matches no name.
        var s = (on + " " + o).Split(' ');
        // Names not in s go to Level with a "-" prefix: for OnBoss("Boss Player", ...), Boss,
        // Player and BossArea pass bare, and each other name passes as "-" plus the name.
        var L = new Level(string.Join(" ", All.Split(' ').Select(n => s.Contains(n) ? n : "-" + n)), lv);
        var p = L.Add<T>(o);
        // M1 and M2 are handed to the prop as moveTranPos, whether it is a Boss or a Player.
        var m = new[] { L["M1"].transform, L["M2"].transform };
        if (p is Boss b) b.moveTranPos = m;
        if (p is Player q) q.moveTranPos = m;
        L.Play();
        // The test fails here if the level does not accept the item on o.
        Assert.True(L.Use(id, o));
        return L;
    }
    static Level OnBoss(string on, int id, int lv = 1) => Drop<Boss>("BossArea", on, id, lv);
    static Level OnPlayer(string on, int id) => Drop<Player>("Player", on, id, 1);

    /// <summary>No ending nor win pose yet 0.2 s before t; then runs to 0.1 s after t.</summary>
    static Level After(Level L, float t)
    {
        // For t = 2.5, runs 2.3 s, asserts that there is no ending and no PlayerWin, then runs to
        // 2.6 s; t = 0 skips both runs, so the checks that follow apply at once.
        if (t > 0) { L.Run(t - .2f); Assert.False(L.over.activeSelf || L.Shown("PlayerWin")); L.Run(.3f); }
        return L;
    }

    [Fact]
    public void Player107RunsOffAndLoses()
    {
        var L = OnPlayer("Boss", 107);
        // At once after item 107: ui.isGameStart is false, the item is gone, and PlayerKeNanNo and
        // BossQuestion replace Boss.
        Assert.True(!L.ui.isGameStart && !L.pack.IsContainsItem(107) && L.Shown("PlayerKeNanNo") && L.Shown("BossQuestion") && !L.Shown("Boss"));
        After(L, 2.5f).Lost("少东西进去");
        Assert.True(L.Shown("PlayerKeNanNoRunLeft") && !L.Shown("PlayerKeNanNoRun") && L.left.activeSelf);
    }

    [Fact]
    public void PlayerOtherItems()
    {
        var L = OnPlayer("Boss", 108);
        // BossDie1 is shown at 8.4 s while ui.isGameStart is still false; by 8.6 s it is true,
        // with PlayerKeNan and the right object shown and no ending.
        L.Run(8.4f);
        Assert.True(!L.ui.isGameStart && L.Shown("BossDie1") && !L.Shown("Boss") && !L.pack.IsContainsItem(108));
        L.Run(.2f);
        Assert.True(L.ui.isGameStart && L.Shown("PlayerKeNan") && !L.Shown("Player") && L.right.activeSelf && !L.over.activeSelf);
        L = OnPlayer("", 115);
        L.Run(1.9f);
        Assert.True(!L.ui.isGameStart && L.Shown("PlayerTurn") && !L.pack.IsContainsItem(115));
        L.Run(.2f);
        // By 2.1 s, PlayerTurn's image alpha is below 0.01 and ui.isGameStart is true again.
        Assert.True(L.ui.isGameStart && L["PlayerTurn"].GetComponent<Image>().color.a < .01f);
        L = After(OnPlayer("BossZhi KuLou", 170), 1.3f);
        L.WinPose();
        Assert.True(L.Shown("BossZhiCry") && !L.Shown("BossZhi"));
        // The same item 170 ends in a loss after about 5.3 s when XiQue is shown instead of KuLou.
        L = After(OnPlayer("BossZhi XiQue", 170), 5.3f);
        L.Lost("喜鹊在");
        Assert.True(L.Shown("QueQiao") && L.Shown("PlayerGui"));
        L = OnPlayer("", 170);
        // With nothing else shown, item 170 is used up and Player is hidden, while ui.isGameStart
        // stays true.
        Assert.True(!L.Shown("Player") && L.ui.isGameStart && !L.pack.IsContainsItem(170));
    }

    [Fact]
    public void Boss102OnSnifflingBossSleeps()
    {
        var L = OnBoss("BossBiTi Player", 102);
        Assert.True(!L.ui.isGameStart && L.Shown("Boss") && !L.pack.IsContainsItem(102));
        After(L, 1).WinPose();
        Assert.True(L.Shown("BossSleep") && !L.Shown("Boss") && !L.Shown("Player"));
    }

    [Fact]
    public void BossWinPoses()
    {
        // Each tuple gives the names to show, the item id, the delay before the ending, the level
        // number and the pose expected; item 136 depends on both: level 10 with HeartBad2 gives
        // BossTong, level 14 with PlayerLa3 gives Yes.
        foreach (var (on, id, t, lv, s) in new[] { ("", 118, 0f, 1, "BossMang"), ("HeartBad2", 136, 0f, 10, "BossTong"), ("PlayerLa3", 136, 0f, 14, "Yes"),
            ("FengOpen", 124, 2f, 1, "BossQiQiu"), ("", 138, 1f, 1, "BossPiao"), ("", 156, 2f, 1, "QuanBox"), ("Player", 161, 0f, 1, "Yes"), ("PlayerNiuLang KuLou", 169, 1f, 1, "BossZhiCry") })
        {
            var L = After(OnBoss(on, id, lv), t);
            L.WinPose();
            Assert.True(L.Shown(s) && !L.pack.IsContainsItem(id), s + id);
        }
    }

    [Fact]
    public void BossLosses()
    {
        // One reason is shared by items 151, 153, 154 and 155, each ending 2 s after use.
        var x = "吓到老板了";
        // A null reason is passed to Lost as it stands; item 136 loses in three ways, depending on
        // the level and on what is shown.
        foreach (var (on, id, t, lv, r) in new[] { ("Boss", 102, 0f, 1, "给感冒药没风"), ("", 116, 0f, 1, null), ("", 117, 0f, 1, null),
            ("HeartGood2", 136, .5f, 10, "烧死情侣"), ("", 136, 0f, 10, null), ("Player", 136, 0f, 14, "没病装病？"), ("", 136, 0f, 14, "不够辣"),
            ("", 123, .5f, 1, "气球不够"), ("", 124, 3f, 1, "电扇没开"), ("Boss", 130, 0f, 1, "穿错衣服"), ("BossNo", 130, 0f, 1, "穿错衣服"),
            ("", 148, 0f, 1, null), ("", 149, 0f, 1, null), ("", 150, 0f, 1, null), ("", 152, 0f, 1, null),
            ("", 151, 2f, 1, x), ("", 153, 2f, 1, x), ("", 154, 2f, 1, x), ("", 155, 2f, 1, x),
            ("", 159, 0f, 1, "不够凶啊"), ("", 160, 0f, 1, "不够凶啊"), ("PlayerNiuLang", 169, 5f, 1, "喜鹊在") })
        {
            var L = After(OnBoss(on, id, lv), t);
            L.Lost(r);
            Assert.False(L.pack.IsContainsItem(id), r + id);
        }
    }

    [Fact]
    public void BossPoseChanges()
    {
        var L = OnBoss("Boss", 163);
        // Item 176 on BossShan, the pose left by item 163, gives BossYanJingAndShan and hides the
        // earlier poses.
        Assert.True(L.Use(176, "BossArea") && L.Shown("BossYanJingAndShan") && !L.Shown("BossShan") && !L.Shown("Boss"));
        L = OnBoss("Boss", 176);
        // Using 176 before 163 reaches the same pose; item 164 then adds SaoBa and is used up.
        Assert.True(L.Use(163, "BossArea") && L.Use(164, "BossArea") && L.Shown("BossYanJingAndShanAndSaoBa") && !L.Shown("BossYanJingAndShan") && !L.Shown("BossYanJing") && !L.pack.IsContainsItem(164));
        foreach (var s in new[] { "BossShan", "BossYanJing" })
        {
            L = OnBoss(s, 164);
            Assert.True(L.Shown(s + "AndSaoBa") && !L.Shown(s) && !L.pack.IsContainsItem(164), s);
        }
        L = OnBoss("ShiZijia2", 142);
        // Item 142 hides ShiZijia2 but stays in the pack.
        Assert.True(!L.Shown("ShiZijia2") && L.pack.IsContainsItem(142));
        foreach (var (on, id, s) in new[] { ("Boss", 126, "BossNo"), ("BossJiaoSha", 126, "BossNoJiaoSha"), ("Boss", 131, "BossJiaoSha"), ("BossNo", 131, "BossNoJiaoSha"), ("", 169, "BossZhi") })
        {
            L = OnBoss(on, id);
            // These pose changes keep play going, with no ending shown, and use up the item.
            Assert.True(L.Shown(s) && L.ui.isGameStart && !L.over.activeSelf && !L.pack.IsContainsItem(id), s + id);
        }
    }
}
