namespace briribex.api.core {
    /// <summary>A service client obtained through ServiceContext.locate; the constraint of locate.</summary>
    public interface IApiClient : System.IDisposable { }
}
