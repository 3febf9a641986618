/*
 * Plain sprite for each placed pickup; it adds nothing to Sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Collectable : Sprite
    {
        public Collectable(SpriteBatch sb, Texture2D tex, Vector2 pos):base(sb, tex,pos)
        {
        }
    }
}
