/*
 * Navigation bar view with a gallery flag, world title, notify indicator and clicks reported with
 * a NavigationButtonSign.
 */
using System;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public interface IWorldNavigationBarView : IView
    {
        bool IsGallery { get; set; }

        string WorldTitle { get; set; }

        bool IsVisibleNotifyIndicator { get; set; }

        event Action<NavigationButtonSign> NavigationButtonClicked;
    }
}
