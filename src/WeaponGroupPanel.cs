/*
 * Lists a ship's weapon slots. Show clears the viewport and adds one WeaponGroupItem per slot,
 * Hide clears it and hides the panel, and Escape calls Hide.
 */
using UnityEngine;

public class WeaponGroupPanel : MonoBehaviour
{
    public GameObject Viewport;
    public GameObject WeaponGroupItemPerfab;

    public void Show(Ship ship)
    {
        // A null ship leaves the panel as it was, neither shown nor cleared.
        if(null == ship)
        {
            return;
        }

        gameObject.SetActive(true);
        for (int i = 0; i < Viewport.transform.childCount; ++i)
        {
            // Destroy waits until the end of the frame, so childCount does not shrink during this
            // loop.
            Destroy(Viewport.transform.GetChild(i).gameObject);
        }

            for (int i = 0; i < ship.m_WeaponSlots.Count; ++i)
        {
            var item = Instantiate(WeaponGroupItemPerfab);
            item.transform.SetParent(Viewport.transform);
            item.GetComponent<WeaponGroupItem>().WeaponSlot = ship.m_WeaponSlots[i];
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        for (int i = 0; i < Viewport.transform.childCount; ++i)
        {
            Destroy(Viewport.transform.GetChild(i).gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the panel is active, so Escape acts only on an open panel.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
        }
    }

}
