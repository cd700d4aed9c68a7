/*
 * Base for models keyed by an int, marked as the Dapper.Contrib key.
 */
using Dapper.Contrib.Extensions;

namespace Quanotia.Data.InternalModels
{
    internal abstract class StaticDataBaseModel : BaseModel
    {
        [Key]
        public int Id { get; set; }
    }
}
