/*
 * Describes a selectable language by culture name, image key, display and native names, and
 * culture, and compares cultures with another language.
 */
using System.Globalization;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface ILanguage
    {
        string CultureName { get;}

        string ImageKey { get; }

        string DisplayName { get; }

        string NativeName { get; }

        CultureInfo CultureInfo { get; }

        bool HasSameCultureAs(ILanguage other);
    }
}
