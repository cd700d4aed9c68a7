/*
 * Describes a group by numeric id, name, owner id, integer type code and enabled flag, with no
 * logic.
 */
namespace Quanotia.Data.Models
{
    public class QuanotiaGroupDto
    {
        public int Id { get; set; }

        public string GroupName { get; set; }

        public string GroupOwnerId { get; set; }

        public int GroupType { get; set; }

        public bool IsEnabled { get; set; }
    }
}
