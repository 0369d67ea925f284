/*
 * Receives code-scan notices from the handshake endpoint and startup errors from Listen.
 */
using System;

namespace ObsaDex.MobileConnect.HttpServer
{
    public interface IServerEventListener
    {
        void UserScannedCode();
        void ServerException(Exception exception);
    }
}
