namespace Quanotia.Bands.Inverter
{
}
