/*
 * Assembles SQL text fragment by fragment and collects the matching parameters in order. Each ? in
 * a fragment becomes a numbered placeholder.
 */
using System.Text;
using System.Collections.Generic;

namespace Dradavex.MyBoardGameCollection.Data.Objects
{
    public class SqlBuilder
    {
        private StringBuilder _sqlBuilder;

        public string Sql { get { return _sqlBuilder.ToString(); } }
        public List<object> Parameters { get; set; } = new List<object>();

        public SqlBuilder()
        {
            _sqlBuilder = new StringBuilder();
        }

        public SqlBuilder(string sql)
        {
            _sqlBuilder = new StringBuilder(sql);
        }


        public void Append(string sql, object parameter = null)
        {
            // Every ? receives the current parameter count. For example, Append("Name = ?", "x")
            // on an empty builder adds " Name = {0}", and the next parameter becomes {1}. A null
            // parameter is not added, so the next fragment reuses the same number.
            sql = " " + sql.Replace("?", "{" + Parameters.Count.ToString() + "}");
            _sqlBuilder.Append(sql);
            if (parameter != null)
            {
                Parameters.Add(parameter);
            }
        }

        public void AppendConditional(bool condition, string sql, object parameter = null)
        {
            if (condition)
            {
                Append(sql, parameter);
            }
        }
    }
}
