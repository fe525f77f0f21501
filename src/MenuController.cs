/*
 * Runs the title screen. A team logo and caption fade in, hold, and fade out before menu input is
 * enabled, unless GameManager.skipMenuIntro is set, in which case the intro is skipped. Once
 * IntroFinished has run, Update lets the A control invoke the navigator's highlighted button and
 * rebinds the on-screen A button to that button's method every frame. The menu actions swap panels
 * and change which of the A and B buttons is shown, and Play loads the first level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/MenuController")]
public class MenuController : MonoBehaviour
{
    public MenuNavigation nav;
    public UIPanelManager panelManager;
    public ManualSprite logo;
    public SpriteText logoText;
    public UIButton aButton;
    public UIButton bButton;

    private float alpha;
    private Color logoColour;
    private Color logoTextColour;

    private bool canChangeAlpha;
    private bool increaseAlpha = true;

    private bool waiting = true;

    /// <summary>
    /// Sets up the GameManager and ControlsManager here, since Start and Update use both.
    /// </summary>
    private void Awake()
    {
        GameManager.Instance.Awake();

        ControlsManager.Instance.Awake();

        GameManager.Instance.canQuit = false;
    }
    
    IEnumerator Start()
    {
        GameManager.Instance.controller = this;
        ScreenButtonState(false);

        logoColour = new Color(1f, 1f, 1f, alpha);
        logo.SetColor(logoColour);

        logoTextColour = new Color(1f, 1f, 1f, alpha);
        logoText.SetColor(logoTextColour);

        //If returned to menu from level it does not need to play the team presents intro
        if (GameManager.Instance.skipMenuIntro)
        {
            // IntroFinished runs one frame later rather than inside Start. Clearing the flag means
            // a later menu visit plays the intro unless the flag is set again.
            yield return null;
            IntroFinished();
            GameManager.Instance.skipMenuIntro = false;
        }
        else
        {
            StartCoroutine(AlphaFade());
        }
    }

    /// <summary>
    /// Keeps the logo fully transparent for one second before Update starts fading it in.
    /// </summary>
    IEnumerator AlphaFade()
    {
        yield return new WaitForSeconds(1f);
        canChangeAlpha = true;
    }

    void Wait(float seconds)
    {
        StartCoroutine(WaitFor(seconds));
    }

    IEnumerator WaitFor(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        increaseAlpha = false;
    }

    void Update()
    {
        if(canChangeAlpha)
        {
            TeamLogoFade();
        }

        if (!waiting)
        {
            CheckInput();
            UpdateButtons();
        }
    }

    void TeamLogoFade()
    {
        if (increaseAlpha)
        {
            // At 0.52 per second of smoothed frame time, going from 0 to 1 takes roughly 1.9
            // seconds.
            alpha += Time.smoothDeltaTime * .52f;
        }
        else
        {
            alpha -= Time.smoothDeltaTime * .52f;
        }

        if (alpha >= 1)
        {
            alpha = 1;
            // Called on every frame the logo stays at full. The first one-second wait to finish
            // turns the fade around.
            Wait(1);
        }

        if (alpha < 0)
        {
            alpha = 0;
            Wait(1);
            // An alpha below zero ends the intro. IntroFinished also clears canChangeAlpha, so the
            // fade stops.
            IntroFinished();
        }

        logoColour = new Color(1f, 1f, 1f, alpha);
        logo.SetColor(logoColour);

        logoTextColour = new Color(1f, 1f, 1f, alpha);
        logoText.SetColor(logoTextColour);
    }

    void CheckInput()
    {
        if (ControlsManager.Instance.GetA_Select() && nav.canUse)
            nav.InvokeCurrentButton();
    }

    void UpdateButtons()
    {
        if (nav.canUse)
        {
            SetSelectButtonMethod(this, nav.GetCurrentButtonMethod());
            // B has nothing to do on the title list, so its script and method are cleared.
            SetBackButtonMethod(null, string.Empty);
        }
    }

    public void IntroFinished()
    {
        waiting = false;
        nav.canUse = true;
        ScreenButtonState(true);
        SetState(aButton, true);
        SetState(bButton, false);
        panelManager.BringInImmediate("TitleScreen");

        if (canChangeAlpha) canChangeAlpha = false;
    }

    #region Menu Actions
    void Play()
    {
        GameManager.Instance.canQuit = true;
        // Makes the title intro skip when the menu loads again.
        GameManager.Instance.skipMenuIntro = true;
        GameManager.Instance.LoadAndDelete(GameManager.LEVEL_01, GMBase.MENU);
    }

    void Controls()
    {
        // With nav disabled, CheckInput and UpdateButtons do nothing while the panel is shown.
        // TransitionToMainMenu turns nav back on.
        nav.canUse = false;
        panelManager.BringIn("Controls_Panel");
        SetState(aButton, false);
        SetState(bButton, true);
    }

    void Credits()
    {
        nav.canUse = false;
        panelManager.BringIn("Credits_Panel");
        SetState(aButton, false);
        SetState(bButton, true);
    }

    void Quit()
    {
        Application.Quit();
    }
    #endregion

    #region Panel Actions
    public void TransitionToMainMenu()
    {
        nav.canUse = true;
        SetState(aButton, true);
        SetState(bButton, false);
        panelManager.BringIn("TitleScreen");
    }
    #endregion

    #region Controls
    public void ScreenButtonState(bool state)
    {
        if (aButton != null)
            ObjectManager.Set_Active(aButton.gameObject, state);
        if (bButton != null)
            ObjectManager.Set_Active(bButton.gameObject, state);
    }

    public void SetState(UIButton button, bool state)
    {
        GameManager.Instance.SetMenuButtonState(button, state);
    }

    public void SetSelectButtonMethod(MonoBehaviour script, string method)
    {
        GameManager.Instance.SetButtonMethod(aButton, script, method);
    }

    public void SetBackButtonMethod(MonoBehaviour script, string method)
    {
        GameManager.Instance.SetButtonMethod(bButton, script, method);
    }
    #endregion

    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
