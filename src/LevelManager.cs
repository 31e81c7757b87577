/*
 * Runs levels and their overlays under the UI root's level and pop panels, as a component added
 * lazily to the GameManager object. Level prefabs are cached by name: Init preloads them
 * asynchronously, and OpenLevel loads one synchronously when needed. Built levels, pops and bag
 * pops stay in dictionaries until CloseMissionNow or ClearAll destroys them. Panels open and close
 * as a stack, optionally behind a black fade. Opened pops are kept in a list, and ClosePop closes
 * its last entry.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
	private static LevelManager m_Instance;
	public static LevelManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<LevelManager>();
			}
			return m_Instance;
		}
	}
	private Dictionary<string, BagPopBase> m_BagPopDic = new Dictionary<string, BagPopBase>();
	private Dictionary<string, PopBase> m_PopDic = new Dictionary<string, PopBase>();
	private Dictionary<LevelName, LevelBase> m_LevelDic = new Dictionary<LevelName, LevelBase>();

	private Dictionary<string, GameObject> m_LevelPrefabDic = new Dictionary<string, GameObject>();

	private Stack<PanelBase> m_PanelCloseStacks = new Stack<PanelBase>();
	private List<PopBase> m_OpenedPops = new List<PopBase>();
	public RectTransform m_LevelPanel { get; private set; }
	public RectTransform m_PopPanel { get; private set; }

	public LevelBase m_LevelNow { get; private set; }

	public void Init()
	{
		m_LevelPanel = UIRoot.Instance.m_LevelPanel;
		m_PopPanel = UIRoot.Instance.m_PopPanel;
		var callBack = new LoadFinishCallBack((asset) =>
		{
			lock (m_LevelPrefabDic)
			{
				// OpenLevel may already have loaded this prefab synchronously, so a late
				// asynchronous result is dropped instead of making Add throw.
				if (m_LevelPrefabDic.ContainsKey(asset.name))
				{
					return;
				}
				m_LevelPrefabDic.Add(asset.name, asset as GameObject);
			}
		});
		var _names = System.Enum.GetNames(typeof(LevelName));
		for (int i = 0; i < _names.Length; ++i)
		{
			StartCoroutine(AssetBundleManager.Instance.LoadAssetAsync<GameObject>(AssetBundleNames.prefabs, _names[i], callBack));
		}
	}

	public void OpenLevel(LevelName Name)
	{
		if (m_LevelNow != null)
		{
			// Closing destroys every built level, so after a level was open the lookup below
			// always misses and a fresh instance is built; only the prefab cache survives.
			CloseMissionNow();
		}

		LevelBase _Level_;
		if (!m_LevelDic.TryGetValue(Name, out _Level_))
		{
			GameObject _prefab_;
			lock (m_LevelPrefabDic)
			{
				if (!m_LevelPrefabDic.TryGetValue(Name.ToString(), out _prefab_))
				{
					_prefab_ = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, Name.ToString());
					m_LevelPrefabDic.Add(Name.ToString(), _prefab_);
				}
			}
			_Level_ = Instantiate(_prefab_).GetComponent<LevelBase>();
			_Level_.transform.SetParent(m_LevelPanel, false);
			_Level_.Init(Name);
			m_LevelDic.Add(Name, _Level_);
		}
		m_LevelNow = _Level_;
		_Level_.Open();
	}

	public void OpenPanel(PanelBase PanelBase)
	{
		m_PanelCloseStacks.Push(PanelBase);
		// Index 0 selects a fade: the panel opens inside ShowBlack's callback, and the black is
		// hidden afterwards.
		if (PanelBase.m_IsDrakOpenClose[0])
		{
			UIRoot.Instance.ShowBlack(false, () => 
			{
				PanelBase.Open();
				UIRoot.Instance.HideBlack(false);
			});
		}
		else
		{
			PanelBase.Open();
		}
	}

	public void ClosePanel()
	{
		// Closes the most recently opened panel; Stack.Pop throws InvalidOperationException when
		// no panel is open.
		var _panel_ = m_PanelCloseStacks.Pop();

		if (_panel_.m_IsDrakOpenClose[0])
		{
			UIRoot.Instance.ShowBlack(false, () =>
			{
				_panel_.Close();
				UIRoot.Instance.HideBlack(false);
			});
		}
		else
		{
			_panel_.Close();
		}
	}

	public void OpenPop(PopBase PopBase)
	{
		if (!m_PopDic.ContainsKey(PopBase.name))
		{
			m_PopDic.Add(PopBase.name, PopBase);
			PopBase.transform.SetParent(m_PopPanel, false);
		}
		// Removing before adding moves a pop that is already open to the end of the list, without
		// listing it twice, so ClosePop closes it next.
		m_OpenedPops.Remove(PopBase);
		m_OpenedPops.Add(PopBase);
		PopBase.Open();
		UIRoot.Instance.ShowPops();

	}

	public void OpenBagPop(string BagPopName)
	{
		BagPopBase bagPopBase;
		if (!m_BagPopDic.TryGetValue(BagPopName, out bagPopBase))
		{
			// A bag pop is built here from the prefab named BagPopName and reused until it is
			// destroyed.
			GameObject _bagPop_ = AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.prefabs, BagPopName);
			bagPopBase = Instantiate(_bagPop_).GetComponent<BagPopBase>();
			m_BagPopDic.Add(BagPopName, bagPopBase);
			bagPopBase.Init(BagPopName);
			bagPopBase.transform.SetParent(m_PopPanel, false);
		}
		m_OpenedPops.Remove(bagPopBase);
		m_OpenedPops.Add(bagPopBase);
		bagPopBase.Open();
		UIRoot.Instance.ShowPops();
	}



	public void CloseMissionNow()
	{
		// m_LevelNow must be set, because Close is called on it; the Destroy calls take effect at
		// the end of the frame.
		m_LevelNow.Close();
		foreach (var Level in m_LevelDic.Values)
		{
			Destroy(Level.gameObject);
		}
		foreach (var Pop in m_PopDic.Values)
		{
			Destroy(Pop.gameObject);
		}
		foreach (var BagPop in m_BagPopDic.Values)
		{
			Destroy(BagPop.gameObject);
		}
		m_PopDic.Clear();
		m_BagPopDic.Clear();
		m_LevelDic.Clear();
		m_LevelNow = null;
	}

	public void ClosePop()
	{
		// The last entry is the most recently opened pop; an empty list gives index -1 and throws.
		m_OpenedPops[m_OpenedPops.Count - 1].Close();
		m_OpenedPops.RemoveAt(m_OpenedPops.Count - 1);
		if (m_OpenedPops.Count <= 0)
		{
			UIRoot.Instance.HidePops();
		}
	}

	public void CloseAllPanel()
	{
		while (m_PanelCloseStacks.Count > 0)
		{
			// Closes panels from newest to oldest, without the black fade that ClosePanel can use.
			m_PanelCloseStacks.Pop().Close();
		}
	}

	public void CloseAllPop()
	{
		for (int i = 0; i < m_OpenedPops.Count; ++i)
		{
			m_OpenedPops[i].Close();
		}
		m_OpenedPops.Clear();
		UIRoot.Instance.HidePops();
	}

	public void ClearAll()
	{
		// Destroys the same objects as CloseMissionNow but neither closes the current level nor
		// resets m_LevelNow.
		foreach (var Level in m_LevelDic)
		{
			Destroy(Level.Value.gameObject);
		}
		foreach (var BagPop in m_BagPopDic)
		{
			Destroy(BagPop.Value.gameObject);
		}
		foreach (var Pop in m_PopDic)
		{
			Destroy(Pop.Value.gameObject);
		}
		m_BagPopDic.Clear();
		m_LevelDic.Clear();
		m_PopDic.Clear();
	}

	public void DestroyBagPop(string Name)
	{
		// After removal, the next OpenBagPop with this name builds a new instance.
		if (m_BagPopDic.ContainsKey(Name))
		{
			Destroy(m_BagPopDic[Name].gameObject);
			m_BagPopDic.Remove(Name);
		}
	}
}
