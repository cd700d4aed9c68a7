using System.ComponentModel.DataAnnotations;
using Quanotia.Contracts.Telemetry;

namespace Quanotia.Contracts.Api.WhiskeyApp
{
}
