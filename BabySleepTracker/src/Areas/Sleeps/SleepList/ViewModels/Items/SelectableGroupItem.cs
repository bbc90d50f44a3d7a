/*
 * Mutable data holder implementing ISelectableGroup: a labelled group of selectable items with a
 * tap command. Callers must set the position flags (Index, IsFirst, IsLast, IsSingle) themselves,
 * because nothing here computes them.
 */
using System.Collections.Generic;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Interfaces;

namespace BabySleepTracker.Areas.Sleeps.SleepList.ViewModels.Items
{
    public sealed class SelectableGroupItem : ISelectableGroup
    {
        public string Text { get; set; }

        public object Tag { get; set; }

        public bool IsDestruction { get; set; }

        public bool IsSelected { get; set; }

        public IReadOnlyCollection<ISelectable> Items { get; set; }

        public ICommand TapCommand { get; set; }

        public int Index { get; set; }

        public bool IsFirst { get; set; }

        public bool IsLast { get; set; }

        public bool IsSingle { get; set; }
    }
}
