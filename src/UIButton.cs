/*
 * Handles pointer input on a UI element. With isScale set, pressing shrinks it to 0.9 and
 * releasing restores it, each over 0.3 seconds with DOTween. Each phase calls its bound delegate,
 * and a click runs the click delegate before playing the chosen sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IPointerExitHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public bool isScale = true;

    /// <summary>
    /// This nested enum hides the global AudioType inside the class, which is why the sound call
    /// below names global::AudioType.
    /// </summary>
    public enum AudioType
    {
        None,
        Button,
        Button1,
    }

    private AudioType m_audioType = AudioType.Button;

    private void OnEnable()
    {
    }

    public void SetAudioType(AudioType _type)
    {
        m_audioType = _type;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isScale)
        {
            gameObject.transform.DOScale(0.9f, 0.3f);
        }

        if (onDown != null)
        {
            onDown(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (isScale)
        {
            gameObject.transform.DOScale(1f, 0.3f);
        }

        if (onUp != null)
        {
            onUp(gameObject);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }

        // Only Button plays a sound; None and Button1 play nothing.
        switch (m_audioType)
        {
            case AudioType.None:

                break;
            case AudioType.Button:
                SEHAudioManager.Instance.PlayAudio("button", false, true, global::AudioType.Sound);
                break;
            case AudioType.Button1:
                break;
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {

    }

    /// <summary>
    /// 绑定回调点击方法
    /// </summary>
    public virtual void OnBindEventClick(VoidDelegate vd)
    {
        // Binding replaces any earlier callback rather than adding to it, and the down and up
        // bindings work the same way.
        onClick = vd;
    }

    /// <summary>
    /// 绑定回调按下方法
    /// </summary>
    public virtual void OnBindEventDown(VoidDelegate vd)
    {
        onDown = vd;
    }

    /// <summary>
    /// 绑定回调松开方法
    /// </summary>
    public virtual void OnBindEventUp(VoidDelegate vd)
    {
        onUp = vd;
    }
}
