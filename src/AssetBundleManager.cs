/*
 * Loads the asset bundles listed in AssetBundleNames from files under StreamingAssets and hands
 * out assets from them. Each LoadAssetBundleAsync call raises a pending count, and its coroutine
 * lowers that count once the bundle is stored in the dictionary. Callers should wait until
 * IsLoadAseetBundle is false before calling LoadAsset or LoadAssetAsync, which look the bundle up
 * by its enum key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源包管理器,从 StreamingAssets 加载资源包
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    private static AssetBundleManager m_Instance;
    public static AssetBundleManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // The manager is created lazily on the GameManager's object, so
                // GameManager.Instance must exist before the first access.
                m_Instance = GameManager.Instance.gameObject.AddComponent<AssetBundleManager>();
            }
            return m_Instance;
        }
    }

    private Dictionary<AssetBundleNames, AssetBundle> m_AssetBundleDic = new Dictionary<AssetBundleNames, AssetBundle>();

    /// <summary>
    /// 正在加载的资源包数量
    /// </summary>
    private int m_LoadingCount;

    /// <summary>
    /// 是否还有资源包在加载
    /// </summary>
    public bool IsLoadAseetBundle
    {
        get { return m_LoadingCount > 0; }
    }

    public void Init()
    {
        m_AssetBundleDic.Clear();
        m_LoadingCount = 0;
    }

    public void LoadAssetBundleAsync(AssetBundleNames Name)
    {
        ++m_LoadingCount;
        StartCoroutine(LoadAssetBundle(Name));
    }

    private IEnumerator LoadAssetBundle(AssetBundleNames Name)
    {
        var request = AssetBundle.LoadFromFileAsync(System.IO.Path.Combine(Application.streamingAssetsPath, Name.ToString()));
        yield return request;
        // Dictionary.Add throws on a name that is already stored, so each name can be loaded only
        // once between calls to Init.
        m_AssetBundleDic.Add(Name, request.assetBundle);
        --m_LoadingCount;
    }

    public T LoadAsset<T>(AssetBundleNames BundleName, string AssetName) where T : Object
    {
        // This throws KeyNotFoundException if the bundle has not finished loading or was never
        // requested.
        return m_AssetBundleDic[BundleName].LoadAsset<T>(AssetName);
    }

    public IEnumerator LoadAssetAsync<T>(AssetBundleNames BundleName, string AssetName, LoadFinishCallBack CallBack) where T : Object
    {
        var request = m_AssetBundleDic[BundleName].LoadAssetAsync<T>(AssetName);
        yield return request;
        CallBack(request.asset);
    }
}
