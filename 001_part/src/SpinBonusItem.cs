using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Robomodo.Util;

public class SpinBonusItem : MonoBehaviour {
    /// <summary>
    /// The icon sprite name is this prefix plus the lowercased name of the bonus type, or plus
    /// "spinempty" for the blank placeholder used on the base button and on unfilled rank pips.
    /// </summary>
    private const string ICON_PREFIX = "icon_L_";
    private const float MIN_WIDTH = 272f;
    /// <summary>
    /// The left and right margins are each PADDING wide, so Reset subtracts it twice: with a
    /// relative screen width of 1024, _outer becomes 1024 - 48 = 976.
    /// </summary>
    public const float PADDING = 24f;

    public ParticleSystem VFX;
    public RGUIButton BaseButton;
    public RGUIButton DescButton;
    public RGUIButton UpgrButton;
    public RGUIButton Rank1Button;
    public RGUIButton Rank2Button;
    public RGUIButton Rank3Button;
    public RGUIButton Rank4Button;
    public RGUIButton Rank5Button;
    public UILabel CurrentRankLabel;
    public UILabel CurrentRankValueLabel;
    public UILabel NextRankLabel;
    public UILabel NextRankValueLabel;
    /// <summary>
    /// This must be assigned before Spin or Redraw runs. Its Rank is used as an index into
    /// upgradeCost and decides how many rank pips are filled.
    /// </summary>
    public ScoreBonus bonus;
    /// <summary>
    /// This is the target width the base button grows to during the spin animation. It is also
    /// applied to the description and upgrade buttons so all three line up.
    /// </summary>
    public float width;
    public ParticleSystem UIExplosion;

    private Vector2 _screen;
    private float _outer;
    private float _inner;
    /// <summary>
    /// The initializer gives the single-player price table. Start then picks the single-player or
    /// multiplayer table depending on whether an opponent exists, so only the final table is used
    /// for prices and for the upgrade gate.
    /// </summary>
    private int[] upgradeCost = LiveTuning.LT_COST_SPIN_UPGRADE;
    private bool _upgraded;

    /// <summary>
    /// This is true once at least one purchase has succeeded. It is set only in onClickUpgrade, and
    /// Reset does not clear it.
    /// </summary>
    public bool Upgraded {
        get { return _upgraded; }
    }

    private void Start() {
        // The click handler is wired once here rather than on every Spin, so repeated spins do not
        // stack handlers.
        UIEventListener.Get(UpgrButton.gameObject).onClick = onClickUpgrade;

        if (PersistentData.Opponent == null) {
            upgradeCost = LiveTuning.LT_COST_SPIN_UPGRADE;
        } else {
            upgradeCost = LiveTuning.LT_COST_SPIN_UPGRADE_MP;
        }
    }

    public void Reset() {
        // This stops any anim coroutine still running from an earlier Spin, so it cannot keep
        // growing the button or overwrite labels after the reset.
        StopAllCoroutines();

        _screen = UIManager.RelativeSize;
        // The upgrade button's right edge and the value labels are placed at half of _outer.
        _outer = _screen.x - PADDING * 2f;
        _inner = _outer - PADDING * 2f;

        BaseButton.width = MIN_WIDTH;
        BaseButton.iconName = ICON_PREFIX + "spinempty";
        BaseButton.text = " ";

        DescButton.text = " ";

        UpgrButton.Hide();
        DescButton.Hide();

        Rank1Button.iconName = ICON_PREFIX + "spinempty";
        Rank2Button.iconName = ICON_PREFIX + "spinempty";
        Rank3Button.iconName = ICON_PREFIX + "spinempty";
        Rank4Button.iconName = ICON_PREFIX + "spinempty";
        Rank5Button.iconName = ICON_PREFIX + "spinempty";

        Rank1Button.Hide();
        Rank2Button.Hide();
        Rank3Button.Hide();
        Rank4Button.Hide();
        Rank5Button.Hide();
        CurrentRankLabel.alpha = 0f;
        CurrentRankValueLabel.alpha = 0f;
        NextRankLabel.alpha = 0f;
        NextRankValueLabel.alpha = 0f;

        VFX.Stop();
        VFX.Clear();
    }

    /// <summary>
    /// Reset must come first because anim assumes the base button starts at MIN_WIDTH, the pips are
    /// blank and the labels are transparent.
    /// </summary>
    public void Spin(float delay) {
        Reset();
        StartCoroutine("anim", delay);
    }

    /////////////////////
    // PRIVATE METHODS //
    /////////////////////
    
    private IEnumerator anim(float delay) {
        // The enum name drives the icon names and the localization keys, both the plain key and
        // the key with "Desc" appended.
        string item = bonus.Type.ToString();

        // Particles play only while waiting for the per-item delay, then stop and clear before the
        // result is revealed.
        VFX.Play();

        yield return new WaitForSeconds(delay);

        VFX.Stop();
        VFX.Clear();

        UIManager.PlayAudio(UIManager.Audio.SLOTLOOP);

        BaseButton.iconName = ICON_PREFIX + item.ToLower();

        // settle time before resizing big
        float newDelay = Mathf.Max(2f - delay, 0);
        // The reveal happens two seconds after the coroutine starts, whatever the delay. A delay
        // of 0.5 waits another 1.5 seconds, and a delay of 3 waits nothing more.
        yield return new WaitForSeconds(newDelay);

        // grow
        while (BaseButton.width < width) {
            float w = BaseButton.width;
            BaseButton.width = Mathf.Min(width, w + 104f);
            yield return 0;
        }
        
        BaseButton.text = UILoc.Localize(item) + " - " + UILoc.Localize("Rank") + " " + bonus.Rank;

        DescButton.text = UILoc.Localize(item + "Desc");
        DescButton.width = width;
        DescButton.Show();

        // An upgrade is offered only while the rank is within MaxRank and the price table has an
        // entry at the current rank. upgradeCost[r] is the price to go from rank r to r + 1.
        // Otherwise the "maxed" text is shown and the button is hidden.
        if (bonus.Rank <= bonus.MaxRank && bonus.Rank < upgradeCost.Length) {
            CurrentRankLabel.text = UILoc.Localize("SpinCurrentRank") + "  " + bonus.Rank;
            CurrentRankValueLabel.text = (bonus.Multiplier ? "x" : "+") + bonus.Value;
            NextRankLabel.text = UILoc.Localize("SpinNextRank") + "  " + (bonus.Rank + 1);
            NextRankValueLabel.text = (bonus.Multiplier ? "x" : "+") + bonus.NextValue;
            int cost = upgradeCost[bonus.Rank];
            // The "n0" format shows the price with group separators and no decimals, for example
            // 12500 as 12,500 in an English culture.
            UpgrButton.text = string.Format("{0:n0}", cost);
            UpgrButton.width = width;
            UpgrButton.Pulse(1f, 0f);
            UpgrButton.Pulse(1.075f, 0.2f);
            UpgrButton.Show();
        }
        else {
            CurrentRankLabel.text = " ";
            CurrentRankValueLabel.text = " ";
            NextRankLabel.text = UILoc.Localize("SpinUpgradeMaxed");
            NextRankValueLabel.text = (bonus.Multiplier ? "x" : "+") + bonus.Value;
            UpgrButton.Hide();
        }
        // Setting this after either branch keeps the hidden button's position in line with the
        // value labels, which also sit at x = _outer / 2.
        UpgrButton.right = _outer * 0.5f;

        CurrentRankLabel.alpha = 1f;
        // The rank text is left-aligned with the description label's x. The two rows sit at y -86
        // and -118, 32 units apart. Alpha is restored here because Reset set it to 0.
        CurrentRankLabel.transform.localPosition = new Vector3(DescButton.Label.transform.localPosition.x, -86f, -1);
        CurrentRankValueLabel.alpha = 1f;
        CurrentRankValueLabel.transform.localPosition = new Vector3(_outer * 0.5f, -86f, -1);
        NextRankLabel.alpha = 1f;
        NextRankLabel.transform.localPosition = new Vector3(DescButton.Label.transform.localPosition.x, -118f, -1);
        NextRankValueLabel.alpha = 1f;
        NextRankValueLabel.transform.localPosition = new Vector3(_outer * 0.5f, -118f, -1);

        // The first Rank pips get the item icon. A rank of 0 or above 5 leaves every pip with the
        // blank icon set by Reset.
        switch (bonus.Rank) {
            case 1:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 2:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 3:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                Rank3Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 4:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                Rank3Button.iconName = ICON_PREFIX + item.ToLower();
                Rank4Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 5:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                Rank3Button.iconName = ICON_PREFIX + item.ToLower();
                Rank4Button.iconName = ICON_PREFIX + item.ToLower();
                Rank5Button.iconName = ICON_PREFIX + item.ToLower();
                break;
        }
        // The pips are 56 units apart from the description label's x, so the fifth starts 224
        // units in.
        Rank1Button.left = DescButton.Label.transform.localPosition.x;
        Rank2Button.left = DescButton.Label.transform.localPosition.x + 56f;
        Rank3Button.left = DescButton.Label.transform.localPosition.x + 112f;
        Rank4Button.left = DescButton.Label.transform.localPosition.x + 168f;
        Rank5Button.left = DescButton.Label.transform.localPosition.x + 224f;

        // All five pips are shown; those beyond the current rank keep the blank icon.
        Rank1Button.Show();
        Rank2Button.Show();
        Rank3Button.Show();
        Rank4Button.Show();
        Rank5Button.Show();
    }

    /// <summary>
    /// This refreshes the texts, the upgrade state and the pips in place after a purchase, without
    /// animation. It does not restore label alpha, show the description button or blank the pips,
    /// so it relies on anim having already run. Earlier filled pips stay filled and the switch
    /// fills one more.
    /// </summary>
    public void Redraw() {
        string item = bonus.Type.ToString();

        BaseButton.text = UILoc.Localize(item) + " - " + UILoc.Localize("Rank") + " " + bonus.Rank;
        DescButton.width = width;
        DescButton.text = UILoc.Localize(item + "Desc");
        BaseButton.iconName = ICON_PREFIX + item.ToLower();
        
        if (bonus.Rank <= bonus.MaxRank && bonus.Rank < upgradeCost.Length) {
            int cost = upgradeCost[bonus.Rank];
            UpgrButton.text = string.Format("{0:n0}", cost);
            UpgrButton.Pulse(1f, 0f);
            UpgrButton.Pulse(1.075f, 0.2f);
            UpgrButton.Show();
            CurrentRankLabel.text = UILoc.Localize("SpinCurrentRank") + "  " + bonus.Rank;
            CurrentRankValueLabel.text = (bonus.Multiplier ? "x" : "+") + bonus.Value;
            NextRankLabel.text = UILoc.Localize("SpinNextRank") + "  " + (bonus.Rank + 1);
            NextRankValueLabel.text = (bonus.Multiplier ? "x" : "+") + bonus.NextValue;
        }
        else {
            UpgrButton.Hide();
            CurrentRankLabel.text = " ";
            CurrentRankValueLabel.text = " ";
            NextRankLabel.text = UILoc.Localize("SpinUpgradeMaxed");
            NextRankValueLabel.text = (bonus.Multiplier ? "x" : "+") + bonus.Value;
        }
        UpgrButton.right = _outer * 0.5f;

        CurrentRankLabel.transform.localPosition = new Vector3(DescButton.Label.transform.localPosition.x, -86f, -1);
        CurrentRankValueLabel.transform.localPosition = new Vector3(_outer * 0.5f, -86f, -1);
        NextRankLabel.transform.localPosition = new Vector3(DescButton.Label.transform.localPosition.x, -118f, -1);
        NextRankValueLabel.transform.localPosition = new Vector3(_outer * 0.5f, -118f, -1);

        switch (bonus.Rank) {
            case 1:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 2:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 3:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                Rank3Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 4:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                Rank3Button.iconName = ICON_PREFIX + item.ToLower();
                Rank4Button.iconName = ICON_PREFIX + item.ToLower();
                break;
            case 5:
                Rank1Button.iconName = ICON_PREFIX + item.ToLower();
                Rank2Button.iconName = ICON_PREFIX + item.ToLower();
                Rank3Button.iconName = ICON_PREFIX + item.ToLower();
                Rank4Button.iconName = ICON_PREFIX + item.ToLower();
                Rank5Button.iconName = ICON_PREFIX + item.ToLower();
                break;
        }
        Rank1Button.left = DescButton.Label.transform.localPosition.x;
        Rank2Button.left = DescButton.Label.transform.localPosition.x + 56f;
        Rank3Button.left = DescButton.Label.transform.localPosition.x + 112f;
        Rank4Button.left = DescButton.Label.transform.localPosition.x + 168f;
        Rank5Button.left = DescButton.Label.transform.localPosition.x + 224f;
	}

    private void onClickUpgrade(GameObject g) {
        // This is the same gate as in anim and Redraw. A click is ignored once the rank is maxed
        // or the price table runs out, which also keeps the upgradeCost index in range.
        if (bonus.Rank <= bonus.MaxRank && bonus.Rank < upgradeCost.Length) {
            // If user can afford it and has enough coins...
            if (GameManager.SaveData.SpendCoins(upgradeCost[bonus.Rank])) {
                UIManager.PlayAudio(UIManager.Audio.CRAFT);
                AudioManager.Instance.PlayAudio(AudioManager.SourceType.USERINTERFACEINGAME, "actionBonus", false, 1);
                
                // This text is built before the rank increment, so the analytics event records the
                // pre-upgrade value and the price actually paid, upgradeCost at the old rank.
                string itemText = bonus.Type.ToString() + (bonus.Multiplier ? "  x" : "  +") + bonus.Value;
                if (PersistentData.Opponent == null) {
                    // The balance is read after the spend, so the event carries the coin total
                    // remaining after the purchase.
                    int newCoinsAmt = GameManager.SaveData.GetCoins();
                    MessageRouter.Instance.SendMessage(new AnalyticEventMessage(new Message.Header(), new AnalyticEvent("Free_Run_Spin_Upgrade", itemText, 1.ToString(), upgradeCost[bonus.Rank].ToString(), newCoinsAmt.ToString())));
                } else {
                    int newCoinsAmt = GameManager.SaveData.GetCoins();
                    MessageRouter.Instance.SendMessage(new AnalyticEventMessage(new Message.Header(), new AnalyticEvent("MP_Run_Spin_Upgrade", itemText, 1.ToString(), upgradeCost[bonus.Rank].ToString(), newCoinsAmt.ToString())));
                }

                // The explosion is placed at the base button's icon with a fixed world-space
                // offset.
                UIExplosion.transform.position = BaseButton.Icon.transform.position + new Vector3(0.21875f, 0f, -0.15625f);
                UIExplosion.Play();
                // The rank is incremented before Redraw, so the next displayed price is
                // upgradeCost at the new rank, and the button hides when the gate no longer holds.
                bonus.Rank++;
                _upgraded = true;
                Redraw();
            }
            else {
                // openCoinStore is passed as the popup's callback; the two null arguments go to
                // RequestPopup's further parameters.
                UIManager.Instance.RequestPopup(PopupData.INSUFFICIENT_COINS, openCoinStore, null, null);
            }
        }
    }
    
    /// <summary>
    /// This plays the craft sound, logs the shortfall event and sends a navigation request to the
    /// coin store panel.
    /// </summary>
    private void openCoinStore() {
        UIManager.PlayAudio(UIManager.Audio.CRAFT);
        MessageRouter.Instance.SendMessage(new AnalyticEventMessage(new Message.Header(), new AnalyticEvent("Not_Enough_Coins", "Add_Coins", string.Empty, string.Empty, string.Empty)));
        MessageRouter.Instance.SendMessage(new UIManager.NavRequest(new Message.Header(), UIManager.PanelState.COIN_STORE));
    }
}
