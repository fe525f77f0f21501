/*
 * Opens and closes a menu by stretching a background sprite along one axis, then notifies a caller
 * by method name through SendMessage. Start records the sprite's resting scale. ToggleShow grows
 * the sprite by 0.5 a frame until it reaches EndWidth, snaps it there, and then sends the show
 * message. ToggleHide sends the hide message first and then shrinks the sprite back to its resting
 * scale. IsExtended changes only when an animation finishes, and extending stays true while one
 * runs. For Down the y scale is driven negative.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/UISlidingMenu")]
public class UISlidingMenu : MonoBehaviour
{
    public enum SlidingDirection
    {
        Right,
        Left,
        Up,
        Down
    }

    /// <summary>
    /// Right and Left both grow the x scale. Up and Down grow the y scale, and EndWidth then acts
    /// as a height.
    /// </summary>
    public SlidingDirection direction;

    public ManualSprite menuBG;
    private bool bgExtended;
    private bool extending;

    /// <summary>
    /// Resting scale, captured once in Start. It stays zero if menuBG is unassigned.
    /// </summary>
    private float startingWidth, startingHeight;

    /// <summary>
    /// Target size on the sliding axis. Zero means unset, and ToggleShow then picks a default.
    /// </summary>
    private float endWidth;
    /// <summary>
    /// Step per frame, not scaled by time, so the slide speed follows the frame rate. Growing from
    /// 1 to 7.2 takes 13 frames: 12 steps reach 7.0, the 13th goes past to 7.5, and the scale is
    /// then snapped to 7.2.
    /// </summary>
    private float scaleSpeed = 0.5f;

    private void Start()
    {
        if(menuBG != null)
        {
            startingWidth = menuBG.transform.localScale.x;
            startingHeight = menuBG.transform.localScale.y;
        }
    }

    #region Properties
    public bool IsExtended
    {
        get
        {
            return bgExtended;
        }
    }

    public bool Extending
    {
        get
        {
            return extending;
        }
    }

    public float StartingWidth
    {
        get
        {
            return startingWidth;
        }
    }

    public float EndWidth
    {
        get
        {
            return endWidth;
        }
        set
        {
            endWidth = value;
        }
    }
    #endregion

    #region Show And Hide Menu
    //Toggle Current State
    public void ToggleMenu(MonoBehaviour script, string showMethod, string hideMethod)
    {
        // Ignores the request while an animation is running. Calling ToggleShow or ToggleHide
        // directly does not make this check.
        if (extending) return;

        if (bgExtended)
        {
            ToggleHide(script, hideMethod);
        }
        else
        {
            ToggleShow(script, showMethod);
        }
    }

    public void ToggleShow(MonoBehaviour script, string showMethod)
    {
        // With no width set, the menu opens to its resting size plus 0.5: a resting width of 1
        // gives 1.5 for Right and Left.
        if (endWidth == 0)
        {
            switch (direction)
            {
                case SlidingDirection.Right:
                case SlidingDirection.Left:
                    endWidth = startingWidth + 0.5f;
                    break;

                case SlidingDirection.Up:
                case SlidingDirection.Down:
                    endWidth = startingHeight + 0.5f;
                    break;
            }
        }

        StartCoroutine(ShowBG(script, showMethod));
    }

    public void ToggleHide(MonoBehaviour script, string hideMethod)
    {
        StartCoroutine(HideBG(script, hideMethod));
    }

    //Show menu
    IEnumerator ShowBG(MonoBehaviour script, string method)
    {
        while (NotYetExtended())
        {
            extending = true;
            menuBG.transform.localScale += GetScaleSpeed();
            yield return null;
        }

        menuBG.transform.localScale = GetEndScale();

        bgExtended = true;
        extending = false;
        // The show message is sent only after the scale reaches its end, so callers add content to
        // a fully opened menu.
        if (script != null && method != string.Empty) script.SendMessage(method);
    }

    //Hide Menu
    IEnumerator HideBG(MonoBehaviour script, string method)
    {
        // The hide message is sent before shrinking starts, so content is removed while the menu
        // is still open.
        if(script != null && method != string.Empty) script.SendMessage(method);

        while (NotYetClosed())
        {
            extending = true;
            menuBG.transform.localScale -= GetScaleSpeed();
            yield return null;
        }

        menuBG.transform.localScale = GetStartScale();

        bgExtended = false;
        extending = false;
    }
    #endregion

    #region Helpers
    bool NotYetExtended()
    {
        bool notYet = false;
        switch (direction)
        {
            case SlidingDirection.Right:
                notYet = menuBG.transform.localScale.x < endWidth;
                break;

            case SlidingDirection.Left:
                notYet = menuBG.transform.localScale.x < endWidth;
                break;

            case SlidingDirection.Up:
                notYet = menuBG.transform.localScale.y < endWidth;
                break;

            case SlidingDirection.Down:
                // Down scales y negative, so the menu counts as open once y has fallen to
                // -endWidth.
                notYet = menuBG.transform.localScale.y > -endWidth;
                break;
        }
        return notYet;
    }

    bool NotYetClosed()
    {
        bool notYet = false;
        switch (direction)
        {
            case SlidingDirection.Right:
                notYet = menuBG.transform.localScale.x > startingWidth;
                break;

            case SlidingDirection.Left:
                notYet = menuBG.transform.localScale.x > startingWidth;
                break;

            case SlidingDirection.Up:
                notYet = menuBG.transform.localScale.y > startingHeight;
                break;

            case SlidingDirection.Down:
                notYet = menuBG.transform.localScale.y < -startingHeight;
                break;
        }
        return notYet;
    }

    Vector3 GetStartScale()
    {
        Vector3 vector = Vector3.zero;
        switch (direction)
        {
            case SlidingDirection.Right:
                vector = new Vector3(startingWidth, startingHeight, 1f);
                break;

            case SlidingDirection.Left:
                vector = new Vector3(startingWidth, startingHeight, 1f);
                break;

            case SlidingDirection.Up:
                vector = new Vector3(startingWidth, startingHeight, 1f);
                break;

            case SlidingDirection.Down:
                // Down's resting y is the recorded height negated, matching the negative scale
                // that NotYetClosed tests against.
                vector = new Vector3(startingWidth, -startingHeight, 1f);
                break;
        }
        return vector;
    }

    Vector3 GetEndScale()
    {
        Vector3 vector = Vector3.zero;
        switch (direction)
        {
            case SlidingDirection.Right:
                vector = new Vector3(endWidth, startingHeight, 1f);
                break;

            case SlidingDirection.Left:
                vector = new Vector3(endWidth, startingHeight, 1f);
                break;

            case SlidingDirection.Up:
                vector = new Vector3(startingWidth, endWidth, 1f);
                break;

            case SlidingDirection.Down:
                vector = new Vector3(startingWidth, -endWidth, 1f);
                break;
        }
        return vector;
    }

    Vector3 GetScaleSpeed()
    {
        Vector3 vector = Vector3.zero;
        switch (direction)
        {
            case SlidingDirection.Right:
                vector = new Vector3(scaleSpeed, 0f, 0f);
                break;

            case SlidingDirection.Left:
                vector = new Vector3(scaleSpeed, 0f, 0f);
                break;

            case SlidingDirection.Up:
                vector = new Vector3(0f, scaleSpeed, 0f);
                break;

            case SlidingDirection.Down:
                vector = new Vector3(0f, -scaleSpeed, 0f);
                break;
        }
        return vector;
    }
    #endregion
}
