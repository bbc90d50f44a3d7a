/*
 * Three states of the auth page: NewUser, ExistedUser and LoggedUser.
 */
namespace BabySleepTracker.Areas.Settings.Auth;

public enum AuthPageStateEnum
{
    NewUser,
    ExistedUser,
    LoggedUser
}
