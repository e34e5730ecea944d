// The three settings interfaces of the model that their proxies and stubs name; they have no methods.
using System;
using System.Runtime.InteropServices;

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Each Guid gives its interface a fixed interop identity. Changing it changes which interface
  /// the proxies and stubs refer to.
  /// </summary>
  [Guid("1186e1ad-efd9-4e88-834c-6ccfae01f81c")]
  public interface IHIDDataExportSettings : fidlgen.fidl.IObject {
  }
}

namespace fidlgen.series_a.pc.model {
  [Guid("99b00477-c80b-444a-8abd-26c33430214e")]
  public interface ICloudSettings : fidlgen.fidl.IObject {
  }
}

namespace fidlgen.series_a.pc.model {
  [Guid("8b71f72a-1877-4e0f-a96f-8f9dda2f63d8")]
  public interface IPrinterSettings : fidlgen.fidl.IObject {
  }
}
