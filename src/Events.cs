/// <summary>
/// Lists social login, logout and action outcomes plus focus, back key, file, music and settings
/// events, numbered from zero in declaration order, so reordering members shifts later values.
/// </summary>
public enum Events
{
    starttologin,
    loginfacebook,
    logoutfacebook,
    logintwitter,
    logouttwitter,
    loginfacebookfailed,
    logintwitterfailed,
    socialActionTwitterFailed,
    socialActionFacebookFailed,
    socialActionTwitterCanceled,
    socialActionFacebookCanceled,
    socialActionTwitterFinished,
    socialActionFacebookFinished,
    loginfacebookCanceled,
    logintwitterCanceled,
    savedFileToSD,
    leavingAppFocus,
    backKeyPressed,
    musicConfigurationChanged,
    gameSettingsLoaded
}
