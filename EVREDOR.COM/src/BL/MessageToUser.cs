/*
 * Holds one user-facing message: identifiers, title and body, creation and modification times, a
 * public flag, a view count, optional link text and target, and IsLTR.
 */
using System;

namespace EVREDOR.COM.BL
{
    public class MessageToUser
    {
        public int Id { get; set; }
        public string Uid { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public DateTime CreatedDateAndTime { get; set; }
        public DateTime ModifiedDateAndTime { get; set; }
        public bool IsPublic { get; set; }
        public int ViewsCount { get; set; }
        public string LinkText { get; set; }
        public string LinkUri { get; set; }
        public bool IsLTR { get; set; }
    }

}
