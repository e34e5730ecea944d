/*
 * A stored row of application settings: language, units, measurement mode, sound, vibration,
 * energy saving, GPS, data-policy flag, user name and service password, plus a link to an
 * ExportSettings row. The ExportSettings object itself is held only in memory, and assigning it
 * keeps ExportSettingsId in step. Equals compares chosen fields of two instances, including the
 * contents of their ExportSettings.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using SQLite;
using TableAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.TableAttribute;
using ColumnAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.ColumnAttribute;

namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    [TableAttribute(1100)]
    public class Settings : BaseEntity
    {
        // backup field
        private ExportSettings _exportSettings = null;

        /// <summary>
        /// The inner quotes make the default a SQL string literal rather than an identifier.
        /// </summary>
        [ColumnAttribute(Default = "'DE'")]
        public string LanguageKey { get; set; }

        // Will be saved to the settings in the database.
        public MeasurementUnitEnum MeasurementUnit { get; set; }

        // Gets or Sets the MeasurementMode for the application settings!
        public MeasurementModeEnum MeasurementMode { get; set; }
 
        // Determines if Application makes sounds or not
        public bool ToneActive { get; set; }

        public bool VibrationActive { get; set; }
        
        // Is the used minutes before the display switches into the energy mode (Measuring without display and worse GPS-Quality).
        public EnergySavingModeAfterMinutesEnum EnergySavingModeAfterMinutes { get; set; }

        [ColumnAttribute(ReferenceTable = @"ExportSettings", OnDeleteSetNull = true)]
        public int ExportSettingsId { get; set; }

        /// <summary>
        /// Ignore keeps sqlite-net from storing the object, so only ExportSettingsId persists.
        /// After a row is loaded, this property stays null until a caller assigns it.
        /// </summary>
        [Ignore]
        [ColumnAttribute(false)]
        public ExportSettings ExportSettings 
        {
            get { return _exportSettings; }
            set
            {
                _exportSettings = value;
                // The ID is copied once, at assignment, so a later change to the ExportSettings ID
                // is not reflected. A null value throws here after the field is already set,
                // leaving _exportSettings null and ExportSettingsId unchanged.
                ExportSettingsId = _exportSettings.ID;
            } 
        }

        // it is the last member name, that was saved in the settings.
        public string UserName { get; set; }

        // The current ServiceMenu password.
        public string ServiceMenuPassword { private get; set; }

        public bool UseGPS { get; set; }

        public MeasurementGPSIntervallEnum GPSIntervall_s { get; set; }

        public bool IsDataPolicyAccepted { get; set; }

        /// <summary>
        /// Compares field by field and returns false at the first difference. VibrationActive,
        /// IsDataPolicyAccepted, ExportSettingsId, Logo and LogoPosition are never compared, so
        /// instances that differ only there count as equal. A null argument, or a null
        /// ExportSettings on either side, throws NullReferenceException. This overloads Equals; it
        /// does not override object.Equals.
        /// </summary>
        public bool Equals(Settings settings)
        {
            if (this.LanguageKey != settings.LanguageKey)
                return false;
            if (this.MeasurementUnit != settings.MeasurementUnit)
                return false;
            if (this.MeasurementMode != settings.MeasurementMode)
                return false;
            if (this.ToneActive != settings.ToneActive)
                return false;
            if (this.EnergySavingModeAfterMinutes != settings.EnergySavingModeAfterMinutes)
                return false;
            if (this.UserName != settings.UserName)
                return false;
            // The private getter is still readable inside this class, so the password takes part
            // in the comparison.
            if (this.ServiceMenuPassword != settings.ServiceMenuPassword)
                return false;
            // This and the next four checks compare the ExportSettings contents, not
            // ExportSettingsId.
            if (this.ExportSettings.Histogram != settings.ExportSettings.Histogram)
                return false;
            if (this.ExportSettings.SaveOnSdCard != settings.ExportSettings.SaveOnSdCard)
                return false;
            if (this.ExportSettings.DecimalPlaces != settings.ExportSettings.DecimalPlaces)
                return false;
            if (this.ExportSettings.CsvSeparator != settings.ExportSettings.CsvSeparator)
                return false;
            if (this.ExportSettings.ValuesWithDetailedDescription != settings.ExportSettings.ValuesWithDetailedDescription)
                return false;
            if (this.GPSIntervall_s != settings.GPSIntervall_s)
                return false;
            if (this.UseGPS != settings.UseGPS)
                return false;
            return true;
        }
    }
}
