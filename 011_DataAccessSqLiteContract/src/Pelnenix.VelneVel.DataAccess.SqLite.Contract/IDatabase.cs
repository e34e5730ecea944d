/*
 * Declares database operations for BaseEntity types: raw SQL, table creation from a type, reading
 * first, all or one record, counting, clearing, saving, and deleting by entity, id or table and
 * column names; Query returns a sqlite-net TableQuery.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace Pelnenix.VelneVel.DataAccess.SqLite.Contract
{
    public interface IDatabase
    {
       
        int ExecuteSql(string sql);
        int CreateTable(Type type);
    
        T ReadFirstRecord<T>()
            where T : BaseEntity, new();
    
        List<T> ReadTable<T>()
            where T : BaseEntity, new();

        T ReadRecord<T>(int id)
            where T : BaseEntity, new();

        int Count<T>()
            where T : BaseEntity, new();

        int ClearTable<T>()
            where T : BaseEntity, new();

        void ClearAllTables();

        /// <summary>
        /// Unlike the other generic members, Save omits new(), so T need not have a parameterless
        /// constructor.
        /// </summary>
        bool Save<T>(T record)
            where T : BaseEntity;

        bool Delete<T>(T entity)
            where T : BaseEntity, new();
        bool Delete<T>(int id)
            where T : BaseEntity, new();
        
        int Delete(string tabName, string idFieldName, int idValue);
        
        int Delete(string tabName, string idFieldName, IEnumerable<int> idValues);

        TableQuery<T> Query<T>() where T : BaseEntity, new();
    }
}
