/*
 * Stores children and keeps at most one of them marked as selected by rewriting the flag on every
 * child whenever the selection changes.
 */
using BabySleepTracker.Data.Infrastructure.Converters.Children;
using BabySleepTracker.Data.Models.Db.Children;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Repositories.Children;

/// <inheritdoc cref="IChildrenRepository"/>
public sealed class ChildrenRepository(DbContextBase dbContext)
	: SqliteRepositoryBaseOld<ChildItemDb, ChildDto>(dbContext), IChildrenRepository
{
	/// <inheritdoc />
	public void AddAndSetSelected(ChildDto dto)
	{
		AddOrUpdate(dto);
		SetSelected(dto.DbId);
	}

	/// <inheritdoc />
	public void SetSelected(int id)
	{
		// Non-positive ids are ignored; an id matching no child clears the selection on every
		// child, and all rows are saved together.
		if (id <= 0)
		{
			return;
		}

		var all = All();
		foreach (var child in all)
		{
			child.IsSelected = child.DbId == id;
		}

		AddOrUpdate(all);
	}

	/// <inheritdoc />
	public override ChildDto ToDto(ChildItemDb db) => ChildConverter.ToDto(db);

	/// <inheritdoc />
	public override ChildItemDb ToDb(ChildDto dto) => ChildConverter.ToDb(dto);
}
