/*
 * A level grid cell sprite whose blocked flag decides both whether it is drawn and whether Level
 * counts it for collision.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Game1
{
    class Tile : Sprite
    {
        public bool blocked{ get; set; }

        public Tile(SpriteBatch batch, Texture2D texture, Vector2 pos, bool blocked):base(batch,texture,pos)
        {
            this.blocked = blocked;
        }
        /// <summary>
        /// draws the tile only if it is blocked
        /// </summary>
        public override void Draw()
        {
            // Open cells are skipped, leaving whatever was drawn before them visible.
            if (blocked)
            {
            base.Draw();
            
            }
        }

    }
}
