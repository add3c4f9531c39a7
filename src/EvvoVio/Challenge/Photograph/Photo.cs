/*
 * Holds one texture that callers can read or replace, and turns it into a sprite covering the
 * whole texture with a bottom-left pivot, creating a new sprite on every call.
 */
using UnityEngine;

namespace EvvoVio.Challenge.Photograph
{
    public class Photo
    {
        Texture2D texture;
        public Photo(Texture2D tex) 
        {
            this.texture = tex;
        }

        public Sprite GetAsSprite() 
        {
            return Sprite.Create(this.texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0f, 0f));
        }

        public Texture2D GetAsTexture2D() 
        {
            return this.texture;
        }

        public void SetTexture(Texture2D tex) 
        {
            this.texture = tex;
        }
    }
}
