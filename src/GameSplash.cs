/*
 * Runs the startup splash. DoStart loads profile and resource data, keeps this object alive across
 * scene loads, shows child and starts LoadRoutine. LoadRoutine waits on three conditions, then
 * starts either the tutorial stage loader or the menu loader and hooks their progress and end
 * callbacks. Those callbacks only write targetProgress and isLoadEnd. Update eases currentProgress
 * toward that target and, once loading has ended and the value reaches 1, calls Hide a single
 * time. Hide fades the panel out, and HideEnd, called back by the tweener, destroys the splash.
 */
using UnityEngine;
using System.Collections;

public class GameSplash : MonoBehaviour {

    /// <summary>
    /// Degrees per second the loading circle turns about z. Update scales this by unscaled delta
    /// time, so the spin keeps going even when Time.timeScale is 0.
    /// </summary>
    private const float rotateSpeed = 500f;
    /// <summary>
    /// Upper rate per second at which the shown progress may climb, so a full bar takes at least
    /// one second after start.
    /// </summary>
    private const float progressSpeed = 1f;

    public TweenUIPanel panelTweener;

    public GameStgLoader gameLoader;
    public MenuLoader menuLoader;

    public Transform circleTrans;

    public GameObject child;

    private bool isHided;
    private bool isLoadEnd;
    /// <summary>
    /// Written only by the loader callbacks. currentProgress is clamped to it, so it caps how far
    /// the shown value can go.
    /// </summary>
    private float targetProgress;
    private float currentProgress;

    private bool canLoad;

    public void DoStart()
    {
        Profile.LoadAll();
        WordResources.Load();
        StgDataMapResource.LoadAll();
        LocomotionResources.LoadAll();

        AndroidUtil.SetTheme();

        // The splash survives the scene the loaders switch to and removes itself in HideEnd.
        DontDestroyOnLoad(gameObject);


        // Players at block 1 or later who have not bought get 8 video rewards; everyone else gets
        // 5.
        if (ProfileStgData.currentBlock >= 1 && !Profile.isUserBuy)
        {
            MenuDailyReward.VideoAvailableTimes = 8;
        }
        else
        {
            MenuDailyReward.VideoAvailableTimes = 5;
        }

        DebugUI.Log("UID:" + Profile.userID);  
        DebugUI.Log("EKA_USER:" + Profile.isCountBack);
        DebugUI.Log("server:" + WebURLUtil.MAIN_SERVER + ", isTest:" + Profile.isWebServerTest);

        Profile.isLanguageChanged = true;    
        Profile.UpdateBase();
        
        canLoad = true;
        child.SetActive(true);

        // Started by name, so the string must match the coroutine method exactly.
        StartCoroutine("LoadRoutine");
    }


    void LanguageSelect(AndroidLanguageSelectBox box)
    {
        canLoad = true;
    }

    IEnumerator LoadRoutine()
    {
        // Loading does not begin while child stays active; DoStart has just activated it, so this
        // waits until child is turned off.
        while(child.activeSelf)
        {
            yield return null;
        }

        while (!canLoad)
        {
            yield return null;
        }

        while (!LocomotionResources.isLoad)
        {
            yield return null;
        }

        // The tutorial skips the menu and loads a fixed first stage, with every static stage and
        // weapon setting filled in before StartLoad reads them.
        if (Constants.isTutorial)
        {
            gameLoader.gameObject.SetActive(true);

            GameStgLoader.missionName = CMissionName.MainLine; 
            GameStgLoader.mapIndex = 0;

            StgDataConfigure stgConfig = new StgDataConfigure();
            stgConfig.configureName = "siege_00_00";
            stgConfig.SetBaseRewardSafe(4000);

            GameStgLoader.stgConfig = stgConfig;
            GameStgLoader.baseReward.Value = 3000;


            GameWeaponController.gun1Name = "M629";
            GameWeaponController.gun2Name = string.Empty;
            GameWeaponController.isGun1Right = true;
            GameWeaponController.isGun2Right = false;
            GameWeaponController.dmgReduce = 0.1f;
            GameWeaponController.gun1Reduce = 1f;

            // Plain assignment replaces any earlier handler on the game loader, while the menu
            // branch adds with +=, keeping existing subscribers.
            gameLoader.loadRoutineDelegate = GameLoadRoutine;
            gameLoader.loadEndDelegate = GameLoadEnd;
            SetProgress(0f);

            gameLoader.StartLoad();
        }
        else
        {

            menuLoader.gameObject.SetActive(true);
            menuLoader.loadRoutineDelegate += MenuLoadRoutine;
            menuLoader.loadEndDelegate += MenuLoadEnd;


            menuLoader.StartLoad();
        }

        yield return null;
    }


    void GameLoadRoutine(GameStgLoader loader, float progress)
    {
        targetProgress = progress;
    }

    void GameLoadEnd(GameStgLoader loader)
    {
        targetProgress = 1f;
        isLoadEnd = true;
        // Only the game loader is handed back HandleEnd; the menu end handler just marks the end.
        loader.HandleEnd();

    }

    void MenuLoadRoutine(MenuLoader loader, float progress)
    {
        targetProgress = progress;
    }

    void MenuLoadEnd(MenuLoader loader)
    {
        targetProgress = 1f;
        isLoadEnd = true;
    }

    void SetProgress(float progress)
    {
    }



    void Update()
    {
        circleTrans.Rotate(new Vector3(0f, 0f, rotateSpeed) * Time.unscaledDeltaTime);

        // Example: with targetProgress at 0.4, currentProgress climbs about 1 per second and stops
        // at 0.4 until the loader reports more. Reaching 1 therefore needs an end callback to set
        // the target to 1.
        currentProgress += Time.unscaledDeltaTime * progressSpeed;
        if (currentProgress > targetProgress)
        {
            currentProgress = targetProgress;
        }
        

        SetProgress(currentProgress);
        

        // isHided keeps Hide from restarting the fade on later frames, since both conditions stay
        // true.
        if (isLoadEnd && currentProgress >= 1f)
        {
            if(!isHided)
            {
                isHided = true;
                Hide();
            }
        }


    }

    void Hide()
    {
        panelTweener.from = 1f;
        panelTweener.to = 0f;
        // The panel alpha goes from 1 to 0 after a half-second pause; ResetFactor and ResetStart
        // rewind the tween so it plays from its start.
        panelTweener.delay = 0.5f;

        panelTweener.ResetFactor();
        panelTweener.ResetStart();


        // The tweener calls HideEnd by name on this object when the fade finishes.
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";

        panelTweener.Play(true);

        AudioManager.INSTANCE.Play("Zombie/zironman/wander", Vector3.zero, 0.7f, 1.1f, false, true);
    }

    public void ShowEnd()
    {
        
    }

    public void HideEnd()
    {

        // In the tutorial, the hero's weapon is enabled only once the splash has faded.
        if (Constants.isTutorial)
        {
            HeroController.INSTANCE.weaponController.EnableWeapon();
        }


        // Removes the object that DoStart kept alive across loads.
        Destroy(gameObject);
    }
}
