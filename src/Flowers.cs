using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Flowers: Collectables
    {
        SpriteBatch batch;
        Texture2D texture;
        public Flowers(int quantity, SpriteBatch sb, Texture2D tex)
            : base(quantity, sb, tex)
        {
            batch = sb;
            texture = tex;
        }
        /// <summary>
        /// deletes and counts flowers if charackter hit them by comparing bounding recs of character and each flowerobject
        /// </summary>
        /// <param name="charRec"></param>
        public void Update(Rectangle charRec)
        {

            // RemoveAt shifts later items down, so the index steps back to check the next flower.
            for (int i = 0; i < collectables.Count(); i++)
            {
                if (collectables[i] != null)
                {
                    if (checkCollision(collectables[i].collisionbounds, charRec))
                    {
                        // collected only counts hits; quantity does not go down when a flower is
                        // removed.
                        collected++;
                        collectables.RemoveAt(i);
                        i--;
                    }
                }
            }
        }
        /// <summary>
        /// if charackter colledted all flowers, game grows in quantity and adds flowers to its list
        /// </summary>
        public void Resize()
        {
            int oldquantity = quantity;
            // Each call grows quantity by 10 and adds exactly 10 new flowers at calcPos positions.
            quantity += 10;
            for (int i = 0; i < quantity-oldquantity; i++)
            {
                this.collectables.Add(new Collectable(batch, texture, calcPos()));
            }
        }
    }
}
