/*
 * Declares, for COM interop, a small part of Word's object model. A Table exposes its Range, Rows
 * and Borders. A Range is the hub from which text, font, paragraph format and style are set, and
 * from which paragraphs, fields and inline pictures are added. Each interface carries Word's
 * interface Guid with ComImport and TypeIdentifier, so the runtime matches it to Word's type by
 * Guid, and each member gives its Word dispatch id.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    [ComImport]
    [TypeIdentifier]
    [Guid("0002093C-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    public interface Borders : IEnumerable
    {
        /// <summary>
        /// Enable is an int rather than a bool, so callers set and read Word's numeric on or off
        /// value for the whole set of borders.
        /// </summary>
        [DispId(2)]
        int Enable { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [TypeIdentifier]
    [ComImport]
    [Guid("0002092F-0000-0000-C000-000000000046")]
    [DefaultMember("Code")]
    public interface Field
    {
        /// <summary>
        /// Code is the range holding the field's code text, and it is the default member of a Field
        /// returned by Fields.Add.
        /// </summary>
        [DispId(0)]
        Range Code { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }

    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Item")]
    [Guid("00020930-0000-0000-C000-000000000046")]
    public interface Fields : IEnumerable
    {
        /// <summary>
        /// Inserts a field at the given Range and returns it; Type, Text and PreserveFormatting are
        /// optional variants passed by ref, so callers pass a local object variable rather than a
        /// literal.
        /// </summary>
        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Field Add([In] [MarshalAs(UnmanagedType.Interface)] Range Range, [Optional][MarshalAs(UnmanagedType.Struct), In] ref object Type, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object Text, [Optional][MarshalAs(UnmanagedType.Struct), In] ref object PreserveFormatting);
    }

    [ComImport]
    [Guid("000209A9-0000-0000-C000-000000000046")]
    [DefaultMember("Item")]
    [TypeIdentifier]
    public interface InlineShapes : IEnumerable
    {
        /// <summary>
        /// Inserts the image file named by FileName as an inline shape; the link,
        /// save-with-document and target range options are optional ref variants.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        InlineShape AddPicture([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object LinkToFile, [Optional][MarshalAs(UnmanagedType.Struct), In] ref object SaveWithDocument, [Optional][In][MarshalAs(UnmanagedType.Struct)] ref object Range);
    }

    [TypeIdentifier]
    [Guid("00020957-0000-0000-C000-000000000046")]
    [ComImport]
    [DefaultMember("Range")]
    public interface Paragraph
    {
        [DispId(0)]
        Range Range { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [DefaultMember("Item")]
    [TypeIdentifier]
    [Guid("00020958-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Paragraphs : IEnumerable
    {
        /// <summary>
        /// Adds a paragraph and returns it; when a Range is passed, the new paragraph goes before
        /// it, and its Range is where text is then written.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Paragraph Add([Optional][In][MarshalAs(UnmanagedType.Struct)] ref object Range);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("0002095E-0000-0000-C000-000000000046")]
    [DefaultMember("Text")]
    public interface Range
    {
        /// <summary>
        /// Reading or assigning Text reads or replaces all characters in the range; Text is also
        /// the default member of Range.
        /// </summary>
        [DispId(0)]
        string Text { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(5)]
        Font Font { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        [DispId(59)]
        Paragraphs Paragraphs { [DispId(59), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(64)]
        Fields Fields { [DispId(64), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1102)]
        ParagraphFormat ParagraphFormat { [DispId(1102), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(1102), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        /// <summary>
        /// Setter only: a style can be assigned as a variant, such as a style name, but not read
        /// back through this interface.
        /// </summary>
        object Style { [DispId(151), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(319)]
        InlineShapes InlineShapes { [DispId(319), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Moves this same Range object to span the given start and end character positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        void SetRange([In] int Start, [In] int End);

        /// <summary>
        /// Inserts a paragraph mark after the range and extends the range to include it, so later
        /// text starts a new paragraph.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(161)]
        void InsertParagraphAfter();
    }

    [DefaultMember("Item")]
    [TypeIdentifier]
    [ComImport]
    [Guid("0002094C-0000-0000-C000-000000000046")]
    public interface Rows : IEnumerable
    {
        /// <summary>
        /// Dispatch id -4 is the standard COM enumerator id; the custom marshaler wraps Word's
        /// enumerator as an IEnumerator, so foreach over Rows works.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }

    [DefaultMember("Range")]
    [TypeIdentifier]
    [Guid("00020951-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Table
    {
        [DispId(0)]
        Range Range { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(101)]
        Rows Rows { [DispId(101), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1100)]
        Borders Borders { [DispId(1100), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(1100), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
