namespace Quanotia.Data
{
    /// <summary>
    /// Carries the connection string of the product database to the repositories that read it.
    /// </summary>
    public class ProductDbConnectionStringProvider
    {
        public ProductDbConnectionStringProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }
}
