/*
 * Reads an embedded text resource out of an assembly file and returns a status code with either
 * the resource text or an error message, so callers check the code instead of catching exceptions.
 */
using System;
using System.IO;
using System.Reflection;

namespace Torritix.Client.Framework.AutoUpdate.Common
{
    /// <summary>
    /// Deriving from MarshalByRefObject lets code in another AppDomain call an instance through a
    /// proxy.
    /// </summary>
    public class EmbeddedStringResourceProxy : MarshalByRefObject
    {
        #region Public Members
        public Tuple<ProxyResourceReturnCodes, string> GetEmbeddedStringResourceFromAssembly(
            string assemblyFullpath, string embeddedResourceFullName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(embeddedResourceFullName))
                {
                    throw new ArgumentNullException();
                }

                // Loads into the reflection-only context, so the assembly's metadata and resources
                // can be read but its code cannot run.
                var embeddedStringAssembly = Assembly.ReflectionOnlyLoadFrom(assemblyFullpath);

                using (var embeddedResourceStream = embeddedStringAssembly.GetManifestResourceStream(embeddedResourceFullName))
                {
                    // A null stream means the name matched no manifest resource; the message names
                    // both the resource and the assembly.
                    if (embeddedResourceStream == null)
                    {
                        return
                            new Tuple<ProxyResourceReturnCodes, string>(ProxyResourceReturnCodes.ResourceNotFound,
                                                                          embeddedResourceFullName + " is not found in " + embeddedStringAssembly.GetName().Name);
                    }
                    
                    using (var embeddedResourceStreamReader = new StreamReader(embeddedResourceStream))
                    {
                        return
                            new Tuple<ProxyResourceReturnCodes, string>(ProxyResourceReturnCodes.ResourceFound,
                                                                          embeddedResourceStreamReader.ReadToEnd());
                    }
                }
            }
            catch (ArgumentNullException)
            {
                // Any ArgumentNullException raised in the try, including the one thrown above for
                // a blank name, gets this fixed text.
                return
                    new Tuple<ProxyResourceReturnCodes, string>(ProxyResourceReturnCodes.Exception,
                                                                  "Manifest resource is either null or empty.");
            }
            catch (Exception error)
            {

                return
                    new Tuple<ProxyResourceReturnCodes, string>(ProxyResourceReturnCodes.Exception,
                        error.Message);
            }
        }
        #endregion
    }
}
