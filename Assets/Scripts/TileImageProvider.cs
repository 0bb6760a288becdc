/*
 * Hands out one 256x256 RenderTexture per map tile. Each is created on first request and cached
 * under a key built from the map name and coordinates, and every cached texture is destroyed when
 * the singleton is destroyed.
 */
using System.Collections.Generic;
using ColorGarden;
using UnityEngine;

namespace Assets.Scripts
{
    public class TileImageProvider : MonoSingleton<TileImageProvider>, ITileImageProvider
    {
        private readonly Dictionary<string, RenderTexture> _images = new Dictionary<string, RenderTexture>();

        public RenderTexture GetTileImage(string mapName, Vector2Int coords)
        {
            var key = $"{mapName}_{coords.x}_{coords.y}";
            if (!_images.TryGetValue(key, out var image))
            {
                // The depth buffer is 0 bits, so the texture holds colour only; the key doubles as
                // the texture name.
                image = new RenderTexture(256, 256, 0) { name = key };
                _images[key] = image;
            }

            return image;
        }

        protected override void InternalInit()
        {
        }

        protected override void InternalOnDestroy()
        {
            // RenderTextures are Unity objects whose GPU memory is released by Destroy, not by
            // garbage collection.
            foreach (var image in _images.Values)
            {
                Destroy(image);
            }
        }
    }
}
