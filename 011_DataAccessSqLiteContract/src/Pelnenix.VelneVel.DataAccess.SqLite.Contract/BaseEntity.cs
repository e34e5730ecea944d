/*
 * Abstract base that gives entities an auto-incremented integer primary key.
 */
using SQLite;

namespace Pelnenix.VelneVel.DataAccess.SqLite.Contract
{
   public abstract class BaseEntity :IBaseEntity
    {
       [Column(Pk= true)]
       [PrimaryKey]
       [AutoIncrement]
        public int ID { get; set; }
    }
}
