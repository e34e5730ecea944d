/*
 * Wraps one SQLite connection, opened in the constructor from a file under the local application
 * data folder, and offers generic reads, saves, counts and deletes for entity types derived from
 * BaseEntity. Typed calls go through the connection's table queries. String-based deletes and
 * table clearing build SQL text and pass it to ExecuteSql, which logs failures and reports zero
 * rows. ClearAllTables uses OrderedTableMappings to empty tables in reverse of their
 * TableAttribute order inside one transaction. Close ends the connection, so it must be the last
 * call on an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using SQLite;
using TableAttribute = Pelnenix.VelneVel.DataAccess.SqLite.Contract.TableAttribute;

namespace Pelnenix.VelneVel.DataAccess.SqLite.Impl
{
    public class Database : IDatabase
    {
        /// <summary>
        /// Set in the constructor and cleared by Close; every member works through it.
        /// </summary>
        private SQLiteConnection _connection;

        public List<T> ReadTable<T>() where T : BaseEntity, new()
        {
            var tableQuery = _connection.Table<T>();

            // The identity projection turns every row of the table into a new list; an empty table
            // gives an empty list.
            return tableQuery.Select(t => t).ToList();
        }

        public T ReadRecord<T>(int id) where T : BaseEntity, new()
        {
            try
            {
                var tableQuery = _connection.Table<T>();

                // Null covers both a missing row and a query failure that the catch below has
                // logged.
                return tableQuery.FirstOrDefault(t => t.ID == id);
            }
            catch (Exception ex)
            {
                LogManager.TrackError(ex, "Exception in Database ReadRecord()!");
                return null;
            }
        }

        public T ReadFirstRecord<T>() where T : BaseEntity, new()
        {
            var tableQuery = _connection.Table<T>();
            // With no ordering, SQLite decides which row is first; an empty table gives null.
            return tableQuery.FirstOrDefault();
        }

        public int CreateTable(Type type)
        {
            return (int)_connection.CreateTable(type);
        }

        public bool Save<T>(T record) where T : BaseEntity
        {
            var neueId = 0;
            try
            {
                // An ID above zero is treated as an existing row to update, and zero or less as a
                // new row to insert. Both calls return the number of rows affected, not a key. For
                // example, inserting a record with ID 0 gives 1, so Save returns true; an update
                // that matches no row gives 0, so it returns false.
                neueId = record.ID > 0 ? _connection.Update(record) : _connection.Insert(record);
            }
            catch (Exception ex)
            {
                // The failure is logged with the entity type name and the count stays 0, so Save
                // returns false instead of throwing.
                LogManager.TrackError(ex, "Exception in Database.Save()!",
                    new Dictionary<string, string>() {{"TypeOfBaseEntity", typeof(T).Name}});
            }

            return neueId > 0;
        }

        public int Count<T>() where T : BaseEntity, new()
        {
            var tableQuery = _connection.Table<T>();
            return tableQuery.Count();
        }

        public TableQuery<T> Query<T>() where T : BaseEntity, new()
        {
            return _connection.Table<T>();
        }

        public int ClearTable<T>() where T : BaseEntity, new()
        {
            var tableQuery = _connection.Table<T>();
            // The table name comes from T's mapping, and the statement goes through ExecuteSql, so
            // a failure returns 0 instead of throwing.
            return ExecuteSql("DELETE FROM " + tableQuery.Table.TableName);
        }

        public void ClearAllTables()
        {
            // All deletes run in one transaction, so the tables are emptied together at the
            // commit.
            _connection.BeginTransaction();

            // Reversed so the highest Order goes first: with orders 1, 2 and 3, the tables are
            // emptied as 3, 2, 1, removing dependent rows before the rows they reference.
            foreach (var mapping in OrderedTableMappings().Reverse())
            {
                _connection.DeleteAll(mapping);
            }

            _connection.Commit();
        }

        public bool Delete<T>(T entity) where T : BaseEntity, new()
        {
            // Only the entity's ID is used, so any object carrying that ID deletes the stored row.
            return Delete<T>(entity.ID);
        }

        public bool Delete<T>(int id) where T : BaseEntity, new()
        {
            var tableQuery = _connection.Table<T>();
            // True only when exactly one row was removed; no match gives false.
            return tableQuery.Delete(e => e.ID == id) == 1;
        }

        /// <summary>
        /// Generische Löschfunktion für Tabellen mit einfachem Primary-Key. Löscht den Datensatz mit dem übergebenen idValue.
        /// </summary>
        public int Delete(string tabName, string idFieldName, int idValue)
        {
            // The value is written into the text, so table Item, field ID and value 7 give DELETE
            // FROM Item WHERE ID = 7.
            var sql = $"DELETE FROM {tabName} WHERE {idFieldName} = {idValue}";

            return ExecuteSql(sql);
        }

        /// <summary>
        /// Generische Löschfunktion für Tabellen mit einfachem Primary-Key. Als idValues kann eine int-Array, eine List<int>, etc. übergeben werden.
        /// </summary>
        public int Delete(string tabName, string idFieldName, IEnumerable<int> idValues)
        {
            // The values are joined with commas, so the list 3, 5, 8 yields IN (3,5,8).
            var sql = "DELETE FROM " + tabName + " WHERE " + idFieldName + " IN (" + string.Join(",", idValues) + ")";

            return ExecuteSql(sql);
        }

        public int ExecuteSql(string sql)
        {
            var anz = 0;

            try
            {
                // Execute returns the number of rows changed; on an exception the count stays 0
                // and the statement is logged.
                anz = _connection.Execute(sql);
            }
            catch (Exception ex)
            {
                LogManager.TrackError(ex, "Exception in ExecuteSql!",
                    new Dictionary<string, string>() {{"sql", sql}});
            }

            return anz;
        }

        public Database(string fileName)
        {
            _connection = GetConnection(fileName);
            
            // Must follow the assignment above, since it runs on _connection.
            CreateDbSchema();
        }

        public void Close()
        {
            _connection.Close();
            _connection = null;
        }

        private SQLiteConnection GetConnection(string fileName)
        {
            // A relative file name is resolved inside the local application data folder.
            var sqliteFilepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                fileName);
            // The true argument makes sqlite-net store DateTime values as ticks.
            var conn = new SQLiteConnection(sqliteFilepath, true);

            return conn;
        }

        private void CreateDbSchema()
        {
            _connection.Execute("PRAGMA foreign_keys = ON");
        }

        /// <summary>
        /// Rückgabe einer sortierten Liste aller TableMappings. Grund: Löschen eines Inventuren-Objekts muss untergeordnete Objekte über referenciale Integrität Fremdschlüssel: Inventur-ID mitlöschen.
        /// Löschen der Datenbank-Tabellen darf deshalb nicht beliebig hintereinander erfolgen. Die Löschreihenfolge der Tabellen erfolgt in der umgekehrten Erstellungsreihenfolge.
        /// Diese wird im TableAttribute.Order-Property vergeben.
        /// </summary>
        /// <returns>sortierte Liste von TableMappings</returns>
        private IEnumerable<TableMapping> OrderedTableMappings()
        {
            // Holds the mappings this connection knows, in no set order.
            var unorderedTableMappings = _connection.TableMappings;
            // Keyed by Order in ascending order; Add rejects a duplicate key.
            var orderedTableMappings = new SortedDictionary<int, TableMapping>();
            
            foreach (var tableMapping in unorderedTableMappings)
            {
                var attributes =
                    (TableAttribute[]) tableMapping.MappedType.GetCustomAttributes(typeof(TableAttribute),
                        false);

                // Types without a TableAttribute are left out and so are not emptied by
                // ClearAllTables.
                if (attributes.Length > 0)
                {
                    var tableAttribute = attributes[0];

                    // An Order below 1 counts as missing and stops the whole ordering with an
                    // exception.
                    if (tableAttribute.Order < 1)
                    {
                        throw new Exception("Order - Angabe vom Table - Attribut fehlt bei der Klasse " +
                                            tableMapping.MappedType.Name);
                    }

                    try
                    {
                        orderedTableMappings.Add(tableAttribute.Order, tableMapping);
                    }
                    catch (ArgumentException ex)
                    {
                        LogManager.DebugWriteLine(string.Format(
                            "Table - Order {0} ist nicht eindeutig! Bitte Tabellen - Attribute prüfen! {1}",
                            tableAttribute.Order, ex.Message));
                        // Rethrown after the debug message, so a duplicate Order stops
                        // ClearAllTables before any table is emptied.
                        throw;
                    }
                }
            }

            return orderedTableMappings.Values;
        }
    }
}
