/*
 * Shows the end-of-level result. Succeed or Lose switches between the success and failure labels
 * and descriptions. Both then add one preview icon per item to the spoils grid.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LevelShutPanel : MonoBehaviour
{
    public Text SucceedL;
    public Text LoseL;
    public Text SucceedDescriptionL;
    public Text LoseDescriptionL;

    public GameObject SopilsOfWarGrad;

    public ItemPerviewIcon ItemPerviewPerfab;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows the success texts and adds an icon for each item in the list; an empty list adds none.
    /// Icons already in the grid are not removed.
    /// </summary>
    public void Succeed(List<Item> items)
    {
        SucceedL.gameObject.SetActive(true);
        LoseL.gameObject.SetActive(false);

        SucceedDescriptionL.gameObject.SetActive(true);
        LoseDescriptionL.gameObject.SetActive(false);

        foreach (var item in items)
        {
            // Each new icon gets its item first, which sets its name and sprite, and then goes
            // into the grid at unit local scale.
            Component itemIcon = GameObject.Instantiate(ItemPerviewPerfab);
            itemIcon.GetComponent<ItemPerviewIcon>().Item = item;
            itemIcon.transform.SetParent(SopilsOfWarGrad.transform);
            itemIcon.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Same as Succeed, except that the failure label and description are the ones shown.
    /// </summary>
    public void Lose(List<Item> items)
    {
        SucceedL.gameObject.SetActive(false);
        LoseL.gameObject.SetActive(true);

        SucceedDescriptionL.gameObject.SetActive(false);
        LoseDescriptionL.gameObject.SetActive(true);

        foreach (var item in items)
        {
            Component itemIcon = GameObject.Instantiate(ItemPerviewPerfab);
            itemIcon.GetComponent<ItemPerviewIcon>().Item = item;
            itemIcon.transform.SetParent(SopilsOfWarGrad.transform);
            itemIcon.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
