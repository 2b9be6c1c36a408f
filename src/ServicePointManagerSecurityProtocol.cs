/*
 * Keeps the process-wide ServicePointManager.SecurityProtocol equal to a private copy that never
 * holds SSL 3, TLS 1.0 or TLS 1.1 and is never empty. Every public method takes the same lock and
 * first resyncs the global from the copy, so outside changes to the global are overwritten, then
 * computes a new set and writes it through the Current setter. Reset alone replaces the copy
 * without that resync.
 */
using System;
using System.Net;

namespace Torritix.Client.Framework.AutoUpdate.Common
{
    /// <summary>
    /// Provides intuitive management of the security protocols being used in the HttpClient.
    /// </summary>
    public static class ServicePointManagerSecurityProtocol
    {
        public static SecurityProtocolType Current
        {
            get
            {
                // Reading also resyncs, so the returned value is what the global now holds.
                lock (_syncObj)
                {
                    Resync();
                    return _current;
                }
            }
            private set
            {
                // Private, so values only arrive through the filtering methods below; the nested
                // lock is reentrant on the same thread.
                lock (_syncObj)
                {
                    _current = value;
                    Resync();
                }
            }
        }

        /// <summary>
        /// Sets the SecurityProtocol to the Default value, optionally keeping the existing protocols
        /// </summary>
        public static void UseDefault(bool keepExisting = true)
        {
            lock (_syncObj)
            {
                Resync();

                var protocols = DefaultApprovedList;
                // When kept, the current set joins TLS 1.2; it is already filtered, so no
                // restricted protocol comes back.
                if (keepExisting)
                    protocols |= Current;

                Current = protocols;
            }
        }

        /// <summary>
        /// Adds the specified protocol(s) to the already existing protocols
        /// </summary>
        public static void Add(SecurityProtocolType protocols, bool throwOnError = false)
        {
            lock (_syncObj)
            {
                Resync();

                // Restricted protocols are dropped first: Add(Tls11) filters to 0 and leaves
                // Current unchanged, throwing only when throwOnError is set.
                protocols = Filter(protocols);
                if (protocols != 0)
                {
                    Current |= protocols;
                }
                else if (throwOnError)
                {
                    throw new Exception(
                        string.Format("Handling error: attempt to add no protocols (protocols: {0}, restrictedlist: {1})",
                            protocols, DefaultRestrictedList));
                }
            }
        }

        /// <summary>
        /// Removes the specified protocol(s) from the already existing protocols
        /// </summary>
        public static void Remove(SecurityProtocolType protocols, bool throwOnError = false)
        {
            lock (_syncObj)
            {
                Resync();

                // Not filtered, since removing can only shrink the set; a removal that would empty
                // it, such as Remove(Tls12) while only TLS 1.2 is active, is skipped.
                var modified = Current & ~protocols;
                if (modified != 0)
                {
                    Current = modified;
                }
                else if (throwOnError)
                {
                    throw new Exception(
                        string.Format("Handling error: attempt to remove resulted in no remaining protocols (protocols: {0}, current: {1})",
                            protocols, Current));
                }
            }
        }

        /// <summary>
        /// Sets (replaces existing values) with the specified protocol(s)
        /// </summary>
        public static void Set(SecurityProtocolType protocols, bool throwOnError = false)
        {
            lock (_syncObj)
            {
                Resync();

                // Like Add but replacing; a value of 0, which SecurityProtocolType also names
                // SystemDefault, counts as nothing to set.
                protocols = Filter(protocols);
                if (protocols != 0)
                {
                    Current = protocols;
                }
                else if (throwOnError)
                {
                    throw new Exception(
                        string.Format("Handling error: attempt to set no protocols (protocols: {0}, restrictedlist: {1})", protocols,
                            DefaultRestrictedList));
                }
            }
        }

        /// <summary>
        /// Determines whether the provided protocol(s) are newer (e.g. TLS 1.2 is newer than SSL3)
        /// </summary>
        public static bool HasNewer(SecurityProtocolType protocols)
        {
            lock (_syncObj)
            {
                Resync();

                if (protocols == 0)
                    return false;

                var values = (SecurityProtocolType[])Enum.GetValues(typeof(SecurityProtocolType));
                SecurityProtocolType currentProtocols = Current;

                // GetValues sorts ascending, so this walks from the highest value down, and the
                // first value found in either set decides: true only if it is provided and not
                // active. With only TLS 1.2 active, HasNewer(Tls11) meets Tls12 first and returns
                // false.
                for (int i = values.Length - 1; i >= 0; i--)
                {
                    var value = values[i];
                    var isProvidedValue = protocols.HasFlag(value);
                    var isActiveValue = currentProtocols.HasFlag(value);

                    if (isProvidedValue)
                        return !isActiveValue;

                    if (isActiveValue)
                        return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Replaces the protocols with the filtered value, or TLS 1.2 when nothing remains.
        /// </summary>
        public static void Reset(SecurityProtocolType protocols)
        {
            lock (_syncObj)
            {
                // Writes both the copy and the global directly without resyncing first; a set that
                // filters to nothing becomes TLS 1.2.
                _current = FilterOrDefault(protocols);
                ServicePointManager.SecurityProtocol = _current;
            }
        }

        /// <summary>
        /// Strips the restricted protocols, so a mix like Tls11 | Tls12 keeps only Tls12.
        /// </summary>
        private static SecurityProtocolType Filter(SecurityProtocolType protocols) => protocols & ~DefaultRestrictedList;
        private static SecurityProtocolType FilterOrDefault(SecurityProtocolType protocols)
        {
            protocols = Filter(protocols);
            if (protocols == 0)
                protocols = DefaultApprovedList;
            return protocols;
        }

        private static void Resync() => ServicePointManager.SecurityProtocol = _current;

        public const SecurityProtocolType DefaultApprovedList = SecurityProtocolType.Tls12;
        public const SecurityProtocolType DefaultRestrictedList = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11;
        /// <summary>
        /// Captured from the global at type initialization, filtered, and falling back to TLS 1.2
        /// if nothing approved was set.
        /// </summary>
        private static SecurityProtocolType _current = FilterOrDefault(ServicePointManager.SecurityProtocol);
        private static readonly object _syncObj = new object();
    }
}
