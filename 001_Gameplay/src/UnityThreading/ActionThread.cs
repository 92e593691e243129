/*
 * Runs a caller-supplied delegate once on a ThreadBase-managed thread, and passes the thread
 * itself to the delegate so the delegate can use it while it runs.
 */
namespace UnityThreading {
	using System;
	using System.Collections;
	
	/// <summary>
	/// Represents a <see cref="ThreadBase"/> for running an <see cref="System.Action"/> inside a thread.
	/// </summary>
	public sealed class ActionThread : ThreadBase {
		
		#region Fields
		
		/// <summary>
		/// Set once by the constructor and invoked a single time by Do.
		/// </summary>
		private Action<ActionThread> action;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ActionThread"/> class.
		/// </summary>
		/// <param name="action">The <see cref="System.Action"/> to run inside the <see cref="ActionThread"/>.</param>
		public ActionThread(Action<ActionThread> action) : this(action, true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ActionThread"/> class.
		/// </summary>
		/// <param name="action">The <see cref="System.Action"/> to run inside the <see cref="ActionThread"/>.</param>
		/// <param name="autoStartThread">Determines whether the <see cref="ActionThread" /> should be started.</param>
		public ActionThread(Action<ActionThread> action, bool autoStartThread) : base("ActionThread", Dispatcher.Current, false) {
			// The delegate is stored before Start is called, so Do can rely on it whenever the
			// thread runs.
			this.action = action;

			if (autoStartThread) {
				this.Start();
			}
		}
		
		#endregion
		
		#region Methods
		
		protected override IEnumerator Do() {
			this.action(this);

			// All the work happens in the direct call above, so no enumerator is produced.
			return null;
		}
		
		#endregion
		
	}
	
}
