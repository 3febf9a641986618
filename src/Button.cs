/*
 * Image button for the menus and the help icon. Update polls the mouse each frame, pulses the
 * button's size while the cursor is over it, and sets isClicked when the left button is released
 * inside it. Draw renders the current rectangle. Callers read isClicked and isHovered after
 * Update, and RePos can move the button once.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Game1
{
    class Button
    {
        private SpriteBatch sprite;
        private Texture2D texture;
        private Rectangle posRec;
        public Vector2 position;
        public bool isClicked;

        /// <summary>
        /// This frame's and the previous frame's mouse state, so a click is detected as a press
        /// followed by a release.
        /// </summary>
        MouseState mouseState;
        MouseState oldMouseState;
        Vector2 size;
        /// <summary>
        /// Pixels of hover growth so far, kept between 0 and maxsize; small says whether the button
        /// is currently growing.
        /// </summary>
        int aktsize;
        int maxsize = 40;
        bool small = true;
        
        /// <summary>
        /// Rest rectangle, restored as soon as the cursor leaves the button.
        /// </summary>
        Rectangle OriginRec;
        public bool isHovered;
        bool isRepos;


        public Button(SpriteBatch sb,Texture2D tex, Vector2 pos, Vector2 size)
        {
            sprite = sb;
            texture = tex;
            position = pos;
            this.size = size;
            isClicked = false;
            posRec = new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y);
            OriginRec = posRec;
            isHovered = false;
            isRepos = false;
        }

        public void Update()
        {
            mouseState = Mouse.GetState();

            if (posRec.Contains(new Point(mouseState.X,mouseState.Y)))
            {
                // Hover pulse: aktsize climbs from 0 to 40 in steps of 2 (20 frames), then falls
                // back to 0, and repeats while the cursor stays.
                if (aktsize == maxsize)
                {
                    small = false;
                }
                else if (aktsize == 0)
                {
                    small = true;
                }

               if(small)
               {
                    aktsize += 2;
                    size.X += 2;
                    size.Y += 2;
                    // Moving by half the growth keeps the button centred; for example, a 150 px
                    // wide button becomes 152 wide and shifts 1 px left.
                    position.X -= 1;
                    position.Y -= 1;
                    posRec = new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y);
                    isHovered = true;
               }
               else if(!small)
               {
                    aktsize -= 2;
                    size.X -= 2;
                    size.Y -= 2;
                    position.X += 1;
                    position.Y += 1;
                    posRec = new Rectangle((int)position.X, (int)position.Y, (int)size.X, (int)size.Y);
                    isHovered = true;
               }
                
            }
            else
            {
                posRec = OriginRec;
                isHovered = false;
            }

            // Needs the button pressed last frame and released now, inside the current rectangle,
            // so holding the button down does not fire repeatedly.
            if(mouseState.LeftButton == ButtonState.Released && oldMouseState.LeftButton == ButtonState.Pressed && posRec.Contains(new Point(mouseState.X,mouseState.Y)))
            {
                isClicked = true;
            }            

            // Kept for next frame's press-to-release check.
            oldMouseState = mouseState;

        }

        public void Draw()
        {
            sprite.Draw(texture, posRec, Color.White);
        }

        public void RePos(Vector2 pos)
        {
            // Only the first call has any effect, so callers may call it every frame; the current
            // size is kept and the new spot becomes the rest rectangle.
            if (!isRepos)
            {
                position = pos;
                posRec = new Rectangle((int)pos.X, (int)pos.Y, (int)size.X, (int)size.Y);
                OriginRec = posRec;
                isRepos = true;
            }
        }
    }
}
