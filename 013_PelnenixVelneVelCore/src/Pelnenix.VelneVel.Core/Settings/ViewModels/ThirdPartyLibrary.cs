/*
 * Holds a third-party library's name, site URL, authors and license link, all set once in the
 * constructor and read-only afterwards.
 */
using Pelnenix.VelneVel.Core.Base.Prism;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels {
    class ThirdPartyLibrary
    {
        public string Name { get; } 
        public string Url { get; }
        public string Authors { get; } 
        public string LicenseLink { get; } 

        public ThirdPartyLibrary(string name, string url, string authors, string licenseLink)
        {
            Name = name;
            Authors = authors;
            LicenseLink = licenseLink;
            Url = url;
        }
    }
}
