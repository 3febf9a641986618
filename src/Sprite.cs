/*
 * Base drawable that holds a batch, texture and position. Subclasses reuse its Draw and its
 * bounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Sprite
    {
        public SpriteBatch batch { get; set; }
        public Texture2D texture { get; set; }
        public Vector2 position { get; set; }

        /// <summary>
        /// Rebuilt on each read: the texture size placed at the position truncated to integers.
        /// </summary>
        public Rectangle collisionbounds
        {
            get { return new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height); }
        }

        public Sprite(SpriteBatch sb, Texture2D texture, Vector2 pos)
        {
            batch = sb;
            this.texture = texture;
            position = pos;
        }

        /// <summary>
        /// Must be called between SpriteBatch Begin and End.
        /// </summary>
        public virtual void Draw()
        {
            batch.Draw(texture, position, Color.White);
        }
    }
}
