/*
 * Turns tasks and async operations into blocking calls: RunOperationSync wraps the operation with
 * the caller's token, WithTimeout races it against a delay, and RunSync calls step until it
 * finishes.
 */
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using System.Threading;
using System.Runtime.CompilerServices;

namespace nsoftware.IPWorksBLE.Cryptography {
    internal static class AsyncHelper {
        // Blocking .NET 
        public static T RunSync<T>(this Task<T> t, Action step) {
            while (!t.IsCompleted) step();
            try {
                return t.Result;
            }
            catch (AggregateException e) {
                // Flatten collapses nested AggregateExceptions into one level before rethrowing.
                throw e.Flatten();
            }
        }

        public static T RunSync<T>(this Task<T> t, int timeout, CancellationTokenSource cts, Action step) {
            return t.WithTimeout(timeout, cts).RunSync(step);
        }

        public static T RunOperationSync<T>(this IAsyncOperation<T> t, int timeout, CancellationTokenSource cts, Action step) {
            return t.AsTask(cts.Token).RunSync(timeout, cts, step);
        }

        public static async Task<T> WithTimeout<T>(this Task<T> t, int timeout, CancellationTokenSource cts) {
            // A finished task or a timeout of zero or less skips the race; timeout is in seconds,
            // so 5 means a five-second delay.
            if (t.IsCompleted || timeout <= 0) return await t;
            var cancel = new CancellationTokenSource();
            try {
                if (t == await Task.WhenAny(t, Task.Delay(TimeSpan.FromSeconds(timeout), cancel.Token))) {
                    // Stops the pending delay once the task has won.
                    cancel.Cancel();
                    return await t;
                } else {
                    // Cancels the wrapped operation through the shared token before error 201 is
                    // thrown.
                    cts.Cancel();
                    throw new BleException(201, "Timeout.");
                }
            } finally {
                if (cancel != null) cancel.Dispose();
            }
        }
    }
}
