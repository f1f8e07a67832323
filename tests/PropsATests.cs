/*
 * Checks individual prop scripts. Go builds a Level, attaches script T to the object named after
 * the type (or to on), wires an optional tap handler and plays. Branches of one script are chosen
 * by which extra objects the name string starts shown or hidden. Time is then stepped with Run to
 * reach each stage. Results are read from shown objects, Image alpha and raycastTarget, Animator
 * enabled flags, SoundManager sources when snd is set, and the Won, Lost and WinPose checks. Gone
 * confirms that a prop ignores the arrows once its level has been left.
 */
using UnityEngine;
using Xunit;

public class PropsATests
{
    /// <summary>
    /// Without on, the type name must match an object in n, or Level's indexer throws from First.
    /// </summary>
    static Level Go<T>(string n, System.Func<T, UnityEngine.Events.UnityAction> tap = null, bool snd = false, string on = null) where T : Component, new()
    {
        var L = new Level(n, withSound: snd);
        L.Add(on ?? typeof(T).Name, tap);
        return L.Play();
    }

    static UnityEngine.UI.Image Im(Level L, string n) => L[n].GetComponent<UnityEngine.UI.Image>();

    /// <summary>
    /// v sets which of XiaoChouGirl, Boss, XiaoChouGirlDuan and ShiZijia2 start shown. tap chooses
    /// a tap over a drop of item 142. Either way the Bloodsucker image must be turned off and input
    /// locked before t seconds are run.
    /// </summary>
    static Level Blood(string v, bool tap, float t)
    {
        var L = Go<Bloodsucker>("Player -PlayerWin -PlayerJing Bloodsucker -BloodsuckerRun -BloodsuckerBad -BloodsuckerBei BloodsuckerBeiEnd BloodsuckerEnd1 BloodsuckerEnd2 BloodsuckerEnd3 BloodsuckerRunEnd1 -BloodsuckerRunEnd2 BloodsuckerRunEnd4 -BloodsuckerEnd5 BloodsuckerRunEnd5 BloodsuckerRunEnd6 -BossDie1 -BossDie2 -BossJing -BossSleep1 -BossSleep2 -XiaoChouGirlBao PlayerRun PlayerRunEnd DoorClose -DoorOpen " + v, b => b.Action);
        Assert.True(tap ? L.Tap("Bloodsucker") : L.Use(142, "Bloodsucker"));
        Assert.False(L.ui.isGameStart || Im(L, "Bloodsucker").enabled);
        L.Run(t);
        return L;
    }

    [Fact]
    public void BloodsuckerTapWithBossWins()
    {
        // With only Boss shown among the four, a tap reaches the win pose by 9.5 s, with BossDie1
        // and BloodsuckerEnd5 shown.
        var L = Blood("-XiaoChouGirl Boss -XiaoChouGirlDuan -ShiZijia2", true, 9.5f);
        L.WinPose();
        Assert.True(L.Shown("BossDie1") && L.Shown("BloodsuckerEnd5") && !L.Shown("Boss") && !L.Shown("BloodsuckerRun"));
    }

    [Fact]
    public void BloodsuckerOtherBranches()
    {
        // XiaoChouGirl shown leads to a loss at 5 s. Boss hidden leads to a loss with PlayerJing.
        // A 142 drop loses in 2 s with XiaoChouGirlDuan, and in 9 s with ShiZijia2. Otherwise it
        // reaches the win pose with BossSleep1.
        var L = Blood("XiaoChouGirl Boss -XiaoChouGirlDuan -ShiZijia2", true, 5);
        L.Lost("女同事暴走");
        Assert.True(L.Shown("XiaoChouGirlBao") && !L.Shown("XiaoChouGirl"));
        L = Blood("-XiaoChouGirl -Boss -XiaoChouGirlDuan -ShiZijia2", true, 5);
        L.Lost("吸男主血");
        Assert.True(L.Shown("PlayerJing"));
        L = Blood("-XiaoChouGirl Boss XiaoChouGirlDuan -ShiZijia2", false, 2);
        L.Lost("世界末日");
        Assert.True(L.Shown("XiaoChouGirlBao") && !L.pack.IsContainsItem(142));
        L = Blood("-XiaoChouGirl Boss -XiaoChouGirlDuan ShiZijia2", false, 9);
        L.Lost("吸血鬼走了");
        Assert.True(L.Shown("DoorClose") && !L.Shown("BloodsuckerRun") && L.Shown("Boss"));
        L = Blood("-XiaoChouGirl Boss -XiaoChouGirlDuan -ShiZijia2", false, 5);
        L.WinPose();
        Assert.True(L.Shown("BossSleep1") && !L.Shown("Boss"));
    }

    [Fact]
    public void CloundTapFadesInShan()
    {
        var L = new Level("Clound -Shan CloundGood");
        L.Add<Clound>("Clound", c => c.Action);
        var s = Im(L, "Shan");
        (s.color, s.raycastTarget) = (new Color(1, 1, 1, 0), false);
        L.Play();
        // A second tap on Clound is refused.
        Assert.True(L.Tap("Clound") && L.Shown("Shan") && !L.Tap("Clound"));
        L.Run(0.5f);
        // At 0.5 s the alpha is between 0 and 1, Shan still ignores taps and CloundGood still
        // catches them. By 1.1 s the two have swapped.
        Assert.True(s.color.a > 0 && s.color.a < 1 && !L.Tap("Shan") && Im(L, "CloundGood").raycastTarget);
        L.Run(0.6f);
        Assert.True(s.color.a == 1 && s.raycastTarget && !Im(L, "CloundGood").raycastTarget);
    }

    [Fact]
    public void Cola()
    {
        // Without Player, the tap leads to ColaPao and YanJingBoy by 3.2 s with input back.
        var L = Go<Cola>("Cola YanJingBoyTake -YanJingBoyTake2 -YanJingBoy -ColaPao", c => c.Action);
        Assert.True(L.Tap("Cola") && !L.ui.isGameStart);
        L.Run(3.2f);
        Assert.True(L.Shown("ColaPao") && L.Shown("YanJingBoy") && !L.Shown("Cola") && L.ui.isGameStart);
        // With Player, the tap starts PlayerRun2 and Cola1's Animator, and the loss lands between
        // 2.9 s and 3.1 s.
        L = Go<Cola>("Player -PlayerRun2 -PlayerYa Cola Cola1 -YanJingBoyTake", c => c.Action);
        Assert.True(L.Tap("Cola") && L.Shown("PlayerRun2") && L["Cola1"].GetComponent<Animator>().enabled && !L.ui.isGameStart);
        L.Run(2.9f);
        Assert.False(L.over.activeSelf);
        L.Run(0.2f);
        L.Lost("被可乐砸");
        Assert.True(L.Shown("PlayerYa") && !L.Shown("Cola"));
    }

    [Fact]
    public void ComputerTapSitsAndShowsTouYing()
    {
        var L = Go<Computer>("Player -PlayerRun2 PlayerRun2End -PlayerSit -TouYing Computer", c => c.Action);
        Assert.True(L.Tap("Computer") && L.Shown("PlayerRun2") && !L.ui.isGameStart);
        // PlayerSit shows at 0.6 s. TouYing only shows at 1.2 s, when Player returns and input is
        // unlocked.
        L.Run(0.6f);
        Assert.True(L.Shown("PlayerSit") && !L.Shown("TouYing"));
        L.Run(0.6f);
        Assert.True(L.Shown("TouYing") && L.Shown("Player") && !L.Shown("PlayerSit") && L.ui.isGameStart);
    }

    /// <summary>
    /// Shared by the fan tests and by Gone.
    /// </summary>
    const string Fan = "Boss -BossBiTi FengShan -FengShanOn";

    [Fact]
    public void FengShanBlowsAndArrowsSwitchItsSound()
    {
        var L = Go<FengShan>(Fan, f => f.Action, true);
        var b = L.sound.bgm2;
        // Before the fan is on, panning right leaves bgm2 silent.
        Assert.True(Host.Tap(L.right) && !b.isPlaying && Host.Tap(L.left));
        Assert.True(L.Tap("FengShan") && L.Shown("FengShanOn"));
        // BossBiTi replaces Boss between 1.9 s and 2.1 s after the tap.
        L.Run(1.9f);
        Assert.True(L.Shown("Boss") && !L.Shown("BossBiTi"));
        L.Run(0.2f);
        Assert.True(L.Shown("BossBiTi") && !L.Shown("Boss"));
        // Once the fan is on, panning right plays the Feng clip looped on bgm2, and panning left
        // stops it.
        Assert.True(Host.Tap(L.right) && b.isPlaying && b.clip.name == "Feng" && b.loop);
        Assert.True(Host.Tap(L.left) && !b.isPlaying);
    }

    /// <summary>
    /// The level with the prop is left and the next one, with these objects and no such prop, comes
    /// in on the same arrows, which are pressed right, left, right, left, right.
    /// </summary>
    static Level Gone<T>(string names, string next, int level = 1) where T : Component, new()
    {
        var L = new Level(names, level, true);
        L.Add<T>(typeof(T).Name);
        // OnBackBtn leaves the level. A new scene filled from next is then put in ui.scene, so any
        // reaction to the arrows would show on the new objects.
        L.Play().ui.OnBackBtn();
        L.ui.scene = Level.Obj("Next", L.canvas);
        foreach (string n in next.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) Level.Obj(n.TrimStart('-'), L.ui.scene).SetActive(n[0] != '-');
        // Both arrows are made interactable, so each of the five taps must go through.
        L.left.GetComponent<UnityEngine.UI.Button>().interactable = L.right.GetComponent<UnityEngine.UI.Button>().interactable = true;
        foreach (var arrow in new[] { L.right, L.left, L.right, L.left, L.right }) Assert.True(Host.Tap(arrow));
        return L;
    }

    [Fact]
    public void ArrowsReachNoPropOfALevelThatIsGone()
    {
        // In the new scene Black stays hidden, bgm2 stays silent and bgm has no clip. For Xue and
        // FangDaJing (level 25), the taps only have to pass.
        Assert.False(System.Array.Find(Gone<ShowBlack>("ChuanLian -Black ShowBlack", "ChuanLian -Black").ui.scene.GetComponentsInChildren<Transform>(true), t => t.name == "Black").gameObject.activeSelf);
        Assert.False(Gone<FengShan>(Fan, "FengShanOn").sound.bgm2.isPlaying);
        Assert.Null(Gone<MusicChang>("MusicChang", "").sound.bgm.clip);
        Gone<Xue>("ChuanLianOn Xue", "ChuanLianOn");
        Gone<FangDaJing>("FangDaJing", "", 25);
    }

    [Fact]
    public void FengShanLeftArrowWithoutSoundManager()
    {
        var L = Go<FengShan>(Fan, f => f.Action);
        // Without a SoundManager, the fan still lets the arrows pan, and Right is active again
        // after coming back.
        Assert.True(Host.Tap(L.right) && Host.Tap(L.left) && L.right.activeSelf);
    }

    [Fact]
    public void Fo()
    {
        Level F(string v) { var L = Go<Fo>("Player -PlayerWin Fo -FoNo " + v, f => f.Action); Assert.True(L.Tap("Fo") && !L.ui.isGameStart); return L; }
        // With BossNoJiaoSha and BossNo shown, Fo's Animator runs and the win pose comes between
        // 2.9 s and 3.1 s.
        var L = F("BossNoJiaoSha BossNo");
        L.Run(2.9f);
        Assert.True(!L.Shown("PlayerWin") && L["Fo"].GetComponent<Animator>().enabled);
        L.Run(0.2f);
        L.WinPose();
        // With only BossNo shown, the loss is recorded under the named ending with FoNo. With
        // neither shown, the loss records no such key.
        L = F("-BossNoJiaoSha BossNo");
        L.Lost("纯秃而已");
        Assert.True(L.Shown("FoNo"));
        F("-BossNoJiaoSha -BossNo").Lost();
        Assert.False(PlayerPrefs.HasKey("纯秃而已"));
    }

    /// <summary>
    /// on picks which object gets the HuLu script and its tap handler.
    /// </summary>
    static Level Hu(string on) => Go<HuLu>("Player -PlayerRun2 -PlayerTu -PlayerTu2 -PlayerDa -PlayerShen -PlayerShenHei YellowHuLu -BlueHuLu YellowHuLuArea RedHuLu -Ma HuLuJia -HuLuJiaNo", h => h.Action, on: on);

    [Fact]
    public void HuLuItem114OnYellowTurnsItBlue()
    {
        // Item 114 on the yellow area is used up. BlueHuLu replaces YellowHuLu by 1.6 s, and the
        // area stops taking taps.
        var L = Hu("YellowHuLuArea");
        Assert.True(L.Use(114, "YellowHuLuArea") && !L.ui.isGameStart && !L.pack.IsContainsItem(114));
        L.Run(1.6f);
        Assert.True(L.Shown("BlueHuLu") && !L.Shown("YellowHuLu") && L.Shown("Player") && L.ui.isGameStart && !L.Tap("YellowHuLuArea"));
    }

    [Fact]
    public void HuLuFails()
    {
        // Tapping the red one loses by 1.1 s. Dropping 114 on it loses by 3.2 s, with both the
        // yellow and blue objects hidden.
        var L = Hu("RedHuLu");
        Assert.True(L.Tap("RedHuLu"));
        L.Run(1.1f);
        L.Lost("被葫芦骂");
        Assert.True(L.Shown("PlayerShenHei") && L.Shown("Ma"));
        L = Hu("RedHuLu");
        L.Use(114, "RedHuLu");
        L.Run(3.2f);
        L.Lost("被葫芦打");
        Assert.True(L.Shown("PlayerDa") && L.Shown("HuLuJiaNo") && !L.Shown("YellowHuLu") && !L.Shown("BlueHuLu"));
    }

    /// <summary>
    /// v sets which of KuaiZITop, KuaiZIDown and KuaiZIRight start shown; the outcome is read 6 s
    /// after the tap.
    /// </summary>
    static Level La(string v)
    {
        var L = Go<LaMian>("Player -PlayerWin -PlayerGui LaMian Hot -Kong YanJingBoy -YanJingBoyWalk -YanJingBoyEat -YanJingBoyWalk2 XiaoChouGirl -XiaoChouGirlWalk XiaoChouGirlEat Boss -BossWalk -BossEat -BossWalk2 -BossEatCheng " + v, m => m.Action);
        Assert.True(L.Tap("LaMian") && !L.ui.isGameStart);
        L.Run(6);
        return L;
    }

    [Fact]
    public void LaMianBossEatsAlone()
    {
        // With only KuaiZIRight shown, the boss eats alone and the level reaches the win pose.
        var L = La("-KuaiZITop -KuaiZIDown KuaiZIRight");
        L.WinPose();
        Assert.True(L.Shown("BossEatCheng") && !L.Shown("LaMian") && !L.Shown("KuaiZIRight"));
    }

    [Fact]
    public void LaMianFails()
    {
        // All three shown, or none, or only KuaiZIDown, each loses under its own ending. Top and
        // Right without Down loses without recording the first ending.
        La("KuaiZITop KuaiZIDown KuaiZIRight").Lost("都来吃了");
        var L = La("KuaiZITop -KuaiZIDown KuaiZIRight");
        L.Lost();
        Assert.True(L.Shown("PlayerGui") && !PlayerPrefs.HasKey("都来吃了"));
        La("-KuaiZITop -KuaiZIDown -KuaiZIRight").Lost("没人来吃");
        La("-KuaiZITop KuaiZIDown -KuaiZIRight").Lost("该来的没来");
    }

    [Fact]
    public void MaoTouYing()
    {
        // The object is spelled MaoTouYIng, unlike the type name, so on places the script.
        Level M(string v) { var L = Go<MaoTouYing>("Player -PlayerWin -PlayerGui MaoTouYIng -MaoTouYIngYes -MaoTouYIngNo " + v, m => m.Action, on: "MaoTouYIng"); L.Tap("MaoTouYIng"); return L; }
        // With BossYanJingAndShanAndSaoBa shown, MaoTouYIngYes appears and the win pose follows by
        // 1.1 s. Otherwise the loss shows MaoTouYIngNo and PlayerGui.
        var L = M("BossYanJingAndShanAndSaoBa");
        Assert.True(L.Shown("MaoTouYIngYes") && !L.ui.isGameStart);
        L.Run(1.1f);
        L.WinPose();
        Assert.False(L.Shown("MaoTouYIng"));
        L = M("-BossYanJingAndShanAndSaoBa");
        L.Lost("猫头鹰拒绝");
        Assert.True(L.Shown("PlayerGui") && L.Shown("MaoTouYIngNo"));
    }

    [Fact]
    public void MusicChangArrowsSwitchBgm()
    {
        var L = new Level("Music", withSound: true);
        var m = L.Add<MusicChang>("Music");
        (m.soundTypeLeft, m.soundTypeRight) = (SoundType.KeNan, SoundType.ChaoRen);
        // Left starts inactive, so the first left tap fails. After that, each arrow puts its own
        // chosen clip on bgm.
        L.Play();
        Assert.False(Host.Tap(L.left));
        Assert.True(Host.Tap(L.right) && L.sound.bgm.isPlaying && L.sound.bgm.clip.name == "ChaoRen");
        Assert.True(Host.Tap(L.left) && L.sound.bgm.clip.name == "KeNan");
        // Without a SoundManager, the arrows still work.
        L = Go<MusicChang>("Music", on: "Music");
        Assert.True(Host.Tap(L.right) && Host.Tap(L.left) && L.right.activeSelf);
    }

    [Fact]
    public void Pi()
    {
        // Pi carries Prop 147, so a reaction can hand that item over.
        Level P() { var L = new Level("Player -PlayerGui Pi"); L.Add<Pi>("Pi", p => p.Action).gameObject.AddComponent<Prop>().id = 147; return L.Play(); }
        var L = P();
        // Dropping 145 swaps it for 147 and hides Pi. A tap instead loses after 1.1 s and leaves
        // Pi fully transparent.
        Assert.True(L.Use(145, "Pi") && L.pack.IsContainsItem(147) && !L.pack.IsContainsItem(145) && !L.Shown("Pi"));
        L = P();
        Assert.True(L.Tap("Pi") && !L.ui.isGameStart);
        L.Run(1.1f);
        L.Lost("屁散了");
        Assert.True(L.Shown("PlayerGui") && Im(L, "Pi").color.a == 0);
    }

    [Fact]
    public void QiQiuItem122Pops()
    {
        var L = Go<QiQiu>("QiQiu -QiQiuBad -QingShu", snd: true);
        // Dropping 122 shows QiQiuBad, plays BaoZha on the effect source and uses up the item.
        // QingShu appears between 0.4 s and 0.6 s.
        Assert.True(L.Use(122, "QiQiu") && L.Shown("QiQiuBad") && L.sound.effect.lastOneShot.name == "BaoZha" && !L.pack.IsContainsItem(122));
        L.Run(0.4f);
        Assert.False(L.Shown("QingShu"));
        L.Run(0.2f);
        Assert.True(L.Shown("QingShu") && !L.Shown("QiQiuBad"));
    }

    [Fact]
    public void ShouLiJianOnStart()
    {
        var L = new Level("ShiZiJia Hair HairEnd ShouLiJian", withSound: true);
        L.Add<ShouLiJian>("ShouLiJian");
        // HairEnd's position is set before Play. Once input returns, between 1.7 s and 1.95 s,
        // Hair must sit at its x of 300.
        L["HairEnd"].transform.position = new Vector3(300, 40, 0);
        L.Play();
        Assert.True(L.sound.effect.lastOneShot.name == "FeiBiao" && !L.Shown("ShiZiJia") && !L.ui.isGameStart);
        L.Run(1.7f);
        Assert.False(L.ui.isGameStart);
        L.Run(0.25f);
        Assert.True(L.ui.isGameStart && L["Hair"].transform.position.x == 300);
    }

    [Fact]
    public void ShowBlackWithArrows()
    {
        // With ChuanLian shown, the right arrow shows Black, and after the left arrow Black hides
        // between 0.15 s and 0.25 s. With ChuanLian hidden, Black never shows.
        var L = Go<ShowBlack>("ChuanLian -Black ShowBlack");
        Assert.True(Host.Tap(L.right) && L.Shown("Black") && Host.Tap(L.left));
        L.Run(0.15f);
        Assert.True(L.Shown("Black"));
        L.Run(0.1f);
        Assert.False(L.Shown("Black"));
        L = Go<ShowBlack>("-ChuanLian -Black ShowBlack");
        Assert.True(Host.Tap(L.right) && !L.Shown("Black"));
    }
}
