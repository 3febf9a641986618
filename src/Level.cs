using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Game1
{
    class Level
    {
        Texture2D texture;
        public Tile[,] tiles { get; internal set; }
        SpriteBatch batch;
        public int width;
        public int height;
        int[,] map;
        public static Level currentLevel { get; internal set; }

        public Level(SpriteBatch batch, Texture2D texture, int width, int height)
        {

            this.batch = batch;

            this.texture = texture;
            readInLevel();
            // tiles takes its size from map, so readInLevel has to run first; the width and height
            // arguments are not used.
            tiles = new Tile[map.GetLength(0), map.GetLength(1)];
            // currentLevel is set before tiles are filled, and Character reads it as a static, so
            // the latest Level built is the one collided against.
            currentLevel = this;
                FilltilesToDraw(0);
        }
        /// <summary>
        /// reads a txt file where the level is coded in simple numbers and seperating commas
        /// </summary>
        public void readInLevel()
        {
            string filename = Path.Combine(AppContext.BaseDirectory, "Content", "level.txt");
            string[] lines = File.ReadAllLines(filename);
            //file consists of lines with numbers. one line is one set of tiles in x axis
            //every number is to be placed ona vector
            //reads in width and heights for array
            lines[0] = lines[0].Replace("width=", "");
            lines[1] = lines[1].Replace("height=", "");
            width = Convert.ToInt32(lines[0]);
            height = Convert.ToInt32(lines[1]);

            map = new int[width, height];
            //next two for loops fill array with numbers from the Level file
            //every sub array consists of one line, every set of numbers "n," belongs to one position on x axis
            for (int i = 0; i < height; i++)
            {

                // Every row needs at least width fields or the index goes out of range; empty
                // fields stay 0, which means open.
                string[] stringNumber = lines[i + 2].Split(',');
                for (int j = 0; j < width; j++)
                {
                    if (stringNumber[j] != "")
                    {
                        map[j, i] = int.Parse(stringNumber[j]);
                    }

                }
            }

        }
        /// <summary>
        /// fills a tile for every position of the level map, blocked where the level file holds a 1
        /// </summary>
        /// <param name="start"></param>
        public void FilltilesToDraw(int start)
        {
            // start is used as the first index on both axes, so a value above 0 skips a square
            // corner; the constructor passes 0.
            for (int i = start; i < map.GetLength(1); i++)
            {
                for (int j = start; j < map.GetLength(0); j++)
                {
                    // Tile positions come from the texture size, so a 75-pixel texture puts tile
                    // (2,3) at (150,225).
                    Vector2 Vpos = new Vector2(j * texture.Width, i * texture.Height);

                    if (map[j, i] == 1)
                    {
                        
                       tiles[j,i] = new Tile(batch, texture, Vpos,true);
                    }
                    else
                    {
                        tiles[j,i] = new Tile(batch, texture, Vpos,false);
                    }

                }
            }

        }


        public void Draw()
        {
             foreach(Tile tile in tiles)
            {
                tile.Draw();
            }

        }
        /// <summary>
        /// checks if the given rectangle collides with any of level tiles
        /// returns true if NO collision occurs
        /// </summary>
        /// <param name="CheckRectangle"></param>
        /// <returns></returns>
        public bool CheckCollision(Rectangle CheckRectangle)
        {
            foreach (Tile tile in tiles)
            {
                if (tile.blocked)
                {

                    if (tile.collisionbounds.Intersects(CheckRectangle))
                    {
                        return false;
                    }
                }
            }
            // True means the rectangle is free, which is the opposite of what the method name
            // suggests.
            return true;
        }
        /// <summary>
        /// creates Vector from origin to dest to check if it is possible to move in this direction
        /// recursive calls to adapt speed in x and y direction to get the highest possible way without collision
        /// </summary>
        /// <param name="orignPos"></param>
        /// <param name="dest"></param>
        /// <param name="boundingRec"></param>
        /// <returns></returns>
        public Vector2 AviablePossibleMoves(Vector2 orignPos, Vector2 dest,Rectangle boundingRec)
        {
            Vector2 direction = dest - orignPos;
            Vector2 currPos = orignPos;
            //ensure walkcycles are not bigger than half a unit per step
            int walkCycles = (int)(direction.Length() * 2) + 1;
            Vector2 step = direction / walkCycles;
            for (int i = 1; i <= walkCycles; i++)
            {
                Vector2 NextPos = orignPos + (step * i);
                Rectangle playerRec = CreateRec(NextPos, boundingRec.Width, boundingRec.Height);
                if (CheckCollision(playerRec))
                {
                    currPos = NextPos;
                }
                else
                {
                    // A move along one axis stops at the last free point; a diagonal move splits
                    // into its X part and then its Y part.
                    if (direction.X == 0 || direction.Y == 0)
                    {
                        break;
                    }
                    // The remaining distance includes the blocked step, so sliding along the free
                    // axis covers the whole leftover amount.
                    int walkCyclesRemaining = walkCycles - (i - 1);
                    Vector2 xRemainder = step.X * new Vector2(1, 0) * walkCyclesRemaining;
                    Vector2 RemainingWayX = currPos + xRemainder;
                    currPos = AviablePossibleMoves(currPos, RemainingWayX, boundingRec);
                    Vector2 yRemainder = step.Y * new Vector2(0, 1) * walkCyclesRemaining;
                    Vector2 RemainingWayY = currPos + yRemainder;
                    currPos = AviablePossibleMoves(currPos, RemainingWayY, boundingRec);
                    break;
                }

            }
            return currPos;
        }
        /// <summary>
        /// returns a rectangle for recently calculated position
        /// serves to correctly check collision
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private Rectangle CreateRec(Vector2 pos,int width, int height)
        {
            // The cast truncates toward zero, so fractional positions land on the lower whole
            // pixel.
            return new Rectangle((int)pos.X, (int)pos.Y, width, height);

        }

    }

}
