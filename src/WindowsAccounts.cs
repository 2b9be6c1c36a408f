/*
 * Holds names of built-in Windows groups and the local system account, and turns an account name
 * into its security identifier.
 */
using System.Security.Principal;

namespace Torritix.Client.Framework.AutoUpdate.Common
{
    public static class WindowsAccounts
    {
        /// <summary>
        /// https://support.microsoft.com/en-us/kb/243330
        /// </summary>
        public static class Groups
        {
            public const string _Administrators = @"BUILTIN\Administrators";
            public const string _Users = @"BUILTIN\Users";
        }

        /// <summary>
        /// https://blogs.msdn.microsoft.com/win32/2009/07/30/localsystem-account/
        /// </summary>
        public static class Users
        {
            public const string _System = "System";
        }

        public static IdentityReference GetLocalAccountSid(string account)
        {
            var localAccount = new NTAccount(account);
            // Translate throws IdentityNotMappedException when the name, such as BUILTIN\Users,
            // cannot be resolved.
            return localAccount.Translate(typeof(SecurityIdentifier));
        }
    
    }
}
