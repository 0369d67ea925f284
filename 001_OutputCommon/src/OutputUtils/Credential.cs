/*
 * Immutable holder for an application name, user name and password, plus a persistence scope whose
 * numbers match the Windows credential manager's CRED_PERSIST constants.
 */
using System;

namespace OutputUtils
{
	internal sealed class Credential
	{
		public enum PersistenceType : uint
		{
			CRED_PERSIST_SESSION = 1,
			CRED_PERSIST_LOCAL_MACHINE = 2,
			CRED_PERSIST_ENTERPRISE = 3,
		}

		public string ApplicationName { get; }

		public string UserName { get; }

		public string Password { get; }

		public PersistenceType Persist { get; }

		/// <summary>
		/// Any null string argument throws; the scope defaults to local machine.
		/// </summary>
		public Credential(string applicationName, string userName, string password, PersistenceType persist = PersistenceType.CRED_PERSIST_LOCAL_MACHINE)
		{
			ApplicationName = applicationName ?? throw new ArgumentNullException(nameof(applicationName));
			UserName = userName ?? throw new ArgumentNullException(nameof(userName));
			Password = password ?? throw new ArgumentNullException(nameof(password));
			Persist = persist;
		}
	}
}
