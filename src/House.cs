/*
 * Draws a house sprite and reports when a character rectangle touches its door area, which is the
 * lower-right quarter of the texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Game1
{
    class House
    {
        public Rectangle collisionbounds;
        public SpriteBatch batch { get; set; }
        public Texture2D texture { get; set; }
        public Vector2 position { get; set; }
        Vector2 doorPos;
        public House(SpriteBatch sb, Texture2D tex, Vector2 pos)
        {
            this.batch = sb;
            this.texture = tex;
            this.position = pos;
            doorPos.Y = pos.Y + (tex.Height / 2);
            doorPos.X = pos.X + (tex.Width / 2);
            // For a 100x80 texture at (0,0), the door area spans (50,40) to (100,80); it is
            // computed only once here, so assigning position later moves the drawn house but not
            // this area.
            collisionbounds = new Rectangle((int)doorPos.X, (int)doorPos.Y, texture.Width / 2, texture.Height / 2);
        }
        /// <summary>
        /// compares bounds of character and house to check if character hit the house. if so return true
        /// </summary>
        /// <param name="charRec"></param>
        /// <returns></returns>
        public bool Update(Rectangle charRec)
        {
            if (collisionbounds.Intersects(charRec))
            {
                return true;
            }
            return false;
        }
        public virtual void Draw()
        {
            batch.Draw(texture,position,Color.White);
        }
    }
}
