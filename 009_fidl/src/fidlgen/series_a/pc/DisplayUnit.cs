/*
 * Declares the display unit's interfaces. One leads to the model tree and to a bitmap grabber. The
 * grabber reports width, height and bytes per pixel, reads and writes byte ranges by offset and
 * count, and has Flush.
 */
using System;
using System.Runtime.InteropServices;

namespace fidlgen.series_a.pc {
  [Guid("781e7901-4db3-7fce-b893-f8eca4c08aa0")]
  public interface IBitmapGrabber : fidlgen.fidl.IObject {
    fidl.Status GetInfo(out uint _fidl_width, out uint _fidl_height, out uint _fidl_bytesPerPixel);
    fidl.Status GetData([In] uint _fidl_offset, [In] uint _fidl_count, out byte[] _fidl_buffer);
    fidl.Status SetData([In] uint _fidl_offset, [In] uint _fidl_count, [In] byte[] _fidl_buffer);
    fidl.Status Flush();
  }
}

namespace fidlgen.series_a.pc {
  [Guid("e32eccaa-08fc-4c96-8fca-b928cfef30f5")]
  public interface IDisplayUnit : fidlgen.fidl.IObject {
    fidl.Status GetBitmapGrabber(out IBitmapGrabber _fidl_bitmapGrabber);
    fidl.Status GetModel(out model.IModel _fidl_model);
  }
}
