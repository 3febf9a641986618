/*
 * Base for a group of pickups scattered over the level. The constructor first scans the level's
 * tiles to collect blocked tiles and the tops of blocked runs. It then places quantity items at
 * random spots that rest on such a top without overlapping blocks or earlier items. Subclasses
 * test the character against the list and remove items it touches, and Draw renders what is left.
 * The tile scan must run before placement, and the list must exist before calcPos, because the
 * overlap check reads it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Collectables
    {
        public List<Collectable> collectables;

        private SpriteBatch batch;
        private Texture2D texture;

        public int quantity;
        /// <summary>
        /// Advanced only by subclasses; this class never changes it.
        /// </summary>
        public int collected;

        Random rnd = new Random();
        /// <summary>
        /// possibleGrounds holds tiles that items may rest on; blockedGrounds holds every blocked
        /// tile and is used to reject overlaps.
        /// </summary>
        private List<Tile> possibleGrounds = new List<Tile>();
        private List<Tile> blockedGrounds = new List<Tile>();

        public Collectables(int quantity, SpriteBatch sb, Texture2D tex)
        {
            batch = sb;
            texture = tex;
            this.quantity = quantity;
            createPossibleGround();
            generateCollectables();
        }

        void generateCollectables()
        {
            // Created empty before any calcPos call, so checkNeighbours sees the items already
            // placed and keeps new ones apart from them.
            collectables = new List<Collectable>(quantity);
            for(int i = 0; i < quantity; i++)
            {
                collectables.Add(new Collectable(batch, texture, calcPos()));
            }
        }

        public Vector2 calcPos()
        {
            // With 75 px wide and 50 px high tiles, X stays 200 px from the left and at least 250
            // px from the right edge, and Y keeps the whole texture above the level bottom.
            int minX = 200;
            int maxX = ((Level.currentLevel.width * 75) - 250);
            int minY = 0;
            int maxY = (Level.currentLevel.height) * 50 - texture.Height;

            int vPosX, vPosY;

            Rectangle test;
       
            // Draws random spots until checkGround accepts one, so the method returns only once a
            // valid spot turns up; Random.Next excludes the upper bound.
            do
            {
                vPosX = rnd.Next(minX, maxX);
                vPosY = rnd.Next(minY, maxY);
                test = new Rectangle(vPosX, vPosY, texture.Width, texture.Height);
            } while (!checkGround(test));

            return new Vector2(vPosX, vPosY);
        }

        private void createPossibleGround()
        {
            bool firstBlock = true;
            Vector2 prevTilePos = new Vector2(0,0);
            Tile test;
            Tile[,] tiles = Level.currentLevel.tiles;
            int rightEnd = tiles.GetUpperBound(0);
            int lowerEnd = tiles.GetUpperBound(1);

            // Scans each column along the second index. Every free tile re-arms firstBlock, so a
            // blocked tile enters possibleGrounds only as the first of a run.
            for (int x = tiles.GetLowerBound(0); x <= rightEnd; x++)
            {
                for (int y = tiles.GetLowerBound(1); y <= lowerEnd; y++)
                {
                    test = tiles[x, y];
                    if (test.blocked)
                    {
                        blockedGrounds.Add(test);
                        //Ground nr 1
                        if (firstBlock)
                        {
                            possibleGrounds.Add(test);
                            firstBlock = false;
                        }
                    }
                    else
                    {
                        if(test.blocked && prevTilePos.X == test.position.X)
                        {
                        }
                        else
                        {
                            firstBlock = true;
                        }
                    }
                    prevTilePos = test.position;
                }
            }


        }

        /// <summary>
        /// Rejects a spot that overlaps any blocked tile or any item already placed.
        /// </summary>
        private bool checkNeighbours(Rectangle leftnRight)
        {
            foreach(Tile i in blockedGrounds)
            {
                if(i.collisionbounds.Intersects(leftnRight))
                {
                    return false;
                }
            }

            if (collectables.Count > 0)
            {
                foreach (Collectable i in collectables)
                {
                    if (i.collisionbounds.Intersects(leftnRight))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts a spot only if its rectangle, shifted 1 px down, touches a ground tile while the
        /// unshifted rectangle does not, so the item sits exactly on top. Because Rectangle edges
        /// are exclusive, a tile whose top is at 300 and a 40 px high texture pass only at y 260.
        /// </summary>
        public bool checkGround(Rectangle collisionRec)
        {
            Rectangle newCollisionRectLower;
            for (int i = 0; i < possibleGrounds.Count; i++)
            {
                newCollisionRectLower = collisionRec;
                newCollisionRectLower.Offset(0, 1);
                if (possibleGrounds[i].collisionbounds.Intersects(newCollisionRectLower))
                {
                    if (!possibleGrounds[i].collisionbounds.Intersects(collisionRec))
                    {
                        if (checkNeighbours(collisionRec))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool checkCollision(Rectangle objectRec, Rectangle charRec)
        {
            if (objectRec.Intersects(charRec))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Must be called between SpriteBatch Begin and End.
        /// </summary>
        public void Draw()
        {
            foreach(Collectable i in collectables)
            {
                i.Draw();
            }
        }
    }
}
