using System.Collections.Generic;
using System.Data;

namespace TCADCATCOM.PL.Models.DebugM
{
    /// <summary>
    /// Keeps the report's tables under a key each and hands out their views as grid sources.
    /// </summary>
    public class MemberHelper
    {
        private readonly Dictionary<string, DataTable> _tables = new Dictionary<string, DataTable>();

        /// <summary>A table added under a key already used replaces the one before.</summary>
        public void addTable(DataTable table, string key)
        {
            _tables[key] = table;
        }

        public DataView getSource(string key)
        {
            return _tables[key].DefaultView;
        }
    }
}
