/*
 * Property attribute carrying column metadata: a Serializable flag fixed at construction, plus
 * settable options for primary key, not-null, default, reference table, delete cascade or
 * set-null, and uniqueness.
 */
using System;
namespace Pelnenix.VelneVel.DataAccess.SqLite.Contract
{
   [AttributeUsage(AttributeTargets.Property)]
   public class ColumnAttribute : Attribute
   {
     
        /// <summary>
        /// Used without arguments, the property is marked serializable.
        /// </summary>
        public ColumnAttribute()
        {
            Serializable = true;
        }

        public ColumnAttribute(bool serializable)
        {
            Serializable = serializable;
        }

        public bool Serializable { get; }
        public bool Pk { get; set; }
        public bool NotNull { get; set; }
        public string Default { get; set; }
        public string ReferenceTable { get; set; }
        public bool OnDeleteCascade { get; set; }
        public bool OnDeleteSetNull { get; set; }
        public bool Unique { get; set; }
    }
}
