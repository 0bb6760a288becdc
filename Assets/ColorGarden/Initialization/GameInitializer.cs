/*
 * Boots the game once per process. It sets up logging from the injected configuration and log
 * groups, writes a trace entry, then creates and starts RootController through the controller
 * factory. IsRunned is static, so a second Run on any instance, including a subclass, returns at
 * once. Subclasses can override InitializeControllers to start something other than
 * RootController.
 */
using System.IO;
using Infra.Controllers.Core;
using Infra.Core;
using Infra.Logging;
using XLog;

namespace ColorGarden.Initialization
{
    public class GameInitializer : IGameInitializer
    {
        private static readonly Logger Logger = LogManager.Default.GetLogger(nameof(GameInitializer));
        
        private readonly ControllerFactory _controllerFactory;
        private readonly LoggerConfiguration _loggerConfiguration;
        private readonly LogGroups _logGroups;

        protected static bool IsRunned { get; set; }

        public GameInitializer(LoggerConfiguration loggerConfiguration, 
                               ControllerFactory controllerFactory,
                               LogGroups logGroups)
        {
            _controllerFactory = controllerFactory;
            _loggerConfiguration = loggerConfiguration;
            _logGroups = logGroups;
        }

        public virtual void Run()
        {
            if (IsRunned)
                return;

            // Set before the work below, so a repeated call still returns early even if logging or
            // controller setup throws.
            IsRunned = true;

            // Runs first so that the trace below already goes through the configured loggers.
            InitializeLogging();
            Logger.Trace(LogGroups.Initialization, nameof(Run));
            InitializeControllers();
        }

        protected virtual void InitializeControllers()
        {
            _controllerFactory.Create<RootController>().Start();
        }

        private void InitializeLogging()
        {
            new LoggingInitializer(_loggerConfiguration).Initialize(_logGroups);
        }
    }
}
