/*
 * Builds the rules cache, an in-memory cache with a two-minute lifetime, falling back to
 * NullRulesCache if construction throws.
 */
using System;
using log4net;

namespace Launcher.Steam.Servers
{
    public class RulesCacheFactory
    {
        public IRulesCache Create()
        {
            try
            {
                return new MemoryRulesCache(TimeSpan.FromMinutes(2));
            }
            catch (Exception)
            {
                return new NullRulesCache();
            }
        }
    }
}
