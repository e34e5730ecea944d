// The fidlgen data types that the generated interfaces, proxies and stubs use but no file declares.
// Wire sizes are the ones the generated code reserves (Pack=1); members are the ones the code reads.
using System;
using System.Runtime.InteropServices;

namespace fidlgen.Algos
{
    /// <summary>
    /// With Pack=1 the fields sit back to back with no padding: value at offset 0, resultType at 4
    /// and errorCode from 5 on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MeasurementResult
    {
        public float value;
        public byte resultType;
        public ValueStatus errorCode;
    }

    /// <summary>
    /// Nine bytes with no padding: x at offset 0, xAir at 4 and mappingIndex at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MeasurementRawValue
    {
        public int x;
        public int xAir;
        public byte mappingIndex;
    }

    /// <summary>
    /// Takes one byte on the wire and declares no named values, so a status read from it is only a
    /// number, with 0 as the default.
    /// </summary>
    public enum CalcErrorStatus : byte
    {
    }

    /// <summary>
    /// Size fixes the marshaled struct at 5 bytes; only status is mapped, from offset 0, and the
    /// bytes after it keep the size but have no field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 5)]
    public struct CalibrationCtx
    {
        public CalibrationState status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct CalibrationParams
    {
        /// <summary>
        /// Marshaled as one byte rather than the default four-byte Win32 BOOL, so use fills only
        /// the first byte of the 4-byte struct.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool use;
    }

    /// <summary>
    /// A 12-byte block with no members, so its content is carried along but never read.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 12)]
    public struct CalMetaInfo
    {
    }

    /// <summary>
    /// 4 bytes in all: status at offset 0 and error directly after it, and any bytes left over are
    /// unmapped.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct NormCtx
    {
        public NormalizationState status;
        public NormalizationError error;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NormMetaInfo
    {
        /// <summary>
        /// Seven one-byte flags stored inline in the struct; after unmarshaling, the array always
        /// has length 7.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7, ArraySubType = UnmanagedType.U1)]
        public bool[] isNormalized;
    }

    /// <summary>
    /// An opaque 30-byte block with no members; ProbeInformation below is the same with 23 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 30)]
    public struct ApplicationData
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 23)]
    public struct ProbeInformation
    {
    }
}

namespace fidlgen.CalibrationManager
{
    /// <summary>
    /// 36 bytes per item: calibrationId at offset 0, then the 32-byte name at 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalibrationListItem
    {
        public uint calibrationId;

        // UTF-8, zero padded.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] calibrationName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CalibrationMetaInfo
    {
    }
}

namespace fidlgen.pelnenix
{
    /// <summary>
    /// Four bytes in the order major, minor, patch, revision; for example, the bytes 1 2 0 5 read
    /// as 1.2.0.5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Version
    {
        public byte major;
        public byte minor;
        public byte patch;
        public byte revision;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct LegacyVersion
    {
    }
}

namespace fidlgen.Physic
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct InputLayerValue
    {
        public float value;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PreprocessingLayerValue
    {
        public float value;
    }

    /// <summary>
    /// 8 bytes: value at offset 0, then airValue at 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TrackerLayerValue
    {
        public float value;
        public float airValue;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PostprocessingLayerValue
    {
        public float value;
    }
}

namespace fidlgen.ProbeFWDebug
{
    /// <summary>
    /// 8 bytes, with the real part first and the imaginary part at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ComplexValue
    {
        public float Re;
        public float Im;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MagnaData
    {
        public ComplexValue magna;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EddyData
    {
        public ComplexValue eddy;
    }

    /// <summary>
    /// 16 bytes: magna's Re and Im at offsets 0 and 4, then eddy's at 8 and 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ProbeFWData
    {
        public MagnaData magna;
        public EddyData eddy;
    }
}

namespace fidltest
{
    // Services of the FIDL test server that the test client and the pen2 path ask for.
    public static class Server
    {
        /// <summary>
        /// A Guid cannot be const, so these are static readonly fields, each parsed from its string
        /// once during type initialization.
        /// </summary>
        public static readonly Guid ServiceGuid_Server = new Guid("CFFC230C-5775-46E4-9B32-091D3ACFFAE4");
        public static readonly Guid ServiceGuid_AlgosInterface = new Guid("05096AEE-351D-4DAF-90E0-85134365A3FA");
        public static readonly Guid ServiceGuid_NormalizationInterface = new Guid("AB285E2B-C784-4D6A-9EE3-090F9F6C578C");
        public static readonly Guid ServiceGuid_CalibrationInterface = new Guid("259A3062-D916-4A1A-BD62-62458B78EBB5");
        public static readonly Guid ServiceGuid_AlgFileInterface = new Guid("6BB37D90-1B7C-4BDA-9FD4-8E168DF8DE72");
        public static readonly Guid ServiceGuid_EnergySaver = new Guid("E268C85B-E6CF-405C-A3D5-F35AB559110E");
        public static readonly Guid ServiceGuid_CalibrationManager = new Guid("D1EB6C9E-AD15-4A92-A0A9-36647C228A44");
        public static readonly Guid ServiceGuid_LegacyVersion = new Guid("75E9092D-7B97-4DEC-A439-184A79AFF3AE");
        public static readonly Guid ServiceGuid_VersionInfo = new Guid("B2F68ECD-2F73-4EED-BEE7-F7FF873928EB");
        public static readonly Guid ServiceGuid_AlgosInfo = new Guid("6AD141B9-EF6E-420A-867B-5872B8F772DF");
    }
}
