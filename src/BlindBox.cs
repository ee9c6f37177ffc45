/*
 * Sells one random item for a fixed 998 money; on success it shows the item in a linked display
 * slot, adds it to the player and reports the name.
 */
using UnityEngine;

public class BlindBox : MonoBehaviour
{
    public CommodityItem m_GetItem = null;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void OnBuyClicked()
    {
        if (Player.Instance.Money < 998)
        {
            MessageShow.Instance.Messaage("你钱不够啦，等攒够钱在送...来买东西吧！");
            return;
        }
        // The factory can return null, in which case nothing is charged or added.
        Item item = ItemFactory.Instance.createRandomItem();
        // The display's setter ignores null, so a failed draw leaves the previous item shown.
        m_GetItem.Item = item;

        if (item != null)
        {
            // Money is taken only after an item was actually produced.
            Player.Instance.Money -= 998;
            Player.Instance.addItem(item.m_Type, 1);
            MessageShow.Instance.Messaage("惊喜大盲盒：获得\"" + item.Name + "\"一个");
        }

        
    }

}
