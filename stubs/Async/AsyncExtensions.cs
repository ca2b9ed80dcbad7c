// Stand-in for the async/await helpers for Unity: await a WaitForSeconds or an IEnumerator (via UniRx's CoroutineAsyncBridge), and Task.WrapErrors.
using System.Collections;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;

public static class AsyncExtensions
{
    public static CoroutineAsyncBridge GetAwaiter(this WaitForSeconds wait) => CoroutineAsyncBridge.Start(wait);

    public static CoroutineAsyncBridge GetAwaiter(this IEnumerator coroutine) => CoroutineAsyncBridge.Start(coroutine);

    public static void WrapErrors(this Task task) =>
        task.ContinueWith(t => Debug.LogException(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
}
