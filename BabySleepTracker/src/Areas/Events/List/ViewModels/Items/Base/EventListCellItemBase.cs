/*
 * Base for event-list rows that belong to a parent sleep or wake period, holding that parent, its
 * parent type and the row's time state. Its ShowParentInfoCommand looks a sleep parent up again in
 * the sleep repository by Id and opens a diagram info popup for it; a wake parent, or a sleep that
 * is no longer found, opens nothing.
 */
using BabySleepTracker.Areas.Events.List.Models;
using BabySleepTracker.Areas.Popups;
using BabySleepTracker.Areas.Reports.ViewModels.Diagram;
using BabySleepTracker.Data.Models.Dto.Sleep;
using BabySleepTracker.Data.Repositories.Sleeps;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.ViewModels.Items.Base;
using BabySleepTracker.Models.Dto.Sleeps;
using BabySleepTracker.Models.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BabySleepTracker.Areas.Events.List.ViewModels.Items.Base
{
    public abstract class EventListCellItemBase : CellItemBase
    {
        /// <summary>
        /// Null when the row has no parent period; the members that read it return early or yield
        /// null in that case.
        /// </summary>
        protected readonly ISleepOrWakeDto? ParentSleepOrWake;
        protected EventListCellItemBase(ISleepOrWakeDto? parentSleepOrWake, EventParentTypeEnum parentType)
        {
            ParentSleepOrWake = parentSleepOrWake;
            ParentType = parentType;
        }

        public ICommand ShowParentInfoCommand => CommandHelper.Create(OnShowParentInfo);
        private async Task OnShowParentInfo()
        {
            if (ParentSleepOrWake is null)
            {
                return;
            }

            DiagramSegmentInfoBase? parentSegmentInfo = null;
            if (ParentSleepOrWake is ISleepDto sleep)
            {
                // The stored parent is used only for its Id: the full SleepDto is reloaded from
                // the repository, and if no record is found parentSegmentInfo stays null and no
                // popup is pushed.
                var sleepRepo = DependencyContainer.Current.Resolve<ISleepRepository>();
                SleepDto? parentSleep = sleepRepo.Find(sleep.Id);
                if (parentSleep != null)
                {
                    parentSegmentInfo = new SleepSegmentInfo(parentSleep);
                }
            }

            if (parentSegmentInfo != null)
            {
                var diagramInfoPopup = new SleepDiagramInfoPopup(parentSegmentInfo);
                await PopupNavigation.Instance.PushAsync(diagramInfoPopup);
            }
        }
        public TimeStateEnum TimeState { get; set; }
        public bool IsPast => TimeState == TimeStateEnum.Past;
        public EventParentTypeEnum ParentType { get; set; }
    }
}
