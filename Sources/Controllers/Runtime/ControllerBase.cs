/*
 * The base for a tree of controllers with a start and stop lifecycle. A parent creates children
 * through the factory, which links and starts them. Stopping a controller cancels its token, stops
 * its whole subtree, runs its hooks, and then unhooks it from its parent. Events travel up through
 * ancestors until one handles them, or down depth-first through descendants.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace Infra.Controllers.Core
{
    public abstract class ControllerBase
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly List<ControllerBase> _children = new List<ControllerBase>();
        /// <summary>
        /// Cancelled on Stop, so async work the controller started can observe the stop through
        /// StopToken.
        /// </summary>
        private readonly CancellationTokenSource _stopTokenSource = new CancellationTokenSource();

        private ControllerBase _parent;
        private XLog.Logger _logger;

        protected ControllerBase(ControllerFactory controllerFactory)
        {
            _controllerFactory = controllerFactory;
        }

        protected bool IsStopped { get; private set; }

        protected CancellationToken StopToken => _stopTokenSource.Token;

        protected string ControllerName => GetType().Name;

        /// <summary>
        /// Created on first use and named after the runtime subclass.
        /// </summary>
        protected XLog.Logger Logger => _logger ??= LogManager.Default.GetLogger(ControllerName);

        /// <summary>
        /// Handlers are attached before OnStart runs.
        /// </summary>
        public void Start()
        {
            AddEventHandlers();
            OnStart();
        }

        /// <summary>
        /// Repeated calls return early, so the hooks and OnStopped run only once per controller.
        /// </summary>
        public void Stop()
        {
            if (IsStopped)
            {
                return;
            }

            IsStopped = true;
            _stopTokenSource.Cancel();

            // The copy is needed because each child's Stop removes that child from this list.
            foreach (var child in _children.ToArray())
            {
                child.Stop();
            }

            RemoveEventHandlers();
            OnStop();

            // A controller detaches itself here, which is why the parent's loop iterates over a
            // snapshot.
            _parent?._children.Remove(this);
            _parent = null;

            // Runs last, after full detachment; the result subclass resolves its task here.
            OnStopped();
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void AddEventHandlers()
        {
        }

        protected virtual void RemoveEventHandlers()
        {
        }

        protected virtual void SetArg(object arg)
        {
        }

        protected virtual bool HandleEvent(object e)
        {
            return false;
        }

        private protected virtual void OnStopped()
        {
        }

        /// <summary>
        /// SetArg runs before Start, so OnStart can rely on the argument, and the parent link
        /// exists before the child adds its handlers.
        /// </summary>
        protected T CreateAndStart<T>(object arg = null) where T : ControllerBase
        {
            var child = _controllerFactory.Create<T>();
            child.SetArg(arg);
            child._parent = this;
            _children.Add(child);
            child.Start();
            return child;
        }

        protected Task<OperationResult<TResult>> CreateAndAddController<TController, TResult>(object arg = null)
            where TController : ControllerWithResultBase<TResult>
        {
            return CreateAndStart<TController>(arg).ResultTask;
        }

        protected Task<OperationResult<ControllerResultBase>> CreateAndAddController<T>(object arg = null)
            where T : ControllerWithResultBase<ControllerResultBase>
        {
            return CreateAndAddController<T, ControllerResultBase>(arg);
        }

        protected void RemoveController(ControllerBase child)
        {
            child.Stop();
        }

        /// <summary>
        /// Starts at the parent, not at this controller, and stops at the first ancestor whose
        /// HandleEvent returns true; if none does, the event goes unhandled.
        /// </summary>
        protected void DispatchBubblingEvent(object e)
        {
            var controller = _parent;
            while (controller != null && !controller.HandleEvent(e))
            {
                controller = controller._parent;
            }
        }

        protected void DispatchDivingEvent(object e)
        {
            Dive(e);
        }

        /// <summary>
        /// Each child handles the event before its own descendants, and the search stops at the
        /// first true, which is passed back up.
        /// </summary>
        private bool Dive(object e)
        {
            foreach (var child in _children.ToArray())
            {
                // Skips children that an earlier handler stopped and detached during this same
                // dispatch.
                if (child._parent != this)
                {
                    continue;
                }

                if (child.HandleEvent(e) || child.Dive(e))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
