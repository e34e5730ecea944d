using System.Reflection;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class AssemblyAttribute
    {
        private readonly Assembly _assembly;
        public AssemblyAttribute()
        {
            _assembly = Assembly.GetExecutingAssembly();
        }

        public string GetCopyright()
        {
            // Returns null when the attribute is missing or its text is empty.
            if (_assembly != null && _assembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute)) is AssemblyCopyrightAttribute cmd && !string.IsNullOrEmpty(cmd.Copyright))
            {
                return cmd.Copyright;
            }

            return null;
        }

        public string Version
        {
            get
            {
                var version = AssemblyVersion;
                return version != null ? $"{version.Major}.{version.Minor}.{version.Build}" : null;
            }
        }

        private System.Version AssemblyVersion => _assembly != null ? _assembly?.GetName().Version : (System.Version)null;

        /// <summary>
        /// Falls back to 0 when no version is available, which makes IsFiInternal false.
        /// </summary>
        public int Build => (AssemblyVersion != null) ? AssemblyVersion.Build : 0;

        public bool IsFiInternal => Build > 0;
    }
}
