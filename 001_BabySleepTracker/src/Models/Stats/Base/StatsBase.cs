namespace BabySleepTracker.Models.Stats.Base;

public abstract class StatsBase<T>
    : IStats
{
    protected StatsBase(T innerValue, DateTime date)
        : this(innerValue) =>
        Date = date;

    protected StatsBase(T innerValue) => InnerValue = innerValue;

    public DateTime Date { get; }

    public T InnerValue { get; }

    public abstract string Text { get; }

    public virtual StatsCalculationTypeEnum CalculationType => StatsCalculationTypeEnum.Sum;
}
