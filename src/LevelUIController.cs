/*
 * Runs the in-level menus for switching the player's mood and body. Holding the left trigger fully
 * slides out the mood menu, and the face buttons then pick a mood. Holding the right trigger fully
 * slides out the body menu, and the bumpers then pick a body. A mood choice writes
 * GameManager.Instance.playerMood and tints the currentMood sprite, and a body choice sets pBody
 * and copies it to sPlayer. Each slider calls back by method name to create or destroy icon
 * prefabs for every held entry except the one in use, while moodState and pBodyState keep a held
 * trigger from toggling its menu again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUIController : MonoBehaviour
{
    /// <summary>
    /// Start applies this as the first mood and also makes it the first entry in the held mood
    /// list.
    /// </summary>
    public GameManager.PlayerMood startingMood;
    public UISlidingMenu moodSlider;
    public UISlidingMenu playerSlider;
    public ManualSprite currentMood;

    public SpriteText cameraText;
    public ManualSprite cameraTextBG;

    public PlayerController.PlayerBody pBody;
    public SimulatePlayerBody sPlayer;

    /// <summary>
    /// Gap in local units between neighbouring icons, added to the icon width both when sizing a
    /// slider and when placing icons.
    /// </summary>
    private float objectOffset = 1.1f;

    /// <summary>
    /// Current alphas of the mood text and its background. They carry over between FadeText frames
    /// and start at zero.
    /// </summary>
    private float textAlpha, textBGAlpha;

    /// <summary>
    /// Names of the moods held so far. AddItem appends to this list, and UseItem only accepts names
    /// found in it.
    /// </summary>
    private List<string> mMoods = new List<string>();
    /// <summary>
    /// Icon objects now instantiated in the mood menu, destroyed together by RemoveMoodIcons.
    /// </summary>
    private List<GameObject> mMoodIcons = new List<GameObject>();

    private List<string> mBodies = new List<string>();
    private List<GameObject> mPlayerBody = new List<GameObject>();

    private float LT, RT;
    /// <summary>
    /// Each flag turns true once its trigger has started opening its menu and false once it has
    /// started closing it. ToggleMoodBG and TogglePlayerBodyBG set them to match the slider after a
    /// selection.
    /// </summary>
    private bool moodState, pBodyState;

    private void Start()
    {
        //Create a list of all current items
        mBodies.Add("Normal");
        mBodies.Add("Stretch");

        mMoods.Add(startingMood.ToString());
        // Sets the GameManager mood and the indicator colour from the starting mood. A value with
        // no case here leaves both unchanged.
        switch (startingMood)
        {
            case GameManager.PlayerMood.Angry:
                SetToAngry();
                break;

            case GameManager.PlayerMood.Happy:
                SetToHappy();
                break;

            case GameManager.PlayerMood.Sad:
                SetToSad();
                break;

            case GameManager.PlayerMood.Scared:
                SetToScared();
                break;
        }

        // textAlpha and textBGAlpha are still zero here, so the mood text starts hidden.
        cameraText.SetColor(textAlpha);
        cameraTextBG.SetColor(textBGAlpha);
    }

    public void ShowText(string text)
    {
        cameraText.Text = "New Mood:\n" + text;

        StartCoroutine(FadeText());
    }

    /// <summary>
    /// The text alpha rises by 0.02 each frame, so it takes about 50 frames to reach 1. The
    /// background rises by 0.01 each frame and reaches only about 0.5 in that time. After half a
    /// second at full, both fall by the same steps until the text reads 0.
    /// </summary>
    private IEnumerator FadeText()
    {
        while (cameraText.color.a < 1)
        {
            textAlpha += .02f;
            cameraText.SetColor(textAlpha);

            textBGAlpha += .01f;
            cameraTextBG.SetColor(textBGAlpha);

            yield return null;
        }

        // Pins the text at fully opaque for the hold, since the summed float steps may land
        // slightly off 1.
        cameraText.SetColor(1);

        yield return new WaitForSeconds(.5f);

        while (cameraText.color.a > 0)
        {
            textAlpha -= .02f;
            cameraText.SetColor(textAlpha);

            textBGAlpha -= .01f;
            cameraTextBG.SetColor(textBGAlpha);

            yield return null;
        }
    }

    /// <summary>
    /// Takes its value through GMBase.GetString. After a real change it calls ToggleMoodBG, which
    /// closes the mood menu if it is open.
    /// </summary>
    void UseItem(object[] parameters)
    {
        string inputValue = GMBase.GetString(parameters);

        bool success = false;
        UseItem(inputValue, out success);

        if (success) ToggleMoodBG();
    }

    /// <summary>
    /// Used by the controller buttons in Update, where the menu stays open. After a change the
    /// icons are rebuilt, so the newly current mood drops out and the previous one appears.
    /// </summary>
    void UseItem(string mood)
    {
        bool success = false;
        UseItem(mood, out success);

        if (success) ReloadMoodIcons();
    }

    /// <summary>
    /// Leaves success false when the name is not held in mMoods or is already the GameManager mood.
    /// Callers therefore refresh the menu only after a real change.
    /// </summary>
    void UseItem(string mood, out bool success)
    {
        success = false;

        //Check if current item exists
        bool createdItem = false;
        for (int i = 0; i < mMoods.Count; ++i)
        {
            if (mood == mMoods[i])
            {
                createdItem = true;
            }
        }

        if (!createdItem) return;

        if (GameManager.Instance.playerMood.ToString() == mood)
        {
            Debug.LogWarning("Mood already set to " + mood);
            return;
        }

        switch (mood)
        {
            case "Scared":
                SetToScared();
                break;

            case "Happy":
                SetToHappy();
                break;

            case "Sad":
                SetToSad();
                break;

            case "Angry":
                SetToAngry();
                break;
        }

        success = true;
    }

    //Switch mood UI to mood state.
    void SetToScared()
    {
        GameManager.Instance.playerMood = GameManager.PlayerMood.Scared;
        currentMood.SetColor(Color.black);
    }

    void SetToHappy()
    {
        GameManager.Instance.playerMood = GameManager.PlayerMood.Happy;
        currentMood.SetColor(Color.green);
    }

    void SetToSad()
    {
        GameManager.Instance.playerMood = GameManager.PlayerMood.Sad;
        currentMood.SetColor(Color.blue);
    }

    void SetToAngry()
    {
        GameManager.Instance.playerMood = GameManager.PlayerMood.Angry;
        currentMood.SetColor(Color.red);
    }


    /// <summary>
    /// Same pattern as UseItem(object[]): it reads the body name through GMBase.GetString and
    /// toggles the body menu after a change.
    /// </summary>
    void UsePlayerBody(object[] parameters)
    {
        string inputValue = GMBase.GetString(parameters);

        bool success = false;
        UsePlayerBody(inputValue, out success);

        if (success) TogglePlayerBodyBG();
    }

    /// <summary>
    /// Called from Update while the menu is open. On success it rebuilds the body icons, so the
    /// body now in use is left out.
    /// </summary>
    void UsePlayerBody(string body)
    {
        bool success = false;
        UsePlayerBody(body, out success);

        if (success) ReloadPlayerBodies();
    }

    /// <summary>
    /// Matches against the enum name of pBody. The chosen body is copied to sPlayer.pBody so the
    /// simulated player uses it as well.
    /// </summary>
    void UsePlayerBody(string body, out bool success)
    {
        success = false;

        if (pBody.ToString() == body)
        {
            Debug.LogWarning("Body already set to " + body);
            return;
        }

        switch (body)
        {
            case "Normal":
                pBody = PlayerController.PlayerBody.Normal;
                break;

            case "Stretch":
                pBody = PlayerController.PlayerBody.Stretch;
                break;
        }

        sPlayer.pBody = pBody;

        success = true;
    }

#region Update
    private void Update()
    {
        //Open close mood menu 
        LT = ControlsManager.Instance.player1.LT();

        // Only a fully pulled trigger (1) opens the menu and only a fully released one (0) closes
        // it; values in between do neither. The slider sends LoadMoodIcons once it is fully
        // extended.
        if(LT >= 1f && !moodSlider.IsExtended)
        {
            // Reached while the slider is still growing from an earlier open. This returns from
            // Update, so the body-menu handling is also skipped for this frame.
            if(moodState) return;

            moodState = true;
            // The width leaves out the mood in use. With three held moods it is 2 × 2.5 + 2 × 1.1
            // = 7.2. With one mood it is 0, which ToggleShow treats as unset and replaces with its
            // own default.
            moodSlider.EndWidth = (mMoods.Count - 1) * 2.5f + ((mMoods.Count - 1) * objectOffset);
            moodSlider.ToggleShow(this, "LoadMoodIcons");
        }
        else if(LT <= 0f && moodSlider.IsExtended)
        {
            if (!moodState) return;

            moodState = false;
            //Reset the scale of the menu first
            moodSlider.EndWidth = (mMoods.Count - 1) * 2.5f + ((mMoods.Count - 1) * objectOffset);
            // RemoveMoodIcons is sent before the background starts to shrink, so the icons vanish
            // first.
            moodSlider.ToggleHide(this, "RemoveMoodIcons");
        }

        // Selections are read only while the trigger is held and the menu is already extended. A,
        // B, X and Y map to Scared, Happy, Angry and Sad.
        if(LT >= 1f && moodSlider.IsExtended)
        {
            if(ControlsManager.Instance.player1.GetA())
            {
                UseItem("Scared");
            }
            else if (ControlsManager.Instance.player1.GetB())
            {
                UseItem("Happy");
            }
            else if (ControlsManager.Instance.player1.GetX())
            {
                UseItem("Angry");
            }
            else if (ControlsManager.Instance.player1.GetY())
            {
                UseItem("Sad");
            }
        }

        //Open Close Player Body
        RT = ControlsManager.Instance.player1.RT();

        if(RT >= 1f && !playerSlider.IsExtended)
        {
            if (pBodyState) return;

            pBodyState = true;
            playerSlider.EndWidth = (mBodies.Count - 1) * 2.5f + ((mBodies.Count - 1) * objectOffset);
            playerSlider.ToggleShow(this, "LoadPlayerBodies");
        }
        else if(RT <= 0f && playerSlider.IsExtended)
        {
            if (!pBodyState) return;

            pBodyState = false;
            playerSlider.EndWidth = (mBodies.Count - 1) * 2.5f + ((mBodies.Count - 1) * objectOffset);
            playerSlider.ToggleHide(this, "RemovePlayerBodies");
        }

        // LB picks Stretch and RB picks Normal, again only once the body menu is fully open.
        if(RT >= 1f && playerSlider.IsExtended)
        {
            if (ControlsManager.Instance.player1.GetLB())
            {
                UsePlayerBody("Stretch");
            }
            else if (ControlsManager.Instance.player1.GetRB())
            {
                UsePlayerBody("Normal");
            }
        }
    }
#endregion

    void ToggleMoodBG()
    {
        // Keeps the trigger's state in step, so the trigger can open the menu again once this closes it.
        moodState = !moodSlider.IsExtended;
        // The width is recomputed because mMoods may have grown since the menu last opened.
        moodSlider.EndWidth = (mMoods.Count - 1) * 2.5f + ((mMoods.Count - 1) * objectOffset);
        moodSlider.ToggleMenu(this, "LoadMoodIcons", "RemoveMoodIcons");
    }

    void TogglePlayerBodyBG()
    {
        // Mirrors ToggleMoodBG for the body menu: pBodyState records whether this toggle is
        // opening the menu.
        pBodyState = !playerSlider.IsExtended;
        playerSlider.EndWidth = (mBodies.Count - 1) * 2.5f + ((mBodies.Count - 1) * objectOffset);
        playerSlider.ToggleMenu(this, "LoadPlayerBodies", "RemovePlayerBodies");
    }

    //Add New Item
    public void AddItem(string item)
    {
        // The new name becomes selectable, and gets an icon, the next time the mood icons are
        // loaded.
        mMoods.Add(item);
        //If something is picked up, the menu should flash with the colour of the type of mood it represents
        StartCoroutine(FlashNewMood(item));
    }

    /// <summary>
    /// Alternates the new mood's colour with the colour of the mood in use, three times at 0.25 s
    /// steps, and ends on the mood in use's colour after 1.5 s. An unknown name flashes white.
    /// </summary>
    IEnumerator FlashNewMood(string item)
    {
        Color newMood = Color.white;

        switch (item)
        {
            case "Scared":
                newMood = GameManager.Instance.GetMoodColour(GameManager.PlayerMood.Scared);
                break;

            case "Happy":
                newMood = GameManager.Instance.GetMoodColour(GameManager.PlayerMood.Happy);
                break;

            case "Sad":
                newMood = GameManager.Instance.GetMoodColour(GameManager.PlayerMood.Sad);
                break;

            case "Angry":
                newMood = GameManager.Instance.GetMoodColour(GameManager.PlayerMood.Angry);
                break;
        }
        
        yield return new WaitForSeconds(.25f);
        currentMood.SetColor(newMood);

        yield return new WaitForSeconds(.25f);
        // Reads playerMood afresh at each step, so a mood change during the flash shows in the
        // later steps.
        currentMood.SetColor(GameManager.Instance.GetMoodColour(GameManager.Instance.playerMood));

        yield return new WaitForSeconds(.25f);
        currentMood.SetColor(newMood);

        yield return new WaitForSeconds(.25f);
        currentMood.SetColor(GameManager.Instance.GetMoodColour(GameManager.Instance.playerMood));

        yield return new WaitForSeconds(.25f);
        currentMood.SetColor(newMood);

        yield return new WaitForSeconds(.25f);
        currentMood.SetColor(GameManager.Instance.GetMoodColour(GameManager.Instance.playerMood));
    }

#region Bodies
    /// <summary>
    /// Builds icons for every listed body except the one in pBody. With direction -1 they are laid
    /// out to the left.
    /// </summary>
    void LoadPlayerBodies()
    {
        List<string> mTemp = new List<string>();
        for (int i = 0; i < mBodies.Count; ++i)
            if (mBodies[i] != string.Empty && mBodies[i] != pBody.ToString())
                mTemp.Add(mBodies[i]);

        Load(mTemp, mPlayerBody, "PlayerBody", playerSlider, -1);

        mTemp.Clear();
    }

    void RemovePlayerBodies()
    {
        ClearList(mPlayerBody);
    }

    void ReloadPlayerBodies()
    {
        RemovePlayerBodies();
        LoadPlayerBodies();
    }
#endregion

#region Moods
    //Load all mood icons currently held on on-screen
    void LoadMoodIcons()
    {
        // Skips empty names and the mood in use, so the icon count matches the Count - 1 used for
        // the slider width.
        List<string> mTemp = new List<string>();
        for (int i = 0; i < mMoods.Count; ++i)
            if (mMoods[i] != string.Empty && mMoods[i] != GameManager.Instance.playerMood.ToString())
                mTemp.Add(mMoods[i]);

        Load(mTemp, mMoodIcons, "Icon", moodSlider, 1);

        mTemp.Clear();
    }

    //Remove mood icons
    void RemoveMoodIcons()
    {
        ClearList(mMoodIcons);
    }

    void ReloadMoodIcons()
    {
        RemoveMoodIcons();
        LoadMoodIcons();
    }
#endregion

    #region Global Methods
    /// <summary>
    /// For each name, instantiates the prefab found under Prefabs/Moods/ as the name plus
    /// nameSuffix, for example HappyIcon or StretchPlayerBody. It lays the icons out in a row from
    /// the menu's origin and records them in mList. Positions use the index into mTemp, so an entry
    /// that yields no icon still takes up its slot.
    /// </summary>
    void Load(List<string> mTemp, List<GameObject> mList, string nameSuffix, UISlidingMenu slidingMenu ,float direction)
    {
        for (int i = 0; i < mTemp.Count; ++i)
        {
            if (mTemp[i] != string.Empty)
            {
                //Load Icon Prefab
                GameObject mIcon = Instantiate(ObjectManager.LoadResource("Prefabs/Moods/", mTemp[i] + nameSuffix)) as GameObject;

                if (mIcon != null)
                {
                    UIButton slideButton = mIcon.GetComponent<UIButton>();
                    // Falls back to 2.5, the same width the slider sizing assumes, when the prefab
                    // has no UIButton.
                    float itemSize = 2.5f;

                    if (slideButton != null)
                        itemSize = slideButton.width;

                    // The icon is placed under menuBG's parent, so menuBG's stretched scale does
                    // not distort the offset. It is then moved under menuBG, which keeps its world
                    // position, so the icon moves with the menu.
                    mIcon.transform.parent = slidingMenu.menuBG.transform.parent;
                    // With a 2.5-wide icon, the icon at i = 1 sits at direction × (2.5 + 1.1 +
                    // 3.2) = ±6.8.
                    mIcon.transform.localPosition = new Vector3(direction * (i * itemSize + (i * objectOffset) + 3.2F), .75f, -.1f);
                    mIcon.transform.parent = slidingMenu.menuBG.transform;

                    if (slideButton != null)
                        slideButton.scriptWithMethodToInvoke = this;

                    mList.Add(mIcon);
                }
            }
        }
    }

    /// <summary>
    /// Destroys every remaining object in the list and empties it. Entries already destroyed
    /// elsewhere are skipped.
    /// </summary>
    void ClearList(List<GameObject> mList)
    {
        for (int i = 0; i < mList.Count; ++i)
        {
            if (mList[i] != null)
            {
                Destroy(mList[i]);
            }
        }

        mList.Clear();
    }
    #endregion
}
