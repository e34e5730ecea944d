/*
 * Adapts IDatabase into a persistence service for one root entity type T. It forwards reads, saves
 * and deletes to the shared database and exposes its table query, optionally filtered.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using SQLite;

namespace Pelnenix.VelneVel.DataAccess.SqLite.Impl
{
    public class PersistenceServiceSqlite<T>: IPersistenceService<T> where T : BaseEntity, IRootEntity, new()
    {
        private readonly IDatabase _database;

        public PersistenceServiceSqlite( IDatabase database )
        {
            _database = database;
        }

        public T GetById( int id )
        {
            return _database.ReadRecord<T>( id );
        }

        public void Save( T entity )
        {
            // Failures are logged inside the database call and do not reach the caller.
            _database.Save( entity );
        }

        public bool Delete ( T entity )
        {
            try
            {
                // Calls the entity overload, which deletes by ID; SQLite errors are logged and
                // reported as false, while other exceptions pass through.
                return _database.Delete( entity );
            }
            catch (SQLiteException ex)
            {
                LogManager.TrackError(ex);
                return false;
            }
        }

        public IEnumerable<T> Query( Expression<Func<T, bool>> whereClause = null )
        {
            var tableQuery = _database.Query<T>();

            if (whereClause != null)
            {
                // Where adds the condition to the SQL query; nothing runs until the result is
                // enumerated.
                tableQuery = tableQuery.Where( whereClause );
            }

            return tableQuery;
        }


    }
}
