/*
 * Bottom panel view in which SetActive toggles the whole GameObject, while UpdateLobbyButtons
 * toggles only the buttons child and shows them when isLobby is true.
 */
using UnityEngine;

namespace ColorGarden.Lobby.Views
{
    public class BottomPanelView : MonoBehaviour, IBottomPanelView
    {
        [SerializeField]
        private BottomPanelButtons _buttons;

        public IBottomPanelButtons Buttons => _buttons;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void UpdateLobbyButtons(bool isLobby)
        {
            _buttons.gameObject.SetActive(isLobby);
        }
    }
}
