/*
 * Wraps another token provider so that only one GetAuthorizationHeadersAsync call runs at a time;
 * concurrent callers queue on a single-slot semaphore. ClientId and Timeout pass straight through
 * to the wrapped provider without taking the semaphore. Disposing releases only the semaphore, not
 * the wrapped provider.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.Api.OAuth
{
	public class ThreadSafeAccessTokenProvider : IOauth2AccessTokenProvider, IDisposable
	{
		private readonly IOauth2AccessTokenProvider _wrappedProvider;
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1,1);

		public ThreadSafeAccessTokenProvider(IOauth2AccessTokenProvider wrappedProvider)
		{
			_wrappedProvider = wrappedProvider;
		}

		#region Implementation of IOauth2AccessTokenProvider and IOauth2ObsaDexTokenProvider

		public string ClientId { get { return _wrappedProvider.ClientId; } }

		public TimeSpan Timeout {
			get { return _wrappedProvider.Timeout; }
			set { _wrappedProvider.Timeout = value; }
		}

		public async Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
		{
			// The release sits in finally so that a failing wrapped call does not leave later
			// callers waiting forever.
			await _semaphore.WaitAsync().ConfigureAwait(false);
			try
			{
				return await _wrappedProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false);
			}
			finally
			{
				_semaphore.Release();
			}
		}

		#endregion

		#region dispose

		private bool isDisposed;
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls return here, so the semaphore is disposed only once.
			if (isDisposed)
			{
				return;
			}
			if (disposing)
			{
				_semaphore.Dispose();	
			}
			isDisposed = true;
		}
		#endregion
	}
}
