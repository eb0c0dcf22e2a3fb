namespace JALVORO.DM
{
    /// <summary>
    /// A Revit category, by its name.
    /// </summary>
    public class CategoryM
    {
        public CategoryM(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
