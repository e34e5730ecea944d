/*
 * Wraps a CultureInfo as a selectable app language. Names and display texts come straight from the
 * culture. The image key is looked up in a static flag table, first by full culture name and then
 * by the part before the first hyphen. Equality compares culture names without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class Language : ILanguage
    {
        /// <summary>
        /// Keys are culture names or neutral prefixes; FindImageKey falls back from the full name
        /// to the prefix.
        /// </summary>
        private static Dictionary<string, string> LanguageFlags = new Dictionary<string, string>
        {
        };

        public Language(string cultureName)
        {
            try
            {
                // An unknown name is logged and replaced with the current UI culture instead of
                // throwing.
                CultureInfo = CultureInfo.GetCultureInfo(cultureName);
            }
            catch (CultureNotFoundException e)
            {
                LogManager.TrackError(e, null, null);
                CultureInfo = CultureInfo.CurrentUICulture;
            }
        }

        public Language(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
        }

        public CultureInfo CultureInfo { get; }

        public string CultureName => CultureInfo.Name;

        public string ImageKey => FindImageKey();

        public string DisplayName => CultureInfo.DisplayName;

        public string NativeName => CultureInfo.NativeName;

        private string FindImageKey()
        {
            if (!LanguageFlags.TryGetValue(CultureName, out var flag))
            {
                LogManager.DebugWriteLine("No flag found for " + CultureName);
                // Example: "de-CH" with no entry retries with "de"; if that also misses, flag
                // stays null and null is returned.
                if (!LanguageFlags.TryGetValue(CultureName.Split('-')[0], out flag))
                {
                    LogManager.DebugWriteLine("No flag found for " + CultureName.Split('-')[0]);
                }
            }
            return flag;
        }

        private bool Equals(Language other)
        {
            return HasSameCultureAs(other);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type must match, so a subclass instance never equals a Language.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Language)obj);
        }

        public bool HasSameCultureAs(ILanguage other)
        {
            if (other == null) return false;
            return IsSameCultureAs(other.CultureName);
        }

        private bool IsSameCultureAs(string cultureName)
        {
            // Case-insensitive, so "en-US" matches "en-us".
            return (String.Compare(CultureName, cultureName, StringComparison.InvariantCultureIgnoreCase) == 0);
        }

        public override int GetHashCode()
        {
            // The hash comes from the culture object times 397, or 0 when there is no culture.
            return (CultureInfo != null ? CultureInfo.GetHashCode() : 0) * 397;
        }
    }
}
