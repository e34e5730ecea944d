/*
 * Collects the page names used for navigation as string constants, plus a helper that nests a page
 * under a navigation page by prefixing its path.
 */
namespace Pelnenix.VelneVel.Core
{
    public static class ViewNames
    {
        /// <summary>
        /// Some values differ from their constant names (this one, ProcessStatistics, ExportLogo),
        /// so callers must use the constant rather than build the string from the name.
        /// </summary>
        public const string SelectAppForMeasurement = "SelectApplicationPage";
        public const string Measurement = "MeasurementPage";
        public const string FinalEvaluation = "FinalEvaluationPage";
        public const string ChangeUser = "ChangeUserPage";
        public const string ServiceMenu = "ServiceMenuPage";
        public const string AskForStandard = "AskForStandardPage";
        public const string Html = "HtmlPage";

        public const string ChangeSettings = "ChangeSettingsPage";

        public const string ChangeMeasurementSettings = "ChangeMeasurementSettingsPage";
        public const string EditApplication = "EditApplicationPage";
        public const string EditBlock = "EditBlockPage";
        public const string EditMeasurementValue = "EditMeasurementValuePage";
        public const string ChangeExport = "ChangeExportSettingsPage";
        public const string Connection = "ConnectionPage";
        public const string MainMasterDetail = "MainMasterDetailPage";
        public const string MainMenu = "MainMenuPage";
        public const string Calibration = "CalibrationPage";
        public const string EditCalibration = "EditCalibrationPage";
        public const string Normalization = "NormalizationPage";

        public const string ApplicationList = "ApplicationListPage";
        public const string BlockList = "BlockListPage";
        public const string ProcessStatistics = "PelnenixProcessStatisticsPage";
        public const string ExportFileName = "ExportFileNamePage";
        public const string ServiceMenuValidation = "ServiceMenuPasswordValidationPage";
        public const string Modal = "ModalPage";
        public const string ImageEdit = "ImageEditPage";
        public const string ExportLogo = "SetLogoPage";

        /// <summary>
        /// Builds a two-segment path, e.g. AppendNav(MainMenu) gives "NavigationPage/MainMenuPage".
        /// A null uri concatenates as empty and yields "NavigationPage/".
        /// </summary>
        public static string AppendNav(string uri)
        {
            return "NavigationPage/" + uri;
        }
    }
}
