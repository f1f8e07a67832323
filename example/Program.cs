// The start: does Unity's part for the tutorial level (lays out what its prefab holds, with blank
// sprites), then plays it as a player would on the stand-in engine, printing what the player sees.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Every object gets an Image whose blank sprite carries the object's name, so Show can print the
// sprite names. It is parented without keeping its world position, so a localPosition set
// afterwards is relative to the parent.
GameObject Obj(string name, GameObject parent, bool active = true)
{
    var obj = new GameObject(name);
    obj.transform.SetParent(parent?.transform, false);
    obj.AddComponent<Image>().sprite = new Sprite { name = name };
    obj.SetActive(active);
    return obj;
}

// The canvas holds every component below and starts inactive, so no Awake runs before its fields
// are filled in. Switching it on wakes them all at once, and UIGameManager hooks up its arrows at
// that point.
var canvas = Obj("Canvas", null, false);
var scene = Obj("Level", canvas);
// A leading dash means the object starts hidden: "-BossFire" becomes an inactive BossFire. Show
// lists whichever of these objects are active in the hierarchy.
var objs = "Boss -BossFire Player -PlayerWin -PlayerRun Light -Light2 -FangDaJing2 -DoorOpen -BossFind"
    .Split(' ').Select(n => Obj(n.TrimStart('-'), scene, n[0] != '-')).ToList();
Obj("PlayerRunEnd", scene).transform.localPosition = new Vector3(-900, 0);
var light = Obj("LightArea", scene).AddComponent<FangDaJing>();
light.transform.localPosition = new Vector3(2300, 0);
var magnifier = Obj("Magnifier", scene).AddComponent<FangDaJing>();
// Id 101 is the only item in the pack's ItemGrounp, so PutIn with this prop finds that item and
// its sprite.
magnifier.gameObject.AddComponent<Prop>().id = 101;
magnifier.gameObject.AddComponent<Button>().onClick.AddListener(magnifier.Action);
var door = Obj("DoorClose", scene).AddComponent<Door>();
door.GetComponent<Image>().raycastTarget = false;
door.gameObject.AddComponent<Button>().onClick.AddListener(door.Action);

var tutorial = Obj("Tutorial", scene).AddComponent<Tutorial>();
// All six steps are created active, and Show names the first active one as the current step.
tutorial.steps = Enumerable.Range(1, 6).Select(i => Obj("Step" + i, tutorial.gameObject)).ToArray();
tutorial.hand = Obj("Hand", tutorial.gameObject, false);
tutorial.hand.transform.localPosition = new Vector3(-700, -400);
tutorial.end1 = Obj("HandEnd1", tutorial.gameObject).transform;
tutorial.end1.localPosition = new Vector3(2300, 0);
tutorial.end2 = Obj("HandEnd2", tutorial.gameObject).transform;
var lastButton = tutorial.steps[5].AddComponent<Button>();
lastButton.onClick.AddListener(tutorial.Action);

var left = Obj("LeftBtn", canvas, false);
var right = Obj("RightBtn", canvas);
left.AddComponent<Button>();
right.AddComponent<Button>();
var over = Obj("Over", canvas, false);
over.AddComponent<Over>().gameObjects = new GameObject[0];
var success = Obj("Success", canvas, false).AddComponent<Success>();
success.game = new GameUrlGrounp { games = new[] { "Runner", "Puzzle" }.Select(n => new GameUrl { sprite = new Sprite { name = n }, url = "https://games.example/" + n }).ToList() };
success.succeed = Obj("Succeed", success.gameObject);
success.image = Obj("Recommend", success.gameObject).GetComponent<Image>();
success.gameObject.AddComponent<Button>().onClick.AddListener(success.OnBtn);
var menu = Obj("Menu", canvas, false);

var pack = Obj("ItemPack", canvas).AddComponent<ItemPack>();
pack.itemGrounp = new ItemGrounp { itemGrounp = new() { new Item { id = 101, itemName = "FangDaJing", sprite = new Sprite { name = "FangDaJing" } } } };
pack.slots = Enumerable.Range(0, 4).Select(i => Obj("Slot" + i, pack.gameObject).GetComponent<Image>()).ToArray();
// The pack starts empty, so every slot stays hidden until a PutIn refreshes it.
foreach (Image slot in pack.slots) slot.enabled = false;
var ui = Obj("UIGameManager", canvas).AddComponent<UIGameManager>();
(ui.scene, ui.leftBtn, ui.rightBtn, ui.overPanel, ui.successPanel, ui.menu, ui.currentLevel) = (scene, left, right, over, success.gameObject, menu, 25);
var sound = Obj("SoundManager", canvas).AddComponent<SoundManager>();
// There is one clip per SoundType, in enum order, because SoundManager indexes clips by the enum's
// value.
sound.clips = Enum.GetNames(typeof(SoundType)).Select(n => new AudioClip { name = n }).ToArray();
(sound.bgm, sound.bgm2, sound.effect) = (sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>());

void Wait(float seconds)
{
    // Each second waited is twenty host steps of 0.05 s, so 1.5 s gives 30 steps and a 0.3 s pan
    // ends within a one-second wait.
    for (int i = 0; i < seconds * 20; i++) Host.Step(0.05f);
}

void Show(string what)
{
    Console.WriteLine($"> {what}");
    if (Tutorial.Instance != null) Console.WriteLine("  tutorial step: " + tutorial.steps.First(s => s.activeSelf).name);
    Console.WriteLine("  pack: [" + string.Join(", ", pack.slots.Where(s => s.enabled).Select(s => s.sprite.name)) + "]");
    Console.WriteLine("  shown: " + string.Join(", ", objs.Where(o => o.activeInHierarchy).Select(o => o.name)));
    // The arrow test reads only leftBtn. After ChangeBgPosition(1) the scene sits at x =
    // -Screen.width and left shows; after ChangeBgPosition(0) it is back at 0 and right shows.
    Console.WriteLine($"  screen x: {scene.transform.localPosition.x}, arrow shown: {(left.activeSelf ? "left" : "right")}, input: {(ui.isGameStart ? "on" : "locked")}");
    if (tutorial.hand.activeSelf) Console.WriteLine($"  the hand moves from the pack towards the light: {tutorial.hand.transform.position}");
    if (success.gameObject.activeSelf) Console.WriteLine($"  Success panel, recommended game: {success.image.sprite.name}");
}

canvas.SetActive(true);
Wait(0.1f);
Show("the tutorial level starts");
Host.Tap(magnifier.gameObject);
Wait(0.5f);
Show("tap the magnifier");
Host.Tap(right);
Wait(1);
Show("right arrow");
// OnBeginDrag makes slot 0's item the item in hand for the drop, and OnEndDrag clears it again.
Host.Drag(pack.slots[0].gameObject, light.gameObject);
Wait(1.5f);
Show("drag the magnifier from the pack onto the light");
Host.Tap(left);
Wait(1);
Show("left arrow");
Host.Tap(door.gameObject);
Wait(1.5f);
Show("tap the door");
Host.Tap(tutorial.steps[5]);
Wait(0.5f);
Show("the last step's button");
Console.WriteLine("  QBTutorial saved: " + PlayerPrefs.HasKey("QBTutorial") + ", ending recorded: " + PlayerPrefs.HasKey("火烧老板"));
Host.Tap(success.gameObject);

Console.WriteLine("> a caller shows a reward video through the ad bridge");
// Loading follows InitSdk, and the wait comes before showing. The Java-side manager reports its
// fragment created only on a later frame, and load answers arrive through the callbacks.
GDTAdsMgr.InitSdk();
GDTAdsMgr.LoadRewardVideo();
Wait(1.5f);
GDTAdsMgr.ShowRewardVideo(() => Console.WriteLine("  reward granted: 100 coins"));
Wait(0.1f);
