using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A level laid out as its prefab would be, with the game's own UIGameManager, ItemPack, Over and
/// Success panels and menu (and a SoundManager when asked), played through the stand-in host.
/// Names given with a leading '-' start hidden; every named object has an Image and an Animator.
/// </summary>
public class Level
{
    public readonly GameObject canvas, scene, left, right, over, success, menu;
    public readonly UIGameManager ui;
    public readonly ItemPack pack;
    public readonly SoundManager sound;

    public Level(string names, int level = 1, bool withSound = false)
    {
        Host.Reset();
        canvas = new GameObject("Canvas");
        canvas.SetActive(false);
        scene = Obj("Scene", canvas);
        foreach (string name in names.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
            Obj(name.TrimStart('-'), scene).SetActive(name[0] != '-');
        left = Obj("Left", canvas);
        left.SetActive(false);
        right = Obj("Right", canvas);
        left.AddComponent<Button>();
        right.AddComponent<Button>();
        over = Obj("Over", canvas);
        over.SetActive(false);
        over.AddComponent<Over>().gameObjects = "XiaoHuang WeakMen MuscleMen -XiaoHuangRun -WeakMenRun -MuscleMenRun XiaoHuangRunEnd Teacher -TeacherRun"
            .Split(' ').Select(n => { var g = Obj(n.TrimStart('-'), over); g.SetActive(n[0] != '-'); return g; }).ToArray();
        success = Obj("Success", canvas);
        success.SetActive(false);
        var panel = success.AddComponent<Success>();
        panel.game = new GameUrlGrounp { games = new[] { "a", "b" }.Select(n => new GameUrl { sprite = new Sprite { name = n }, url = "https://games.example/" + n }).ToList() };
        panel.succeed = Obj("Succeed", success);
        panel.image = Obj("Recommend", success).GetComponent<Image>();
        menu = Obj("Menu", canvas);
        menu.SetActive(false);
        pack = Obj("Pack", canvas).AddComponent<ItemPack>();
        pack.itemGrounp = new ItemGrounp { itemGrounp = Enumerable.Range(100, 80).Select(id => new Item { id = id, sprite = new Sprite { name = id.ToString() } }).ToList() };
        pack.slots = Enumerable.Range(0, 4).Select(i => Obj("Slot" + i, pack.gameObject).GetComponent<Image>()).ToArray();
        ui = Obj("UI", canvas).AddComponent<UIGameManager>();
        (ui.scene, ui.leftBtn, ui.rightBtn, ui.overPanel, ui.successPanel, ui.menu, ui.currentLevel) = (scene, left, right, over, success, menu, level);
        if (withSound)
        {
            sound = Obj("Sound", canvas).AddComponent<SoundManager>();
            sound.clips = System.Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToArray();
            (sound.bgm, sound.bgm2, sound.effect) = (sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>());
        }
    }

    public static GameObject Obj(string name, GameObject parent)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent.transform, false);
        obj.AddComponent<Image>();
        obj.AddComponent<Animator>().enabled = false;
        return obj;
    }

    /// <summary>The level's object of that name, hidden or not.</summary>
    public GameObject this[string name] => scene.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

    /// <summary>Puts the script on the named object; tap, when given, is what its Button calls.</summary>
    public T Add<T>(string name, System.Func<T, UnityAction> tap = null) where T : Component, new()
    {
        T script = this[name].AddComponent<T>();
        if (tap != null) script.gameObject.AddComponent<Button>().onClick.AddListener(tap(script));
        return script;
    }

    /// <summary>The level starts: everything wakes, then one frame runs the scripts' Start.</summary>
    public Level Play()
    {
        canvas.SetActive(true);
        Host.Step(0.02f);
        return this;
    }

    public void Run(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += 0.05f) Host.Step(0.05f);
    }

    public bool Tap(string name) => Host.Tap(this[name]);

    public void Give(int id)
    {
        var item = new GameObject("Item" + id);
        item.AddComponent<Prop>().id = id;
        pack.PutIn(item.GetComponent<Prop>());
    }

    /// <summary>Drags item id (given first if the pack lacks it) from its slot onto the named object.</summary>
    public bool Use(int id, string target)
    {
        if (!pack.IsContainsItem(id)) Give(id);
        return Host.Drag(pack.slots.First(s => s.enabled && s.sprite.name == id.ToString()).gameObject, this[target]);
    }

    public bool Shown(string name) => this[name].activeSelf;

    /// <summary>The level was lost through GameOver, with that ending recorded when it has a name.</summary>
    public void Lost(string reason = null)
    {
        Assert.True(over.activeSelf && !success.activeSelf && !ui.isGameStart);
        if (reason != null) Assert.True(PlayerPrefs.HasKey(reason), reason);
    }

    /// <summary>The level was won through GameCompelete, with that ending recorded.</summary>
    public void Won(string name)
    {
        Assert.True(success.activeSelf && !over.activeSelf && PlayerPrefs.HasKey(name));
    }

    /// <summary>The hero's win pose is shown and input is back, with no ending yet.</summary>
    public void WinPose()
    {
        Assert.True(Shown("PlayerWin") && ui.isGameStart && !over.activeSelf && !success.activeSelf);
    }
}
