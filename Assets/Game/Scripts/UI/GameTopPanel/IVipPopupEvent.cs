/*
 * Single event raised with a reason string when the VIP popup is requested.
 */
using System;

namespace Game.Scripts.UI.GameTopPanel
{
    public interface IVipPopupEvent
    {
        event Action<string> VipPopupShown;
    }
}
