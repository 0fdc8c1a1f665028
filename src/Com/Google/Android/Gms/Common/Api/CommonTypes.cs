using UnityEngine;
using Com.Google.Android.Gms.Common.Api;

// Mock declarations of the Java Interfaces which are being implemented.
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// R must implement Result, so onResult can always read its status.
    /// </summary>
    public interface ResultCallback<R>  where R : Result
    {
        void onResult(R result);
    }

    public interface Result
    {
        Status getStatus();
    }
}
