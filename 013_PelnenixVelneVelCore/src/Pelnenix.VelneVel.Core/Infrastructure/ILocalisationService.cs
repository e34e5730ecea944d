/*
 * Lists the available languages, sets the current one by culture name or by object, raises an
 * event when it changes, and supplies privacy policy text.
 */
using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface ILocalisationService
    {
        IEnumerable<ILanguage> GetAvailableLanguages();

        void SetLanguage(string cultureName);
        void SetLanguage(ILanguage language);

        ILanguage CurrentLanguage { get; }

        event EventHandler CurrentLanguageChanged;

        string GetPrivacyPolicyText();
    }
}
