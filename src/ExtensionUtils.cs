/*
 * Extension helpers for joining URL parts, comparing and checking strings, filling queues,
 * round-tripping objects through bytes and deriving a byte array from a string by repeated
 * hashing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.AutoUpdate.Common
{
    public static class ExtensionUtils
    {
        #region Public Members

        /// <summary>
        /// Concatenates the url paths.
        /// </summary>
        /// <param name="urlBase">The URL base.</param>
        /// <param name="uriParts">The URI parts.</param>
        public static string Combine(this string urlBase, params string[] uriParts)
        {
            var url = string.Empty;
            if (uriParts != null && uriParts.Any())
            {
                var separatorChars = new[] { '\\', '/' };
                url = (urlBase ?? string.Empty).TrimEnd(separatorChars);
                url = uriParts.Aggregate(url,
                    (current, t) => current.TrimEnd(separatorChars) + "/" + (t ?? string.Empty).TrimStart(separatorChars));
            }

            return url;
        }

        /// <summary>
        /// Removes the white space.
        /// </summary>
        public static string RemoveWhiteSpace(this string str)
        {
            // Null or empty input comes back unchanged; otherwise every run of whitespace, inner
            // ones too, is dropped.
            return (string.IsNullOrEmpty(str)) ? str : Regex.Replace(str, @"\s+", "");
        }

        /// <summary>
        /// Is equal to.
        /// </summary>
        /// <param name="string1">The string1.</param>
        /// <param name="string2">The string2.</param>
        public static bool IsEqualTo(this string string1, string string2)
        {
            // Blank on either side gives false, so two blank strings are not equal; otherwise the
            // comparison is ordinal and case-insensitive.
            if (string.IsNullOrWhiteSpace(string1) || string.IsNullOrWhiteSpace(string2))
            {
                return false;
            }

            return string.Equals(string1, string2, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsSecure(this string url)
        {
            // The Uri constructor throws on null or malformed input rather than returning false.
            return new Uri(url).Scheme == Uri.UriSchemeHttps;
        }

        public static bool IsValidUrl(this string url)
        {
            Uri siteUri;
            // Accepts any absolute URI, whatever its scheme; relative ones fail.
            return Uri.TryCreate(url, UriKind.Absolute, out siteUri);
        }

        public static void AddRange<T>(this Queue<T> queue, IEnumerable<T> enu)
        {
            // Items are enqueued in enumeration order; a null sequence throws.
            foreach (var val in enu)
            {
                queue.Enqueue(val);
            }
        }

        /// <summary>
        /// To the byte array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">The object.</param>
        public static byte[] ToByteArray<T>(this T obj)
        {
            if (obj == null)
            {
                // Null gives null rather than an empty array, and FromByteArray does not accept
                // that null back.
                return null;
            }

            var formatter = new BinaryFormatter();
            
            using (var ms = new MemoryStream())
            {
                // BinaryFormatter needs the object's type, and the types it holds, to be
                // serializable, as ExecutionInfo is, or this throws.
                formatter.Serialize(ms, obj);
                
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Froms the byte array.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data">The data.</param>
        /// <exception cref="System.ArgumentNullException">data</exception>
        public static T FromByteArray<T>(this byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            
            var formatter = new BinaryFormatter();
            
            using (var ms = new MemoryStream(data))
            {
                // The cast throws if the bytes hold a type other than T.
                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Gets the entropy.
        /// </summary>
        /// <param name="str">The STR.</param>
        public static byte[] GetEntropy(this string str)
        {
            // Rounds of hashing applied by the loop below.
            const long entropyIteration = 2619;
            var data = GetBytes(str);

            using (var hashAlg = CryptoHelper.CreateHasher(HashType.Sha256))
            {
                for (long i = 0; i < entropyIteration; i++)
                {
                    // Each round hashes the previous digest, starting from the UTF-8 bytes of str,
                    // so the same string always yields the same bytes; a null str throws in
                    // GetBytes.
                    data = hashAlg.ComputeHash(data);
                }
            }

            return data;
        }

        private static byte[] GetBytes(string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }

        #endregion
    }
}
