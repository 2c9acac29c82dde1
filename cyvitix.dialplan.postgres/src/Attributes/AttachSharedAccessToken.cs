namespace CYVITIX.DialplanPostgres.Attributes
{
    /// <summary>
    /// Adding SAS tokens to access containers
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class AttachSharedAccessToken : Attribute
    {
    }
}
