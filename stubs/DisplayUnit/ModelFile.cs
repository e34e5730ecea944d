// Stands in for the display unit's stored data: reads the batches, blocks, sub-blocks, measurements and readings
// of a text file, one item a line ("keyword text"; blank lines and lines starting with # are skipped):
//   batch <name>                   a batch (up to 32 characters)
//   unit <Unit_t>                  its thickness unit: ThicknessMicrometer (default), ThicknessMillimeter, ThicknessMilliinch
//   blocksize <n>                  its fixed block size (default: free)
//   tolerance <lower> [<upper>]    its tolerance limits (default: none)
//   block <comment>                a block of the batch (comment up to 32 characters)
//   subblock                       a sub-block of the block
//   measurement <value> …          a measurement of the sub-block with its readings (micrometres)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using fidlgen.fidl;
using fidlgen.series_a.pc;
using fidlgen.series_a.pc.model;

namespace DisplayUnit
{
    public static class ModelFile
    {
        private class Batch
        {
            public string Name;
            public Unit_t Unit = Unit_t.ThicknessMicrometer;
            public int BlockSize;
            public ToleranceLimit_t Tolerance = ToleranceLimit_t.No;
            public float Lower, Upper;
            public readonly List<object> Blocks = new List<object>();
        }

        public static IDisplayUnit Load(string path)
        {
            var batches = new List<object>();
            Batch batch = null;
            List<object> subBlocks = null, measurements = null;

            foreach (var line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                var split = line.Split(new[] { ' ', '\t' }, 2);
                var text = split.Length > 1 ? split[1].Trim() : string.Empty;

                switch (split[0])
                {
                    case "batch":
                        batch = new Batch { Name = text };
                        batches.Add(CreateBatch(batch));
                        break;
                    case "unit":
                        batch.Unit = (Unit_t)Enum.Parse(typeof(Unit_t), text);
                        break;
                    case "blocksize":
                        batch.BlockSize = int.Parse(text);
                        break;
                    case "tolerance":
                        var limits = Numbers(text);
                        batch.Tolerance = limits.Length > 1 ? ToleranceLimit_t.TolLimBoth : ToleranceLimit_t.TolLimOnlyLower;
                        batch.Lower = limits[0];
                        batch.Upper = limits.Length > 1 ? limits[1] : 0;
                        break;
                    case "block":
                        var blockSubBlocks = subBlocks = new List<object>();
                        batch.Blocks.Add(Element.Create<IBlock>(
                            ("GetComment", () => Out(Ascii(text))),
                            ("EnumSubBlocks", () => Out(Element.Enumerator<IEnumSubBlocks>(blockSubBlocks)))));
                        break;
                    case "subblock":
                        var subBlockMeasurements = measurements = new List<object>();
                        subBlocks.Add(Element.Create<ISubBlock>(
                            ("EnumMeasurements", () => Out(Element.Enumerator<IEnumMeasurements>(subBlockMeasurements)))));
                        break;
                    case "measurement":
                        var readings = Numbers(text).Select(value => Element.Create<IReading>(("GetValue", () => Out(value)))).ToList<object>();
                        measurements.Add(Element.Create<IMeasurement>(
                            ("EnumReadings", () => Out(Element.Enumerator<IEnumReadings>(readings)))));
                        break;
                    default:
                        throw new FormatException($"{path}: unknown line '{line}'");
                }
            }

            var model = Element.Create<IModel>(("EnumBatches", () => Out(Element.Enumerator<IEnumBatches>(batches))));
            return Element.Create<IDisplayUnit>(("GetModel", () => Out(model)));
        }

        private static IBatch CreateBatch(Batch batch)
        {
            var storage = Element.Create<IMeasurementStorage>(
                ("GetBlockSizeType", () => Out(batch.BlockSize > 0 ? BlockSizeType_t.Fixed : BlockSizeType_t.Free)),
                ("GetBlockSize", () => Out(batch.BlockSize)),
                ("GetToleranceLimit", () => Out(batch.Tolerance, batch.Lower, batch.Upper)),
                ("GetThicknessUnitType", () => Out(batch.Unit)),
                ("EnumBlocks", () => Out(Element.Enumerator<IEnumBlocks>(batch.Blocks))));

            return Element.Create<IBatch>(
                ("GetName", () => Out(Ascii(batch.Name))),
                ("GetMeasurementStorage", () => Out(storage)));
        }

        private static object[] Out(params object[] values) => values;

        private static byte[] Ascii(string text) => System.Text.Encoding.ASCII.GetBytes(text);

        private static float[] Numbers(string text) =>
            text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }
}
