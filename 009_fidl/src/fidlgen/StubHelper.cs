/*
 * Wraps a local object in the stub class that matches a requested interface. One overload chooses
 * at run time from a Guid. The Guid is mapped to an interface id and matched in a switch, and two
 * interfaces without such an id are compared by Guid in the default branch. The other overload
 * chooses from its generic type argument through a chain of exact type comparisons. The two differ
 * when nothing matches: the Guid overload returns null, while the generic one falls back to a
 * plain IObject stub.
 */
using System;
using System.Runtime.InteropServices;
using fidlgen.fidl;
using fidlgen.Algos;
using fidlgen.Physic;
using fidlgen.ProbeFWDebug;

#pragma warning disable 1591

namespace fidlgen
{
    /// <summary>
    /// Holds no state; both overloads build a new stub on every call.
    /// </summary>
    static class StubHelper
    {
        /// <summary>
        /// obj must implement the interface the Guid names. Each branch casts it explicitly, so a
        /// mismatch throws InvalidCastException, while a null obj passes the cast and reaches the
        /// stub constructor as null.
        /// </summary>
        public static Stub CreateStub(Middleware middleware, object obj, Guid requestedInterface)
        {
            // Only Guids that ProxyHelper maps to an InterfaceId with a case below get a named
            // branch; any other result goes to default.
            switch (ProxyHelper.InterfaceIdFromGuid(requestedInterface))
            {
                // Asking for the base IObject interface gives the plain object stub, the same
                // class the generic overload uses as its fallback.
                case InterfaceId.InterfaceIObject:
                    return new fidl.IObjectStub(middleware, (fidl.IObject)obj);
                // This is the fidl IVersionInfo; the pelnenix interface of the same name is
                // matched separately, in default, by its Guid.
                case InterfaceId.Interface__fidl__IVersionInfo:
                    return new fidl.IVersionInfoStub(middleware, (fidl.IVersionInfo)obj);
                // Each model interface below maps to the stub class of the same name with a Stub
                // suffix in the same namespace. A new interface needs a case here and a matching
                // check in the generic overload to keep the two in step.
                case InterfaceId.Interface__series_a__pc__model__IModel:
                    return new series_a.pc.model.IModelStub(middleware, (series_a.pc.model.IModel)obj);
                case InterfaceId.Interface__series_a__pc__model__ISettings:
                    return new series_a.pc.model.ISettingsStub(middleware, (series_a.pc.model.ISettings)obj);
                case InterfaceId.Interface__series_a__pc__model__IPen:
                    return new series_a.pc.model.IPenStub(middleware, (series_a.pc.model.IPen)obj);
                case InterfaceId.Interface__series_a__pc__model__IEnumPens:
                    return new series_a.pc.model.IEnumPensStub(middleware, (series_a.pc.model.IEnumPens)obj);
                case InterfaceId.Interface__series_a__pc__model__IBatch:
                    return new series_a.pc.model.IBatchStub(middleware, (series_a.pc.model.IBatch)obj);
                case InterfaceId.Interface__series_a__pc__model__IEnumBatches:
                    return new series_a.pc.model.IEnumBatchesStub(middleware, (series_a.pc.model.IEnumBatches)obj);
                case InterfaceId.Interface__series_a__pc__model__IProcessStatistics:
                    return new series_a.pc.model.IProcessStatisticsStub(middleware, (series_a.pc.model.IProcessStatistics)obj);
                case InterfaceId.Interface__series_a__pc__model__ILatestCalibration:
                    return new series_a.pc.model.ILatestCalibrationStub(middleware, (series_a.pc.model.ILatestCalibration)obj);
                case InterfaceId.Interface__series_a__pc__model__IHIDDataExportSettings:
                    return new series_a.pc.model.IHIDDataExportSettingsStub(middleware, (series_a.pc.model.IHIDDataExportSettings)obj);
                case InterfaceId.Interface__series_a__pc__model__ICloudSettings:
                    return new series_a.pc.model.ICloudSettingsStub(middleware, (series_a.pc.model.ICloudSettings)obj);
                case InterfaceId.Interface__series_a__pc__model__IPrinterSettings:
                    return new series_a.pc.model.IPrinterSettingsStub(middleware, (series_a.pc.model.IPrinterSettings)obj);
                case InterfaceId.Interface__series_a__pc__model__ICalibration:
                    return new series_a.pc.model.ICalibrationStub(middleware, (series_a.pc.model.ICalibration)obj);
                case InterfaceId.Interface__series_a__pc__model__IStatisticalValuesSetupMeasurement:
                    return new series_a.pc.model.IStatisticalValuesSetupMeasurementStub(middleware, (series_a.pc.model.IStatisticalValuesSetupMeasurement)obj);
                case InterfaceId.Interface__series_a__pc__model__IStatisticalValuesSetupBatch:
                    return new series_a.pc.model.IStatisticalValuesSetupBatchStub(middleware, (series_a.pc.model.IStatisticalValuesSetupBatch)obj);
                case InterfaceId.Interface__series_a__pc__model__IStatisticalValuesSetupBlock:
                    return new series_a.pc.model.IStatisticalValuesSetupBlockStub(middleware, (series_a.pc.model.IStatisticalValuesSetupBlock)obj);
                case InterfaceId.Interface__series_a__pc__model__IMeasurementStorage:
                    return new series_a.pc.model.IMeasurementStorageStub(middleware, (series_a.pc.model.IMeasurementStorage)obj);
                case InterfaceId.Interface__series_a__pc__model__IBlock:
                    return new series_a.pc.model.IBlockStub(middleware, (series_a.pc.model.IBlock)obj);
                case InterfaceId.Interface__series_a__pc__model__IEnumBlocks:
                    return new series_a.pc.model.IEnumBlocksStub(middleware, (series_a.pc.model.IEnumBlocks)obj);
                case InterfaceId.Interface__series_a__pc__model__ISubBlock:
                    return new series_a.pc.model.ISubBlockStub(middleware, (series_a.pc.model.ISubBlock)obj);
                case InterfaceId.Interface__series_a__pc__model__IEnumSubBlocks:
                    return new series_a.pc.model.IEnumSubBlocksStub(middleware, (series_a.pc.model.IEnumSubBlocks)obj);
                case InterfaceId.Interface__series_a__pc__model__IMeasurement:
                    return new series_a.pc.model.IMeasurementStub(middleware, (series_a.pc.model.IMeasurement)obj);
                case InterfaceId.Interface__series_a__pc__model__IEnumMeasurements:
                    return new series_a.pc.model.IEnumMeasurementsStub(middleware, (series_a.pc.model.IEnumMeasurements)obj);
                case InterfaceId.Interface__series_a__pc__model__IReading:
                    return new series_a.pc.model.IReadingStub(middleware, (series_a.pc.model.IReading)obj);
                case InterfaceId.Interface__series_a__pc__model__IEnumReadings:
                    return new series_a.pc.model.IEnumReadingsStub(middleware, (series_a.pc.model.IEnumReadings)obj);
                case InterfaceId.Interface__series_a__pc__model__IApplicationData:
                    return new series_a.pc.model.IApplicationDataStub(middleware, (series_a.pc.model.IApplicationData)obj);
                case InterfaceId.Interface__series_a__pc__model__IStatisticalValues:
                    return new series_a.pc.model.IStatisticalValuesStub(middleware, (series_a.pc.model.IStatisticalValues)obj);
                // These two interfaces live one namespace up, in series_a.pc rather than its model
                // namespace.
                case InterfaceId.Interface__series_a__pc__IBitmapGrabber:
                    return new series_a.pc.IBitmapGrabberStub(middleware, (series_a.pc.IBitmapGrabber)obj);
                case InterfaceId.Interface__series_a__pc__IDisplayUnit:
                    return new series_a.pc.IDisplayUnitStub(middleware, (series_a.pc.IDisplayUnit)obj);
                // Reached for any id without a case, including whatever ProxyHelper returns for a
                // Guid it cannot map.
                default:
                    // pelnenix and CalibrationManager interfaces have no InterfaceId
                    if (requestedInterface == typeof(pelnenix.IVersionInfo).GUID)
                        return new pelnenix.IVersionInfoStub(middleware, (pelnenix.IVersionInfo)obj);
                    // Type.GUID gives the Guid the runtime holds for the interface type, taken
                    // from its GuidAttribute when one is present, so the match depends on that
                    // value staying the same on both sides.
                    if (requestedInterface == typeof(CalibrationManager.ICalibrationManager).GUID)
                        return new CalibrationManager.ICalibrationManagerStub(middleware, (CalibrationManager.ICalibrationManager)obj);
                    // When nothing matches, this overload returns null, so callers must handle a
                    // missing stub.
                    return null;
            }
        }

        /// <summary>
        /// Chooses by the compile-time type argument, not by obj's run-time type: an object passed
        /// as IObject gets the plain stub even if it also implements IModel.
        /// </summary>
        public static Stub CreateStub<_Interface>(Middleware middleware, _Interface obj)
            where _Interface : fidl.IObject
        {
            // Comparisons use exact Type equality, so an interface derived from one of these does
            // not match and falls through to the plain stub; IObject has no check of its own
            // because the fallback covers it.
            if (typeof(_Interface) == typeof(fidl.IVersionInfo))
                return new fidl.IVersionInfoStub(middleware, (fidl.IVersionInfo)(object)obj);
            // The cast through object cannot fail, because the type check has just shown that
            // _Interface is this interface; a null obj stays null.
            if (typeof(_Interface) == typeof(series_a.pc.model.IModel))
                return new series_a.pc.model.IModelStub(middleware, (series_a.pc.model.IModel)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.ISettings))
                return new series_a.pc.model.ISettingsStub(middleware, (series_a.pc.model.ISettings)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IPen))
                return new series_a.pc.model.IPenStub(middleware, (series_a.pc.model.IPen)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IEnumPens))
                return new series_a.pc.model.IEnumPensStub(middleware, (series_a.pc.model.IEnumPens)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IBatch))
                return new series_a.pc.model.IBatchStub(middleware, (series_a.pc.model.IBatch)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IEnumBatches))
                return new series_a.pc.model.IEnumBatchesStub(middleware, (series_a.pc.model.IEnumBatches)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IProcessStatistics))
                return new series_a.pc.model.IProcessStatisticsStub(middleware, (series_a.pc.model.IProcessStatistics)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.ILatestCalibration))
                return new series_a.pc.model.ILatestCalibrationStub(middleware, (series_a.pc.model.ILatestCalibration)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IHIDDataExportSettings))
                return new series_a.pc.model.IHIDDataExportSettingsStub(middleware, (series_a.pc.model.IHIDDataExportSettings)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.ICloudSettings))
                return new series_a.pc.model.ICloudSettingsStub(middleware, (series_a.pc.model.ICloudSettings)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IPrinterSettings))
                return new series_a.pc.model.IPrinterSettingsStub(middleware, (series_a.pc.model.IPrinterSettings)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.ICalibration))
                return new series_a.pc.model.ICalibrationStub(middleware, (series_a.pc.model.ICalibration)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IStatisticalValuesSetupMeasurement))
                return new series_a.pc.model.IStatisticalValuesSetupMeasurementStub(middleware, (series_a.pc.model.IStatisticalValuesSetupMeasurement)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IStatisticalValuesSetupBatch))
                return new series_a.pc.model.IStatisticalValuesSetupBatchStub(middleware, (series_a.pc.model.IStatisticalValuesSetupBatch)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IStatisticalValuesSetupBlock))
                return new series_a.pc.model.IStatisticalValuesSetupBlockStub(middleware, (series_a.pc.model.IStatisticalValuesSetupBlock)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IMeasurementStorage))
                return new series_a.pc.model.IMeasurementStorageStub(middleware, (series_a.pc.model.IMeasurementStorage)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IBlock))
                return new series_a.pc.model.IBlockStub(middleware, (series_a.pc.model.IBlock)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IEnumBlocks))
                return new series_a.pc.model.IEnumBlocksStub(middleware, (series_a.pc.model.IEnumBlocks)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.ISubBlock))
                return new series_a.pc.model.ISubBlockStub(middleware, (series_a.pc.model.ISubBlock)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IEnumSubBlocks))
                return new series_a.pc.model.IEnumSubBlocksStub(middleware, (series_a.pc.model.IEnumSubBlocks)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IMeasurement))
                return new series_a.pc.model.IMeasurementStub(middleware, (series_a.pc.model.IMeasurement)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IEnumMeasurements))
                return new series_a.pc.model.IEnumMeasurementsStub(middleware, (series_a.pc.model.IEnumMeasurements)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IReading))
                return new series_a.pc.model.IReadingStub(middleware, (series_a.pc.model.IReading)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IEnumReadings))
                return new series_a.pc.model.IEnumReadingsStub(middleware, (series_a.pc.model.IEnumReadings)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IApplicationData))
                return new series_a.pc.model.IApplicationDataStub(middleware, (series_a.pc.model.IApplicationData)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.model.IStatisticalValues))
                return new series_a.pc.model.IStatisticalValuesStub(middleware, (series_a.pc.model.IStatisticalValues)(object)obj);
            // As in the Guid overload, the two series_a.pc interfaces outside the model namespace
            // come last.
            if (typeof(_Interface) == typeof(series_a.pc.IBitmapGrabber))
                return new series_a.pc.IBitmapGrabberStub(middleware, (series_a.pc.IBitmapGrabber)(object)obj);
            if (typeof(_Interface) == typeof(series_a.pc.IDisplayUnit))
                return new series_a.pc.IDisplayUnitStub(middleware, (series_a.pc.IDisplayUnit)(object)obj);
            // Fallback for any other type argument, including IObject itself. This overload has no
            // branch for the pelnenix or CalibrationManager interfaces, so they also end up here.
            // Every path creates a new stub, so it never returns null.
            return new fidl.IObjectStub(middleware, obj);
        }
    }
}
