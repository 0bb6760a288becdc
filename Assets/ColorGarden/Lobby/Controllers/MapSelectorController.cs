/*
 * Shows the world navigation bar while running and turns each navigation button click into a
 * bubbling SelectMapEvent. The event carries the click direction and whether the selector runs in
 * gallery mode. The gallery flag comes from the start argument and is pushed into the bar on
 * start, and stopping hides the bar.
 */
using ColorGarden.Lobby.Event;
using Game.BELBEREL_Engine.Scripts.Common;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers
{
    public class MapSelectorController : ControllerBase
    {
        private readonly IWorldNavigationBarView _worldNavigationBar;
        private bool _isGallery;

        public MapSelectorController(IWorldNavigationBarView worldNavigationBar, ControllerFactory controllerFactory) : base(controllerFactory)
        {
            _worldNavigationBar = worldNavigationBar;
        }

        protected override void SetArg(object arg)
        {
            // The argument must be a boxed bool; unboxing null or any other type throws.
            _isGallery = (bool)arg;
        }
        
        protected override void OnStart()
        {
            _worldNavigationBar.IsGallery = _isGallery;
            _worldNavigationBar.SetActive(true);
        }

        protected override void OnStop()
        {
            _worldNavigationBar.SetActive(false);
        }
        
        protected override void AddEventHandlers()
        {
            _worldNavigationBar.NavigationButtonClicked += WorldNavigationBarOnNavigationButtonClicked;
        }
         
        protected override void RemoveEventHandlers()
        {
            _worldNavigationBar.NavigationButtonClicked -= WorldNavigationBarOnNavigationButtonClicked;
        }

        private void WorldNavigationBarOnNavigationButtonClicked(NavigationButtonSign navigationButtonSign)
        {
            DispatchBubblingEvent(new SelectMapEvent(_isGallery, navigationButtonSign));
        }
    }
}
