/*
 * Base class for these wrappers: holds one COM reference, releases it once on Dispose and refuses
 * access afterwards. Subclasses reach the COM object through InnerObject, which throws
 * ObjectDisposedException once disposed, and build children with Wrap or the enumerator helper.
 * Static per-key tallies report wrappers created but not yet disposed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ManagedOffice
{
	public abstract class ManagedObject : IDisposable
	{
		private static readonly ConcurrentDictionary<string, ManagedObjectCount> _counts = new ConcurrentDictionary<string, ManagedObjectCount>();

		private object _comObject;

		private bool _disposed = false;

		private class ManagedObjectCount
		{
			private int _created;
			private int _disposed;

			public int Disposed => _disposed;

			public int Created => _created;

			public void IncrementCreated()
			{
				Interlocked.Increment(ref _created);
			}

			public void IncrementDisposed()
			{
				Interlocked.Increment(ref _disposed);
			}

			public string Debug()
			{
				return $"Created:{_created},Disposed:{_disposed}";
			}

			public int DebugDiff()
			{
				return _created - _disposed;
			}
		}

		public static int UnDisposedCount()
		{
			return _counts.Sum(x => x.Value.Created - x.Value.Disposed);
		}

		public static string GetDebug()
		{
			return string.Join("\n", _counts.Where(x => x.Value.DebugDiff() > 0).OrderByDescending(x => x.Value.DebugDiff()).Select(x => x.Key + " " + x.Value.Debug()));
		}

		protected ManagedObject(object comObject, bool canDispose = true, string origin = "")
		{
			_comObject = comObject;
			CanDispose = canDispose;
		}

		public object InnerObject
		{
			get
			{
				VerifyAccess();
				return _comObject;
			}
		}

		public bool CanDispose { get; set; }

		public bool IsDisposed => _disposed;

		/// <summary>
		/// Runs once: the disposed flag and null reference are set in finally, so even if the
		/// release throws the object counts as disposed and later access throws.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				try
				{
					ComHelper.TryRelease(_comObject);
				}
				finally
				{
					_disposed = true;
					_comObject = null;
				}
			}
		}

		/// <summary>
		/// Does nothing when CanDispose is false, so such a wrapper keeps its COM reference and
		/// stays usable.
		/// </summary>
		public void Dispose()
		{
			if (!CanDispose)
				return;

			Dispose(true);

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// As an iterator, VerifyAccess runs on the first MoveNext, not when the enumerator is
		/// requested; items that are not TCom reach wrap as null.
		/// </summary>
		internal IEnumerator<TManaged> GetEnumerator<TCom, TManaged>(System.Collections.IEnumerable comObject, Func<TCom, TManaged> wrap) where TCom : class where TManaged : class
		{
			VerifyAccess();

			foreach (var x in comObject)
				yield return wrap(x as TCom);
		}

		protected void VerifyAccess()
		{
			if (_disposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		/// <summary>
		/// Returns null for a null COM result instead of calling wrap, so properties built on it
		/// can yield null.
		/// </summary>
		protected TManaged Wrap<TCom, TManaged>(TCom comObject, Func<TCom, TManaged> wrap) where TCom : class where TManaged : class
		{
			if (comObject != null)
				return wrap(comObject);

			return null;
		}
	}
}
