/*
 * Adds a profile extension that, for every map an AutoMapper profile defines, keeps configuration
 * validation from failing on properties with no counterpart.
 */
using AutoMapper;
using System.Reflection;


namespace EVREDOR.COM.Extensions
{
    public static class MapperExtensions
    {
        static void IgnoreUnmappedProperties(TypeMap map, IMappingExpression expr)
        {
            foreach (string propName in map.GetUnmappedPropertyNames())
            {
                // Each unmapped name is checked against both types, so a source-only member skips
                // validation and a destination member is ignored.
                if (map.SourceType.GetProperty(propName) != null)
                    expr.ForSourceMember(propName, opt => opt.DoNotValidate());

                if (map.DestinationType.GetProperty(propName) != null)
                    expr.ForMember(propName, opt => { opt.Ignore(); return; });
            }
        }

        public static void IgnoreUnmapped(this IProfileExpression profile)
        {            
            profile.ForAllMaps(IgnoreUnmappedProperties);
        }

 
    }
}
