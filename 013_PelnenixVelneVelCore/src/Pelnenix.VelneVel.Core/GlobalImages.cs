/*
 * Builds the app's shared icon sources once, resolving each file name against a configurable
 * prefix directory. GlobalImagesConfig holds the prefix, and GlobalImages turns each name into a
 * FileImageSource in its static field initializers. The prefix must therefore be set before
 * GlobalImages is first used. Pages and services bind these fields directly instead of creating
 * image sources themselves.
 */
using System.IO;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core
{
    public static class GlobalImagesConfig
    {
        /// <summary>
        /// Read only while GlobalImages initializes; changing it afterwards leaves existing sources
        /// unchanged. With the empty default, Path.Combine returns the bare name, e.g.
        /// "ic_add.png". With "Images" it gives "Images/ic_add.png", using the platform separator.
        /// </summary>
        public static string PrefixPath { get; set; } = string.Empty;
    }

    public static class GlobalImages
    {
        /// <summary>
        /// ImageSource.FromFile returns a FileImageSource, so the cast succeeds and some fields can
        /// keep the more specific type.
        /// </summary>
        private static FileImageSource GetImageSource(string name)
        {
            return (FileImageSource)(ImageSource.FromFile(Path.Combine(GlobalImagesConfig.PrefixPath, name)));
        }

        /// <summary>
        /// Static readonly initializers run in textual order during type initialization, no later
        /// than the first access to any field. Each source is created once and shared by every page
        /// that binds it.
        /// </summary>
        public static readonly ImageSource MenueMeasureImage = GetImageSource("ic_menu_measure.png");

        public static readonly ImageSource MenueDataManagerImage = GetImageSource("ic_menu_data_manager.png");
        public static readonly ImageSource BackDataManagerImage = GetImageSource("ic_back_data_manager_grey.png");
        public static readonly ImageSource MenueSettingsImage = GetImageSource("ic_menu_settings.png");
        public static readonly ImageSource MenueStatisticsImage = GetImageSource("ic_menu_statistics.png");
        public static readonly ImageSource StatisticsImage = GetImageSource("Statistics.png");
        public static readonly ImageSource MenueBluetoothConnectedImage = GetImageSource("bluetooth_connected.png");
        public static readonly ImageSource MenueBluetoothDisconnectedImage = GetImageSource("bluetooth_disconnected.png");
        public static readonly ImageSource MenueCalibrationImage = GetImageSource("ic_menu_calibration.png");

        public static readonly ImageSource UserImage = GetImageSource("ic_user.png");
        public static readonly ImageSource ExportImage = GetImageSource("ic_export.png");
        public static readonly ImageSource AboutImage = GetImageSource("About.png");
        public static readonly ImageSource ExpertImage = GetImageSource("ic_expert.png");
        public static readonly ImageSource ImpressumImage = GetImageSource("Impressum.png");
        public static readonly ImageSource PrivacyPolicyImage = GetImageSource("PrivacyPolicy.png");
        public static readonly ImageSource LanguageImage = GetImageSource("language.png");

        public static readonly ImageSource SettingsMeasurement = GetImageSource("ic_measurement.png");
        public static readonly ImageSource UnitOfMeasurement = GetImageSource("ic_measurement_unit.png");
        public static readonly ImageSource MeasurementMode = GetImageSource("ic_measurement_mode.png");
        /// <summary>
        /// Loads the same file as SettingsMeasurement but is a separate ImageSource object.
        /// </summary>
        public static readonly ImageSource OtherMeasurementSettings = GetImageSource("ic_measurement.png");
        public static readonly ImageSource SignalTones = GetImageSource("ic_mesurement_settings_sound_48x48.png");
        public static readonly ImageSource GpsData = GetImageSource("ic_mesurement_settings_gps_48x48.png");
        public static readonly ImageSource Vibration = GetImageSource("ic_mesurement_settings_vibration_48x48.png");

        /// <summary>
        /// Typed FileImageSource so the file path stays reachable. InformerService passes these
        /// three icons to a string parameter through FileImageSource's implicit conversion to
        /// string.
        /// </summary>
        public static readonly FileImageSource ErrorImage = GetImageSource("error30.png");
        public static readonly FileImageSource InfoImage = GetImageSource("info30.png");
        public static readonly FileImageSource WarningImage = GetImageSource("warning30.png");

        public static readonly ImageSource BatteryChargeImage = GetImageSource("ic_battery_charge40x20.png");

        /// <summary>
        /// Like the other FileImageSource fields here, these expose their File path without a cast.
        /// </summary>
        public static readonly FileImageSource UpArrowImage = GetImageSource("ic_uparrow20x20.png");
        public static readonly FileImageSource DownArrowImage = GetImageSource("ic_downarrow20x20.png");
        public static readonly FileImageSource ImgAreaImage = GetImageSource("ic_imgarea.png");

        public static readonly ImageSource AddImage = GetImageSource("ic_add.png");
        public static readonly ImageSource CopyImage = GetImageSource("ic_copy.png");
        /// <summary>
        /// DeleteImage is a FileImageSource while DeleteCalibrationImage is a plain ImageSource;
        /// the declared type decides whether callers can use it as a file path.
        /// </summary>
        public static readonly FileImageSource DeleteImage = GetImageSource("ic_delete.png");
        public static readonly ImageSource DeleteCalibrationImage = GetImageSource("ic_delete30x30.png");
        public static readonly ImageSource BlockEndImage = GetImageSource("ic_block_end.png");
        public static readonly ImageSource CalibrationImage = GetImageSource("ic_calibration.png");
        public static readonly ImageSource OverrideMeasureImage = GetImageSource("ic_override_measure.png");
        public static readonly FileImageSource EditCalibrationImage = GetImageSource("ic_override_measure30x30.png");
        public static readonly ImageSource NoCalibrationImage = GetImageSource("ic_no_calibration.png");
        public static readonly ImageSource ExportMeasurementImage = GetImageSource("ic_export_measurement.png");

        public static readonly ImageSource ImportMeasurementImage = GetImageSource("ic_import.png");
        public static readonly FileImageSource EditImage = GetImageSource("ic_edit.png");
        public static readonly FileImageSource PictureImage = GetImageSource("ic_picture.png");
        public static readonly ImageSource NormalizationImage = GetImageSource("normalization.png");
        public static readonly ImageSource NormalizationGoUpImage = GetImageSource("normalization_go_up.png");
        public static readonly ImageSource CalibrationGoDownImage = GetImageSource("calibration_go_down.png");
        public static readonly ImageSource CalibrationGoUpImage = GetImageSource("calibration_go_up.png");

        public static readonly ImageSource CheckAllImage = GetImageSource("CheckAll.png");
        public static readonly ImageSource UncheckAllImage = GetImageSource("UncheckAll.png");
    }
}
