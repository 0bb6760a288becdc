/*
 * Settings popup contract: get or set visibility, close it, or show its rate-us panel.
 */
namespace Game.Scripts.UI
{
    public interface ISettingsPopup
    {
        bool IsActive { get; set; }

        void Close();

        void ShowRateUsPopup();
    }
}
