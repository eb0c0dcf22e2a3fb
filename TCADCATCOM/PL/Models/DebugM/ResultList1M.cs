using System.Collections.Generic;

namespace TCADCATCOM.PL.Models.DebugM
{
    /// <summary>The calculated work items the report is built from.</summary>
    public class ResultList1M
    {
        public List<Result1M> collection = new List<Result1M>();
    }
}
