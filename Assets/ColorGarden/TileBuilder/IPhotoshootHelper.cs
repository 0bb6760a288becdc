/*
 * Contract for saving a photo for sharing and returning its file path.
 */
namespace ColorGarden.TileBuilder
{
    public interface IPhotoshootHelper
    {
        string SavePhotoForSharing();
    }
}
