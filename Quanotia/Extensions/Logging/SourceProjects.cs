/*
 * Lists three source projects: Portal, WebApi and IoTConsumer.
 */
namespace Quanotia.Extensions.Logging;

public enum SourceProjects
{
    Portal,
    WebApi,
    IoTConsumer
}
