/*
 * Declares the measurement data a display unit exposes, as a tree of getter-style interfaces and
 * the uint-backed enums their values use. A caller starts at IModel, which leads to the settings,
 * the current pen and batch, and enumerators over batches and pens. From a batch the path goes to
 * its measurement storage, from storage to blocks, then to sub-blocks, measurements and finally
 * readings. Every method returns fidl.Status and hands its data back through out parameters, so
 * success and data travel separately. Collections come as a count getter paired with an enumerator
 * that has Next and Reset. Each interface carries a fixed GUID through GuidAttribute, which
 * Type.GUID reports.
 */
using System;
using System.Runtime.InteropServices;

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Orientation codes returned by ISettings.GetAccelerometerState. Each member has an explicit
  /// value, so the number behind a name stays the same if members are reordered. Unknown (4) is the
  /// last value.
  /// </summary>
  public enum AccelerometerState_t : uint {
    Portrait = 0u,
    Landscape = 1u,
    ReversePortrait = 2u,
    ReverseLandscape = 3u,
    Unknown = 4u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by IPen.GetAirMode and IApplicationData.GetAirMode. Invalid is 0, so
  /// default(AirMode_t) or a zero-initialized field reads as Invalid.
  /// </summary>
  public enum AirMode_t : uint {
    Invalid = 0u,
    DefinedByProbe = 1u,
    Dynamic = 2u,
    Static = 3u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Used by IBatch.GetAirValueAcceptance. Its names overlap AirMode_t, but the numbers are shifted
  /// by one: DefinedByProbe is 0 here and 1 there. Casting the number from one enum to the other
  /// therefore turns Dynamic (1 here) into DefinedByProbe.
  /// </summary>
  public enum AirValueAcceptance_t : uint {
    DefinedByProbe = 0u,
    Dynamic = 1u,
    Static = 2u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by IMeasurementStorage.GetBatchType, with Individual (0) as the default. Values run 0
  /// to 10 without gaps, so a uint cast outside that range gives an unnamed value that
  /// Enum.IsDefined rejects.
  /// </summary>
  public enum BatchType_t : uint {
    Individual = 0u,
    ZeroOnly = 1u,
    SmoothSurface = 2u,
    RoughSurface = 3u,
    ExternalDefined = 4u,
    Iso19840 = 5u,
    SspcPa2 = 6u,
    ImoPspc = 7u,
    As3894_3 = 8u,
    Sis184160 = 9u,
    Climate = 10u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by ISettings.GetBatteryType; Alkaline is 0 and so is the default.
  /// </summary>
  public enum BatteryType_t : uint {
    Alkaline = 0u,
    NiMH = 1u,
    Lithium = 2u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by IMeasurementStorage.GetBlockSizeType, next to the int getter GetBlockSize; Free is
  /// 0 and so is the default.
  /// </summary>
  public enum BlockSizeType_t : uint {
    Free = 0u,
    Fixed = 1u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// ISettings.GetBrightnessType returns one of these. ISettings also has one int getter per member
  /// (GetBrightnessOffice, GetBrightnessSunlight, GetBrightnessNight), plus GetBrightnessDimmed,
  /// which has no member here.
  /// </summary>
  public enum BrightnessType_t : uint {
    Office = 0u,
    Sunlight = 1u,
    Night = 2u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by ICalibration.GetCheckType, which sits beside the float getters GetCheckValue and
  /// GetCheckDeviation; None is 0 and so is the default.
  /// </summary>
  public enum CheckType_t : uint {
    None = 0u,
    AbsoluteTolerance = 1u,
    RelativeTolerance = 2u,
    Uncertainty = 3u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by ISettings.GetDateFormat; the two members are 0 and 1 and differ only in the order
  /// of day and month.
  /// </summary>
  public enum DateFormat_t : uint {
    DateFormatDDMMYY = 0u,
    DateFormatMMDDYY = 1u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by both ISettings.GetDisplayResolution and IBatch.GetDisplayResolution. Unknown is 5,
  /// not 0, so default(DisplayResolution_t) is Low rather than Unknown.
  /// </summary>
  public enum DisplayResolution_t : uint {
    Low = 0u,
    Medium = 1u,
    High = 2u,
    Veryhigh = 3u,
    Navsea = 4u,
    Unknown = 5u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by IMeasurementStorage.GetFreakControl. The Deviation member goes with the separate
  /// float getter GetFreakControlDeviation.
  /// </summary>
  public enum FreakControl_t : uint {
    No = 0u,
    Auto = 1u,
    Deviation = 2u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Reached through IBatch.GetApplicationData. Each getter returns one value: numeric settings as
  /// float or int, switches as bool. GetThicknessCorrection (bool) pairs with
  /// GetThicknessCorrectionValue (float).
  /// </summary>
  [Guid("96a2b1af-a496-5d2d-1f5c-76a20cddf8aa")]
  public interface IApplicationData : fidlgen.fidl.IObject {
    /// <summary>
    /// Returned as a raw uint rather than an enum, so mapping the number to a meaning is left to
    /// the caller.
    /// </summary>
    fidl.Status GetRuleSet(out uint _fidl_ruleSet);
    fidl.Status GetOffset(out float _fidl_offset);
    fidl.Status GetPcbThickness(out float _fidl_pcbThickness);
    fidl.Status GetInsideHoleFactor(out float _fidl_insideHoleFactor);
    fidl.Status GetCurvatureDiameter(out float _fidl_curvatureDiameter);
    fidl.Status GetBetaConcentrationFactor(out float _fidl_betaConcentrationFactor);
    fidl.Status GetMatIndex(out int _fidl_matIndex);
    fidl.Status GetTemperatureCompensation(out bool _fidl_temperatureCompensation);
    fidl.Status GetCurvatureCompensation(out bool _fidl_curvatureCompensation);
    fidl.Status GetRestrictGroup(out int _fidl_restrictGroup);
    fidl.Status GetAirMode(out AirMode_t _fidl_airMode);
    fidl.Status GetThicknessCorrection(out bool _fidl_thicknessCorrection);
    fidl.Status GetThicknessCorrectionValue(out float _fidl_thicknessCorrectionValue);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Ties together the per-batch objects: calibration, application data, three statistics display
  /// setups, computed statistical values and the measurement storage that leads on to blocks. A
  /// caller walks deeper by calling the interface-returning getters in turn.
  /// </summary>
  [Guid("5ded1031-6c2d-0ead-edf7-4255b74bcf6f")]
  public interface IBatch : fidlgen.fidl.IObject {
    /// <summary>
    /// IBatch, IBlock and IMeasurementStorage each have their own GetVersionId returning an int.
    /// </summary>
    fidl.Status GetVersionId(out int _fidl_versionId);
    /// <summary>
    /// Names and other texts in this file come back as byte[] rather than string, so the caller
    /// must turn the bytes into text itself.
    /// </summary>
    fidl.Status GetName(out byte[] _fidl_name);
    /// <summary>
    /// IMeasurement.GetPenId returns the same uint type, so a measurement's pen id and a batch's
    /// pen id can be compared directly.
    /// </summary>
    fidl.Status GetPenId(out uint _fidl_penId);
    fidl.Status GetCalibration(out ICalibration _fidl_calibration);
    fidl.Status GetMeasurementMode(out MeasurementMode_t _fidl_measurementMode);
    fidl.Status GetScanMeasurementMode(out ScanMeasurementMode_t _fidl_scanMeasurementMode);
    fidl.Status GetScanMeasurementInterval(out float _fidl_scanMeasurementInterval);
    fidl.Status GetScanMeasurementNumbers(out int _fidl_scanMeasurementNumbers);
    fidl.Status GetDisplayResolution(out DisplayResolution_t _fidl_displayResolution);
    fidl.Status GetMeasurementTrigger(out MeasurementTrigger_t _fidl_measurementTrigger);
    fidl.Status GetSaveMeasurementsOn(out bool _fidl_saveMeasurementsOn);
    fidl.Status GetAirValueAcceptance(out AirValueAcceptance_t _fidl_airValueAcceptance);
    fidl.Status GetDeleteReadingsAllowedOn(out bool _fidl_deleteReadingsAllowedOn);
    fidl.Status GetDeleteBatchAllowedOn(out bool _fidl_deleteBatchAllowedOn);
    fidl.Status GetMeasurementViewType(out MeasurementViewType_t _fidl_measurementViewType);
    /// <summary>
    /// The three setup getters return objects that differ in how many flags they offer. The
    /// measurement setup has the most, including job and limit flags that the batch and block
    /// setups lack.
    /// </summary>
    fidl.Status GetStatisticalValuesSetupMeasurement(out IStatisticalValuesSetupMeasurement _fidl_statisticalValuesMeasurement);
    fidl.Status GetStatisticalValuesSetupBatch(out IStatisticalValuesSetupBatch _fidl_statisticalValuesSetupBatch);
    fidl.Status GetStatisticalValuesSetupBlock(out IStatisticalValuesSetupBlock _fidl_statisticalValuesSetupBlock);
    fidl.Status GetMeasurementStorage(out IMeasurementStorage _fidl_measurementStorage);
    /// <summary>
    /// Time values in this file are ulong: here, in ICalibration.GetTime, IMeasurement.GetMeasTime
    /// and IStatisticalValues.GetDateTime1/2. These declarations fix neither their unit nor their
    /// epoch.
    /// </summary>
    fidl.Status GetBatchTime(out ulong _fidl_batchTime);
    fidl.Status GetApplicationData(out IApplicationData _fidl_applicationData);
    /// <summary>
    /// Returns computed figures, while the three GetStatisticalValuesSetup getters return only bool
    /// flags that choose which figures to show.
    /// </summary>
    fidl.Status GetStatisticalValues(out IStatisticalValues _fidl_statisticalValues);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// A block holds sub-blocks. GetSubBlockCount gives how many there are and EnumSubBlocks walks
  /// them, while GetCurrentSubBlock returns a single one directly.
  /// </summary>
  [Guid("3c71b362-4d2b-0250-ac73-0debeb806017")]
  public interface IBlock : fidlgen.fidl.IObject {
    fidl.Status GetVersionId(out int _fidl_versionId);
    fidl.Status GetNumber(out int _fidl_number);
    fidl.Status GetName(out byte[] _fidl_name);
    fidl.Status GetComment(out byte[] _fidl_comment);
    fidl.Status GetProductName(out byte[] _fidl_productName);
    fidl.Status GetProductNumber(out byte[] _fidl_productNumber);
    fidl.Status GetCurrentSubBlock(out ISubBlock _fidl_subBlock);
    fidl.Status GetSubBlockCount(out uint _fidl_subBlockCount);
    fidl.Status EnumSubBlocks(out IEnumSubBlocks _fidl_enumSubBlocks);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Describes one calibration, reached from IBatch.GetCalibration and from
  /// ILatestCalibration.GetCalibration.
  /// </summary>
  [Guid("42f8b840-0ee4-8156-4068-03edfbeab2aa")]
  public interface ICalibration : fidlgen.fidl.IObject {
    fidl.Status GetId(out uint _fidl_id);
    fidl.Status GetName(out byte[] _fidl_name);
    fidl.Status GetMethod(out Method_t _fidl_method);
    fidl.Status GetTime(out ulong _fidl_time);
    fidl.Status GetQuickCalibrationOn(out bool _fidl_quickCalibrationOn);
    fidl.Status GetLock(out bool _fidl_lock);
    fidl.Status GetCheckType(out CheckType_t _fidl_checkType);
    fidl.Status GetCheckValue(out float _fidl_checkValue);
    fidl.Status GetCheckDeviation(out float _fidl_checkDeviation);
    /// <summary>
    /// This getter and the next return two parallel arrays: uint standard numbers and float
    /// standard values. The declarations themselves do not require the two arrays to have equal
    /// lengths.
    /// </summary>
    fidl.Status GetStandardsNumber(out uint[] _fidl_standardsNumber);
    fidl.Status GetStandardValue(out float[] _fidl_standardValue);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// The six IEnum interfaces share one shape: Next returns one object through its out parameter,
  /// and Reset takes no arguments. These declarations do not show how the end of a sequence is
  /// reported; the returned status and the out value are the only channels.
  /// </summary>
  [Guid("7cb23412-b1b7-ccc7-a51a-ac0081266e07")]
  public interface IEnumBatches : fidlgen.fidl.IObject {
    fidl.Status Next(out IBatch _fidl_batch);
    fidl.Status Reset();
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Obtained from IMeasurementStorage.EnumBlocks, with IMeasurementStorage.GetBlockCount as the
  /// matching count.
  /// </summary>
  [Guid("fbed81b4-088e-12a0-b771-6a5b766c4d45")]
  public interface IEnumBlocks : fidlgen.fidl.IObject {
    fidl.Status Next(out IBlock _fidl_block);
    fidl.Status Reset();
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Obtained from ISubBlock.EnumMeasurements, with ISubBlock.GetMeasurementsCount as the matching
  /// count.
  /// </summary>
  [Guid("15a34522-cf5f-f620-946c-94acf3365c37")]
  public interface IEnumMeasurements : fidlgen.fidl.IObject {
    fidl.Status Next(out IMeasurement _fidl_measurement);
    fidl.Status Reset();
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Obtained from IModel.EnumPens, with IModel.GetPenCount as the matching count.
  /// </summary>
  [Guid("f88e328d-4ffd-e604-edf8-8cb3c3404440")]
  public interface IEnumPens : fidlgen.fidl.IObject {
    fidl.Status Next(out IPen _fidl_pen);
    fidl.Status Reset();
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Obtained from IMeasurement.EnumReadings, with IMeasurement.GetReadingCount as the matching
  /// count.
  /// </summary>
  [Guid("7d6439b1-b379-4061-731c-28ad6de375aa")]
  public interface IEnumReadings : fidlgen.fidl.IObject {
    fidl.Status Next(out IReading _fidl_reading);
    fidl.Status Reset();
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Obtained from IBlock.EnumSubBlocks, with IBlock.GetSubBlockCount as the matching count.
  /// </summary>
  [Guid("b5725b58-b6c0-c5e1-2f6a-7314c5d6fc13")]
  public interface IEnumSubBlocks : fidlgen.fidl.IObject {
    fidl.Status Next(out ISubBlock _fidl_subBlock);
    fidl.Status Reset();
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by IModel.GetLatestCalibration. Besides the ICalibration itself it gives an int
  /// channel and a uint array index, and the declarations tie neither to another collection.
  /// </summary>
  [Guid("c8df9b7c-d232-9032-bfec-b299be6d4a1c")]
  public interface ILatestCalibration : fidlgen.fidl.IObject {
    fidl.Status GetChannel(out int _fidl_channel);
    fidl.Status GetArrayIndex(out uint _fidl_arrayIndex);
    fidl.Status GetCalibration(out ICalibration _fidl_calibration);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by ISettings.GetLanguage. German is 0 and so is the default; Brasil (18) is a
  /// separate member from Portuguese (12).
  /// </summary>
  public enum Language_t : uint {
    German = 0u,
    English = 1u,
    Russian = 2u,
    Bulgarian = 3u,
    Croatian = 4u,
    Polish = 5u,
    Slovene = 6u,
    Swedish = 7u,
    Turkish = 8u,
    Italian = 9u,
    French = 10u,
    Spanish = 11u,
    Portuguese = 12u,
    ChineseSimplified = 13u,
    ChineseTraditional = 14u,
    Japanese = 15u,
    Finnish = 16u,
    Czech = 17u,
    Brasil = 18u,
    Korean = 19u,
    Serbian = 20u,
    Bosnian = 21u,
    Dutch = 22u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// One measurement: its measurement and visibility status, pen id and time, and its readings
  /// through GetReadingCount and EnumReadings.
  /// </summary>
  [Guid("cb3648ab-553d-ec81-f3d5-1f6b68104b7b")]
  public interface IMeasurement : fidlgen.fidl.IObject {
    fidl.Status GetMeasurementStatus(out MeasurementStatus_t _fidl_measurementStatus);
    fidl.Status GetVisibilityStatus(out VisibilityStatus_t _fidl_visibilityStatus);
    fidl.Status GetPenId(out uint _fidl_penId);
    fidl.Status GetMeasTime(out ulong _fidl_measTime);
    fidl.Status GetReadingCount(out uint _fidl_readingCount);
    fidl.Status EnumReadings(out IEnumReadings _fidl_enumReadings);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Holds a batch's storage and evaluation setup and leads to its blocks through GetCurrentBlock,
  /// GetBlockCount and EnumBlocks. Two getters take an In index and return several out values at
  /// once; the rest return one value each.
  /// </summary>
  [Guid("e360ac69-41fc-e71b-bcdc-120e296c4b9c")]
  public interface IMeasurementStorage : fidlgen.fidl.IObject {
    fidl.Status GetVersionId(out int _fidl_versionId);
    fidl.Status GetBatchType(out BatchType_t _fidl_batchType);
    fidl.Status GetBlockSizeType(out BlockSizeType_t _fidl_blockSizeType);
    fidl.Status GetMeasurementUnitType(out MeasurementUnitType_t _fidl_measurementUnitType);
    fidl.Status GetBlockSize(out int _fidl_blockSize);
    fidl.Status GetToleranceLimitCount(out uint _fidl_toleranceLimitCount);
    /// <summary>
    /// Takes an index and returns the limit type with its lower and upper float bounds in one call.
    /// GetToleranceLimitCount is the count that goes with the index; whether an index is in range
    /// is left to the implementation.
    /// </summary>
    fidl.Status GetToleranceLimit([In] uint _fidl_index, out ToleranceLimit_t _fidl_toleranceLimitType, out float _fidl_toleranceLimitLower, out float _fidl_toleranceLimitUpper);
    fidl.Status GetSspcPa2RestrictionLevel(out SspcPa2RestrictionLevel_t _fidl_sspcpa2RestrictionLevel);
    fidl.Status GetNdftLimit(out float _fidl_ndftLimit);
    fidl.Status GetDftMaxLimit(out float _fidl_dftMaxLimit);
    fidl.Status GetMeasurementsPerArea(out int _fidl_measurementsPerArea);
    fidl.Status GetFreakControl(out FreakControl_t _fidl_freakControl);
    fidl.Status GetFreakControlDeviation(out float _fidl_freakControlDeviation);
    fidl.Status GetMeasurandCount(out uint _fidl_measurandCount);
    /// <summary>
    /// Indexed like GetToleranceLimit, with GetMeasurandCount as its count; for that index it
    /// returns the measurand kind and its base unit.
    /// </summary>
    fidl.Status GetMeasureandInfo([In] uint _fidl_index, out MeasurandType_t _fidl_measurandType, out Unit_t _fidl_baseUnit);
    /// <summary>
    /// The thickness, temperature and conductivity unit getters return Unit_t, the same type
    /// ISettings uses for its GetUnitType getters.
    /// </summary>
    fidl.Status GetThicknessUnitType(out Unit_t _fidl_thicknessUnitType);
    fidl.Status GetTemperatureUnitType(out Unit_t _fidl_temperatureUnitType);
    fidl.Status GetConductivityUnitType(out Unit_t _fidl_conductivityUnitType);
    fidl.Status GetCustomUnitMultiplier(out float _fidl_customUnitMultiplier);
    fidl.Status GetCustomUnitText(out byte[] _fidl_customUnitText);
    fidl.Status GetComment(out byte[] _fidl_comment);
    fidl.Status GetCustomReportName(out byte[] _fidl_customReportName);
    fidl.Status GetProductName(out byte[] _fidl_productName);
    fidl.Status GetProductNumber(out byte[] _fidl_productNumber);
    /// <summary>
    /// These four getters, together with GetSspcPa2RestrictionLevel above, form the SSPC-PA2 group:
    /// readings per spot, spots per area, and lower and upper limits.
    /// </summary>
    fidl.Status GetSspcPa2ReadingsPerSpot(out int _fidl_sspcpa2ReadingsPerSpot);
    fidl.Status GetSspcPa2SpotsPerArea(out int _fidl_sspcpa2SpotsPerArea);
    fidl.Status GetSspcPa2ToleranceLimitLower(out float _fidl_sspcpa2ToleranceLimitLower);
    fidl.Status GetSspcPa2ToleranceLimitUpper(out float _fidl_sspcpa2ToleranceLimitUpper);
    /// <summary>
    /// GetCountedAverageNumber is a separate int getter; the declarations do not say whether it
    /// applies when GetCountedAverageOn is false.
    /// </summary>
    fidl.Status GetCountedAverageOn(out bool _fidl_countedAverageOn);
    fidl.Status GetCountedAverageNumber(out int _fidl_countedAverageNumber);
    fidl.Status GetOffsetType(out OffsetType_t _fidl_offsetType);
    fidl.Status GetOffsetValue(out float _fidl_offsetValue);
    fidl.Status GetFoilForOffsetByMeasurement(out float _fidl_foilForOffsetByMeasurement);
    fidl.Status GetCurrentBlock(out IBlock _fidl_currentBlock);
    fidl.Status GetBlockCount(out uint _fidl_blockCount);
    fidl.Status EnumBlocks(out IEnumBlocks _fidl_enumBlocks);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by ISettings.GetMagnaMeasurementFrequency. The stored values are positions 0 to 4,
  /// not frequencies: measFreq330Hz is 2, so casting it to uint gives 2, not 330.
  /// </summary>
  public enum MagnaMeasurementFrequency_t : uint {
    measFreq165Hz = 0u,
    measFreq200Hz = 1u,
    measFreq330Hz = 2u,
    measFreq495Hz = 3u,
    measFreq660Hz = 4u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned per index by IMeasurementStorage.GetMeasureandInfo together with a Unit_t base unit.
  /// Values run 0 to 11, with Thickness (0) as the default.
  /// </summary>
  public enum MeasurandType_t : uint {
    Thickness = 0u,
    ThicknessIntermediate = 1u,
    Profile = 2u,
    RelativeHumidity = 3u,
    TemperatureAmbient = 4u,
    TemperatureSurface = 5u,
    TemperatureDewpoint = 6u,
    TemperatureDewpointDelta = 7u,
    FerritNumber = 8u,
    FerritPercentage = 9u,
    Conductivity = 10u,
    ConductivityAnotest = 11u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Returned by IBatch.GetMeasurementMode. The batch also has separate scan getters for mode,
  /// interval and count, which by name go with ScanMode (2).
  /// </summary>
  public enum MeasurementMode_t : uint {
    Standard = 0u,
    FreeRun = 1u,
    ScanMode = 2u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Root of the model tree, reached from IDisplayUnit.GetModel. It gives the current pen and batch
  /// directly and all batches and pens through count-plus-enumerator pairs, along with settings,
  /// process statistics and the latest calibration.
  /// </summary>
  [Guid("67ca17e5-d2c8-989a-d31e-a84166d9ec5e")]
  public interface IModel : fidlgen.fidl.IObject {
    fidl.Status GetSettings(out ISettings _fidl_settings);
    fidl.Status GetCurrentPen(out IPen _fidl_currentPen);
    fidl.Status GetCurrentBatch(out IBatch _fidl_currentBatch);
    fidl.Status GetBatchCount(out uint _fidl_batchCount);
    fidl.Status EnumBatches(out IEnumBatches _fidl_enumBatches);
    fidl.Status GetPenCount(out uint _fidl_penCount);
    fidl.Status EnumPens(out IEnumPens _fidl_enumPens);
    fidl.Status GetProcessStatistics(out IProcessStatistics _fidl_processStatistics);
    fidl.Status GetLatestCalibration(out ILatestCalibration _fidl_latestCalibration);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Ok is 0, so a zero-initialized or default MeasurementStatus_t reads as Ok rather than
  /// NotMeasured.
  /// </summary>
  public enum MeasurementStatus_t : uint {
    Ok = 0u,
    NotMeasured = 1u,
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// A pen, reached from IModel.GetCurrentPen or IEnumPens.Next.
  /// </summary>
  [Guid("f0e301b5-2a2f-2b9b-233d-f0a5b63ff2b1")]
  public interface IPen : fidlgen.fidl.IObject {
    fidl.Status GetMeasurementUnitType(out MeasurementUnitType_t _fidl_measurementUnitType);
    /// <summary>
    /// Returns a raw uint; these declarations do not define which bits mean what.
    /// </summary>
    fidl.Status GetCapabilityMap(out uint _fidl_capabilityMap);
    fidl.Status GetAirMode(out AirMode_t _fidl_airMode);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Reached from IModel.GetProcessStatistics, so it sits at model level rather than under a batch;
  /// all five getters return float.
  /// </summary>
  [Guid("a1c41502-8810-af5c-c335-0d1cc454ccc6")]
  public interface IProcessStatistics : fidlgen.fidl.IObject {
    fidl.Status GetX(out float _fidl_x);
    fidl.Status GetV(out float _fidl_v);
    fidl.Status GetCp(out float _fidl_cp);
    fidl.Status GetLsl(out float _fidl_lsl);
    fidl.Status GetUsl(out float _fidl_usl);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Leaf of the tree: a float value and its ReadingStatus, reached through IEnumReadings.Next.
  /// </summary>
  [Guid("fdb8d4e1-d3fb-a278-6a03-3474d95ab33c")]
  public interface IReading : fidlgen.fidl.IObject {
    fidl.Status GetValue(out float _fidl_value);
    fidl.Status GetStatus(out ReadingStatus _fidl_status);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Device-wide settings from IModel.GetSettings. Most getters return a bool switch, an int, or an
  /// enum. Four return further settings interfaces: GetHidDataExport, GetCloud, GetPrinter and
  /// GetBluetoothKeyboard.
  /// </summary>
  [Guid("e5143752-dfa5-1a36-1625-e055be2b5941")]
  public interface ISettings : fidlgen.fidl.IObject {
    fidl.Status GetDeviceSerialNumber(out uint _fidl_deviceSerialNumber);
    fidl.Status GetAcousticIndicationOn(out bool _fidl_acousticIndicationOn);
    fidl.Status GetKeyPressIndicationOn(out bool _fidl_keyPressIndicationOn);
    fidl.Status GetOpticalIndicationOn(out bool _fidl_opticalIndicationOn);
    fidl.Status GetOpticalIndicationBrightness(out int _fidl_opticalIndicationBrightness);
    fidl.Status GetVibrationsOn(out bool _fidl_vibrationsOn);
    fidl.Status GetAutoDisplayRotationOn(out bool _fidl_autoDisplayRotationOn);
    fidl.Status GetUSBConnectionMode(out USBConnectionMode_t _fidl_usbConnectionMode);
    fidl.Status GetTimeFormat(out TimeFormat_t _fidl_timeFormat);
    fidl.Status GetDateFormat(out DateFormat_t _fidl_dateFormat);
    /// <summary>
    /// The switch-off and dim times are plain ints, and the declarations give no unit for them.
    /// </summary>
    fidl.Status GetSwitchOffTimePen(out int _fidl_switchOffTimePen);
    fidl.Status GetSwitchOffTimeUSBConnected(out int _fidl_switchOffTimeUSBConnected);
    fidl.Status GetSwitchOffTimeDU(out int _fidl_switchOffTimeDU);
    fidl.Status GetSwitchDimTimeDU(out int _fidl_switchDimTimeDU);
    fidl.Status GetTerminologyType(out Terminology_t _fidl_terminologyType);
    fidl.Status GetLanguage(out Language_t _fidl_language);
    fidl.Status GetJobModeOn(out bool _fidl_jobOn);
    fidl.Status GetMasterKey(out int _fidl_masterKey);
    fidl.Status GetDisplayResolution(out DisplayResolution_t _fidl_displayResolution);
    fidl.Status GetUnitTypeThickness(out Unit_t _fidl_unitTypeThickness);
    fidl.Status GetUnitTypeProfile(out Unit_t _fidl_unitTypeProfile);
    fidl.Status GetUnitTypeTemperature(out Unit_t _fidl_unitTypeTemperature);
    fidl.Status GetUnitTypeConductivity(out Unit_t _fidl_unitTypeConductivity);
    fidl.Status GetBrightnessType(out BrightnessType_t _fidl_brightnessType);
    fidl.Status GetBrightnessOffice(out int _fidl_brightnessOffice);
    fidl.Status GetBrightnessSunlight(out int _fidl_brightnessSunlight);
    fidl.Status GetBrightnessNight(out int _fidl_brightnessNight);
    fidl.Status GetBrightnessDimmed(out int _fidl_brightnessDimmed);
    fidl.Status GetBatteryType(out BatteryType_t _fidl_batteryType);
    fidl.Status GetHidDataExport(out IHIDDataExportSettings _fidl_hidDataExportSettings);
    fidl.Status GetCloud(out ICloudSettings _fidl_cloudSettings);
    fidl.Status GetPrinter(out IPrinterSettings _fidl_printerSettings);
    fidl.Status GetBluetoothKeyboard(out IPrinterSettings _fidl_printerSettings);
    fidl.Status GetMasterKeyTemp(out int _fidl_masterKeyTemp);
    fidl.Status GetNumbersOfMeasurements(out int _fidl_numbersOfMeasurement);
    fidl.Status GetNumbersOfPeriods(out int _fidl_numbersOfPeriods);
    fidl.Status GetNetFrequency50Or60Hz(out NetFrequency50_60Hz_t _fidl_netFrequency);
    fidl.Status GetMagnaMeasurementFrequency(out MagnaMeasurementFrequency_t _fidl_magnaMeasurementFrequency);
    fidl.Status GetMagnaFineTune(out int _fidl_magnaFineTune);
    fidl.Status GetAccelerometerState(out AccelerometerState_t _fidl_accelerometerState);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Computed statistics from IBatch.GetStatisticalValues. GetValueType names the kind of value
  /// set; the figures come as floats and the counts as ints.
  /// </summary>
  [Guid("5e3a9692-46c1-186c-9e77-5e7f7fa3dde7")]
  public interface IStatisticalValues : fidlgen.fidl.IObject {
    fidl.Status GetValueType(out StatisticalValues_t _fidl_valueType);
    fidl.Status GetText1(out byte[] _fidl_text1);
    fidl.Status GetDateTime1(out ulong _fidl_dateTime1);
    fidl.Status GetDateTime2(out ulong _fidl_dateTime2);
    fidl.Status GetNumber(out int _fidl_number);
    fidl.Status GetStdDev(out float _fidl_stdDev);
    fidl.Status GetMeanValue(out float _fidl_meanValue);
    fidl.Status GetVariance(out float _fidl_variance);
    fidl.Status GetCoeffOfVariation(out float _fidl_coeffOfVariation);
    fidl.Status GetRange(out float _fidl_range);
    fidl.Status GetConfidenceInterval(out float _fidl_confidenceInterval);
    fidl.Status GetMinValue(out float _fidl_minValue);
    fidl.Status GetMaxValue(out float _fidl_maxValue);
    /// <summary>
    /// These two int counts go with the float limits returned by GetTolMin and GetTolMax below.
    /// </summary>
    fidl.Status GetNLowerTolMin(out int _fidl_nLowerTolMin);
    fidl.Status GetNGreaterTolMax(out int _fidl_nGreaterTolMax);
    fidl.Status GetTolMin(out float _fidl_tolMin);
    fidl.Status GetTolMax(out float _fidl_tolMax);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// Bool flags only. Compared with the block setup, it has GetShowBatchName in place of the block
  /// name and block number flags.
  /// </summary>
  [Guid("7837d1d3-e313-6812-c657-fcfde324138f")]
  public interface IStatisticalValuesSetupBatch : fidlgen.fidl.IObject {
    fidl.Status GetShowMeanValue(out bool _fidl_showMeanValue);
    fidl.Status GetShowNumbers(out bool _fidl_showNumbers);
    fidl.Status GetShowStandardDeviation(out bool _fidl_showStandardDeviation);
    fidl.Status GetShowRange(out bool _fidl_showRange);
    fidl.Status GetShowVariationCoefficient(out bool _fidl_showVariationCoefficient);
    fidl.Status GetShowLowestValue(out bool _fidl_showLowestValue);
    fidl.Status GetShowHighestValue(out bool _fidl_showHighestValue);
    fidl.Status GetShowNumbersBelowLowerLimit(out bool _fidl_showNumbersBelowLowerLimit);
    fidl.Status GetShowNumbersAboveUpperLimit(out bool _fidl_showNumbersAboveUpperLimit);
    fidl.Status GetShowBatchName(out bool _fidl_showBatchName);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// The same nine shared flags as the batch setup, but GetShowBatchName is replaced by
  /// GetShowBlockName and GetShowBlockNumber.
  /// </summary>
  [Guid("46a04439-d7c2-b852-d4a9-70834e6656bc")]
  public interface IStatisticalValuesSetupBlock : fidlgen.fidl.IObject {
    fidl.Status GetShowMeanValue(out bool _fidl_showMeanValue);
    fidl.Status GetShowNumbers(out bool _fidl_showNumbers);
    fidl.Status GetShowStandardDeviation(out bool _fidl_showStandardDeviation);
    fidl.Status GetShowRange(out bool _fidl_showRange);
    fidl.Status GetShowVariationCoefficient(out bool _fidl_showVariationCoefficient);
    fidl.Status GetShowLowestValue(out bool _fidl_showLowestValue);
    fidl.Status GetShowHighestValue(out bool _fidl_showHighestValue);
    fidl.Status GetShowNumbersBelowLowerLimit(out bool _fidl_showNumbersBelowLowerLimit);
    fidl.Status GetShowNumbersAboveUpperLimit(out bool _fidl_showNumbersAboveUpperLimit);
    fidl.Status GetShowBlockName(out bool _fidl_showBlockName);
    fidl.Status GetShowBlockNumber(out bool _fidl_showBlockNumber);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// The largest setup, with twenty flags. It has the nine shared flags plus block number, block
  /// name, batch name, job name, three job info flags, NDFT limit, DFT max limit, percent above
  /// NDFT and IMO pass/fail.
  /// </summary>
  [Guid("e168c191-a7af-9bdd-7b14-9c2e06791216")]
  public interface IStatisticalValuesSetupMeasurement : fidlgen.fidl.IObject {
    fidl.Status GetShowMeanValue(out bool _fidl_showMeanValue);
    fidl.Status GetShowNumbers(out bool _fidl_showNumbers);
    fidl.Status GetShowLowestValue(out bool _fidl_showLowestValue);
    fidl.Status GetShowHighestValue(out bool _fidl_showHighestValue);
    fidl.Status GetShowStandardDeviation(out bool _fidl_showStandardDeviation);
    fidl.Status GetShowRange(out bool _fidl_showRange);
    fidl.Status GetShowVariationCoefficient(out bool _fidl_showVariationCoefficient);
    fidl.Status GetShowNumbersBelowLowerLimit(out bool _fidl_showNumbersBelowLowerLimit);
    fidl.Status GetShowNumbersAboveUpperLimit(out bool _fidl_showNumbersAboveUpperLimit);
    fidl.Status GetShowBlockNumber(out bool _fidl_showBlockNumber);
    fidl.Status GetShowBlockName(out bool _fidl_showBlockName);
    fidl.Status GetShowBatchName(out bool _fidl_showBatchName);
    fidl.Status GetShowJobName(out bool _fidl_showJobName);
    fidl.Status GetShowJobInfo1(out bool _fidl_showJobInfo1);
    fidl.Status GetShowJobInfo2(out bool _fidl_showJobInfo2);
    fidl.Status GetShowJobInfo3(out bool _fidl_showJobInfo3);
    fidl.Status GetShowNdftLimit(out bool _fidl_showNdftLimit);
    fidl.Status GetShowDftMaxLimit(out bool _fidl_showDftMaxLimit);
    fidl.Status GetShowPercentAboveNdft(out bool _fidl_showPercentAboveNdft);
    fidl.Status GetShowImoPassFailInformation(out bool _fidl_showImoPassFailInformation);
  }
}

namespace fidlgen.series_a.pc.model {
  /// <summary>
  /// A sub-block of an IBlock: an int number, plus its measurements through GetMeasurementsCount
  /// and EnumMeasurements.
  /// </summary>
  [Guid("45fa6bda-72a0-427d-55c1-a0a2d7590c94")]
  public interface ISubBlock : fidlgen.fidl.IObject {
    fidl.Status GetNumber(out int _fidl_number);
    fidl.Status GetMeasurementsCount(out uint _fidl_measurementsCount);
    fidl.Status EnumMeasurements(out IEnumMeasurements _fidl_enumMeasurements);
  }
}
