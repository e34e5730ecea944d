/*
 * Lists the languages the app ships with and switches the app culture. GetAvailableLanguages
 * collects a Language for each culture whose satellite resource assembly has this assembly's
 * version. It adds the neutral-resources language and the starting UI culture, and returns them as
 * a set. SetLanguage records the chosen language. It changes the default thread cultures and
 * raises CurrentLanguageChanged only when the culture name differs from the current UI culture.
 * Privacy text is chosen from the stored settings language: German for "de", otherwise English.
 */
using Pelnenix.VelneVel.DataAccess.Contract;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class LocalisationService : ILocalisationService
    {
        private readonly IDataManager _dataManager;
        private CultureInfo _defaultUiCulture;
        public ILanguage CurrentLanguage { get; private set; }

        public LocalisationService(IDataManager dataManager)
        {
            _dataManager = dataManager;
            // The UI culture at construction is kept as the fallback for SetLanguage and as the
            // default entry in the language list.
            _defaultUiCulture = CultureInfo.CurrentUICulture;
            CurrentLanguage = new Language(_defaultUiCulture.Name);
        }

        public IEnumerable<ILanguage> GetAvailableLanguages()
        {
            // The HashSet drops duplicates through Language.Equals, so a culture found both as a
            // satellite and as the default appears once.
            HashSet<ILanguage> cultures = new HashSet<ILanguage>();
            Assembly thisAss = System.Reflection.Assembly.GetExecutingAssembly();
            AddSatellitesToCultureList(thisAss, cultures);

            AddCultureOfMainAssembly(thisAss, cultures);
            cultures.Add(new Language(GetDefaultLanguage()));
            return cultures;
        }

        private void AddCultureOfMainAssembly(Assembly resourceAssembly, HashSet<ILanguage> cultures)
        {
            if (resourceAssembly != null)
            {
                var attributes = resourceAssembly.GetCustomAttributes(true);
                foreach (var a in attributes)
                {
                    var attr = a as NeutralResourcesLanguageAttribute;
                    if (attr != null)
                    {
                        LogManager.DebugWriteLine("attr=" + attr.CultureName);
                        cultures.Add(new Language(attr.CultureName));
                    }
                }
            }
            else
            {
                // Without an assembly, "en-us" is added as the fallback language.
                cultures.Add(new Language("en-us"));
            }
        }

        private void AddSatellitesToCultureList(Assembly resourceAssembly, HashSet<ILanguage> cultures)
        {
            Version version = resourceAssembly?.GetName().Version;
            LogManager.DebugWriteLine("Version=" + version);

            // Every specific and neutral culture is probed; a missing satellite throws, and the
            // catch below only logs it.
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures | CultureTypes.NeutralCultures))
            {
                try
                {
                    Assembly ass = resourceAssembly?.GetSatelliteAssembly(ci, version);
                    if (ass != null)
                    {
                        Version ver = ass.GetName().Version;
                        // Satellites built with another version are skipped.
                        if (Object.Equals(version, ver))
                        {
                            cultures.Add(new Language(ci));
                        }
                    }
                }
                catch (Exception)
                {
                    LogManager.DebugWriteLine("Main satellite assembly for " + ci.Name + " not found!");
                }
            }
        }


        public void SetLanguage(string cultureName)
        {
            CultureInfo ci = null;
            if (!string.IsNullOrEmpty(cultureName))
            {
                // GetCultureInfo throws CultureNotFoundException for an unknown name, and this
                // method does not catch it.
                ci = CultureInfo.GetCultureInfo(cultureName);
            }

            // A null or empty name falls back to the culture captured at construction.
            if (ci == null)
            {
                ci = _defaultUiCulture;
            }

            // CurrentLanguage is replaced even when the culture below turns out to be unchanged.
            CurrentLanguage = new Language(ci.Name);

            SetLanguage(ci);
        }

        public void SetLanguage(ILanguage language)
        {
            this.CurrentLanguage = language;
            SetLanguage(language.CultureInfo);
        }

        public event EventHandler CurrentLanguageChanged;
        private void SetLanguage(CultureInfo ci)
        {
            // Does nothing when the name equals the current UI culture, so choosing the same
            // language again raises no event.
            if (ci.Name != CultureInfo.CurrentUICulture.Name)
            {
                Trace.WriteLine($"Switching language from {CultureInfo.CurrentUICulture.EnglishName} to {ci.EnglishName}");
                CultureInfo.DefaultThreadCurrentUICulture = ci; // the app's culture, not one of the async flow that chose it
                // Both defaults are set before the event is raised.
                CultureInfo.DefaultThreadCurrentCulture = ci;
                CurrentLanguageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private string GetDefaultLanguage()
        {
            // _defaultUiCulture is set in the constructor, so this re-read only happens if it has
            // since become null.
            if (_defaultUiCulture == null)
            {
                _defaultUiCulture = CultureInfo.CurrentUICulture;
            }

            return _defaultUiCulture.Name;
        }

        public string GetPrivacyPolicyText()
        {
            var language = _dataManager.GetSettings().LanguageKey ?? "en";

            // Any key starting with "de", such as "de-AT", gets German text. All others, and a
            // missing key read as "en", get English.
            if (language.ToLower().StartsWith("de"))
            {
                return Resources.PrivacyTextDede;
            }

            return Resources.PrivacyTextEnUs;
        }
    }
}
