/*
 * Analytics sink: records navigation from one screen to another and info messages, optionally with
 * key-value data and a prefix that defaults to INFO.
 */
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Interfaces;

public interface IAnalyticsService
{
    void OnNavigation(string from, string to);

    void Info(string text, string prefix);

    void Info(string text, IDictionary<string, string> info, string prefix = "INFO");
}
