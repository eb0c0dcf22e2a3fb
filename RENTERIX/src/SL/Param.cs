/*
 * Holds a parameter's name and unit type, both settable after construction.
 */
namespace RENTERIX.SL
{
    public class Param
    {
        public string Name { get; set; }
        public string UnitType { get; set; }

        public Param(string name, string unitType)
        {
            Name = name;
            UnitType = unitType;
        }
    }
}
