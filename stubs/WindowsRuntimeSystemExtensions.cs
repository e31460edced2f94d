// Stands in for Windows' Bluetooth LE stack: the AsTask bridge of System.Runtime.WindowsRuntime.
using System.Threading;
using System.Threading.Tasks;
using BleStandIn;
using Windows.Foundation;

namespace System {
	public static class WindowsRuntimeSystemExtensions {
		public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) {
			return AsTask(source, CancellationToken.None);
		}

		public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source, CancellationToken cancellationToken) {
			if (source == null) throw new ArgumentNullException("source");
			Task<TResult> task = ((AsyncOperation<TResult>)source).Task;
			if (!cancellationToken.CanBeCanceled || task.IsCompleted) return task;
			var result = new TaskCompletionSource<TResult>();
			// Cancelling ends only the returned task. The work runs on, where Windows would also
			// cancel the operation.
			CancellationTokenRegistration registration = cancellationToken.Register(() => result.TrySetCanceled());
			task.ContinueWith(t => {
				registration.Dispose();
				if (t.IsFaulted) result.TrySetException(t.Exception.InnerExceptions);
				else if (t.IsCanceled) result.TrySetCanceled();
				else result.TrySetResult(t.Result);
			}, TaskContinuationOptions.ExecuteSynchronously);
			return result.Task;
		}
	}
}
