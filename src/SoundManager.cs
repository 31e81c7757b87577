/*
 * Plays music and sound effects through two AudioSources and one AudioListener that Init adds to
 * the GameManager object, where this component is lazily created. Clips load synchronously from
 * the sounds bundle on first use and are cached per SoundName for both music and effects. Init
 * must run before anything is played.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private static SoundManager m_Instance;
	public static SoundManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = GameManager.Instance.gameObject.AddComponent<SoundManager>();
			}
				return m_Instance;
		}
	}
	public AudioListener m_AudioListener;
	public AudioSource m_ASBGM;
	public AudioSource m_ASEffect;

	private System.Collections.Generic.Dictionary<SoundName, AudioClip> m_ACDic = new System.Collections.Generic.Dictionary<SoundName, AudioClip>();

	public void Init()
	{
		m_AudioListener = this.gameObject.AddComponent<AudioListener>();
		m_ASBGM = this.gameObject.AddComponent<AudioSource>();
		m_ASEffect = this.gameObject.AddComponent<AudioSource>();

		m_ASBGM.loop = true;
		m_ASEffect.playOnAwake = m_ASBGM.playOnAwake = false;
		// Sound on gives volume 1 and sound off gives 0, for both sources.
		m_ASBGM.volume = m_ASEffect.volume = GameDataManager.IsSoundOn ? 1 : 0;
	}

	public void PlayBGM(SoundName SoundName)
	{
		AudioClip _ac_;
		if (!m_ACDic.TryGetValue(SoundName, out _ac_))
		{
			_ac_ = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
			m_ACDic.Add(SoundName, _ac_);
		}
		// Asking for the clip that is already playing leaves it running instead of restarting it.
		if (m_ASBGM.isPlaying)
		{
			if (m_ASBGM.clip == _ac_)
			{
				return;
			}
			m_ASBGM.clip = _ac_;
			m_ASBGM.Play();
		}
		else
		{
			m_ASBGM.clip = _ac_;
			m_ASBGM.Play();
		}

	}

	public void PlayEffect(SoundName SoundName, float VolumeScale = 1)
	{
		AudioClip _ac_;
		if (!m_ACDic.TryGetValue(SoundName, out _ac_))
		{
			_ac_ = AssetBundleManager.Instance.LoadAsset<AudioClip>(AssetBundleNames.sounds, SoundName.ToString());
			m_ACDic.Add(SoundName, _ac_);
		}
		// PlayOneShot lets effects overlap; VolumeScale multiplies the source volume.
		m_ASEffect.PlayOneShot(_ac_, VolumeScale);
	}

	public void PlayEffect(string SoundName, float VolumeScale = 1)
	{
		// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not in
		// SoundName.
		SoundName _sound_ = (SoundName)System.Enum.Parse(typeof(SoundName), SoundName);
		PlayEffect(_sound_, VolumeScale);
	}

	public void SetSoundVolume(float Value)
	{
		m_ASEffect.volume = m_ASBGM.volume = Value;
	}

	public void SetSoundScale(float Value)
	{
		// Pitch 1 is normal speed, and both sources share the same value.
		m_ASEffect.pitch = m_ASBGM.pitch = Value;
	}
}
