using UnityEngine;
using UnityEngine.UI;

public class ItemPerviewIcon : MonoBehaviour
{
    public Text ItemName;
    public Image ItemPerview;

    public Item m_Item;

    public Item Item
    {
        get { return m_Item; }

        set
            {
                m_Item = value;
                // A null item leaves the previous name and sprite showing.
                if (m_Item == null)
                    return;
                ItemName.text = m_Item.Name;
                // The sprite path is relative to a Resources folder.
                ItemPerview.sprite = Resources.Load<Sprite>(m_Item.Perview);
                // Keeps the sprite's proportions inside the icon frame.
                ItemPerview.preserveAspect = true;
            }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
