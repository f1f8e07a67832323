/*
 * Checks more prop scripts with a Go that shows the objects listed in on before Play and returns
 * the attached script, so tests can set its fields. V packs the assertions: it first steps time,
 * then checks space-separated tokens. A '-' prefix negates a token, 'lock' means input is locked,
 * 'over' means the Over panel is open and '#id' means the pack holds that item. Put and X set and
 * read world x positions of marker objects, so tests can confirm that moving objects end on their
 * targets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

public class PropsBTests
{
    static (Level, T) Go<T>(string names, string on = "", System.Func<T, UnityAction> tap = null) where T : Component, new()
    {
        var L = new Level(names);
        // The empty default splits into one empty token, which is skipped.
        foreach (var n in on.Split(' ')) if (n != "") L[n].SetActive(true);
        var s = L.Add(typeof(T).Name, tap);
        L.Play();
        return (L, s);
    }

    static void Put(Level L, string n, float x) => L[n].transform.position = new Vector3(x, 0);
    static float X(Level L, string n) => L[n].transform.position.x;

    /// <summary>After t s: the names are shown, -name hidden; lock = input locked, over = Over open, #id = in the pack.</summary>
    static bool V(Level L, string on, float t = 0)
    {
        // Run(0) does no step, because 0 < -0.001 is false, so V without a time checks the current
        // state.
        L.Run(t);
        // n[1..] drops the '#', so '#165' checks for item 165.
        bool Is(string n) => n == "lock" ? !L.ui.isGameStart : n == "over" ? L.over.activeSelf : n[0] == '#' ? L.pack.IsContainsItem(int.Parse(n[1..])) : L.Shown(n);
        return on.Split(' ').All(n => n[0] == '-' ? !Is(n[1..]) : Is(n));
    }

    const string SunS = "Player -PlayerWin Sun -Light4 Light3 -ChuanLianOff -ChuanLian -ShuiBei BossHan -BossHanDa -BossSleep1 -BossSleep2 -BossWalk BossWalkEnd -Boss -BossHe";

    [Fact]
    public void Sun165BossSleeps()
    {
        var (L, _) = Go<Sun>(SunS);
        // Dropping 165 shows BossHanDa and Light4, hides Light3 and uses up the item. PlayerWin is
        // still hidden at 0.9 s, and by 1.1 s the boss sleeps.
        Assert.True(L.Use(165, "Sun") && V(L, "lock BossHanDa Light4 -Light3 -#165") && V(L, "-PlayerWin", 0.9f));
        Assert.True(V(L, "BossSleep1 BossSleep2 -Player -BossHanDa", 0.2f));
        L.WinPose();
    }

    [Fact]
    public void SunBranches()
    {
        // ChuanLianOff shown: the curtain closes by 2.1 s and Boss is back by 4.2 s, a loss.
        // ShuiBei shown: the drop loses at once with BossHe.
        var (L, _) = Go<Sun>(SunS, "ChuanLianOff");
        L.Use(165, "Sun");
        Assert.True(V(L, "ChuanLian -ChuanLianOff -Light4 -over", 2.1f) && V(L, "Boss -BossWalk", 2.1f));
        L.Lost("拉窗帘啊");

        (L, _) = Go<Sun>(SunS, "ShuiBei");
        L.Use(165, "Sun");
        L.Lost("喝水解渴");
        Assert.True(V(L, "BossHe -ShuiBei"));

        Sun s;
        (L, s) = Go<Sun>("-Player PlayerHei -PlayerJiAndHei Sun", "", u => u.Action);
        // With Prop 160 on Sun, the tap becomes a pickup, and PlayerHei turns into PlayerJiAndHei.
        s.gameObject.AddComponent<Prop>().id = 160;
        Assert.True(L.Tap("Sun") && V(L, "#160 PlayerJiAndHei -PlayerHei -Sun"));
    }

    [Fact]
    public void WaiMai135TakesThreeTwoOne()
    {
        var (L, _) = Go<WaiMai>("Player WaiMai Three -Two -One");
        int i = 166;
        // Three, Two and One get ids 166, 167 and 168. Each drop is used up, so Use gives 135
        // again, and each drop hands over the next item. The third drop hides WaiMai.
        foreach (var n in new[] { "Three", "Two", "One" }) L[n].AddComponent<Prop>().id = i++;
        Assert.True(L.Use(135, "WaiMai") && V(L, "#166 -#135 -Three Two"));
        Assert.True(L.Use(135, "WaiMai") && V(L, "#167 -Two One WaiMai"));
        Assert.True(L.Use(135, "WaiMai") && V(L, "#168 -WaiMai"));
    }

    [Fact]
    public void WallTapRenZheRuns()
    {
        var (L, _) = Go<Wall>("Player Wall -RenZhe -Bu -RenZhe2 RenZhe2End", "", u => u.Action);
        Put(L, "RenZhe2End", 40);
        // RenZhe2 takes over from RenZhe by 0.6 s. Input is still locked at 1.4 s and free at 1.7
        // s, when Wall is hidden and RenZhe2 sits at RenZhe2End's x of 40.
        Assert.True(L.Tap("Wall") && V(L, "lock RenZhe Bu") && V(L, "-RenZhe RenZhe2", 0.6f) && V(L, "lock", 0.8f));
        Assert.True(V(L, "-lock -RenZhe2 -Wall", 0.3f) && X(L, "RenZhe2") == 40);
    }

    const string W = "Player -PlayerWin -PlayerGui Windows -Mi -Mi2 -SeTu2 -YanJing Boss -BossJing -BossJingXue -BossWalk -BossWalk2 -BossNian -Pi2 -BossChaoRen";

    [Fact]
    public void Windows140Then141BossSticks()
    {
        var (L, _) = Go<Windows>(W);
        Assert.True(L.Use(140, "Windows") && V(L, "Mi Mi2 -#140"));
        // 140 shows Mi and Mi2, then 141 starts BossWalk. PlayerWin is still hidden at 3.9 s, and
        // BossNian shows by 4.2 s.
        Assert.True(L.Use(141, "Windows") && V(L, "lock SeTu2 BossWalk -Boss") && V(L, "-PlayerWin", 3.9f));
        Assert.True(V(L, "BossNian -BossWalk2", 0.3f));
        L.WinPose();
    }

    [Fact]
    public void WindowsBranches()
    {
        // YanJing shown, with or without Mi, turns 141 into BossJing and a loss by 1.1 s.
        foreach (var on in new[] { "YanJing", "YanJing Mi" })
        {
            var (L, _) = Go<Windows>(W, on);
            L.Use(141, "Windows");
            Assert.True(V(L, "lock BossJing -YanJing") && V(L, "BossJingXue PlayerGui -Player", 1.1f));
            L.Lost("没过来");
        }
        // With nothing extra shown, 141 leaves Boss and PlayerGui shown by 9.1 s, then a loss.
        var (M, _) = Go<Windows>(W);
        M.Use(141, "Windows");
        Assert.True(V(M, "Boss PlayerGui", 9.1f));
        M.Lost("没黏住");

        (M, _) = Go<Windows>(W, "BossChaoRen");
        M.Use(146, "Windows");
        Assert.True(V(M, "lock Pi2") && M["BossChaoRen"].GetComponent<Animator>().enabled && V(M, "PlayerWin", 1.1f));
        M.WinPose();

        (M, _) = Go<Windows>(W);
        M.Use(146, "Windows");
        Assert.True(V(M, "-over", 1.9f) && V(M, "-Pi2 PlayerGui", 0.2f));
        M.Lost("没变超人");
    }

    const string G = "Player -PlayerSong XiaoChoiGirl -Apple3 -KuLou3 -No -JiaYa3 -Xiu -Black -XiaoChouGirlQuan -QingShu2 -XiaoChouGirlShen -HeartBad -HeartBad2 -HeartGood -HeartGood2 -BianFu BianFuEnd";

    [Fact]
    public void XiaoChoiGirlTapPicksUp()
    {
        var (L, g) = Go<XiaoChoiGirl>(G, "", u => u.Action);
        g.gameObject.AddComponent<Prop>().id = 147;
        // BianFu must end at BianFuEnd's x of 300 within 2.1 s after the pickup. The second tap is
        // refused.
        Put(L, "BianFuEnd", 300);
        Assert.True(L.Tap("XiaoChoiGirl") && V(L, "#147 BianFu") && !L.Tap("XiaoChoiGirl"));
        L.Run(2.1f);
        Assert.Equal(300, X(L, "BianFu"));
    }

    [Fact]
    public void XiaoChoiGirlItems()
    {
        // Items 148 and 150 are refused: the loss shows the matching object and No, and the item
        // is used up.
        foreach (var (id, o) in new[] { (148, "Apple3"), (150, "KuLou3") })
        {
            var (L, _) = Go<XiaoChoiGirl>(G);
            L.Use(id, "XiaoChoiGirl");
            L.Lost("被女同事拒收");
            Assert.True(V(L, o + " No PlayerSong -Player -#" + id));
        }
        // 120 and 121 choose HeartBad and HeartGood. Input stays locked at 2.4 s and is free by
        // 2.6 s, with that heart's Animator on.
        foreach (var h in new[] { "HeartBad", "HeartGood" })
        {
            var (L, _) = Go<XiaoChoiGirl>(G);
            L.Use(h == "HeartBad" ? 120 : 121, "XiaoChoiGirl");
            Assert.True(V(L, "lock QingShu2") && V(L, "lock", 2.4f));
            Assert.True(V(L, $"-lock {h}2 -{h} XiaoChouGirlShen Player -PlayerSong", 0.2f) && L[h].GetComponent<Animator>().enabled);
        }
        var (M, _) = Go<XiaoChoiGirl>(G);
        M.Use(149, "XiaoChoiGirl");
        // 149 shows Black at 0.6 s and 1.3 s and hides it at 0.8 s. Input is back at 1.5 s, and
        // the scene has moved off x 0 in between.
        Assert.True(V(M, "lock JiaYa3 Xiu") && V(M, "Black", 0.6f) && M.scene.transform.localPosition.x != 0);
        Assert.True(V(M, "-Black", 0.2f) && V(M, "Black lock", 0.5f) && V(M, "-Black -lock XiaoChouGirlQuan Player -Xiu", 0.2f));
    }

    const string X0 = "Player Boss XinHaoTa XinHaoTaOff -XinHaoTaOn -XinHao -TouYing -FeiChuan FeiChuanEnd1 FeiChuanEnd2 -Light";

    [Fact]
    public void XinHaoTaWithTouYingWins()
    {
        // With TouYing shown, the scene has panned by 2.1 s, leaving only the left arrow. Light
        // shows at 5.1 s, the success panel is still closed, and the win comes by 5.5 s.
        var (L, _) = Go<XinHaoTa>(X0, "TouYing", u => u.Action);
        Assert.True(L.Tap("XinHaoTa") && V(L, "lock XinHaoTaOn XinHao -XinHaoTaOff"));
        L.Run(2.1f);
        Assert.True(L.left.activeSelf && !L.right.activeSelf);
        Assert.True(V(L, "Light", 3) && L["Boss"].GetComponent<Animator>().enabled && !L.success.activeSelf);
        L.Run(0.4f);
        L.Won("老板被带走");
    }

    [Fact]
    public void XinHaoTaWithoutTouYingLoses()
    {
        // Without TouYing, the same tap loses by 5.5 s, with Player's Animator on.
        var (L, _) = Go<XinHaoTa>(X0, "", u => u.Action);
        L.Tap("XinHaoTa");
        L.Run(5.5f);
        L.Lost("你被带走");
        Assert.True(L["Player"].GetComponent<Animator>().enabled);
    }

    [Fact]
    public void XueRightArrowThreeStages()
    {
        var (L, x) = Go<Xue>("Player -PlayerWin ChuanLianOn -X1 -X2 -X3 Xue");
        // The stages are assigned after Go has already played the level.
        x.gameObjects = new[] { L["X1"], L["X2"], L["X3"] };
        // Right is reactivated before each tap because panning leaves it inactive.
        bool S(string on) { L.right.SetActive(true); Host.Tap(L.right); return V(L, on); }
        // With ChuanLianOn, the presses show X1, X2 and X3 in turn, then PlayerWin. A fourth press
        // leaves that state as it is.
        Assert.True(S("X1 -PlayerWin") && L.left.activeSelf && !L.right.activeSelf);
        Assert.True(S("X2 -X1 -PlayerWin") && S("X3 -X2 -Player PlayerWin") && S("X3 -X2 -X1 PlayerWin"));
        L.WinPose();

        (L, x) = Go<Xue>("Player -PlayerWin -ChuanLianOn -X1 -X2 -X3 Xue");
        x.gameObjects = new[] { L["X1"], L["X2"], L["X3"] };
        // Without ChuanLianOn, no stage shows and Player stays after three presses.
        Assert.True(S("-X1") && S("-X1") && S("-X1 -X2 -X3 Player"));
    }

    const string J = "-Player -PlayerHei -PlayerJi -PlayerJiAndHei YanJingBoy -YanJingBoyJi -YanJingBoyZhong -YanJingBoyXiong -YanJingBoyXiu -Pi PiEnd";

    [Fact]
    public void YanJingBoy144Farts()
    {
        var (L, _) = Go<YanJingBoy>(J, "Player");
        Put(L, "PiEnd", 50);
        // The 144 drop shows Pi and YanJingBoyXiu, and the boy refuses taps. Input is still locked
        // at 0.9 s and free at 1.1 s, with Pi at PiEnd's x of 50.
        Assert.True(L.Use(144, "YanJingBoy") && V(L, "lock Pi YanJingBoyXiu -#144") && !L.Tap("YanJingBoy"));
        Assert.True(V(L, "lock", 0.9f) && V(L, "-lock", 0.2f) && X(L, "Pi") == 50);
    }

    [Fact]
    public void YanJingBoyTapByPose()
    {
        void T(string pose, string boy)
        {
            var (L, _) = Go<YanJingBoy>(J, pose, y => y.Action);
            // The pose that starts shown decides the boy's reaction. Only with no pose shown does
            // YanJingBoy itself stay visible.
            Assert.True(L.Tap("YanJingBoy") && V(L, boy + " -lock") && L.Shown("YanJingBoy") == (pose == ""));
        }
        T("Player", "YanJingBoyJi");
        T("PlayerHei", "YanJingBoyZhong");
        T("PlayerJi", "YanJingBoyJi");
        T("PlayerJiAndHei", "YanJingBoyXiong");
        T("", "YanJingBoy");
    }

    const string Y = "Player -PlayerLao -PlayerWin YuGang -iPadWater -iPad Boss -BossRun -BossRun2 -BossLao -BossWangLao -BossShouTaoLao PiKaQiu -PiKaQiuDian -Dian -Wang -ShouTao";

    [Fact]
    public void YuGangWaterAndBothItemsWin()
    {
        var (L, _) = Go<YuGang>(Y, "", u => u.Action);
        // 111 makes iPadWater. Then, with 112 and 113 held, the tap sends Boss running, Dian shows
        // by 2.2 s and further taps are refused.
        Assert.True(L.Use(111, "YuGang") && V(L, "iPadWater -#111"));
        L.Give(112);
        L.Give(113);
        Assert.True(L.Tap("YuGang") && V(L, "lock BossRun -Boss") && V(L, "Dian -BossLao", 2.2f) && !L.Tap("YuGang"));
        L.WinPose();
    }

    [Fact]
    public void YuGangBranches()
    {
        var (L, _) = Go<YuGang>(Y, "", u => u.Action);
        // Without water, the tap shows PlayerLao and loses by 1.1 s. With water but no items,
        // input comes back by 1.1 s with no lasting change.
        Assert.True(L.Tap("YuGang") && V(L, "lock PlayerLao") && V(L, "Dian -PlayerLao", 1.1f));
        L.Lost("男主捞被电");
        (L, _) = Go<YuGang>(Y, "iPadWater", u => u.Action);
        Assert.True(L.Tap("YuGang") && V(L, "-lock Boss -BossRun -PlayerLao -over", 1.1f));
        // With Wang or ShouTao shown and 112 held, the object is taken and the level loses after
        // 3.2 s under that object's ending.
        foreach (var (o, end) in new[] { ("Wang", "渔网捞"), ("ShouTao", "手套捞") })
        {
            (L, _) = Go<YuGang>(Y, "iPadWater " + o, u => u.Action);
            L.Give(112);
            Assert.True(L.Tap("YuGang") && V(L, "BossRun -" + o) && V(L, "Boss iPad -iPadWater -BossRun2", 3.2f));
            L.Lost(end);
        }
    }

    [Fact]
    public void ZhongSnowStops()
    {
        var (L, z) = Go<Zhong>("Player Zhong S XueEffect");
        // par is set after Play. By 8 s, S's z angle is between -280 and -260. The start size is
        // still 1 at 12.9 s and 0.2 at 13.1 s. XueEffect hides between 15.9 s and 16.1 s, then the
        // loss.
        var p = z.par = L["XueEffect"].AddComponent<ParticleSystem>();
        L.Run(8);
        Assert.InRange(L["S"].transform.rotation.eulerAngles.z, -280, -260);
        L.Run(4.9f);
        Assert.Equal(1, p.main.startSize);
        L.Run(0.2f);
        Assert.Equal(0.2f, p.main.startSize);
        Assert.True(V(L, "-lock -over", 2.8f) && V(L, "-XueEffect", 0.2f));
        L.Lost("雪停了");

        (L, z) = Go<Zhong>("Player Zhong S XueEffect");
        z.par = z.gameObject.AddComponent<ParticleSystem>();
        // If the level is completed first, XueEffect is still shown 16.5 s later and Over never
        // opens.
        L.ui.GameCompelete("赢");
        Assert.True(V(L, "XueEffect -over", 16.5f) && L.success.activeSelf);
    }

    [Fact]
    public void BlackMaskShrinks()
    {
        var (L, _) = Go<BlackMask>("BlackMask");
        var m = L["BlackMask"].GetComponent<UnityEngine.UI.Image>().material;
        // _Radius is read from the BlackMask Image's material. It is between 236 and 1000 at 0.6
        // s, below 236 at 0.7 s, and unchanged a second later.
        float R(float t) { L.Run(t); return m.GetFloat("_Radius"); }
        float r = R(0.6f);
        Assert.True(r > 236 && r < 1000);
        r = R(0.1f);
        Assert.True(r < 236 && R(1) == r);
    }

    [Fact]
    public void TutorialStepsHandAndWin()
    {
        var L = new Level("Tutorial Step1 Step2 Step3 Step4 -Hand End1");
        var t = L.Add<Tutorial>("Tutorial", u => u.Action);
        t.steps = new[] { L["Step1"], L["Step2"], L["Step3"], L["Step4"] };
        (t.hand, t.end1) = (L["Hand"], L["End1"].transform);
        Put(L, "Hand", 1);
        // Hand starts at x 1 and End1 at x 9, so X can tell the two ends of the hand's path apart.
        Put(L, "End1", 9);
        L.Play();
        bool S(int i) => Enumerable.Range(1, 4).All(j => L.Shown("Step" + j) == (j == i));
        Assert.True(Tutorial.Instance == t && S(1) && V(L, "-Hand"));
        t.Next();
        Assert.True(S(2) && V(L, "-Hand"));
        t.Next();
        // From step 3 the hand shows at x 1. At 1.6 s it is hidden at x 9, and 0.5 s later it is
        // back at x 1.
        Assert.True(S(3) && V(L, "Hand") && X(L, "Hand") == 1);
        Assert.True(V(L, "-Hand", 1.6f) && X(L, "Hand") == 9 && V(L, "Hand", 0.5f) && X(L, "Hand") == 1);
        t.StopMove();
        Assert.True(V(L, "-Hand", 3));
        // After the step and the panel are hidden, the Tutorial object is reactivated. Tapping it
        // records QBTutorial and wins.
        t.HideStep();
        t.HidePanel();
        L["Tutorial"].SetActive(true);
        Assert.True(S(3) && L.Tap("Tutorial") && PlayerPrefs.HasKey("QBTutorial"));
        L.Won("火烧老板");
    }

    [Fact]
    public void TestGivesSpritesByName()
    {
        var L = new Level("Test");
        var t = L.Add<Test>("Test");
        var g = new ItemGrounp { itemGrounp = new[] { (101, "A"), (105, "B"), (106, "C") }.Select(p => new Item { id = p.Item1, itemName = p.Item2 }).ToList() };
        (t.itemGrounp, t.sprites) = (g, new[] { "101A", "107B", "106C" }.Select(n => new Sprite { name = n }).ToArray());
        L.Play();
        // Expected result: the first item gets 101A and the second gets 107B. The third gets no
        // sprite, although one named 106C exists.
        Assert.True(g.itemGrounp[0].sprite.name == "101A" && g.itemGrounp[1].sprite.name == "107B" && g.itemGrounp[2].sprite == null);
    }
}
