/*
 * Keeps one serial port name per role, client or server, for ComPort to read when it opens a port;
 * both names start as COM1.
 */
namespace Pelnenix.Sdk.MMSInspection.FIDL.Channels
{
    static class ComSettings
    {
        // enumerator for true client and device side server
        enum ComRoleId
        {
            ComRoleClient,
            ComRoleServer,
            /// <summary>
            /// The last member gives the role count, which sizes the name array to two slots.
            /// </summary>
            ComRoleIdCnt,
        };
        static readonly string portNameDflt = "COM1";
        static string[] portNames = new string[(int)ComRoleId.ComRoleIdCnt];

        static ComSettings()
        {
            for (int i=0; i<portNames.Length; i++)
            {
                portNames[i] = portNameDflt;
            }
        }

        /// <summary>
        /// Only ports created after this call use the new name; a ComPort that is already open
        /// keeps its port.
        /// </summary>
        public static void SetPortName(bool server, string portName)
        {
            if (!server)
                portNames[(int)ComRoleId.ComRoleClient] = portName;
            else
                portNames[(int)ComRoleId.ComRoleServer] = portName;
        }

        public static string GetPortName(bool server)
        {
            if (!server)
                return portNames[(int)ComRoleId.ComRoleClient];
            else
                return portNames[(int)ComRoleId.ComRoleServer];
        }
    }
}
