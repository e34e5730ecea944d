/*
 * Builds the schema by reflection. Synchronize gathers every type in the given assemblies that
 * carries this project's TableAttribute directly (inherited attributes are not counted) and sorts
 * them by Order. For each type it runs the CREATE TABLE IF NOT EXISTS statement from
 * CreateTableSql, then passes the type to the database's CreateTable. Since the statement does
 * nothing for an existing table, changed constraints reach only newly created tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using SQLite;
using ColumnAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.ColumnAttribute;
using TableAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.TableAttribute;

namespace Pelnenix.VelneVel.DataAccess.Impl
{
    /// <summary>
    /// Legt die Tabellen der Entitätsklassen in der Reihenfolge ihres TableAttribute.Order an, mit den Vorgaben
    /// ihrer ColumnAttribute (Primärschlüssel, NOT NULL, UNIQUE, DEFAULT, Fremdschlüssel), und meldet jede Klasse
    /// bei der Datenbank an (fehlende Spalten ergänzt sqlite-net dabei selbst).
    /// </summary>
    public class DbSchemaSynchronizer : IDbSchemaSynchronizer
    {
        private readonly IDatabase _database;
        private readonly IEnumerable<Assembly> _assemblies;

        public DbSchemaSynchronizer(IDatabase database, IEnumerable<Assembly> assemblies)
        {
            _database = database;
            _assemblies = assemblies;
        }

        public void Synchronize()
        {
            // OrderBy is stable, so types with equal Order keep the order in which the assemblies
            // and their types are listed.
            var tables = _assemblies.SelectMany(a => a.GetTypes())
                .Select(t => new { Type = t, Table = t.GetCustomAttribute<TableAttribute>(false) })
                .Where(t => t.Table != null)
                .OrderBy(t => t.Table.Order);

            foreach (var table in tables)
            {
                // Running this first creates the table with these constraints; CreateTable then
                // finds the table already there.
                _database.ExecuteSql(CreateTableSql(table.Type, table.Table));
                _database.CreateTable(table.Type);
            }
        }

        private static string CreateTableSql(Type type, TableAttribute table)
        {
            var columns = new List<string>();
            var foreignKeys = new List<string>();

            // Only public instance properties with both a public getter and a public setter can
            // become columns.
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null))
            {
                // A property without ColumnAttribute still becomes a column with the attribute's
                // default settings.
                var column = property.GetCustomAttribute<ColumnAttribute>() ?? new ColumnAttribute();
                if (!column.Serializable || property.GetCustomAttribute<IgnoreAttribute>() != null)
                {
                    continue;
                }

                // Example: a nullable int property BlockId marked NotNull gives "BlockId" integer
                // NOT NULL.
                var definition = $"\"{property.Name}\" {SqlType(property.PropertyType)}";
                if (column.Pk)
                {
                    // Pk adds NOT NULL by itself, so Pk combined with NotNull writes NOT NULL
                    // twice.
                    definition += " PRIMARY KEY AUTOINCREMENT NOT NULL";
                }
                if (column.NotNull)
                {
                    definition += " NOT NULL";
                }
                if (column.Unique)
                {
                    definition += " UNIQUE";
                }
                if (column.Default != null)
                {
                    // The default is appended as its plain text, so a string default has to carry
                    // its own quotes.
                    definition += " DEFAULT " + column.Default;
                }
                columns.Add(definition);

                if (column.ReferenceTable != null)
                {
                    // Every foreign key points at the column ID of the referenced table. When both
                    // OnDeleteCascade and OnDeleteSetNull are set, cascade wins.
                    foreignKeys.Add($"FOREIGN KEY (\"{property.Name}\") REFERENCES \"{column.ReferenceTable}\"(\"ID\")" +
                                    (column.OnDeleteCascade ? " ON DELETE CASCADE" : column.OnDeleteSetNull ? " ON DELETE SET NULL" : string.Empty));
                }
            }

            if (table.UniqueConstraintMultipleColumns != null)
            {
                // This joins the list of table constraints because SQLite expects table
                // constraints after all column definitions.
                foreignKeys.Add($"UNIQUE ({table.UniqueConstraintMultipleColumns})");
            }

            return $"CREATE TABLE IF NOT EXISTS \"{type.Name}\" ({string.Join(", ", columns.Concat(foreignKeys))})";
        }

        private static string SqlType(Type type)
        {
            // A nullable type maps like its underlying type.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
            {
                return "varchar";
            }
            if (type == typeof(double) || type == typeof(float))
            {
                return "float";
            }
            if (type == typeof(byte[]))
            {
                return "blob";
            }
            // DateTime and uint become bigint. bool, int, long, enums and any other type fall
            // through to integer.
            return type == typeof(DateTime) || type == typeof(uint) ? "bigint" : "integer";
        }
    }
}
