/*
 * Factory overloads that wrap delegates in CommunityToolkit relay commands. Call sites choose sync
 * or async, with or without a parameter and with or without a can-execute check, purely through
 * overload resolution.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class CommandHelper
{
    /// <summary>
    /// The Predicate&lt;T&gt; and Func&lt;bool&gt; overloads differ only in whether the can-execute
    /// check receives the command parameter.
    /// </summary>
    public static IRelayCommand<T> Create<T>(Action<T> execute, Predicate<T> canExecute) => new RelayCommand<T>(execute, canExecute);
    public static IRelayCommand<T> Create<T>(Action<T> execute) => new RelayCommand<T>(execute);
    public static IRelayCommand Create(Action execute, Func<bool> canExecute) => new RelayCommand(execute, canExecute);
    public static IRelayCommand Create(Action execute) => new RelayCommand(execute);
    public static IAsyncRelayCommand<T> Create<T>(Func<T, Task> execute, Predicate<T> canExecute) => new AsyncRelayCommand<T>(execute, canExecute);
    public static IAsyncRelayCommand<T> Create<T>(Func<T, Task> execute) => new AsyncRelayCommand<T>(execute);
    public static IAsyncRelayCommand Create(Func<Task> execute, Func<bool> canExecute) => new AsyncRelayCommand(execute, canExecute);
    public static IAsyncRelayCommand Create(Func<Task> execute) => new AsyncRelayCommand(execute);
}
