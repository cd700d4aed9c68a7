namespace Quanotia.Data.InternalModels
{
    /// <summary>
    /// Common base of the row types that carry a key, StaticDataBaseModel and
    /// NonStaticDataBaseModel.
    /// </summary>
    internal abstract class BaseModel
    {
    }
}
