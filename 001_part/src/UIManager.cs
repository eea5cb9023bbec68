/*
 * Holds shared UI state: the current panel, which changes only when a NavRequest arrives through
 * MessageRouter, and one popup whose texts and buttons RequestPopup fills. The handler is added in
 * Awake and removed in OnDestroy, so a destroyed manager stops taking requests. Instance is the
 * last UIManager to wake.
 */
using UnityEngine;
using System;
using Robomodo.Util;

public class UIManager : MonoBehaviour
{
    public enum Audio
    {
        SLOTLOOP,
        CRAFT
    }

    public enum PanelState
    {
        NONE,
        COIN_STORE
    }

    /// <summary>
    /// Asks the UIManager to switch to a panel.
    /// </summary>
    public class NavRequest : Message
    {
        public readonly PanelState panel;

        public NavRequest(Header header, PanelState panel)
            : base(header)
        {
            this.panel = panel;
        }
    }

    /// <summary>
    /// Height of the screen in UI units; the width follows the screen's shape.
    /// </summary>
    private const float UI_HEIGHT = 960f;

    public GameObject popup;
    public UILabel popupTitle;
    public UILabel popupMessage;
    public GameObject popupConfirm;
    public GameObject popupCancel;
    public GameObject popupClose;

    private static UIManager _instance = null;
    public static UIManager Instance { get { return _instance; } }

    public PanelState Panel { get; private set; }

    public static Vector2 RelativeSize
    {
        // The width follows the aspect ratio. A 1920 by 1080 screen gives 960 * 1920 / 1080 ≈
        // 1706.7 by 960.
        get { return new Vector2(UI_HEIGHT * Screen.width / Screen.height, UI_HEIGHT); }
    }

    void Awake()
    {
        _instance = this;
        MessageRouter.Instance.AddHandler<NavRequest>(OnNavRequest);
    }

    void OnDestroy()
    {
        // Delegate.Remove matches on target and method, so this removes the handler that Awake
        // added for this same instance.
        MessageRouter.Instance.RemoveHandler<NavRequest>(OnNavRequest);
    }

    public static void PlayAudio(Audio audio)
    {
        // The sound key is the enum name in lower case, e.g. SLOTLOOP plays "slotloop", so
        // renaming a value changes which sound is asked for.
        AudioManager.Instance.PlayAudio(AudioManager.SourceType.USERINTERFACETRANSITION, audio.ToString().ToLower());
    }

    /// <summary>
    /// Shows the popup's texts; each of its buttons closes it and then calls its callback, if any.
    /// </summary>
    public void RequestPopup(PopupData data, Action confirm, Action cancel, Action close)
    {
        popupTitle.text = UILoc.Localize(data.title);
        popupMessage.text = UILoc.Localize(data.message);
        WirePopupButton(popupConfirm, confirm);
        WirePopupButton(popupCancel, cancel);
        WirePopupButton(popupClose, close);
        popup.SetActive(true);
    }

    private void WirePopupButton(GameObject button, Action callback)
    {
        // Assigning onClick replaces the earlier callback, so a second RequestPopup drops the
        // first call's actions instead of running both.
        UIEventListener.Get(button).onClick = delegate(GameObject go)
        {
            // The popup is hidden before the callback runs, so a callback that calls RequestPopup
            // again leaves the new popup showing.
            popup.SetActive(false);
            if (callback != null)
            {
                callback();
            }
        };
    }

    private void OnNavRequest(NavRequest request)
    {
        Panel = request.panel;
    }
}
