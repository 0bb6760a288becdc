/*
 * Popup result that carries a BesierPointInput from the Infra.AtoB namespace alongside the
 * submitted flag.
 */
using Infra.AtoB;
using Infra.Controllers.Core;

namespace ColorGarden.Lobby.Controllers.Results
{
    public class RVPopupControllerResult : PopupControllerResult
    {
        public BesierPointInput Point { get; }

        public RVPopupControllerResult(BesierPointInput point, ControllerBase controller, bool submitted) : base(
            controller, submitted)
        {
            Point = point;
        }
    }
}
