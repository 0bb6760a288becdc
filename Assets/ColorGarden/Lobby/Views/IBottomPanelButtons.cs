/*
 * Bottom panel button events; the store event carries a source label string.
 */
using System;
using Infra.AudioManager;

namespace ColorGarden.Lobby.Views
{
    public interface IBottomPanelButtons : IViewAudioRequester
    {
        event Action<string> StoreClicked;

        event Action SettingsClicked;

        event Action GalleryClicked;
    }
}
