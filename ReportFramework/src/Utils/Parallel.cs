/*
 * Runs an action over every element of a list or array, or runs a set of parameterless delegates,
 * and returns only when all of the work has finished. When parallel mode is on, the items are
 * split into contiguous index ranges, one range per pooled work item. The work item count is twice
 * the processor count. A shared countdown counter and a wait event let the caller block until the
 * last range is done. When parallel mode is off, the same actions run in order on the calling
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;

namespace ReportFramework.Utils {

	public sealed class Parallel<T> {

		/// <summary>
		/// The initializer says true, but the parameterless constructor overwrites it with false,
		/// so only the bool constructor can turn parallel mode on.
		/// </summary>
		private bool _enableParallel = true;

		/// <summary>
		/// A default-constructed instance always runs its work sequentially on the calling thread.
		/// </summary>
		public Parallel() {
			_enableParallel = false;
		}

		public Parallel(bool enableParallel) {
			_enableParallel = enableParallel;
		}

		~Parallel() {
		}

		public void Foreach(IList list, Action<Object> action) {
			if (_enableParallel) {
				// Twice the processor count gives the number of work items queued, and therefore
				// the number of index ranges.
				int cpus = Environment.ProcessorCount * 2;
				int nitems = list.Count;
				// Integer division, so the leftover items go to the last range; with 4 processors
				// (cpus 8) and 20 items, chunk is 2.
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				// Every work item decrements the counter, and the one that brings it to zero
				// signals this event; it is disposed only after the wait below returns.
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							// One delegate is built and reused for every work item, and the range
							// number p is passed as the state object, so each call gets its own
							// range.
							callback = (Object o) => {
								int index = (int)o;
								// Ranges are numbered from 1; range p covers [(p-1)*chunk,
								// p*chunk), but the last range runs to nitems, so with 20 items
								// and cpus 8, range 8 covers 14 to 19. If there are fewer items
								// than cpus, chunk is 0 and the last range takes every item.
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(list[count]);
									count++;
								}
								// The decrement is atomic, so exactly one work item sees zero and
								// releases the waiting caller.
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					// Blocks the caller until every range has been processed.
					signal.WaitOne();
				}
			} else {
				// Sequential path: items are visited in list order on the calling thread.
				foreach (object o in list) {
					action(o);
				}
			}
		}

		/// <summary>
		/// Same range split as the IList overload, with elements typed as T.
		/// </summary>
		public void Foreach(List<T> list, Action<T> action) {
			if (_enableParallel) {
				int cpus = Environment.ProcessorCount * 2;
				int nitems = list.Count;
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							callback = (Object o) => {
								int index = (int)o;
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(list[count]);
									count++;
								}
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					signal.WaitOne();
				}
			} else {
				// List<T>.ForEach calls the action in index order on the calling thread.
				list.ForEach(action);
			}
		}

		public void Foreach(T[] array, Action<T> action) {
			if (_enableParallel) {
				int cpus = Environment.ProcessorCount * 2;
				int nitems = array.Length;
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							callback = (Object o) => {
								int index = (int)o;
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(array[count]);
									count++;
								}
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					signal.WaitOne();
				}
			} else {
				for (var i = 0; i < array.Length; i++) {
					action(array[i]);
				}
			}
		}

		/// <summary>
		/// The action also receives the element's index, which matches the position in the list in
		/// both modes.
		/// </summary>
		public void ForeachWidthIndex(List<T> list, Action<int, T> action) {
			if (_enableParallel) {
				int cpus = Environment.ProcessorCount * 2;
				int nitems = list.Count;
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							callback = (Object o) => {
								int index = (int)o;
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(count, list[count]);
									count++;
								}
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					signal.WaitOne();
				}
			} else {
				for (var i = 0; i < list.Count; i++) {
					action(i, list[i]);
				}
			}
		}

		/// <summary>
		/// Array counterpart of the indexed list overload, using the same range split.
		/// </summary>
		public void ForeachWidthIndex(T[] array, Action<int, T> action) {
			if (_enableParallel) {
				int cpus = Environment.ProcessorCount * 2;
				int nitems = array.Length;
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							callback = (Object o) => {
								int index = (int)o;
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(count, array[count]);
									count++;
								}
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					signal.WaitOne();
				}
			} else {
				for (var i = 0; i < array.Length; i++) {
					action(i, array[i]);
				}
			}
		}

		/// <summary>
		/// The same results array is handed to every call, so the action can write its outcome at
		/// results[index]; calls from different ranges run concurrently and share that array.
		/// </summary>
		public void ForeachWithResults<T1>(List<T> list, T1[] results, Action<int, T, T1[]> action) {
			if (_enableParallel) {
				int cpus = Environment.ProcessorCount * 2;
				int nitems = list.Count;
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							callback = (Object o) => {
								int index = (int)o;
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(count, list[count], results);
									count++;
								}
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					signal.WaitOne();
				}
			} else {
				// The count is read once before the loop, so it is fixed for the whole sequential
				// pass.
				int length = list.Count;
				for (int i = 0; i < length; i++) {
					action(i, list[i], results);
				}
			}
		}

		public void ForeachWithResults<T1>(T[] array, T1[] results, Action<int, T, T1[]> action) {
			if (_enableParallel) {
				int cpus = Environment.ProcessorCount * 2;
				int nitems = array.Length;
				int chunk = nitems / cpus;
				int counter = cpus;
				WaitCallback callback = null;
				using (var signal = new AutoResetEvent(false)) {
					for (int p = 1; p <= cpus; p++) {
						if (callback == null) {
							callback = (Object o) => {
								int index = (int)o;
								int lastIndex = ((index == cpus) ? nitems : index * chunk);
								int count = (index - 1) * chunk;
								while (count < lastIndex) {
									action(count, array[count], results);
									count++;
								}
								if (Interlocked.Decrement(ref counter) == 0) {
									signal.Set();
								}
							};
						}
						ThreadPool.QueueUserWorkItem(callback, p);
					}
					signal.WaitOne();
				}
			} else {
				for (var i = 0; i < array.Length; i++) {
					action(i, array[i], results);
				}
			}
		}

		/// <summary>
		/// Each delegate gets its own pooled work item and its own event, and the caller waits for
		/// all of the events.
		/// </summary>
		public void ExecuteParallel(params Delegate[] methods) {
			if (_enableParallel) {
				var length = methods.Length;
				var resetEvents = new ManualResetEvent[length];
				WaitCallback callback = null;
				for (int i = 0; i < length; i++) {
					resetEvents[i] = new ManualResetEvent(false);
					if (callback == null) {
						callback = (object index) => {
							int position = (int)index;
							// DynamicInvoke is called with no arguments, so each delegate must
							// take no parameters.
							methods[position].DynamicInvoke();
							resetEvents[position].Set();
						};
					}
					ThreadPool.QueueUserWorkItem(callback, i);
				}
				// Returns only after every delegate has set its event.
				foreach (var resetEvent in resetEvents) {
					resetEvent.WaitOne();
					resetEvent.Close();
				}
			} else {
				// Sequential path: delegates run in argument order on the calling thread.
				for (int i = 0; i < methods.Length; i++) {
					methods[i].DynamicInvoke();
				}
			}
		}
	}
}
