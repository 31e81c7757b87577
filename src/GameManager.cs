/*
 * Boots the game. Awake sets frame and loading options and starts an asynchronous load of every
 * AssetBundleNames value. A coroutine then checks each frame until loading ends before calling
 * Init. Init builds the UI root, initialises data, language, sound, windows, levels, purchases and
 * ads in order, and opens the start window. The other methods move between the start screen and a
 * level.
 */
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        Application.targetFrameRate = 30;
        Application.backgroundLoadingPriority = ThreadPriority.High;
        Application.runInBackground = true;
        AssetBundleManager.Instance.Init();
        var bundleNames = System.Enum.GetValues(typeof(AssetBundleNames));
        for (int i = 0, length = bundleNames.Length; i < length; ++i)
        {
            AssetBundleManager.Instance.LoadAssetBundleAsync((AssetBundleNames)bundleNames.GetValue(i));
        }
        StartCoroutine(WaitForLoadAllAssetBundles());
    }

    public void Init()
    {
        {
            // The UI root comes first because LevelManager.Init and WindowManager.OpenWindow read
            // its panels.
            GameObject _ui_ = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, "UIRoot");
            _ui_ = Instantiate(_ui_);
            _ui_.GetComponent<UIRoot>().Init();
        }
        // SoundManager.Init reads GameDataManager.IsSoundOn, so data is initialised before it.
        GameDataManager.Init();
        LanguageManager.Instance.Init();
        SoundManager.Instance.Init();
        WindowManager.Instance.Init();
        LevelManager.Instance.Init();
        IAPManager.Instance.Init();
        AdManager.Instance.Init();
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
        SoundManager.Instance.PlayBGM(SoundName.bgm_main);
    }

    public void StartMission(int LevelIndex)
    {
        WindowManager.Instance.CloseWindow(WindowName.Window_Start);
        // The int is cast to LevelName without a range check; OpenLevel closes any level already
        // open.
        LevelManager.Instance.OpenLevel((LevelName)LevelIndex);
        WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);
        WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common);
    }

    public void GoTo(int LevelIndex)
    {
        LevelManager.Instance.OpenLevel((LevelName)LevelIndex);
    }

    public void BackToStart()
    {
        // CloseMissionNow calls Close on the current level, so a level must be open when this
        // runs.
        LevelManager.Instance.CloseMissionNow();
        WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
        WindowManager.Instance.CloseWindow(WindowName.Window_Common);
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }

    IEnumerator WaitForLoadAllAssetBundles()
    {
        while (AssetBundleManager.Instance.IsLoadAseetBundle)
        {
            yield return 0;
        }
        Init();
    }
}
