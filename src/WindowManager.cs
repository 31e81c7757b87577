/*
 * Creates and tracks the UI windows, as a component added lazily to the GameManager object. Init
 * preloads a prefab for every WindowName asynchronously. OpenWindow builds each window once, from
 * the cache or from a synchronous load, places it under the UIRoot panel for its depth, and opens
 * it on every call. Windows are kept for reuse, so CloseWindow only closes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour 
{
	private static WindowManager m_Instance;
	public static WindowManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<WindowManager>();
			}
			return m_Instance;
		}
	}

	private Dictionary<WindowName, WindowBase> m_WindowDic = new Dictionary<WindowName, WindowBase>();

	private Dictionary<string, GameObject> m_WindowPrefabDic = new Dictionary<string, GameObject>();

	public void Init()
	{
		var callBack = new LoadFinishCallBack((asset) =>
		{
			lock (m_WindowPrefabDic)
			{
				// Skips prefabs that OpenWindow has already loaded synchronously, since Add would
				// throw on the same key.
				if (m_WindowPrefabDic.ContainsKey(asset.name))
				{
					return;
				}
				m_WindowPrefabDic.Add(asset.name, asset as GameObject);
			}
		});
		var _names = System.Enum.GetNames(typeof(WindowName));
		for (int i = 0; i < _names.Length; ++i)
		{
			StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, _names[i], callBack));
		}
	}




	public T OpenWindow<T>(WindowName Name)where T: WindowBase
	{
		WindowBase _Window_;
		if (!m_WindowDic.TryGetValue(Name, out _Window_))
		{
			GameObject _prefab_;
			lock (m_WindowPrefabDic)
			{
				if (!m_WindowPrefabDic.TryGetValue(Name.ToString(), out _prefab_))
				{
					_prefab_ = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
					m_WindowPrefabDic.Add(Name.ToString(), _prefab_);
				}
			}
			_Window_ = Instantiate(_prefab_).GetComponent<WindowBase>();
			// The numeric value of m_Depth indexes UIRoot's window panels.
			_Window_.transform.SetParent(UIRoot.Instance.m_WindowPanels[(int)_Window_.m_Depth], false);
			m_WindowDic.Add(Name, _Window_);
			_Window_.Init(Name);
		}
		_Window_.Open();
		// Throws InvalidCastException if T does not match the window's type.
		return (T)_Window_;
	}
	
	public void CloseWindow(WindowName Name)
	{
		WindowBase _window_;
		if (!m_WindowDic.TryGetValue(Name, out _window_))
		{
			return;
		}
		_window_.Close();
	}

	public T GetWindow<T>(WindowName Name)where T : WindowBase
	{
		WindowBase _window_;
		if (!m_WindowDic.TryGetValue(Name, out _window_))
		{
			// A window never opened yields null. A closed window is still returned, which is why
			// callers such as IAPManager also check activeInHierarchy.
			return null;
		}
		return (T)_window_;
	}
}
