/*
 * Builds an Excel sleep report for one child over a date range, with one column per day, saves it
 * to the app cache directory and returns the file path. CreateExcelFile loads each day's sleeps
 * and wakes. It splits each day into the entries before the first daytime entry, the daytime
 * entries and the entries after. The alternating Wake/Sleep grid gets one row for the largest
 * count of each part across all days. Rows 1–3 hold dates, wake-up and bedtime, and the grid
 * starts at row 5. Optional sleep and event statistics follow below, and the sleep section hands
 * its last row to the event section.
 */
using System.Text;
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Models.Dto.Children;
using BabySleepTracker.Data.Repositories.Events;
using BabySleepTracker.Data.Repositories.SleepNorms;
using BabySleepTracker.Data.Repositories.StatsSettings;
using BabySleepTracker.Infrastructure.Extensions;
using BabySleepTracker.Infrastructure.Factories;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services.Excel.Models;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Stats.Base;
using BabySleepTracker.Models.Stats.Helpers;
using BabySleepTracker.Resources;
using ClosedXML.Excel;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Services.Excel.Strategies;

public sealed class SleepReportMidByMidStrategy : SleepReportStrategyBase
{
	private readonly ISleepService _sleepService;
	private readonly IEventService _eventService;
	/// <summary>
	/// Supplies the sleep norm that decides the colour of sleep stats cells.
	/// </summary>
	private readonly ISleepNormsRepository _normDataFacade;
	private readonly ISleepListSettingsRepository _sleepListSettingsRepository;
	private readonly IEventListSettingsRepository _eventListSettingsRepository;
	private readonly IEventCategoryRepository _eventCategoryRepository;

	public override string CreateExcelFile(SleepReportConfig config, ChildDto child)
	{
		using var workbook = new XLWorkbook();

		// The sheet is named after the range, with two-digit day, month and year.
		var worksheet = workbook.Worksheets.Add($@"{config.StartDate:dd.MM.yy} - {config.EndDate:dd.MM.yy}");

		var datedSleeps = new Dictionary<DateTime, IReadOnlyList<ISleepOrWakeDto>>();
		// EndDate is included, so equal start and end give one column. Each day is fetched once
		// here and reused by the grid and the sleep stats.
		for (var date = config.StartDate; date <= config.EndDate; date = date.AddDays(1))
		{
			var sleepsPerDay = _sleepService.GetSleepsAndWakesList(date, child.DbId);

			datedSleeps.Add(date, sleepsPerDay);
		}

		var daysArray = new List<MidByMidDayModel>();
		foreach (var (date, sleepsPerDay) in datedSleeps)
		{
			var dayModel = new MidByMidDayModel(date);
			// Daytime entries (IsNight false), sorted by start, anchor the split of the day into
			// three sections.
			var daySleeps = sleepsPerDay
				.Where(x => x.IsNight is false)
				.OrderBy(x => x.Start)
				.ToArray();
			
			if (daySleeps.Any())
			{
				dayModel.DaySleepsAndWakes.AddRange(daySleeps);

				// The position is looked up in the service's own list, so every entry the service
				// lists before the first daytime entry goes to the Before section.
				var firstIndex = sleepsPerDay.IndexOf(daySleeps.First());
				if (firstIndex > 0)
				{
					dayModel.BeforeDaySleepsAndWakes
						.AddRange(sleepsPerDay
						   .Where((_, i) => i < firstIndex));
				}

				// Entries the service lists after the last daytime entry go to the After section.
				var lastIndex = sleepsPerDay.IndexOf(daySleeps.Last());
				if (lastIndex >= 0)
				{
					dayModel.AfterDaySleepsAndWakes
						.AddRange(sleepsPerDay
						   .Where((_, i) => i > lastIndex));
				}
			}
			else
			{
				// With no daytime entries the split is by clock time: entries starting on this
				// date after NightTimeHelper.DayTimeEnd go to After, and the rest go to Before,
				// each ordered by start.
				var nightSleepsWithWake = sleepsPerDay
					.Where(x => x.Start.Date == date && x.Start.TimeOfDay > NightTimeHelper.DayTimeEnd)
					.OrderBy(x => x.Start)
					.ToArray();

				dayModel.BeforeDaySleepsAndWakes
					.AddRange(sleepsPerDay
					   .Except(nightSleepsWithWake)
					   .OrderBy(x => x.Start));
				dayModel.AfterDaySleepsAndWakes
					.AddRange(nightSleepsWithWake);
			}

			daysArray.Add(dayModel);
		}

		// Each section gets as many rows as its largest count on any day. For example, two days
		// with Before 2/1, Day 5/3 and After 1/2 give 2 + 5 + 2 = 9 grid rows.
		var maxBeforeColumn = 0;
		var maxDayColumn = 0;
		var maxAfterColumn = 0;
		foreach (var model in daysArray)
		{
			if (model.BeforeDaySleepsAndWakes.Any())
			{
				maxBeforeColumn = Math.Max(maxBeforeColumn, model.BeforeDaySleepsAndWakes.Count);
			}

			if (model.DaySleepsAndWakes.Any())
			{
				maxDayColumn = Math.Max(maxDayColumn, model.DaySleepsAndWakes.Count);
			}

			if (model.AfterDaySleepsAndWakes.Any())
			{
				maxAfterColumn = Math.Max(maxAfterColumn, model.AfterDaySleepsAndWakes.Count);
			} 
		}

		var mergedLength = maxBeforeColumn + maxDayColumn + maxAfterColumn;

		var rowForWrite = 1;
		for (var i = 0; i < daysArray.Count; i++)
		{
			var midByMidDayModel = daysArray[i];
			// Dates start in column 2, because column 1 holds the row labels.
			var dateCell = worksheet.Cell(rowForWrite, 2 + i);
			dateCell.Value = midByMidDayModel.Date.ToString(DateFormats.ddMMyy);
			dateCell.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
		}

		rowForWrite++;
		worksheet.Cell(rowForWrite, 1).Value = LocalizedResources.Common_Awakening;
		for (var i = 0; i < daysArray.Count; i++)
		{
			// The wake-up time is the start of the first non-sleep entry among the daytime
			// entries, or "--:--" when there is none.
			var day = daysArray[i].DaySleepsAndWakes
				.FirstOrDefault(x => x is not ISleepDto);
			if (day is not null)
			{
				worksheet.Cell(rowForWrite, 2 + i).Value = day.Start.ToString(TimeFormats.HH_mm);
			}
			else
			{
				worksheet.Cell(rowForWrite, 2 + i).Value = "--:--";
			}
		}

		rowForWrite++;
		worksheet.Cell(rowForWrite, 1).Value = LocalizedResources.Sleep_begin;
		for (var i = 0; i < daysArray.Count; i++)
		{
			// The bedtime is the start of the first sleep after the last daytime entry, or "--:--"
			// when there is none.
			var day = daysArray[i].AfterDaySleepsAndWakes
				.OfType<ISleepDto>()
				.FirstOrDefault();
			if (day is not null)
			{
				worksheet.Cell(rowForWrite, 2 + i).Value = day.Start.ToString(TimeFormats.HH_mm);
			}
			else
			{
				worksheet.Cell(rowForWrite, 2 + i).Value = "--:--";
			}
		}

		// Row 4 is left blank, so the grid starts at row 5.
		rowForWrite++;
		rowForWrite++;
		worksheet.Cell(rowForWrite, 1).Value = LocalizedResources.Wake;
		// Labels alternate from row 5: even offsets get Wake and odd offsets get Sleep, for
		// mergedLength rows. Offset 0 rewrites the Wake label set just above.
		for (var i = 0; i < mergedLength; i++)
		{
			if (i % 2 != 0)
			{
				var cell = worksheet.Cell(rowForWrite + i, 1);
				cell.Value = LocalizedResources.Sleep_Nominative_1.FirstToUpper();
			}
			else
			{
				var cell = worksheet.Cell(rowForWrite + i, 1);
				cell.Value = LocalizedResources.Wake;
			}
		}

		for (int i = 0; i < daysArray.Count; i++)
		{
			var day = daysArray[i];
			
			var dayData = day.BeforeDaySleepsAndWakes
				.Concat(day.DaySleepsAndWakes)
				.Concat(day.AfterDaySleepsAndWakes)
				.ToArray();

			if (dayData.Any())
			{
				// Row 5 is a Wake row, so a column whose first entry is a sleep starts at row 6
				// and lands on a Sleep-labelled row.
				var r = 5;
				if (dayData.FirstOrDefault() is ISleepDto)
				{
					r++;
				}

				foreach (var dto in dayData)
				{
					var dataCell = worksheet.Cell(r, 2 + i);

					var stringBuilder = new StringBuilder();

					stringBuilder.Append(GetSleepStartEndWithDuration(dto));
					
					if (config.WithComments)
					{
						// Only a SleepPresentationDto carries a comment; other entries show just
						// their time text.
						var sleep = dto as SleepPresentationDto;

						if (sleep?.Comment is not null)
						{
							stringBuilder.AppendLine();
							stringBuilder.Append(sleep.Comment);
						}
					}

					dataCell.Value = stringBuilder.ToString();
					dataCell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

					// Night entries are filled blue and daytime entries orange.
					dataCell.Style.Fill.BackgroundColor = dto.IsNight 
						? XLColor.FromArgb(180, 219, 240)
						: XLColor.FromArgb(249, 198, 161);

					dataCell.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
					dataCell.Style.Border.OutsideBorderColor = XLColor.LightGray;

					r++;
				}
			}
		}

		// Turns the grid height into a row number. The grid covers rows 5 to mergedLength + 4, so
		// 9 grid rows end at row 13 and this gives 14.
		mergedLength += 5;

		if (config.SleepStatsIds?.Any() == true)
		{
			// The returned value is the last sleep stats row, so event rows go below it; without
			// sleep stats they are placed from the grid end.
			mergedLength = FillSleepStats(worksheet, mergedLength, config, datedSleeps, child.Birthday);
		}

		if (config.EventStatsIds?.Any() == true)
		{
			FillEventsRows(worksheet, mergedLength, config, datedSleeps.Select(x => x.Key).ToArray(), child.DbId);
		}

		// Column 1 is 18 wide when event stats are present and 12 otherwise.
		worksheet.Column(1).Width = config.EventStatsIds?.Any() == true ? 18 : 12;
		worksheet.Column(1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
		worksheet.Column(1).Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

		for (var i = 2; i <= daysArray.Count + 1; i++)
		{
			worksheet.Column(i).Width = config.WithComments ? 30 : 20;
			worksheet.Column(i).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
		}

		// The file name comes from the config plus ".xlsx". The file is saved before the using
		// declaration disposes the workbook on return.
		var file = Path.Combine(FileSystem.CacheDirectory, config.FileName + ".xlsx");
		workbook.SaveAs(file);

		return file;
	}

	public SleepReportMidByMidStrategy(
		ISleepService sleepService,
		ISleepNormsRepository normDataFacade,
		ISleepListSettingsRepository sleepListSettingsRepository,
		IEventListSettingsRepository eventListSettingsRepository,
		IEventCategoryRepository eventCategoryRepository,
		IEventService eventService)
	{
		_sleepService = sleepService;
		_eventService = eventService;
		_normDataFacade = normDataFacade;
		_sleepListSettingsRepository = sleepListSettingsRepository;
		_eventListSettingsRepository = eventListSettingsRepository;
		_eventCategoryRepository = eventCategoryRepository;
	}
	
	private int FillSleepStats(
		IXLWorksheet worksheet,
		int rowForWrite,
		SleepReportConfig config,
		Dictionary<DateTime, IReadOnlyList<ISleepOrWakeDto>> sleepsAndWakesInput,
		DateTime childBirthday)
	{
		var sleepListSettings = _sleepListSettingsRepository.All();

		// Leaves one blank row and writes the header two rows down, e.g. from 14 to 16.
		rowForWrite += 2;
		worksheet.Cell(rowForWrite, 1).Value = $"{LocalizedResources.Stats}: {LocalizedResources.Sleeps}";
		worksheet.Cell(rowForWrite, 1).Style.Fill.BackgroundColor = XLColor.WhiteSmoke;

		// Shades the header across every date column.
		for (var i = 0; i < sleepsAndWakesInput.Count; i++)
		{
			var dateCell = worksheet.Cell(rowForWrite, 2 + i);
			dateCell.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
		}

		// Age and norm are computed for today, not per column, so every date is measured against
		// the same norm.
		var ageInMonth = AgeHelper.GetAgeInMonth(childBirthday);
		var sleepNorm = _normDataFacade.GetNormForDate(NodaTimeHelper.Today, childBirthday);

		foreach (var sleepStatsId in config.SleepStatsIds)
		{
			var settingsItem = sleepListSettings.FirstOrDefault(x => x.DbId == sleepStatsId);

			// Unknown ids are skipped and take no row.
			if (settingsItem is null)
			{
				continue;
			}

			var type = (SleepListStatsTypeEnum)settingsItem.Type;

			rowForWrite++;

			// Starts at column 2 and advances once per date even when no value is produced, so
			// each value stays under its date.
			var counter = 2;
			worksheet.Cell(rowForWrite, 1).Value = LocalizationHelper.GetSleepListStatsLocalization((int)type);

			foreach (var (date, sleeps) in sleepsAndWakesInput)
			{
				var statsCell = worksheet.Cell(rowForWrite, counter);

				var stats = SleepListStatsFactory.CalculateSleepListStats(date, sleeps, sleepNorm, ageInMonth, type);

				if (stats is not null)
				{
					statsCell.Value = XLCellValue.FromObject(StatsValueHelper.GetStringWithPlaceholder(stats.StatsValue));

					// Cells are coloured only when the norm status is defined and sleep indicators
					// are requested.
					if (stats.StatsValue.NormStatus != NormStatusEnum.Undefined
						&& config.WithSleepIndicators)
					{
						statsCell.Style.Fill.BackgroundColor = GetStatsColor(stats.StatsValue.NormStatus);
						statsCell.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
						statsCell.Style.Border.OutsideBorderColor = XLColor.LightGray;
					}
				}

				counter++;
			}
		}

		// Returns the last stats row written, or the header row when no id matched.
		return rowForWrite;
	}

	private void FillEventsRows(
		IXLWorksheet worksheet,
		int currentRow,
		SleepReportConfig config,
		IReadOnlyCollection<DateTime> dates,
		int childId)
	{
		var eventListSettings = _eventListSettingsRepository.All();
		var eventCategories = _eventCategoryRepository.All();

		// Uses the same layout as the sleep section: a blank row, then a shaded header.
		currentRow += 2;
		worksheet.Cell(currentRow, 1).Value = $"{LocalizedResources.Stats}: {LocalizedResources.Events}";
		worksheet.Cell(currentRow, 1).Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
		for (var i = 0; i < dates.Count; i++)
		{
			var dateCell = worksheet.Cell(currentRow, 2 + i);
			dateCell.Style.Fill.BackgroundColor = XLColor.WhiteSmoke;
		}

		foreach (var statsId in config.EventStatsIds)
		{
			var settingsItem = eventListSettings.FirstOrDefault(x => x.DbId == statsId);

			if (settingsItem is null)
			{
				continue;
			}

			currentRow++;

			var counter = 2;

			// First throws when no category has the setting's EventCategoryId, so each listed
			// setting needs a matching category.
			var eventCategory = eventCategories.First(x => x.DbId == settingsItem.EventCategoryId);
			worksheet.Cell(currentRow, 1).Value =
				LocalizationHelper.GetEventStatsLocalization(settingsItem.Type, eventCategory.Text);

			foreach (var date in dates)
			{
				// Events are reloaded for every date of every stats row.
				var events = _eventService.GetEventsList(date, childId, Array.Empty<int>()).OfType<IEvent>().ToArray();

				var statsItem = EventsListStatsFactory.GetStatsItem(
					(EventsStatsPeriodEnum)settingsItem.Type,
					eventCategory,
					events);

				// A missing stats item or value leaves the cell empty.
				if (statsItem?.StatsValue is not null)
				{
					worksheet.Cell(currentRow, counter).Value =
						XLCellValue.FromObject(StatsValueHelper.GetStringWithPlaceholder(statsItem.StatsValue));
				}

				counter++;
			}
		}
	}

	/// <summary>
	/// Holds one day's entries in three sections; Before, Day and After are concatenated in that
	/// order to fill the day's grid column.
	/// </summary>
	private sealed record MidByMidDayModel(DateTime Date)
	{
		public List<ISleepOrWakeDto> BeforeDaySleepsAndWakes { get; } = new();

		public List<ISleepOrWakeDto> DaySleepsAndWakes { get; } = new();

		public List<ISleepOrWakeDto> AfterDaySleepsAndWakes { get; } = new();
	}
}
