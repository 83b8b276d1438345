/*
 * Names the ways an ad click-through can fail, from a link that cannot be opened or is not
 * recognised to an age gate failure or an internal SDK error.
 */
namespace ChartboostSDK
{
    public enum CBClickError
    {

        // Error in opening a click-through URI, i.e. the URI cannot be interpreted by
        // Application.OpenURL().
        UriInvalid,

        // URI scheme/host is not recognized by the Chartboost SDK, and hence not
        // interpreted by the SDK.
        UriUnrecognized,

        // Age gate failure
        AgeGateFailure,

        // Internal error caused by the Chartboost SDK
        Internal
    }
}
