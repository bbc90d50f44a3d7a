/*
 * Holds one release note and decides whether to show it for a platform and a language. Each filter
 * is a single string checked by substring, and a blank filter lets everything through.
 */
using BabySleepTracker.Models.Db.ReleaseNotes;

namespace BabySleepTracker.Models.Dto.ReleaseNotes;

public sealed record ReleaseNoteDto
{
    public string Title
    {
        get => field;
        set;
    }

    public string Detail
    {
        get => field;
        set;
    }

    public string AllowedCultures
    {
        get => field;
        set;
    } = "";

    public string ForbiddenCultures
    {
        get => field;
        set;
    } = "";

    public string AllowedPlatforms
    {
        get => field;
        set;
    } = "";

    public string UniqueId
    {
        get => field;
        set;
    }

    public ReleaseNoteContentTypeEnum ContentType
    {
        get => field;
        set;
    }

    public string Url
    {
        get => field;
        set;
    }

    public bool CheckPlatform(string platform)
    {
        var allowed = true;
        // A blank list allows every platform. Otherwise, for example, "iOS,Android" allows "iOS"
        // because Contains looks for the substring.
        if (!string.IsNullOrWhiteSpace(AllowedPlatforms)) allowed = AllowedPlatforms.Contains(platform);

        return allowed;
    }

    public bool CheckCulture(string selectedLanguage)
    {
        // displayed only when allowed cultures contain the selected language and forbidden cultures don't
        var allowed = true;
        // Each list applies only when it isn't blank. With AllowedCultures blank and
        // ForbiddenCultures "ru", "en" passes and "ru" fails, and with both blank the method
        // returns true.
        if (!string.IsNullOrWhiteSpace(AllowedCultures) && !string.IsNullOrWhiteSpace(ForbiddenCultures))
            allowed = AllowedCultures.Contains(selectedLanguage) && !ForbiddenCultures.Contains(selectedLanguage);
        else if (!string.IsNullOrWhiteSpace(AllowedCultures)) allowed = AllowedCultures.Contains(selectedLanguage);
        else if (!string.IsNullOrWhiteSpace(ForbiddenCultures))
            allowed = !ForbiddenCultures.Contains(selectedLanguage);

        // let's allow it when have not found any setting

        return allowed;
    }
};
