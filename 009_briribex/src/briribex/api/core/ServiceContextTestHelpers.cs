namespace briribex.api.core
{
    public static class ServiceContextTestHelpers
    {
        /// <summary>
        /// Test-only ServiceContext initializer.  Creates a pretty generic PRIVATE context that can
        /// be used for testing individual services.
        /// </summary>
        public static ServiceContext create_private_context()
        {
            // Only the context is kept; the chosen port is discarded.
            return briribex.test.TestRunner.create_service_context().Item1;
        }
    }
}
