/*
 * Holds one free-text description of an error.
 */
namespace Quanotia.Data
{
    public class ErrorDescription
    {
        public string Description { get; set; }
    }
}
