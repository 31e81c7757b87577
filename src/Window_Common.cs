/*
 * Plays a fading click mark wherever the player presses on empty screen, and opens the settings
 * window from its button.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Window_Common : WindowBase
{
    public Image m_ClickEffect;

    private Transform m_ClickEffectTrans;

    private Sequence m_ClickTweener;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_ClickEffectTrans = m_ClickEffect.rectTransform;
        // A 0.5 second fade to 0 runs alongside a 0.3 second scale to one; Restart replays both
        // from their start values.
        m_ClickTweener = DOTween.Sequence()
                                .SetAutoKill(false)
                                .Append(m_ClickEffect.DOFade(0, 0.5f))
                                .Insert(0, m_ClickEffectTrans.DOScale(Vector3.one, 0.3f))
                                .Pause<Sequence>();
    }

    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            ShowClickEffect();
        }
    }

    public void ShowClickEffect()
    {
        //判断不再遮罩面板上
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> Temp = new List<RaycastResult>();
        UIRoot.Instance.m_UIRaycaster.Raycast(eventData, Temp);
        // Any hit from the UI raycaster means the press landed on a UI element, so no effect is
        // shown.
        if (Temp.Count > 0)
        { return; }
        m_ClickEffectTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_ClickTweener.Restart(true);
    }

    /*------------------- Btn --------------*/

    public void Btn_OpenSetting()
    {
        SoundManager.Instance.PlayEffect(SoundName.ui_notice, 1f);
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
    }
}
