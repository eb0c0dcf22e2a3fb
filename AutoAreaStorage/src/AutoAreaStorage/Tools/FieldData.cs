/*
 * Describes one schema field by a name, a type given as a string and a Revit unit identifier
 * (ForgeTypeId). It can also hold a SchemaWrapper, and each part is exposed through a read-write
 * property.
 */
using System;
using Autodesk.Revit.DB;

namespace AutoAreaStorage.Tools
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Serializable lets formatters that honour this attribute write out the private fields below,
    /// the SchemaWrapper and ForgeTypeId ones included.
    /// </summary>
    [Serializable]
    public class FieldData
    {
        private SchemaWrapper m_SubSchema;
        private string m_Name;
        private string m_Type;
        private ForgeTypeId m_Unit;

        /// <summary>
        /// The parameterless constructor is internal, so code outside this assembly must use one of
        /// the two public overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FieldData() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FieldData(string name, string typeIn, ForgeTypeId unit) { }

        /// <summary>
        /// Takes the same three values as the overload above plus a SchemaWrapper, matching the
        /// SubSchema property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public
            FieldData(string name, string typeIn, ForgeTypeId unit, SchemaWrapper subSchema) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        public ForgeTypeId Unit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        public SchemaWrapper SubSchema
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }
    }
}
