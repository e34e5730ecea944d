/*
 * Serves an ICloudSettings object with a table that holds only the base release entry. Deserialize
 * therefore accepts method number 0 and returns InvalidMethod for 1 to 255. CallInterface casts
 * the base object back to ICloudSettings.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class ICloudSettingsStub : fidl.Stub
  {
    /// <summary>
    /// CountMethodId is 1, which gives m_method a single slot.
    /// </summary>
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      CountMethodId
    };

    public ICloudSettingsStub(fidl.Middleware middleware, ICloudSettings _interface):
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

    public delegate fidl.Status delegateICloudSettingsStub(UInt64 context, Byte[] data);

    readonly delegateICloudSettingsStub[] m_method =
        new delegateICloudSettingsStub[(byte)MethodId.CountMethodId];

    ICloudSettings CallInterface()
    {
      return (ICloudSettings)m_object;
    }
  };
}
