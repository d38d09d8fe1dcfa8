namespace pelvario.ui
{
    // Something that has a particular type of key that determines the type of a DataTemplate
    // that should be used for it (but that key is not the type of the object);
    internal interface ITemplateSelectorKey
    {
        /// <summary>
        /// A plain string, so separate key families must not collide.
        /// </summary>
        string key { get; }
    }
}
