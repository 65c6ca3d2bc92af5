/*
 * Lets an entity's DateTime property map to a 64-bit integer column through EF Core's built-in
 * DateTime-to-long value conversion.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class ContextExtensions
    {
        public static void StoreAsTicks<T>(this ModelBuilder modelBuilder, Expression<Func<T, DateTime>> property)
            where T : class
        {
            modelBuilder.Entity<T>().Property(property).HasConversion<long>();
        }
    }
}
