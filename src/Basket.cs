using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    /// <summary>
    /// A basket pickup; MainGame makes the flowers resize when one is picked up.
    /// </summary>
    class Basket:Collectables
    {
        public Basket(int quantity, SpriteBatch sb, Texture2D tex) : base(quantity, sb, tex)
        {
        }

        /// <summary>
        /// Removes at most one touched item per call and returns true only if one was taken.
        /// </summary>
        public bool Update(Rectangle charRec)
        {
            for (int i = 0; i < collectables.Count(); i++)
            {
                if (collectables[i] != null && checkCollision(collectables[i].collisionbounds, charRec))
                {
                    collectables.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }
     }
}
