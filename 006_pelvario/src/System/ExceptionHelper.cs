namespace System
{
    internal static class ExceptionHelper
    {
        /// <summary>
        /// For the default branch of a switch over a protobuf oneof case.
        /// </summary>
        public static Exception unexpected_oneof_case<T>(T oneof_case) => new InvalidOperationException($"Unexpected oneof case {typeof(T).Name}.{oneof_case}");
    }
}
