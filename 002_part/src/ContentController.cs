/*
 * Builds the list of bird option buttons from this object's children in order, and gives each
 * child its list position as its bird index. It pads the horizontal layout by a third of the IAPUI
 * canvas width on each side and keeps one option marked as selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContentController : MonoBehaviour
{
    public GameObject optionPrefab;

    GameObject uiCanvas;
    List<GameObject> birdButtonList;
    Transform contentPanel;
    HorizontalLayoutGroup hlg;
    int currentSelectedIndex;

    private void Start()
    {
        birdButtonList = new List<GameObject>();
        contentPanel = GetComponent<Transform>();
        foreach (Transform option in contentPanel)
        {
            option.GetComponent<Option>().updateBirdIndex(birdButtonList.Count);
            birdButtonList.Add(option.gameObject);
        }
        uiCanvas = GameObject.Find("IAPUI");
        hlg = GetComponent<HorizontalLayoutGroup>();
        // The cast applies to the width before the integer division. For example, a width of
        // 1000.5 becomes 1000, and 1000 / 3 gives padding of 333.
        hlg.padding.left = (int)uiCanvas.GetComponent<RectTransform>().rect.width / 3;
        hlg.padding.right = (int)uiCanvas.GetComponent<RectTransform>().rect.width / 3;
        birdButtonList[currentSelectedIndex].GetComponent<Option>().updateSelected(true);
    }

    /// <summary>
    /// Deselects the current option before selecting the new one. swappedIndex must be a valid
    /// position in the list built in Start.
    /// </summary>
    public void swapActive(int swappedIndex)
    {
        birdButtonList[currentSelectedIndex].GetComponent<Option>().updateSelected(false);
        currentSelectedIndex = swappedIndex;
        birdButtonList[currentSelectedIndex].GetComponent<Option>().updateSelected(true);
    }
}
