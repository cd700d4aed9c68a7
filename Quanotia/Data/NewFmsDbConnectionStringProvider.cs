namespace Quanotia.Data
{
    /// <summary>
    /// Carries the connection string of the new FMS database to the repositories that read it.
    /// </summary>
    public class NewFmsDbConnectionStringProvider
    {
        public NewFmsDbConnectionStringProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }
}
