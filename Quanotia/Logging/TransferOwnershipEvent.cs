/*
 * Holds an ownership change as two settable strings: old and new owner.
 */
namespace Quanotia.Logging
{
    public class TransferOwnershipEvent
    {
        public string OldOwner { get; set; }
        public string NewOwner { get; set; }
    }
}
