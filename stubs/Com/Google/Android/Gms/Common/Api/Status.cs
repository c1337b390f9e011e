// Stand-in for the Android Gms Common API's Status (an empty class).
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
