/*
 * Retries an HTTP request with growing delays and, after repeated failures, asks the user whether
 * to keep going, sharing that one answer among concurrent callers. SetErrorText supplies the
 * prompt text beforehand. ShowOrWaitForErrorMessageBox lets one thread own the prompt while the
 * others wait on the lock and reuse its _shouldRetry.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace OutputUtils
{
    internal static class WebRequestRetryer
    {
        private const int MaxRetries = 5;
        /// <summary>
        /// Id of the thread that owns the prompt, or -1 when none does; a success on that thread
        /// clears it.
        /// </summary>
        private static int _masterThreadId = -1;
        private static bool _shouldRetry = false;
        private static readonly object ThreadLock = new object();
        private static string _errorTitle;
        private static string _errorBody;

        public static void SetErrorText(string title, string body)
        {
            _errorTitle = title;
            _errorBody = body;
        }

        public static async Task<HttpResponseMessage> DoRequestAsync(Func<Task<HttpResponseMessage>> request, CancellationToken cancelToken)
        {
            // Network errors and timeouts wait 2^i seconds plus up to one random second before the
            // next try: 1–2 s after the first failure, 8–9 s after the fourth. The fifth failure
            // doesn't wait and prompts instead.
            for (int i = 0; i < MaxRetries; i++)
            {
                bool isLastTry = i == MaxRetries - 1;
                int actionId = 0;

                try
                {
                    // Call ConfigureAwait(false) so that the callback doesn't happen on the calling
                    // thread. This ensures that only one thread will get to this lock at a time.
                    var response = await request().ConfigureAwait(false);
                    _masterThreadId = Environment.CurrentManagedThreadId == _masterThreadId ? -1 : _masterThreadId;
                    return response;
                }
                catch (HttpRequestException)
                {
                    actionId = 1;
                }
                catch (TaskCanceledException)
                {
                    actionId = 2;
                }
                catch
                {
                    // Any other exception skips the remaining attempts and goes straight to the
                    // user prompt.
                    isLastTry = true;
                }

                switch (actionId)
                {
                    case 1:
                        if (!isLastTry)
                        {
                            await Task.Delay((1 << i) * 1000 + new Random().Next(1000 + 1), cancelToken);
                        }

                        break;
                    case 2:
                        // A cancellation from the caller's own token gets no delay; the check
                        // below then returns null.
                        if (!cancelToken.IsCancellationRequested && !isLastTry)
                        {
                            await Task.Delay((1 << i) * 1000 + new Random().Next(1000 + 1), cancelToken);
                        }

                        break;
                }

                if (cancelToken.IsCancellationRequested)
                {
                    return null;
                }

                if (isLastTry)
                {
                    // Tried a bunch and failed! Ask the user what to do
                    ShowOrWaitForErrorMessageBox();

                    if (_shouldRetry)
                    {
                        // Keep trying forever
                        i = -1;
                        continue;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return null;
        }

        private static void ShowOrWaitForErrorMessageBox()
        {
            lock (ThreadLock)
            {
                // The first thread in becomes owner and shows the Yes/No box. Threads that were
                // blocked on the lock meanwhile skip the box and read the owner's answer.
                if (_masterThreadId == -1 || _masterThreadId == Environment.CurrentManagedThreadId)
                {
                    _masterThreadId = Environment.CurrentManagedThreadId;
                    _shouldRetry = MessageBox.Show(_errorBody, _errorTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                }
            }
        }
    }
}
