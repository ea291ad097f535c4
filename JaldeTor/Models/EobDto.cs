/*
 * Binds BaseDto to a MemoryStream, so this payload is raw bytes rather than a model.
 */
using System.IO;

namespace JaldeTor.Models
{
    public class EobDto : BaseDto<MemoryStream> { }
}
