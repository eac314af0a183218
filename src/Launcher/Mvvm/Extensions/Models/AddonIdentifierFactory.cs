/*
 * Turns text tokens of the form prefix:data into IAddonIdentifier instances through a registry of
 * per-prefix factory functions. The static constructor seeds the registry with Steam and Local.
 */
using System;
using System.Collections.Generic;
using Utils;

namespace Launcher.Extensions.Models
{
    public static class AddonIdentifierFactory
    {
        /// <summary>
        /// Prefix lookup ignores case, so "steam:42" and "STEAM:42" reach the same generator.
        /// </summary>
        private static readonly Dictionary<string, Func<string, IAddonIdentifier>> Registry =
            new Dictionary<string, Func<string, IAddonIdentifier>>(StringComparer.InvariantCultureIgnoreCase);

        private static readonly char[] PrefixDataSeparator = {':'};


        static AddonIdentifierFactory()
        {
            Register("Steam", t => new SteamAddonIdentifier(ulong.Parse(t)));
            Register("Local", t => new LocalAddonIdentifier(t));
        }


        public static void Register([NotNull] string prefix, Func<string ,IAddonIdentifier> generator)
        {
            if(prefix == null) throw new ArgumentNullException("prefix");
            if(string.IsNullOrWhiteSpace(prefix)) throw new ArgumentException("Prefix can't be empty.", "prefix");
            if(generator == null) throw new ArgumentNullException("generator");

            // Dictionary.Add throws ArgumentException if the prefix is already registered in any
            // casing, including the two built-in prefixes.
            Registry.Add(prefix, generator);
        }

        public static IAddonIdentifier Create([NotNull] string token)
        {
            if(token == null) throw new ArgumentNullException("token");
            if(string.IsNullOrWhiteSpace(token)) throw new ArgumentException("Can't create identifier from empty token.", "token");
            // Splits only at the first colon, so the data part may itself contain colons:
            // Local:C:\Mods\x gives prefix Local and data C:\Mods\x. A Steam token whose data is
            // not a ulong makes ulong.Parse throw.
            var data = token.Split(PrefixDataSeparator, 2, StringSplitOptions.None);
            if(data.Length < 2) throw new InvalidOperationException("Token has invalid format.");
            if(!Registry.ContainsKey(data[0])) throw new InvalidOperationException("Token has unknown prefix.");
            return Registry[data[0]](data[1]);
        }
    }
}
