using System.Security.Cryptography;
using Quanotia.Contracts.Api.GridSafety;
using NodaTime;
using Quanotia.Bands.Inverter;

namespace Quanotia.Extensions
{
}
