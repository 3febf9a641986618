/*
 * Manages wine pickups that, unlike flowers, are not counted: touching one removes it and tells
 * the caller that one was hit.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Wine: Collectables
    {
        public Wine(int quantity, SpriteBatch sb, Texture2D tex)
            : base(quantity, sb, tex)
        {

        }
        /// <summary>
        /// compares recs of character and wine to check collision (kinda drinking it)
        /// </summary>
        /// <param name="charRec"></param>
        /// <returns></returns>
        public bool Update(Rectangle charRec)
        {

            for (int i = 0; i < collectables.Count(); i++)
            {
                if (collectables[i] != null)
                {
                    if (checkCollision(collectables[i].collisionbounds, charRec))
                    {
                        // The method returns right after this removal, so at most one wine goes
                        // per update and a second overlapped bottle is taken on a later call.
                        collectables.RemoveAt(i);
                        return true;
                    }
                }
            }
            return false;
        }
        
    }
}
