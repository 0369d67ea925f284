/*
 * Runs the update state machine for one product. A failed status is first reset to Idle. The loop
 * then keeps choosing a State subclass for the current status and running it, until some step
 * stores a non-empty message. A state object is reused while the status stays in the same group,
 * and both view models are reassigned on every pass.
 */
using System;
using System.Globalization;
using System.Threading;
using ValneRa.StateClasses;
using MeldaLia;

namespace ValneRa.StateClasses
{
    static class StateManager
    {
        internal static void IterateThroughTheStates(ProductSettingViewModel productSetting, ProductUpdateViewModel productUpdate, bool forceInstall)
        {
            State stateObject = null;

            // Clearing the message matters as much as resetting the status, because a leftover
            // message would stop the loop before any step runs.
            if (productUpdate.CurrentStatus == StatusValue.CheckingFailed
                || productUpdate.CurrentStatus == StatusValue.DownloadFailed
                || productUpdate.CurrentStatus == StatusValue.VerifyFailed
                || productUpdate.CurrentStatus == StatusValue.InstallFailed)
            {
                productUpdate.CurrentStatus = StatusValue.Idle;
                productUpdate.Message = string.Empty;
                productUpdate.SaveToSettingsFile();
            }

            Logging.Info(string.Format(CultureInfo.InvariantCulture, "StateManager: IterateThroughTheStates: Message: {0}, Install? {1}", productUpdate.Message, forceInstall ? "yes" : "no"));
            // Each pass may change the status. The loop ends only when a step leaves a message
            // such as "Ready To Install" or "Installed"; until then it keeps running with a 25 ms
            // pause between passes.
            while (String.IsNullOrEmpty(productUpdate.Message))
            {
                GetStateObject(productSetting, productUpdate, ref stateObject);
                // Set on every pass, because GetStateObject may have just created a new
                // InstallState whose ForceInstall is false.
                if(stateObject.GetType() == typeof(InstallState)) ((InstallState)stateObject).ForceInstall = forceInstall;
                stateObject.DoCorrectActionForCurrentState();

                // This delay is here to avoid an overflow of the busy state to keep things stable
                Thread.Sleep(25);
            }
        }

        /// <summary>
        /// Maps the status to its step class, with each group of four statuses sharing one class.
        /// The existing object is kept when it already has that class, so its fields persist across
        /// passes. A null update view model returns without touching the object. A status matched
        /// by no case keeps the current object.
        /// </summary>
        internal static void GetStateObject(ProductSettingViewModel productSetting, ProductUpdateViewModel productUpdate, ref State stateObject)
        {
            if (productUpdate == null)
                return;

            var type = stateObject == null ? null : stateObject.GetType();
            Logging.Info("GetStateObject: Status=" + productUpdate.CurrentStatus);
            switch (productUpdate.CurrentStatus)
            {
                case StatusValue.CheckingTimeSpan:
                case StatusValue.CheckingTimeSpanPassed:
                case StatusValue.CheckingTimeSpanDone:
                case StatusValue.CheckingFailed:
                    if (stateObject == null || type != typeof(CheckingState)) stateObject = new CheckingState();
                    break;
                case StatusValue.DownloadTimeSpan:
                case StatusValue.DownloadTimeSpanPassed:
                case StatusValue.DownloadTimeSpanDone:
                case StatusValue.DownloadFailed:
                    if (stateObject == null || type != typeof(DownloadState)) stateObject = new DownloadState();
                    break;
                case StatusValue.VerifyTimeSpan:
                case StatusValue.VerifyTimeSpanPassed:
                case StatusValue.VerifyTimeSpanDone:
                case StatusValue.VerifyFailed:
                    // VerifyState is resolved from the global namespace instead of this file's
                    // namespace.
                    if (stateObject == null || type != typeof(global::StateClasses.VerifyState)) stateObject = new global::StateClasses.VerifyState();
                    break;
                case StatusValue.DownloadComplete:
                case StatusValue.InstallTimeSpanPassed:
                case StatusValue.InstallComplete:
                case StatusValue.InstallFailed:
                    if (stateObject == null || type != typeof(InstallState)) stateObject = new InstallState();
                    break;
                case StatusValue.Idle:
                    // Idle is turned into CheckingTimeSpan and saved here, so the checking step
                    // starts from its first status.
                    productUpdate.CurrentStatus = StatusValue.CheckingTimeSpan;
                    productUpdate.SaveToSettingsFile();
                    if (stateObject == null || type != typeof(CheckingState)) stateObject = new CheckingState();
                    break;
            }

            if (stateObject != null)
            {
                stateObject.ProductUpdate = productUpdate;
                stateObject.ProductSetting = productSetting;
            }
        }
    }
}
