namespace FenreTor.AppService.AppInfoService
{
    /// <summary>
    /// The app reported to the app-info service (AddAppVersion's mobileApp).
    /// </summary>
    public enum eAppType
    {
        FenreTor_Loco_2020
    }

    /// <summary>
    /// The platform reported to the app-info service (AddAppVersion's mobilePlatform).
    /// </summary>
    public enum eOSType
    {
        Android
    }
}
