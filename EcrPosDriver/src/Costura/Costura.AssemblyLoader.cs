/*
 * Resolves assemblies the runtime cannot find by loading them from resources embedded in the
 * executing assembly. Attach registers ResolveAssembly once on the current AppDomain's
 * AssemblyResolve event. Each request first checks a cache of names that already failed. It then
 * reuses any loaded assembly with the same name and culture, and only after that looks up the
 * lower-cased name in the map the static constructor fills, inflating resources whose name ends in
 * ".compressed". A symbol resource under the same key is loaded alongside the image when the
 * symbol map has one, and failed names are remembered so repeats return null at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Costura
{
    [CompilerGenerated]
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    static class AssemblyLoader
    {
        /// <summary>
        /// Guards only nullCache, because ResolveAssembly may run on several threads at once; the
        /// two name maps are written only by the static constructor and only read afterwards.
        /// </summary>
        static readonly object nullCacheLock = new object();
        /// <summary>
        /// Keyed by the full requested display name, version and culture included, not by the
        /// lower-cased lookup key; the value is always true and only the key's presence matters.
        /// </summary>
        static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a lower-cased simple name, prefixed with "culture." for culture-specific
        /// assemblies, to the manifest resource name to read.
        /// </summary>
        static readonly Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        static readonly Dictionary<string, string> symbolNames = new Dictionary<string, string>();
        /// <summary>
        /// 0 until the first Attach, then 1; it is swapped with Interlocked so the handler is added
        /// at most once.
        /// </summary>
        static int isAttached;

        /// <summary>
        /// A null culture becomes "", the same as the invariant culture's name, so a request with
        /// no culture info matches a neutral assembly.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Linear scan that compares only simple name and culture, case-insensitively, so a loaded
        /// assembly of any version satisfies the request; returns the first match or null.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();

                if (String.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) &&
                    String.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }


        /// <summary>
        /// Copies in 81920-byte chunks until Read returns 0 at the end of the source.
        /// </summary>
        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];

            int read;

            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
                destination.Write(buffer, 0, read);
        }

        /// <summary>
        /// Returns a MemoryStream rewound to position 0 for ".compressed" names, otherwise the raw
        /// resource stream, which is null when no such resource exists.
        /// </summary>
        static Stream LoadStream(string fullname)
        {
            var currentAssembly = Assembly.GetExecutingAssembly();
            if (fullname.EndsWith(".compressed"))
            {
                using (var compressedStream = currentAssembly.GetManifestResourceStream(fullname))
                using (var deflateStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                {
                    // The data is copied out because both using blocks close the deflate stream on
                    // return, and ReadStream needs Length, which DeflateStream does not support.
                    var memStream = new MemoryStream();
                    CopyTo(deflateStream, memStream);
                    memStream.Position = 0;
                    return memStream;
                }
            }

            return currentAssembly.GetManifestResourceStream(fullname);
        }

        /// <summary>
        /// Null when the key is not mapped; callers read that as "not embedded".
        /// </summary>
        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }
            return null;
        }

        /// <summary>
        /// Sizes the buffer from stream.Length, so it expects a stream with a known length, such as
        /// the MemoryStream from an inflated resource.
        /// </summary>
        static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Example: a request for "Foo.Bar, Culture=de" gives the key "de.foo.bar", and a
            // neutral request for the same name gives "foo.bar".
            var name = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !String.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                name = String.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, name);
            }
            byte[] assemblyData;
            // Without an assembly resource the method returns null before any symbol lookup.
            using (var stream = LoadStream(assemblyNames, name))
            {
                if (stream == null)
                {
                    return null;
                }
                assemblyData = ReadStream(stream);
            }

            // Symbols are optional; when none are mapped the image is loaded on its own.
            using (var stream = LoadStream(symbolNames, name))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }
            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// Tries four sources in order: the failure cache, assemblies already loaded, embedded
        /// resources, and finally a normal load for retargetable names.
        /// </summary>
        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    // A null return tells the runtime this handler cannot supply the assembly.
                    return null;
                }
            }
            var requestedAssemblyName = new AssemblyName(e.Name);
            var existingAssembly = ReadExistingAssembly(requestedAssemblyName);
            if (existingAssembly != null)
            {
                return existingAssembly;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);
            if (assembly == null)
            {
                // The failure is cached before the fallback load, so a repeated request for the
                // same name returns null without retrying that load.
                lock (nullCacheLock)
                {
                    nullCache[e.Name] = true;
                }
                // The normal load is attempted only when Flags equals Retargetable exactly, not
                // when it is combined with other flags.
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }
            return assembly;
        }



        /// <summary>
        /// Runs once, before the first use of the class. Every key is lower-case to match the keys
        /// ReadFromEmbeddedResources builds, and every value ends in ".compressed", so each listed
        /// assembly goes through inflation. Dictionary.Add would throw on a duplicate key, and the
        /// symbol map gets no entries here.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("ecrposdriver-0.3.2", "costura.ecrposdriver-0.3.2.dll.compressed");
            assemblyNames.Add("ikvm.awt.winforms", "costura.ikvm.awt.winforms.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.beans", "costura.ikvm.openjdk.beans.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.charsets", "costura.ikvm.openjdk.charsets.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.cldrdata", "costura.ikvm.openjdk.cldrdata.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.corba", "costura.ikvm.openjdk.corba.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.core", "costura.ikvm.openjdk.core.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.jdbc", "costura.ikvm.openjdk.jdbc.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.localedata", "costura.ikvm.openjdk.localedata.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.management", "costura.ikvm.openjdk.management.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.media", "costura.ikvm.openjdk.media.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.misc", "costura.ikvm.openjdk.misc.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.naming", "costura.ikvm.openjdk.naming.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.nashorn", "costura.ikvm.openjdk.nashorn.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.remoting", "costura.ikvm.openjdk.remoting.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.security", "costura.ikvm.openjdk.security.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.swingawt", "costura.ikvm.openjdk.swingawt.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.text", "costura.ikvm.openjdk.text.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.tools", "costura.ikvm.openjdk.tools.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.util", "costura.ikvm.openjdk.util.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.api", "costura.ikvm.openjdk.xml.api.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.bind", "costura.ikvm.openjdk.xml.bind.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.crypto", "costura.ikvm.openjdk.xml.crypto.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.parse", "costura.ikvm.openjdk.xml.parse.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.transform", "costura.ikvm.openjdk.xml.transform.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.webservices", "costura.ikvm.openjdk.xml.webservices.dll.compressed");
            assemblyNames.Add("ikvm.openjdk.xml.xpath", "costura.ikvm.openjdk.xml.xpath.dll.compressed");
            assemblyNames.Add("ikvm.runtime", "costura.ikvm.runtime.dll.compressed");
            assemblyNames.Add("ikvm.runtime.jni", "costura.ikvm.runtime.jni.dll.compressed");
        }
        /// <summary>
        /// Repeated calls from any thread add the handler only once; it has to be attached before
        /// code first needs a type from an embedded assembly.
        /// </summary>
        public static void Attach()
        {
            // Exchange returns the previous value, so only the first caller sees 0 and goes on.
            if (Interlocked.Exchange(ref isAttached, 1) == 1)
            {
                return;
            }
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}
