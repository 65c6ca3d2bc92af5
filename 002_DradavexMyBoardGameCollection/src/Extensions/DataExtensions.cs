using System.Data.Common;

namespace Dradavex.MyBoardGameCollection.Extensions
{
    public static class DataExtensions
    {
        /// <summary>
        /// Gets Nullable string value from DbDataReader
        /// </summary>
        /// <param name="dr">Data source</param>
        /// <param name="ordinal"> string ordinal index</param>
        /// <param name="default">default value to return if null</param>
        public static string Get(this DbDataReader dr, int ordinal, string @default)
        {
            if (dr.IsDBNull(ordinal))
            {
                return @default;
            }
            return dr.GetString(ordinal);
        }

        /// <summary>
        /// Gets Nullable bool value from DbDataReader
        /// </summary>
        /// <param name="dr">Data source</param>
        /// <param name="ordinal"> bool ordinal index</param>
        /// <param name="default">default value to return if null</param>
        public static bool Get(this DbDataReader dr, int ordinal, bool @default)
        {
            if (dr.IsDBNull(ordinal))
            {
                return @default;
            }
            return dr.GetBoolean(ordinal);
        }

        /// <summary>
        /// Gets Nullable int value from DbDataReader
        /// </summary>
        /// <param name="dr">Data source</param>
        /// <param name="ordinal"> int ordinal index</param>
        /// <param name="default">default value to return if null</param>
        public static int Get(this DbDataReader dr, int ordinal, int @default)
        {
            if (dr.IsDBNull(ordinal))
            {
                return @default;
            }
            return dr.GetInt32(ordinal);
        }

        /// <summary>
        /// Gets a value from DbDataReader, default(T) if null
        /// </summary>
        public static T Get<T>(this DbDataReader dr, int ordinal)
        {
            if (dr.IsDBNull(ordinal))
            {
                return default;
            }
            return dr.GetFieldValue<T>(ordinal);
        }
    }
}
