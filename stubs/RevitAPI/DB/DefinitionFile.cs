// Stand-in of the host program (Revit) API: the shared parameter file and its groups. Groups are
// kept as "GROUP<tab>id<tab>name" lines of the text file, as the host writes them.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }
    }

    /// <summary>
    /// This stub's group has no Definitions, unlike Revit, whose groups hold their parameter
    /// definitions.
    /// </summary>
    public class DefinitionGroup
    {
        internal DefinitionGroup(int id, string name)
        {
            Id = id;
            Name = name;
        }

        internal int Id { get; }
        public string Name { get; }
    }

    /// <summary>
    /// This stub cannot be enumerated, unlike Revit's DefinitionGroups, which can be iterated over
    /// its groups.
    /// </summary>
    public class DefinitionGroups
    {
        private readonly DefinitionFile _file;

        internal DefinitionGroups(DefinitionFile file) { _file = file; }

        /// <summary>The group of that name, or null.</summary>
        public DefinitionGroup this[string name] => Read().FirstOrDefault(g => g.Name == name);

        public DefinitionGroup Create(string name)
        {
            if (this[name] != null)
                throw new Exceptions.ArgumentException("A group named " + name + " already exists.");
            List<DefinitionGroup> groups = Read();
            DefinitionGroup group = new DefinitionGroup(groups.Count == 0 ? 1 : groups.Max(g => g.Id) + 1, name);
            List<string> lines = File.ReadAllLines(_file.Filename).ToList();
            if (!lines.Any(l => l.StartsWith("*GROUP\t")))
            {
                lines.Add("# This is a Revit shared parameter file.");
                lines.Add("*META\tVERSION\tMINVERSION");
                lines.Add("META\t2\t1");
                lines.Add("*GROUP\tID\tNAME");
            }
            lines.Insert(lines.FindLastIndex(l => l.StartsWith("*GROUP\t") || l.StartsWith("GROUP\t")) + 1, "GROUP\t" + group.Id + "\t" + name);
            File.WriteAllLines(_file.Filename, lines);
            return group;
        }

        private List<DefinitionGroup> Read()
        {
            return File.ReadAllLines(_file.Filename)
                .Select(l => l.Split('\t'))
                .Where(p => p.Length >= 3 && p[0] == "GROUP")
                .Select(p => new DefinitionGroup(int.Parse(p[1]), p[2]))
                .ToList();
        }
    }
}
