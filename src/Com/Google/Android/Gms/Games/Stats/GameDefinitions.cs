/*
 * Declares interfaces only, with no behaviour: a read-only set of player statistics getters, a
 * result that reports a Status, and a callback whose onResult takes a result type constrained to
 * Result.
 */
using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
        float getAverageSessionLength();
        float getChurnProbability();
        int getDaysSinceLastPlayed();
        int getNumberOfPurchases();
        int getNumberOfSessions();
        float getSessionPercentile();
        float getSpendPercentile();
        float getSpendProbability();
        float getHighSpenderProbability();
        float getTotalSpendNext28Days();
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
    /// <summary>
    /// The constraint limits callbacks to types that implement Result, so any handler can ask its
    /// result for getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Result
    {
        void onResult(R result);
    }
}
