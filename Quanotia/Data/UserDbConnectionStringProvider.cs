namespace Quanotia.Data
{
    /// <summary>
    /// Carries the connection string of the user database to the repositories that read it.
    /// </summary>
    public class UserDbConnectionStringProvider
    {
        public UserDbConnectionStringProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }
}
