using System.Threading.Tasks;

namespace spark_test.System.Tsys.Common
{
    /// <summary>
    /// Statuses move forward only, from Created to Stopped.
    /// </summary>
    public enum ModuleStatus
    {
        Created,    // object created
        Starting,   // Start called
        Started,    // ready for work
        Stopping,   // Stop/RequestStop called
        Stopped     // ready for destruction
    }

    public interface IModule
    {
        Task Start();
        /// <summary>
        /// Asks for a stop without waiting, while Stop returns a task to await.
        /// </summary>
        void RequestStop();
        Task Stop();

        ModuleStatus Status { get; }
    }
}
