namespace Quanotia.Extensions
{
}
