/// <summary>
/// Holds a snapshot of a score breakdown: a base score plus counts of good, great and perfect
/// ratings, with a value for each rating. FinalScore adds the base to each count multiplied by its
/// value.
/// </summary>
public struct Score
{
    public int baseScore;
    public int goodCount;
    public int greatCount;
    public int perfectCount;
    public int goodValue;
    public int greatValue;
    public int perfectValue;

    public Score(int baseScore, int goodCount, int greatCount, int perfectCount, int goodValue, int greatValue, int perfectValue)
    {
        this.baseScore = baseScore;
        this.goodCount = goodCount;
        this.greatCount = greatCount;
        this.perfectCount = perfectCount;
        this.goodValue = goodValue;
        this.greatValue = greatValue;
        this.perfectValue = perfectValue;
    }

    public int GoodScore()
    {
        return goodCount * goodValue;
    }

    public int GreatScore()
    {
        return greatCount * greatValue;
    }
    
    public int PerfectScore()
    {
        return perfectCount * perfectValue;
    }

    /// <summary>
    /// Example: base 1000, 2 good at 200, 1 great at 400 and 0 perfect gives 1000 + 400 + 400 + 0 =
    /// 1800.
    /// </summary>
    public int FinalScore()
    {
        return baseScore + GoodScore() + GreatScore() + PerfectScore();
    }

    public override string ToString()
    {
        return $"***Struct Score*** baseScore: {baseScore} | goodCount: {goodCount} | greatCount: {greatCount} | perfectCount: {perfectCount} | goodValue: {goodValue} | greatValue: {greatValue}| perfectValue: {perfectValue}";
    }
}
