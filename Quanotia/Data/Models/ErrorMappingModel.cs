/*
 * Pairs an error Id with three integer levels, LevelRb, LevelInstaller and LevelHomeUser. All four
 * values are set once in the constructor and cannot change.
 */
namespace Quanotia.Data.Models
{
    public class ErrorMappingModel
    {
        public ErrorMappingModel(
            int id,
            int levelRb,
            int levelInstaller,
            int levelHomeUser)
        {
            Id = id;
            LevelRb = levelRb;
            LevelInstaller = levelInstaller;
            LevelHomeUser = levelHomeUser;
        }

        public int Id { get; }
        public int LevelRb { get; }
        public int LevelInstaller { get; }
        public int LevelHomeUser { get; }
    }
}
