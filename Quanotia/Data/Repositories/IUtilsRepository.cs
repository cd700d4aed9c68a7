/*
 * Declares a single query that returns hardware models with their families.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quanotia.Data.Models;

namespace Quanotia.Data.Repositories
{
    public interface IUtilsRepository
    {
        Task<List<HardwareModelAndFamilyDto>> QueryHardwareModels();
    }
}
