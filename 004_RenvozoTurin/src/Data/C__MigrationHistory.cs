using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Renvozo.Turin.Data
{
    /// <summary>
    /// Entity Framework's migration history row, keyed by migration and context.
    /// </summary>
    public class C__MigrationHistory
    {
        [Key, Column(Order = 0)]
        public string MigrationId { get; set; }
        [Key, Column(Order = 1)]
        public string ContextKey { get; set; }
    }
}
