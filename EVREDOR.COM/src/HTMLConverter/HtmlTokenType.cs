namespace HTMLConverter
{
    #region class HtmlTag

    /// <summary>
    /// Token kinds produced while scanning HTML; EOF marks the end of input.
    /// </summary>
    internal enum HtmlTokenType
    {
        OpeningTagStart, // <
        ClosingTagStart, // </
        TagEnd, // >
        EmptyTagEnd, // />
        EqualSign, // = (between attribute name and value)
        Name, // identifer
        Atom, // Atom
        Text, // plain text,
        Comment, // Comment <!-- -->
        EOF,
    }
    #endregion
}
