using System;
using Identity.Product.Services.Interfaces;

namespace AccountController
{
    public static class Settings
    {
        public static ServerEnum Server { get; set; } = ServerEnum.Live;

        // When set, every request to the identity servers goes to this address (a server on this machine) instead.
        public static Uri LocalServer { get; set; }
    }
}
