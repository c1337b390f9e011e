// Stand-in for Google Play Games' PlayGamesPlatform (nothing to set up; Social uses its local stand-in).
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static void Activate()
        {
        }
    }
}
