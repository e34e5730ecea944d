/*
 * Seeds default rows at startup; each of the two seeding steps runs only while its table is empty,
 * so calling it again adds nothing, and a table that already holds any row is left untouched. The
 * export settings row is saved before the settings row that refers to it.
 */
using System;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Settings = Pelnenix.VelneVel.DataModel.Impl.Settings.Settings;

namespace Pelnenix.VelneVel.DataAccess.Impl
{
    /// <summary>
    /// Schreibt beim Programmstart die Datensätze, ohne die die App nicht arbeitet, wenn sie fehlen:
    /// die Einstellungen mit ihren Export-Einstellungen und je Maßeinheit einen ReadingType.
    /// </summary>
    public class DbInitializer : IDbInitializer
    {
        private readonly IDatabase _database;

        public DbInitializer(IDatabase database)
        {
            _database = database;
        }

        public void CreateInitialData()
        {
            if (_database.Count<Settings>() == 0)
            {
                var exportSettings = new ExportSettings(false, false, false, EnumDecimalPlaces.FromApplication, ";", null, null);
                // Stored first, so that it exists in the database when the Settings row below is
                // saved with a reference to it.
                _database.Save(exportSettings);
                _database.Save(new Settings { LanguageKey = "DE", ExportSettings = exportSettings, GPSIntervall_s = MeasurementGPSIntervallEnum.Ten });
            }

            if (_database.Count<ReadingType>() == 0)
            {
                // Each value of MeasurementUnitEnum gets one ReadingType; any value other than
                // Millimeter and Micrometer takes the name "mils" and the mils factor.
                foreach (MeasurementUnitEnum unit in Enum.GetValues(typeof(MeasurementUnitEnum)))
                {
                    // Example: an algorithm value of 100 shows as 100 × 0.001 = 0.1 mm, as 100 µm,
                    // or as 100 / 25.4 ≈ 3.94 mils.
                    _database.Save(new ReadingType
                    {
                        Name = unit == MeasurementUnitEnum.Millimeter ? "mm" : unit == MeasurementUnitEnum.Micrometer ? "µm" : "mils",
                        AlgosUnit = (int)AlgosUnitEnum.Mass,
                        DisplayedUnit = (int)unit,
                        // the algorithm delivers micrometres
                        FactorfromAlgosUnitToDisplayUnit = unit == MeasurementUnitEnum.Millimeter ? 0.001 : unit == MeasurementUnitEnum.Micrometer ? 1 : 1 / 25.4
                    });
                }
            }
        }
    }
}
