using System.Security.Cryptography;
using NodaTime;
using Quanotia.Contracts.Api.GridSafety;
using Quanotia.Contracts.DeviceSettings;
using Quanotia.Utils;

namespace Quanotia.Extensions
{
}
