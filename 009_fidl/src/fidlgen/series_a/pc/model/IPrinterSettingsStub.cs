/*
 * Serves an IPrinterSettings object with a table that holds only the base release entry. Method
 * number 0 is dispatched, and every other number returns InvalidMethod. CallInterface casts the
 * base object back to IPrinterSettings.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class IPrinterSettingsStub : fidl.Stub
  {
    /// <summary>
    /// CountMethodId is 1, which gives m_method a single slot.
    /// </summary>
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      CountMethodId
    };

    public IPrinterSettingsStub(fidl.Middleware middleware, IPrinterSettings _interface):
      base(_interface,middleware)
    {
      m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
    }

    public override fidl.Status Deserialize(
        UInt64 context, Byte methodId, Byte[] data)
    {
      if (methodId < m_method.Length )
        return m_method[methodId](context, data);
      return fidl.Status.InvalidMethod;
    }

    public delegate fidl.Status delegateIPrinterSettingsStub(UInt64 context, Byte[] data);

    readonly delegateIPrinterSettingsStub[] m_method =
        new delegateIPrinterSettingsStub[(byte)MethodId.CountMethodId];

    IPrinterSettings CallInterface()
    {
      return (IPrinterSettings)m_object;
    }
  };
}
