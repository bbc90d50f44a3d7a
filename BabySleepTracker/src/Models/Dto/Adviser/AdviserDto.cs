/*
 * Describes a sleep adviser shown in the app: first and last name, description, image, and
 * optional strings for a website and several messaging or social network contacts.
 */
namespace BabySleepTracker.Models.Dto.Adviser;

public sealed record AdviserDto : DtoBase
{
    public string? FirstName { get; set; }
    public string? LastName { get; set; }
    public string? Description { get; set; }
    public string? Image { get; set; }
    public string? Site { get; set; }
    public string? Instagram { get; set; }
    public string? Facebook { get; set; }
    public string? Telegram { get; set; }
    public string? Vkontakte { get; set; }
    public string? Viber { get; set; }
    public string? Whatsapp { get; set; }
}
