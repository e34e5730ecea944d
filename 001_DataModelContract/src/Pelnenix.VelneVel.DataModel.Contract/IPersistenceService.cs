/*
 * Generic store contract for IRootEntity types keyed by ID, offering lookup, save, delete and an
 * optional filtered query.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IPersistenceService<T>
        where T : IRootEntity
    {
        T GetById(int id);
        void Save(T entity);
        bool Delete(T entity);
        IEnumerable<T> Query(Expression<Func<T, bool>> whereClause = null);
    }
}
