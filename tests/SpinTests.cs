/*
 * Builds a spin-bonus card for an action bonus at a chosen rank and coin balance, spins it and
 * lets the engine run, then checks the card's labels, costs and icons. It also checks what
 * pressing upgrade does with enough and with too few coins. Analytic events reach the events list
 * through a MessageRouter handler that is added in the constructor and removed in Dispose. This
 * means each test asserts only on the events raised during its own run.
 */
using System.Collections.Generic;
using Robomodo.Util;
using UnityEngine;
using Xunit;

public class SpinTests : EngineTest
{
    /// <summary>
    /// Filled by OnAnalytics in arrival order; Assert.Single on it requires exactly one event from
    /// the test's action.
    /// </summary>
    private readonly List<AnalyticEvent> events = new List<AnalyticEvent>();

    public SpinTests()
    {
        MessageRouter.Instance.AddHandler<AnalyticEventMessage>(OnAnalytics);
    }

    public override void Dispose()
    {
        // The handler is removed before base disposal so the router no longer calls back into this
        // test instance afterwards.
        MessageRouter.Instance.RemoveHandler<AnalyticEventMessage>(OnAnalytics);
        base.Dispose();
    }

    private void OnAnalytics(AnalyticEventMessage message)
    {
        events.Add(message.Event);
    }

    /// <summary>
    /// Coins are set before the scene is built, then one frame starts the card, Spin(0.5f) begins
    /// the spin and Run(3f) gives it time to finish before the caller reads any label.
    /// </summary>
    private static SpinBonusItem SpinCard(int rank, int coins)
    {
        GameManager.SaveData.coins = coins;
        SpinBonusItem item = Scenes.Spin(new ScoreBonus { Type = ScoreBonus.BonusType.ActionBonus, Rank = rank });
        EngineLoop.Frame();
        item.Spin(0.5f);
        EngineLoop.Run(3f);
        return item;
    }

    [Fact]
    public void SpinShowsTheRankAndTheCostFromTheTable()
    {
        SpinBonusItem item = SpinCard(2, 0);

        Assert.Equal("Action Bonus - Rank 2", item.BaseButton.text);
        Assert.Equal(544f, item.BaseButton.width);
        Assert.Equal("Adds points to every jump, slide and break.", item.DescButton.text);
        Assert.Equal("Current Rank  2 +150", item.CurrentRankLabel.text + " " + item.CurrentRankValueLabel.text);
        Assert.Equal("Next Rank  3 +200", item.NextRankLabel.text + " " + item.NextRankValueLabel.text);
        Assert.Equal("150", item.UpgrButton.text);
        Assert.True(item.UpgrButton.Label.enabled);
        Assert.Equal("icon_L_actionbonus", item.Rank2Button.iconName);
        Assert.Equal("icon_L_spinempty", item.Rank3Button.iconName);
    }

    [Theory]
    [InlineData("opponent", 2, "Next Rank  3", "100")]
    [InlineData(null, 5, "Fully Upgraded", null)]
    public void MultiplayerTableAndMaxedRank(string opponent, int rank, string next, string cost)
    {
        // A non-null opponent selects the multiplayer cost table: at rank 2 the next upgrade costs
        // 100 there, against 150 in the single-player case.
        PersistentData.Opponent = opponent;

        SpinBonusItem item = SpinCard(rank, 0);

        Assert.Equal(next, item.NextRankLabel.text);
        Assert.Equal(cost != null, item.UpgrButton.Label.enabled);
        Assert.Equal(cost ?? "", item.UpgrButton.text);
    }

    [Fact]
    public void UpgradeWithCoinsEnoughSpendsThemAndRaisesTheRank()
    {
        SpinBonusItem item = SpinCard(2, 200);

        item.UpgrButton.SendMessage("OnClick");

        // Worked case: 200 coins minus the rank-2 cost of 150 leaves 50, the rank becomes 3, and
        // the button then shows the rank-3 cost of 375.
        Assert.Equal(50, GameManager.SaveData.GetCoins());
        Assert.Equal(3, item.bonus.Rank);
        Assert.True(item.Upgraded);
        Assert.Equal("375", item.UpgrButton.text);
        AnalyticEvent analytic = Assert.Single(events);
        Assert.Equal("Free_Run_Spin_Upgrade", analytic.Name);
        Assert.Equal(new[] { "ActionBonus  +150", "1", "150", "50" }, analytic.Values);
    }

    [Fact]
    public void TooFewCoinsLeaveCoinsAndRankAndTheConfirmOpensTheCoinStore()
    {
        // 100 coins is below the rank-2 cost of 150, so the upgrade must be refused.
        SpinBonusItem item = SpinCard(2, 100);
        UIManager ui = UIManager.Instance;

        item.UpgrButton.SendMessage("OnClick");

        Assert.Equal(100, GameManager.SaveData.GetCoins());
        Assert.Equal(2, item.bonus.Rank);
        Assert.True(ui.popup.activeSelf);
        Assert.Equal("Not Enough Coins", ui.popupTitle.text);
        // The panel stays NONE while the popup is shown; only pressing confirm closes it and
        // switches to the coin store.
        Assert.Equal(UIManager.PanelState.NONE, ui.Panel);
        ui.popupConfirm.SendMessage("OnClick");
        Assert.False(ui.popup.activeSelf);
        Assert.Equal(UIManager.PanelState.COIN_STORE, ui.Panel);
        // Only the not-enough-coins event is sent, with no upgrade event.
        Assert.Equal("Not_Enough_Coins", Assert.Single(events).Name);
    }
}
