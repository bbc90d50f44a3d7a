/*
 * Maps API error codes to localized messages and falls back to the common error text.
 */
using BabySleepTracker.Resources;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class ErrorsLocalizationHelper
{
    public static string GetCommonError()
    {
        return LocalizedResources.Api_Error_Common;
    }

    public static string GetApiError(string errorCode)
    {
        string result = null;
        if (!string.IsNullOrWhiteSpace(errorCode))
        {
            // Null, blank or unknown codes get the common error. Code 4446 maps to an empty
            // string, and the ??= below keeps it, because ??= only replaces null.
            result = errorCode switch
            {
                "4443" => LocalizedResources.AuthApi_Error_4443,
                "4444" => LocalizedResources.AuthApi_Error_4444,
                "4445" => LocalizedResources.AuthApi_Error_4445,
                "4446" => "",
                "4447" => LocalizedResources.AuthApi_Error_4447,
                "4448" => LocalizedResources.AuthApi_Error_4448,
                _ => LocalizedResources.Api_Error_Common
            };
        }

        result ??= LocalizedResources.Api_Error_Common;
        return result;
    }
}
