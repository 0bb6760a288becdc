/*
 * Gallery view that can refresh its content and reports closing.
 */
using System;

namespace Game.BELBEREL_Engine.Scripts.Common
{
    public interface IGalleryView : IView
    {
        event Action Closed;

        void UpdateGallery();
    }
}
