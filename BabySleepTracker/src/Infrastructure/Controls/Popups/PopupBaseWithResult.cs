/*
 * Completes a caller-supplied TaskCompletionSource exactly once. Confirming sets a value when the
 * view model reports a modification and a dismissal otherwise, then pops the top popup. Dismissing
 * sets a dismissal. InitCompletion must run first, or CompletionSource is null.
 * IsConfirmedOrDismissed blocks a second SetResult, which would throw.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Infrastructure.ViewModels;
using Rg.Plugins.Popup.Services;

namespace BabySleepTracker.Infrastructure.Controls.Popups
{
    public abstract class PopupBaseWithResult<T> : PopupBase
    {
        protected TaskCompletionSource<PopupResult<T>> CompletionSource;

        public void InitCompletion(TaskCompletionSource<PopupResult<T>> tcs) =>
            CompletionSource = tcs;

        public ICommand ConfirmCommand => CommandHelper.Create(OnConfirm);

        protected virtual async Task OnConfirm()
        {
            if (IsConfirmedOrDismissed)
            {
                return;
            }

            var viewModel = (PopupViewModelBase<T>)BindingContext;
            // An unmodified confirm is reported as a dismissal, so the caller sees IsDismissed
            // true and Result default.
            CompletionSource.SetResult(viewModel.IsModified ? new PopupResult<T>(viewModel.GetResult()) : PopupResult<T>.GetDismissed());
            IsConfirmedOrDismissed = true;

            try
            {
                // Popping is skipped on an empty stack, and errors are only logged because the
                // result is already delivered.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception e)
            {
                LogService.Current.Error(e);
            }
        }

        protected override async Task OnDismiss()
        {
            if (IsConfirmedOrDismissed)
            {
                return;
            }

            CompletionSource.SetResult(PopupResult<T>.GetDismissed());
            IsConfirmedOrDismissed = true;

            await base.OnDismiss();
        }
    }

    public sealed class PopupResult<T>
    {
        public PopupResult(T result)
        {
            Result = result;
        }

        /// <summary>
        /// Result is default(T), so for value types it reads as 0 or false.
        /// </summary>
        public static PopupResult<T> GetDismissed() => new PopupResult<T>(default)
        {
            IsDismissed = true
        };

        public T Result { get; }

        public bool IsConfirmed => !IsDismissed;

        public bool IsDismissed { get; private set; }
    }
}
