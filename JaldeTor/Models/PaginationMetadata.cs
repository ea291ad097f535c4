/*
 * Holds one settable integer total count, used as paging data.
 */
namespace JaldeTor.Models
{
    public class PaginationMetadata
    {
        public int TotalCount { get; set; }
    }
}
