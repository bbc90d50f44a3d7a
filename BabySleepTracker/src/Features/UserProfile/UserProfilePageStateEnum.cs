/*
 * The user profile page shows either registration and login or the signed-in profile.
 */
namespace BabySleepTracker.Features.UserProfile
{
    public enum UserProfilePageStateEnum
    {
        RegistrationAndLogin,
        UserProfile
    }
}
