// Stands in for Windows' Bluetooth LE stack: the Windows Runtime async operation and event handler.
using System;
using System.Threading.Tasks;

namespace Windows.Foundation {
	/// <summary>
	/// Windows' IAsyncOperation also has Completed, Status, Cancel and Close; this stub exposes
	/// only GetResults.
	/// </summary>
	public interface IAsyncOperation<TResult> {
		TResult GetResults();
	}

	public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace BleStandIn {
	internal sealed class AsyncOperation<TResult> : Windows.Foundation.IAsyncOperation<TResult> {
		internal readonly Task<TResult> Task;

		internal AsyncOperation(Func<TResult> work) {
			Task = System.Threading.Tasks.Task.Run(work);
		}

		public TResult GetResults() {
			if (!Task.IsCompleted)
				throw new InvalidOperationException("A method was called at an unexpected time.");
			return Task.GetAwaiter().GetResult();
		}
	}

	internal static class AsyncOperation {
		internal static Windows.Foundation.IAsyncOperation<TResult> Run<TResult>(Func<TResult> work) {
			return new AsyncOperation<TResult>(work);
		}
	}
}
