/*
 * Immutable stat value carrying a date, a norm status and a calculation type. A non-generic
 * interface lets values of different types be handled together. Index is the only mutable member,
 * and each subclass decides what IsActive means.
 */
using BabySleepTracker.Models.Stats.Base;

namespace BabySleepTracker.Models.Stats.StatsValues;

public interface IStatsValueBase
{
	DateTime Date { get; }

	NormStatusEnum NormStatus { get; }

	StatsCalculationTypeEnum CalculationType { get; }

	public int Index { get; set; }

	bool IsActive { get; }
}

public abstract class StatsValueBase<T> : IStatsValueBase
{
	protected StatsValueBase(T value, NormStatusEnum normStatus, StatsCalculationTypeEnum calculationType)
	{
		Value = value;
		NormStatus = normStatus;
		CalculationType = calculationType;
	}

	/// <summary>
	/// Only this overload sets Date; the undated one leaves it as default(DateTime).
	/// </summary>
	protected StatsValueBase(DateTime date, T value, NormStatusEnum normStatus, StatsCalculationTypeEnum calculationType)
		: this(value, normStatus, calculationType) { Date = date; }

	public T Value { get; }

	public DateTime Date { get; }

	public NormStatusEnum NormStatus { get; }

	public StatsCalculationTypeEnum CalculationType { get; }

	public int Index { get; set; }

	public abstract bool IsActive { get; }
}
