/*
 * Class attribute giving an entity an integer Order and, optionally, a string naming a
 * multi-column unique constraint.
 */
using System;
namespace Pelnenix.VelneVel.DataAccess.SqLite.Contract
{
 
    [AttributeUsage(AttributeTargets.Class )]
    public class TableAttribute :Attribute
    {
        public int Order { get; }
        public string UniqueConstraintMultipleColumns { get; }

        public TableAttribute(int order)
        {
            Order = order;
        }

        /// <summary>
        /// Chains to the single-argument constructor, so Order is set on both paths.
        /// </summary>
        public TableAttribute(int order , string uniqueConstraintMultipleColumns):this (order)
        {
            UniqueConstraintMultipleColumns = uniqueConstraintMultipleColumns;
        }
    }
   
}
