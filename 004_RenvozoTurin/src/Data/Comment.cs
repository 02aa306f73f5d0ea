using System;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Stored comment; nothing reads or writes it, so only its key is declared.
    /// </summary>
    public class Comment
    {
        public int CommentID { get; set; }
    }
}
