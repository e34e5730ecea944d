/*
 * Wraps a serial port that is opened as soon as the object is constructed, with a fixed baud rate
 * and timeouts, taking its name from ComSettings for the given role.
 */
using System;
using System.IO.Ports;

namespace Pelnenix.Sdk.MMSInspection.FIDL.Channels
{
    public class ComPort : IDisposable
    {
        static readonly int baudrateDflt = 115200;
        static readonly int timeoutDflt = 500; // ms

        public SerialPort m_serial;
        public ComPort(bool server)
        {
            m_serial = new SerialPort();
    		m_serial.ReadTimeout = timeoutDflt;
    		m_serial.WriteTimeout = timeoutDflt;
            m_serial.PortName = ComSettings.GetPortName(server);
    		m_serial.BaudRate = baudrateDflt;
    		m_serial.Open();
        }
    
        /// <summary>
        /// Closes the port if Dispose was never called.
        /// </summary>
        ~ComPort()
        {
            m_serial.Close();
        }

        public void Dispose()
        {
            m_serial.Close();
            GC.SuppressFinalize(this);
        }
    }
}
