/*
 * At start, gives each item in the item group a sprite by matching sprite names built from the
 * item's id and name, then logs the first item still without one.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public ItemGrounp itemGrounp;
    public AchievementGrounp achievementGrounp;
    public Sprite[] sprites;
    private void Start()
    {
        Init();
    }

    public void Init()
    {
        foreach (var item in itemGrounp.itemGrounp)
        {
            foreach (var sprite in sprites)
            {
                // Item 101 matches its own id; every item, and 101 when that first test fails,
                // matches id+2 instead, so item 5 named Cup takes a sprite named "7Cup".
                if (item.id==101&&(item.id.ToString()+item.itemName)==sprite.name)
                {
                    
                    item.sprite = sprite;
                   
                }
                else if ((item.id+2).ToString() + item.itemName == sprite.name)
                {
                    item.sprite = sprite;
                }
            }
        }
        foreach (var item in itemGrounp.itemGrounp)
        {
            if (item.sprite==null)
            {
                print("图片为空,id为"+item.id);
                // Returning here means only the first item without a sprite is reported.
                return;
            }
        }
        return;
    }
}
