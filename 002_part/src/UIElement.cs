/*
 * Drives a UI element through DOTween: it fades its own Image, its Texts and its descendants, and
 * slides its RectTransform between two anchored positions. Start caches the RectTransform and
 * Image and builds a name-keyed map of Text components. The text methods look entries up by name
 * and log a message when a name is absent. Every tween uses unscaled time, so it still plays while
 * Time.timeScale is zero.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIElement : MonoBehaviour
{
    public Vector2 moveUpTweenEndValue;
    public Vector2 moveDownTweenEndValue;

    public int numberOfChildElements;

    public float UIMoveDuration = 1f;

    protected RectTransform rectTransform;
    protected Image elementImage;

    /// <summary>
    /// Keyed by GameObject name and filled only in Start, so the name-based methods need Start to
    /// have run first.
    /// </summary>
    protected Dictionary<string, Text> UITexts;

    public float targetTime = 0.5f;

    // Use this for initialization
    protected virtual void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        elementImage = GetComponent<Image>();
        UITexts = new Dictionary<string, Text>();

        addTextComponents();
    }

    public virtual void fadeAllChildrenOut(float seconds)
    {
        // GetComponentsInChildren includes this object's own components and all active
        // descendants, not only the direct children held in UITexts.
        Image[] allElements = GetComponentsInChildren<Image>();
        foreach (Image element in allElements)
        {
            element.DOFade(0f, seconds).SetUpdate(true);
        }
        Text[] allTexts = GetComponentsInChildren<Text>();
        foreach (Text text in allTexts)
        {
            text.DOFade(0f, seconds).SetUpdate(true);
        }
    }

    public virtual void fadeAllImagesOut(float seconds)
    {
        elementImage.DOFade(0f, seconds).SetUpdate(true);
    }

    public virtual void fadeAllImagesIn(float seconds)
    {
        elementImage.DOFade(1f, seconds).SetUpdate(true);
    }

    public virtual void fadeImageTo(float alpha)
    {
        // Uses targetTime rather than a duration from the caller; with the default value, the
        // image reaches the given alpha in 0.5 s.
        elementImage.DOFade(alpha, targetTime).SetUpdate(true);
    }

    public virtual void stopAllTweens() 
    {
        // Kills tweens that target elementImage without jumping them to their end values, so the
        // alpha stays where it stopped.
        DOTween.Kill(elementImage, false);
    }

    public virtual void fadeAllTextsOut(float seconds)
    {
        foreach (KeyValuePair<string, Text> entry in UITexts) 
        {
            entry.Value.DOFade(0f, seconds).SetUpdate(true);
        }
    }

    public virtual void fadeAllTextsIn(float seconds)
    {
        foreach (KeyValuePair<string, Text> entry in UITexts)
        {
            entry.Value.DOFade(1f, seconds).SetUpdate(true);
        }
    }

    public virtual void fadeTextIn(string name, float seconds)
    {
        Text result = null;
        // An unknown name only logs a message, and no tween starts.
        if(UITexts.TryGetValue(name, out result))
        {
            result.DOFade(1f, seconds).SetUpdate(true);
        }
        else
        {
            Debug.Log(name + " text display error");
        }
    }

    public virtual void fadeTextOut(string name, float seconds)
    {
        Text result = null;
        if (UITexts.TryGetValue(name, out result))
        {
            result.DOFade(0f, seconds).SetUpdate(true);
        }
        else
        {
            Debug.Log(name + " text display error");
        }
    }

    public virtual void moveUpUIElement()
    {
        // Tweens the anchored position, not the world position, over UIMoveDuration seconds.
        rectTransform.DOAnchorPos(moveUpTweenEndValue, UIMoveDuration).SetUpdate(true);
    }

    public virtual void moveDownUIElement()
    {
        rectTransform.DOAnchorPos(moveDownTweenEndValue, UIMoveDuration).SetUpdate(true);
    }

    public virtual void updateText(string input, string textObjectName)
    {
        Text result = null;
        if (UITexts.TryGetValue(textObjectName, out result))
        {
            result.text = input;
        }
        else
        {
            // A missing name leaves every text unchanged and only logs a message.
            Debug.Log(textObjectName + " text display error");
        }
    }

    protected virtual void updateTextColor(Color color, string textObjectName)
    {
        Text result = null;
        if(UITexts.TryGetValue(textObjectName, out result))
        {
            result.color = color;
        }
        else
        {
            Debug.Log(textObjectName + " text color error");
        }
    }

    protected virtual void addTextComponents()
    {
        Text originText = GetComponent<Text>();
        if(originText != null)
        {
            UITexts.Add(this.gameObject.name, originText);
        }
        // Only direct children are scanned. Dictionary.Add throws if two children, or a child and
        // this object, share a name.
        for(int i = 0; i < this.transform.childCount; ++i)
        {
            GameObject child = this.transform.GetChild(i).gameObject;
            Text childText = child.GetComponent<Text>();
            if(childText != null)
            {
                UITexts.Add(child.name, childText);
            }
        }
    }

    public void toggleActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
}
