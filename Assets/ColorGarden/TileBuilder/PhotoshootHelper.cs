/*
 * Captures the current screen as a texture and writes it as a PNG to one fixed file under
 * persistent data, overwriting any earlier photo. It then destroys the texture to free it and
 * returns the file path.
 */
using System.IO;
using UnityEngine;

namespace ColorGarden.TileBuilder
{
    public class PhotoshootHelper : MonoBehaviour, IPhotoshootHelper
    {
        private const string PhotoFileName = "ColorGardenTile.png";

        public string SavePhotoForSharing()
        {
            var path = Path.Combine(Application.persistentDataPath, PhotoFileName);
            var photo = ScreenCapture.CaptureScreenshotAsTexture();
            File.WriteAllBytes(path, photo.EncodeToPNG());
            Destroy(photo);
            return path;
        }
    }
}
