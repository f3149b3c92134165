/*
 * When graphics quality is Minimal, loads an asset bundle from a file path derived from the data
 * path. It then swaps the sprite of every SpriteRenderer Unity has loaded for a bundle sprite of
 * matching name, rewriting names that contain SD to HD first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteLoader : MonoBehaviour {

    IEnumerator Start()
    {
        if (GraphicsInitializer.GraphicsQuality == GraphicsInitializer.GameGraphicsQuality.Minimal)
        {
            // The URL replaces every occurrence of "Assets" in Application.dataPath with
            // "AssetBundles/", not just the last folder name.
            string url = "file://" + Application.dataPath.Replace("Assets","AssetBundles/") + "ANDROID.unity3d";

            WWW www = new WWW(url);
            yield return www;

            if (www.error == null)
            {
                // FindObjectsOfTypeAll also returns renderers on inactive objects and loaded
                // assets, so those get swapped too.
                SpriteRenderer[] renderers = Resources.FindObjectsOfTypeAll<SpriteRenderer>();

                AssetBundle bundle = www.assetBundle;

                foreach (SpriteRenderer renderer in renderers)
                {
                    if (renderer.sprite != null && renderer.sprite.name != null)
                    {
                        string hdSpriteName = renderer.sprite.name;

                        if (hdSpriteName.Contains("SD"))
                        {
                            // e.g. "CarSD" becomes "CarHD"; every "SD" in a name is replaced, and
                            // names without one are looked up unchanged.
                            hdSpriteName = hdSpriteName.Replace("SD", "HD");
                        }

                        Sprite hdSprite = bundle.Load(hdSpriteName, typeof(Sprite)) as Sprite;

                        if (hdSprite != null)
                        {
                            renderer.sprite = hdSprite;
                        }
                        else if (bundle.Contains(hdSpriteName))
                        {
                            Debug.Log("löyty");
                        }
                    }
                }
                // Unload(false) frees the bundle but keeps the sprites already loaded from it,
                // which the renderers now reference.
                www.assetBundle.Unload(false);
                www.Dispose();
            }
            else
            {
                Debug.Log("Couldn't load spritebundles! Did you remember to build them?");
                if (www != null)
                {
                    www.Dispose();
                }
            }
        }
    }
}
