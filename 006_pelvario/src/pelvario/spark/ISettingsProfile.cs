namespace pelvario.spark
{
    /// <summary>
    /// A named settings value plus the security criteria it is matched with.
    /// </summary>
    internal interface ISettingsProfile<T>
    {
        uint id { get; }  // Something like a GUID, but the settings files wants it as a number
        string name { get; }  // User-facing name to identify a profile
        T value { get; }
        SecurityCriteria security_criteria { get; }

    }
}
