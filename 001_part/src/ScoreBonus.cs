/// <summary>
/// A spin bonus at a rank from 1 to MaxRank; its values by rank come from LiveTuning's ranked
/// tables.
/// </summary>
[System.Serializable]
public class ScoreBonus
{
    public enum BonusType
    {
        ScoreMultiplier,
        ActionBonus,
        TargetBonus
    }

    public BonusType Type;
    public int Rank = 1;

    public bool Multiplier { get { return Type == BonusType.ScoreMultiplier; } }

    /// <summary>
    /// The tables hold one value more than there are ranks, so the last rank still has a NextValue.
    /// </summary>
    public int MaxRank { get { return RankedValues.Length - 1; } }

    public float Value { get { return RankedValues[Rank - 1]; } }

    public float NextValue { get { return RankedValues[Rank]; } }

    private float[] RankedValues
    {
        get
        {
            switch (Type)
            {
                case BonusType.ScoreMultiplier:
                    return LiveTuning.LT_RANKED_MULTIPLIER;
                case BonusType.ActionBonus:
                    return System.Array.ConvertAll(LiveTuning.LT_RANKED_ACTION_ADDER, v => (float) v);
                default:
                    return System.Array.ConvertAll(LiveTuning.LT_RANKED_HIT_TARGET_ADDER, v => (float) v);
            }
        }
    }
}
