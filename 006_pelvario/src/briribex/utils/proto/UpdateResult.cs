namespace briribex.utils.proto
{

  internal enum UpdateError
  {
    ERROR_OK,
    ERROR_ID_NOT_FOUND,
    ERROR_TYPE_MISMATCH
  }


  /// <summary> Represents the result of the attempted update operation on the dictionary. </summary>
  internal struct UpdateResult<T>
  {
    public readonly UpdateError error;
    public readonly T id;

    public UpdateResult(UpdateError error, T id)
    {
      this.error = error;
      this.id = id;
    }


    /// <summary>
    /// Empty on success, otherwise the enum name, e.g. "ERROR_ID_NOT_FOUND".
    /// </summary>
    public string message => error == UpdateError.ERROR_OK ? string.Empty : error.ToString();
  }

}
