namespace JALVORO.DM
{
    /// <summary>
    /// What a catalog section holds for Revit: the family file that stands for it.
    /// </summary>
    public class ElleRiaCatPropertiesForRevit
    {
        public string FamilyPath { get; set; }
    }
}
