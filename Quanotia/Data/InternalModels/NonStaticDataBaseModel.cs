/*
 * Base for models keyed by a Guid, marked as the Dapper.Contrib key.
 */
using System;
using Dapper.Contrib.Extensions;

namespace Quanotia.Data.InternalModels
{
    internal abstract class NonStaticDataBaseModel : BaseModel
    {
        [Key]
        public Guid Id { get; set; }
    }
}
