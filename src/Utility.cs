using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared helpers, reached through Singleton&lt;Utility&gt;.Instance.
/// </summary>
public class Utility : Singleton<Utility>
{
    private readonly Dictionary<string, Sprite> downloaded = new Dictionary<string, Sprite>();

    #region Download Image
    /// <summary>
    /// Downloads the image at url and puts it on image as a sprite. With useCache, an image already
    /// downloaded from the same url is reused. A failed download leaves the image as it was.
    /// </summary>
    public void DownloadImage(string url, Image image, bool useCache)
    {
        if (useCache && downloaded.TryGetValue(url, out Sprite cached))
        {
            image.sprite = cached;
            return;
        }

        new HTTPRequest(new Uri(url), (request, response) =>
        {
            Texture2D texture = new Texture2D(2, 2);
            if (response == null || !texture.LoadImage(response.Data))
            {
                Debug.Log("Image download failed: " + url);
                return;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            downloaded[url] = sprite;
            // The tile may have been destroyed while the image was downloading.
            if (image != null)
                image.sprite = sprite;
        }).Send();
    }
    #endregion
}
