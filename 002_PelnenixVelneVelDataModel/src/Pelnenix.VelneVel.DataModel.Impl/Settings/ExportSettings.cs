/*
 * Stored export options, such as histogram, decimal places, CSV separator and logo. Settings
 * refers to one row through ExportSettingsId, and its Equals compares five of these seven fields,
 * leaving out Logo and LogoPosition.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;

namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    [TableAttribute(1000)]
    public class ExportSettings : BaseEntity 
    {
        #region Constructors
        public ExportSettings()
        { }

        /// <summary>
        /// This constructor assigns all seven properties from its arguments. The logo array is kept
        /// by reference, not copied, so later changes to the caller's array show up here.
        /// </summary>
        public ExportSettings(bool histogram, bool valuesWithDetailedDescription, bool saveOnSdCard,
                        EnumDecimalPlaces decimalPlaces, string csvSeparator, byte[] logo, string logoPosition)
        {
            this.Histogram = histogram;
            this.ValuesWithDetailedDescription = valuesWithDetailedDescription;
            this.SaveOnSdCard = saveOnSdCard;
            this.DecimalPlaces = decimalPlaces;
            this.CsvSeparator = csvSeparator;
            this.LogoPosition = logoPosition;
            this.Logo = logo;
        }
        #endregion

        public bool Histogram { get; set; }

        public bool ValuesWithDetailedDescription { get; set; }

        public bool SaveOnSdCard { get; set; }

        public EnumDecimalPlaces DecimalPlaces { get; set; }

        public string CsvSeparator { get; set; }

        public byte[] Logo { get; set; }

        public string LogoPosition { get; set; }
    }
}
