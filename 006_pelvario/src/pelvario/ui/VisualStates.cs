namespace pelvario.ui
{
    /// <summary>
    /// Must match the state names in templates. VisualStateManager.GoToState returns false on a
    /// mismatch.
    /// </summary>
    static class VisualStates
    {
        public const string Normal = "Normal"; // Active/Inactive based on Window Active/Idle
        public const string Active = "Active"; // Handles Active/Idle
        public const string Inactive = "Inactive"; // Handles Active/Idle
        public const string MouseOver = "MouseOver";
    }
}
