namespace pelvario.ui.shell
{
  // More of DisposableViewModelBase (DisposableViewModelBase.cs): properties that tell a user's set from a restored one.
  public abstract partial class DisposableViewModelBase
  {
    /// <summary>
    /// A backing property whose setter_called says whether the user has set it (bypass_setter does not count).
    /// </summary>
    protected UserProperty<T> user_backing<T>(string name, T initial_value = default) => new UserProperty<T>(backing(name, initial_value));
  }
}
