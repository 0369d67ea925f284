/*
 * Holds a single process-wide crash reporter. Initialize builds it from fixed product settings
 * plus privacy and support links resolved through redirects. Cleanup releases it. GetCrashFeedback
 * forwards the caller's feedback fields to it. Before Initialize or after Cleanup, Cleanup and
 * GetCrashFeedback do nothing.
 */
using System;
using CrashReporting;
using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Utilities
{
	public static class CrashReporter
	{
		private static ICrashReporter _crashReporter;

		public static void Initialize(IntPtr BitmapHandle)
		{
			var privacyRedirect = DependencyContainer.Resolve<IRedirect>()?.ResolveRedirectToUrl(Redirects.TSPrivacy);
			var supportRedirect = DependencyContainer.Resolve<IRedirect>()?.ResolveRedirectToUrl(Redirects.TSSupport);
			CrashReporterFactory crashReporterFactory = new CrashReporterFactory();
			string cachedCrashDataPath = $"ObsaDex\\Snagit\\21\\CrashReporting";
			var crashReporterParameters = new CrashReporterParameters
			{
				ProductIcon = IntPtr.Zero,
				CachedCrashDataPath = cachedCrashDataPath,
				SendCrashLater = true,
				SubmissionToken = "<SUBMISSION_TOKEN>",
				ProductName = "Snagit",
				PrivacyPolicyUrl = privacyRedirect,
				ContactSupportUrl = supportRedirect
			};

			// A bitmap that fails to convert is ignored. ProductBitmap stays unset and the
			// reporter is still created.
			try //to create bitmapSource from HBitmap
			{
				System.Windows.Media.Imaging.BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
				BitmapHandle,
				IntPtr.Zero,
				System.Windows.Int32Rect.Empty,
				System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

				crashReporterParameters.ProductBitmap = bitmapSource;
			}
			catch { }
			// Calling Initialize again replaces the stored reporter without calling Cleanup on the
			// previous one.
			_crashReporter = crashReporterFactory.Create(crashReporterParameters);
			_crashReporter.Initialize();
		}

		public static void Cleanup()
		{
			_crashReporter?.Cleanup();
			_crashReporter = null;
		}

		public static void GetCrashFeedback(
					ref bool sendCrash,
					ref string comments,
					ref string name,
					ref string email)
		{
			// With no reporter, the ref arguments keep the values the caller passed in.
			_crashReporter?.GetCrashFeedback(ref sendCrash, ref comments, ref name, ref email);
		}
	}
}
