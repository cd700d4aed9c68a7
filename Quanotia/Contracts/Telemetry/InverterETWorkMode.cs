namespace Quanotia.Contracts.Telemetry
{
    /// <summary>
    /// State codes, not flags; zero means Wait.
    /// </summary>
    public enum InverterETWorkMode : byte
    {
        Wait = 0, // EMS高级模式待机状态
        Ongrid = 1, // EMS高级模式并网状态
        Offgrid = 2, // EMS高级模式离网状态
        Fault = 3, // EMS高级模式故障状态
        Flash = 4, // EMS高级模式软件烧录状态
        Check = 5, // EMS高级模式自检状态
    }
}
