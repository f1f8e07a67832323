using UnityEngine;
using Xunit;

/// <summary>The game's frame: the pack, the item rules, the arrows, the endings, sound.</summary>
public class FrameTests
{
    [Fact]
    public void TapPicksUpIntoTheNextFreeSlot()
    {
        var L = new Level("Player -PlayerJi Sun");
        L.Add<Sun>("Sun", s => s.Action).gameObject.AddComponent<Prop>().id = 160;
        L.Give(101);
        L.Play();
        Assert.True(L.Tap("Sun"));
        Assert.True(L.pack.IsContainsItem(160) && L.pack.slots[1].enabled && L.pack.slots[1].sprite.name == "160");
        Assert.True(L.Shown("PlayerJi") && !L.Shown("Player") && !L.Shown("Sun"));
    }
}
