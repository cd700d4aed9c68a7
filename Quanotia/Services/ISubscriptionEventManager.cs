using System.Threading.Tasks;

namespace Quanotia.Services
{
    /// <summary>
    /// Class that processes all business logic for pending state events.
    /// This includes business logic for onboarding and offboarding statesw, and actions to take for the pending state events.
    /// Most notably onboarding passes control to Quanotia Grid company to manage devices.
    /// </summary>
    public interface ISubscriptionEventManager
    {
        /// <summary>
        /// Processes all the events pending for execution (events in unactioned state).
        /// </summary>
        /// <returns></returns>
        Task ProcessAsync();
    }
}
