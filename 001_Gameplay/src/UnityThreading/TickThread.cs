/*
 * Repeats an action on a worker thread until the inherited exitEvent is signaled, pausing up to
 * tickLengthInMilliseconds between runs. The pause ends early if exitEvent or tickEvent is set.
 */
namespace UnityThreading {
	using System;
	using System.Collections;
	using System.Threading;

	/// <summary>
	/// Represents a <see cref="ThreadBase"/> for running Actions continuously.
	/// </summary>
	public sealed class TickThread : ThreadBase {
		
		#region Fields

		private Action action;
		private int tickLengthInMilliseconds;
		/// <summary>
		/// Starts unsignaled; setting it ends the current pause early.
		/// </summary>
		private ManualResetEvent tickEvent = new ManualResetEvent(false);
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TickThread"/> class.
		/// </summary>
		/// <param name="action">The action to run inside the <see cref="TickThread"/>.</param>
		/// <param name="tickLengthInMilliseconds">Length of the tick in ms.</param>
		public TickThread(Action action, int tickLengthInMilliseconds) : this(action, tickLengthInMilliseconds, true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TickThread"/> class.
		/// </summary>
		/// <param name="action">The action to run inside the <see cref="TickThread"/>.</param>
		/// <param name="tickLengthInMilliseconds">Length of the tick in ms.</param>
		/// <param name="autoStartThread">Determines whether the <see cref="TickThread" /> should be started.</param>
		public TickThread(Action action, int tickLengthInMilliseconds, bool autoStartThread) : base("TickThread", Dispatcher.CurrentNoThrow, false) {
			this.tickLengthInMilliseconds = tickLengthInMilliseconds;
			this.action = action;
			
			if (autoStartThread) {
				this.Start();
			}
		}
		
		#endregion
		
		#region Methods
		
		protected override IEnumerator Do() {
			// A zero-millisecond wait only tests exitEvent, so a thread told to exit before its
			// first run never calls the action.
			while (!exitEvent.InterWaitOne(0)) {
				this.action();

				// WaitAny returns 0 for exitEvent, 1 for tickEvent, or WaitHandle.WaitTimeout
				// after the tick. The pause starts after the action returns, so a 30 ms action
				// with a 100 ms tick gives about 130 ms between starts.
				int eventIndex = WaitHandle.WaitAny(new WaitHandle[] { exitEvent, tickEvent }, tickLengthInMilliseconds);

				if (eventIndex == 0) {
					break;
				}
			}

			return null;
		}
		
		#endregion
		
	}
}
