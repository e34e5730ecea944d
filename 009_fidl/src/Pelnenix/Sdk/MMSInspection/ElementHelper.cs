/*
 * Wraps the out-parameter getters on the display unit, model and batch interfaces as extension
 * methods on Ref wrappers. A caller can then chain from a display unit to its model, then to the
 * model's current batch, then to that batch's name. The name arrives as a byte array and is turned
 * into a string.
 */
using System;
using System.Text;

namespace Pelnenix.Sdk.MMSInspection
{
    static class ExtensionsHelper
    {
        public static string AsciiString(byte[] buffer)
        {
            // Decodes the bytes as ASCII, then removes every NUL character. A zero-padded buffer
            // such as "AB\0\0" yields "AB". A NUL in the middle is removed too; it does not end
            // the string.
            return System.Text.Encoding.ASCII.GetString(buffer).Replace("\0", string.Empty);
        }
    }

    public static class DisplayUnitExtensions
    {
        public static fidlgen.fidl.Ref<fidlgen.series_a.pc.model.IModel> GetModel(this fidlgen.fidl.Ref<fidlgen.series_a.pc.IDisplayUnit> displayUnit)
        {
            fidlgen.series_a.pc.model.IModel model;
            displayUnit.get().GetModel(out model);
            return fidlgen.fidl.RefHelper.MakeRef(model);
        }
    }

    public static class ModelExtensions
    {
        public static fidlgen.fidl.Ref<fidlgen.series_a.pc.model.IBatch> GetCurrentBatch(this fidlgen.fidl.Ref<fidlgen.series_a.pc.model.IModel> model)
        {
            fidlgen.series_a.pc.model.IBatch batch;
            model.get().GetCurrentBatch(out batch);
            return fidlgen.fidl.RefHelper.MakeRef(batch);
        }
    }

    public static class BatchExtensions
    {
        public static string GetName(this fidlgen.fidl.Ref<fidlgen.series_a.pc.model.IBatch> batch)
        {
            byte[] name;
            batch.get().GetName(out name);
            return ExtensionsHelper.AsciiString(name);
        }
    }

}
