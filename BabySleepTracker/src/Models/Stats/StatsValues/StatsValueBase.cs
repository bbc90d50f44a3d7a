/*
 * Immutable stat value carrying a date, a norm status and a calculation type. A non-generic
 * interface lets values of different types be handled together. Index is the only mutable member,
 * and each subclass decides what IsActive means.
 */
using BabySleepTracker.Models.Common.Stats.Base;

namespace BabySleepTracker.Models.Common.Stats.StatsValues;

public interface IStatsValue
{
	DateTime Date { get; }

	NormStatusEnum NormStatus { get; }

	StatsCalculationTypeEnum CalculationType { get; }

	public int Index { get; set; }

	bool IsActive { get; }

	bool IsActiveForCompare { get; }

	string Placeholder { get; }
}

public abstract class StatsValueBase<T> : IStatsValue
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

	/// <summary>
	/// A difference counts when it is not zero, so negative values count too.
	/// </summary>
	public bool IsActiveForCompare => Value is not null && !EqualityComparer<T>.Default.Equals(Value, default);

	public string Placeholder => "-";
}
