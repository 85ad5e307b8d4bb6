// Stand-in for the Google Play Games plugin: types and namespaces that src/GooglePlayGames and
// src/Com name but never call, as empty declarations.
namespace GooglePlayGames.Android
{
    public class TokenClient
    {
    }
}

namespace GooglePlayGames.Native
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
}

namespace GooglePlayGames.BasicApi
{
    public class PlayerStats
    {
    }

    public enum CommonStatusCodes
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class GoogleApiClient
    {
    }

    public interface PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
