/*
 * Serves an IHIDDataExportSettings object with a table that holds only the base release entry.
 * Method number 0 is dispatched, and every other number returns InvalidMethod. CallInterface casts
 * the base object back to IHIDDataExportSettings.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class IHIDDataExportSettingsStub : fidl.Stub
  {
    /// <summary>
    /// CountMethodId is 1, which gives m_method a single slot.
    /// </summary>
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      CountMethodId
    };

    public IHIDDataExportSettingsStub(fidl.Middleware middleware, IHIDDataExportSettings _interface):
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

    public delegate fidl.Status delegateIHIDDataExportSettingsStub(UInt64 context, Byte[] data);

    readonly delegateIHIDDataExportSettingsStub[] m_method =
        new delegateIHIDDataExportSettingsStub[(byte)MethodId.CountMethodId];

    IHIDDataExportSettings CallInterface()
    {
      return (IHIDDataExportSettings)m_object;
    }
  };
}
