using System.Collections.Generic;

/// <summary>
/// The player's coins and arrows, and whether the shooting tutorial is still to come.
/// </summary>
public class SaveData
{
    public int coins;
    public Dictionary<TargetManager.ArrowType, int> arrows = new Dictionary<TargetManager.ArrowType, int>();
    public bool TutorialShooting = true;

    /// <summary>
    /// Returns false and leaves the coins as they are when there are too few.
    /// </summary>
    public bool SpendCoins(int amount)
    {
        if (amount > coins)
        {
            return false;
        }
        coins -= amount;
        return true;
    }

    public int GetCoins()
    {
        return coins;
    }

    /// <summary>
    /// Never goes below zero.
    /// </summary>
    public void SpendArrow(TargetManager.ArrowType type, int amount)
    {
        arrows[type] = System.Math.Max(GetArrowCount(type) - amount, 0);
    }

    public int GetArrowCount(TargetManager.ArrowType type)
    {
        int count;
        arrows.TryGetValue(type, out count);
        return count;
    }
}
