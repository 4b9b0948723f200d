using System;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared helpers, reached through Singleton&lt;Utility&gt;.Instance.
/// </summary>
public class Utility : Singleton<Utility>
{
    #region Download Image
    /// <summary>
    /// Downloads the image at url and puts it on image as a sprite. A failed download leaves the
    /// image as it was. The callers give no use for the third argument (MoreGames passes false).
    /// </summary>
    public void DownloadImage(string url, Image image, bool option)
    {
        new HTTPRequest(new Uri(url), (request, response) =>
        {
            Texture2D texture = new Texture2D(2, 2);
            if (response == null || !texture.LoadImage(response.Data))
            {
                Debug.Log("Image download failed: " + url);
                return;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // The tile may have been destroyed while the image was downloading.
            if (image != null)
                image.sprite = sprite;
        }).Send();
    }
    #endregion
}
